// Stand-in for the OnePlay server, a game's server that can't be had here: events and Q&A from its
// data file, an app key for each app id, the best score of each player per event, rankings computed
// from those scores, and event views and plays counted. Serves on a loopback port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;

public class OnePlayServer {
    class Data {
        public Dictionary<string, string> apps;
        public List<EventLite> Current, ComeUp, Ended;
        public QA[] QA;
    }

    readonly Data data;
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<long, Dictionary<string, int>> scores = new Dictionary<long, Dictionary<string, int>>();
    public readonly Dictionary<long, int> views = new Dictionary<long, int>();
    public readonly Dictionary<long, int> plays = new Dictionary<long, int>();
    /// <summary>Milliseconds to wait before each reply.</summary>
    public int delay;
    public string Url { get; private set; }
    /// <summary>What a count request leaves counted, for the log line of each request served.</summary>
    string counted;

    public OnePlayServer(string dataFile) {
        data = JsonConvert.DeserializeObject<Data>(File.ReadAllText(dataFile));
    }

    /// <summary>Serves on a free port of 127.0.0.1; Url is what OPNetworkManager.serverUrl takes.</summary>
    public OnePlayServer Start() {
        var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port + "/oneplay";
        listener.Prefixes.Add(Url + "/");
        listener.Start();
        Task.Run(async () => {
            while (listener.IsListening) {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); } catch (Exception) { return; }
                _ = Task.Run(() => Serve(context));
            }
        });
        return this;
    }

    public void Stop() { listener.Close(); }

    void Serve(HttpListenerContext context) {
        var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
        string api = context.Request.Url.Segments.Last();
        Thread.Sleep(delay);
        object reply;
        lock (this) {
            counted = "";
            reply = Reply(api, form);
            Console.Error.WriteLine(api + counted);
        }
        byte[] body = Encoding.UTF8.GetBytes(reply == null ? "" : JsonConvert.SerializeObject(reply));
        context.Response.StatusCode = reply == null ? 404 : 200;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    object Reply(string api, System.Collections.Specialized.NameValueCollection form) {
        string appKey;
        if (!data.apps.TryGetValue(form["appid"] ?? "", out appKey)) return null;
        if (!string.IsNullOrEmpty(form["appkey"]) && form["appkey"] != appKey) return null;
        long eventId;
        long.TryParse(form["eventId"], out eventId);
        Dictionary<string, int> eventScores;
        if (!scores.TryGetValue(eventId, out eventScores)) scores[eventId] = eventScores = new Dictionary<string, int>();
        List<OPRank> ranking = eventScores.OrderByDescending(s => s.Value)
            .Select((s, i) => new OPRank { Rank = i + 1, PlayerName = s.Key, Point = s.Value }).ToList();
        string player = form["playerName"] ?? "";
        switch (api) {
            case "get_Configs":
                return new ClassGetConfigResponse { appkey = appKey };
            case "get_Events":
                return new ClassGetEventsResponse { Current = data.Current, ComeUp = data.ComeUp, Ended = data.Ended };
            case "get_QA":
                return data.QA;
            case "submitPoint":
                if (!data.Current.Any(e => e.EventId == eventId)) return new SubmitResponse { Result = "False" };
                int point = int.Parse(form["point"]), best;
                if (!eventScores.TryGetValue(player, out best) || point > best) eventScores[player] = point;
                return new SubmitResponse { Result = "True" };
            case "get_PlayerRank":
                return new ClassGetPalyerRankResponse { Ranking = ranking.FirstOrDefault(r => r.PlayerName == player) ?? new OPRank { PlayerName = player } };
            case "get_eventRanking":
                return new ClassGetEventRankingResponse { Ranking = ranking };
            case "increaseEventViews":
            case "increasePlays":
                Dictionary<long, int> counts = api == "increasePlays" ? plays : views;
                counts[eventId] = counts.GetValueOrDefault(eventId) + 1;
                counted = " event " + eventId + ": " + counts[eventId];
                return new SubmitResponse { Result = "True" };
        }
        return null;
    }
}
