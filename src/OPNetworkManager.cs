/*
 * Turns each public call into a POST OPServerRequest carrying the app's id and key plus the call's
 * inputs, posts it as a WWW form and keeps it in a pending list. Update polls that list every
 * frame: finished requests are routed by API to the request's matching Handle method, while ones
 * older than timeOut get HandleTimeOut instead. The eventId and playerName for the rank calls are
 * read from OPPluginController at send time, so it must hold an attended event then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends one OPServerRequest per call to the OnePlay server and hands the reply to the request's
/// Handle method for its API, or HandleTimeOut when no reply came within timeOut seconds; a
/// reply after that is dropped.
/// </summary>
public class OPNetworkManager : MonoBehaviour {
    private static OPNetworkManager _instance;
    public static OPNetworkManager Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<OPNetworkManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The server's address; a request's Url is this, "/" and its API.
    /// </summary>
    public string serverUrl = "http://127.0.0.1:8642/oneplay";
    /// <summary>
    /// Counted in unscaled time, so a game running at time scale zero still times requests out;
    /// each request's clock starts at zero and grows from the first Update after sending.
    /// </summary>
    public float timeOut = 10f;

    /// <summary>
    /// Pairs a request with its WWW and the seconds it has waited so far.
    /// </summary>
    class SentRequest {
        public OPServerRequest request;
        public WWW www;
        public float time;
    }
    List<SentRequest> sent = new List<SentRequest>();

    public void GetConfigs(OPINetworkHandler handler) {
        Send(NewRequest(OPConstant.API.get_Configs, handler));
    }

    public void GetEvents(OPINetworkHandler handler) {
        Send(NewRequest(OPConstant.API.get_Events, handler));
    }

    public void GetQA(OPINetworkHandler handler) {
        Send(NewRequest(OPConstant.API.get_QA, handler));
    }

    /// <summary>
    /// The fields sent are eventId, playerName and point, alongside appid and appkey from
    /// NewRequest.
    /// </summary>
    public void SubmitPoint(OPINetworkHandler handler, int score, long eventId, string playerName) {
        OPServerRequest request = NewRequest(OPConstant.API.submitPoint, handler);
        request.Inputs["eventId"] = eventId;
        request.Inputs["playerName"] = playerName;
        request.Inputs["point"] = score;
        Send(request);
    }

    /// <summary>
    /// The rank of the plug-in's player in the event taken part in.
    /// </summary>
    public void GetPlayerRank(OPINetworkHandler handler) {
        OPServerRequest request = NewRequest(OPConstant.API.get_PlayerRank, handler);
        request.Inputs["eventId"] = OPPluginController.Instance.currentEventAttened.EventId;
        request.Inputs["playerName"] = OPPluginController.Instance.playerName;
        Send(request);
    }

    public void GetEventRanking(OPINetworkHandler handler) {
        OPServerRequest request = NewRequest(OPConstant.API.get_eventRanking, handler);
        request.Inputs["eventId"] = OPPluginController.Instance.currentEventAttened.EventId;
        Send(request);
    }

    public void IncreaseEventViews(long eventId, OPINetworkHandler handler) {
        OPServerRequest request = NewRequest(OPConstant.API.increaseEventViews, handler);
        request.Inputs["eventId"] = eventId;
        Send(request);
    }

    public void IncreasePlays(long eventId, OPINetworkHandler handler) {
        OPServerRequest request = NewRequest(OPConstant.API.increasePlays, handler);
        request.Inputs["eventId"] = eventId;
        Send(request);
    }

    /// <summary>
    /// Every request is POST and its URL ends in the API enum's name; for example get_QA goes to
    /// serverUrl followed by /get_QA.
    /// </summary>
    OPServerRequest NewRequest(OPConstant.API api, OPINetworkHandler handler) {
        OPServerRequest request = new OPServerRequest(api, OPConstant.TypeRequest.POST, handler);
        request.Url = serverUrl + "/" + api;
        request.Inputs["appid"] = OPPluginController.Instance.appID;
        request.Inputs["appkey"] = OPPluginController.Instance.appKey;
        return request;
    }

    /// <summary>
    /// Each input becomes a form field holding its value's ToString, a null value becoming an empty
    /// field; from here the request is in flight and only Update reports on it.
    /// </summary>
    void Send(OPServerRequest request) {
        WWWForm form = new WWWForm();
        foreach (DictionaryEntry input in request.Inputs) {
            form.AddField((string)input.Key, input.Value == null ? "" : input.Value.ToString());
        }
        sent.Add(new SentRequest { request = request, www = new WWW(request.Url, form) });
    }

    void Update() {
        // Iterates a copy because entries are removed inside the loop; isDone is checked first, so
        // a reply finished in the frame its time runs out is still handled, and IsComplete is set
        // before the handler runs.
        foreach (SentRequest s in sent.ToArray()) {
            s.time += Time.unscaledDeltaTime;
            if (s.www.isDone) {
                sent.Remove(s);
                s.request.IsComplete = true;
                Handle(s.request, s.www);
            }
            else if (s.time > timeOut) {
                sent.Remove(s);
                s.request.HandleTimeOut(s.www);
            }
        }
    }

    /// <summary>
    /// Dispatches on ApiName; only the six APIs with callbacks in OPINetworkHandler get a response
    /// handler.
    /// </summary>
    void Handle(OPServerRequest request, WWW www) {
        switch (request.ApiName) {
            case OPConstant.API.get_Configs:
                request.HandleGetConfigsResponse(www);
                break;
            case OPConstant.API.get_Events:
                request.HandleGetEventsResponse(www);
                break;
            case OPConstant.API.submitPoint:
                request.HandleSubmitPointResponse(www);
                break;
            case OPConstant.API.get_PlayerRank:
                request.HandleGetPlayerRankResponse(www);
                break;
            case OPConstant.API.get_eventRanking:
                request.HandleGetEventRankingResponse(www);
                break;
            case OPConstant.API.get_QA:
                request.HandleGetQAResponse(www);
                break;
            default:
                // The count APIs have no reply callbacks, only the time-out.
                request.UnRegisterHandler();
                break;
        }
    }
}
