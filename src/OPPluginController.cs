/*
 * Runs the plugin's server flow as a singleton that persists across scene loads. Awake restores
 * the player's details from PlayerPrefs, and Start requests configs and QA through
 * OPNetworkManager, passing itself as the handler. A successful configs reply stores the app key,
 * requests events and loads scene 1 with the event button shown; a failed one loads scene 1 with
 * the button hidden. Event, QA and ranking replies are deserialized from the WWW text with
 * Json.NET and handed to the matching UI controller singletons. A submitted score is held locally
 * and is copied onto the current event only when the reply's Result is "true".
 */
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(OPNetworkManager))]
public class OPPluginController : MonoBehaviour, OPINetworkHandler {

    private static OPPluginController _instance;

    public string appID;
    public string appKey;

    public string quadeviaCode = string.Empty;
    public string phoneNumber = string.Empty;
    public string playerName = string.Empty;

    public ClassGetQAResponse cgqar = new ClassGetQAResponse();
    public bool submitedQuadeviaCode;
    public EventLite currentEventAttened;
    /// <summary>
    /// Set true after configs load and false if the configs request fails; scene 1 loads on both
    /// paths.
    /// </summary>
    public bool _showEventBtn;

    public ClassGetEventsResponse cger;
    public SubmitResponse sr;


    public bool _canShowNotification;
    /// <summary>
    /// Holds the score between SubmitYourScore and the submit reply, so the reply handler knows
    /// which value the server accepted.
    /// </summary>
    private int SubmitedValue;

    public ClassGetPalyerRankResponse cgprr;

    public ClassGetEventRankingResponse cgerr;


	//khong duoc bo instance
	public static OPPluginController Instance{
		get{return _instance;}
	}

	/// <summary>
	/// The first instance keeps itself across scene loads, and any later copy destroys its own
	/// GameObject.
	/// </summary>
	void Awake(){
		if (_instance != null) {
			Destroy (gameObject);
		} else {
			_instance = this;
			DontDestroyOnLoad (gameObject);
		}
		GetData ();
	}


    public void OnConfigsComplete(object data) {
        ClassGetConfigResponse cgcr = JsonConvert.DeserializeObject<ClassGetConfigResponse>((data as WWW).text);

        appKey = cgcr.appkey;

        // Events are requested only after configs succeed, and scene 1 starts loading in the same
        // call.
        OPNetworkManager.Instance.GetEvents(this);
        _showEventBtn = true;
        SceneManager.LoadScene(1);
    }

    public void OnGetConfigsError(object data) {
        _showEventBtn = false;
        SceneManager.LoadScene(1);
        Debug.Log("aaaaaaaaaaaaa");
    }

    public void OnGetEventsComplete(object data) {        
        cger = JsonConvert.DeserializeObject<ClassGetEventsResponse>((data as WWW).text);

        Debug.Log((data as WWW).text);

        // Prize rules are parsed before the data is handed on, so the example controller receives
        // events whose ListPrizeRule is already filled.
        if (cger != null) {
            ReSetEventLite();
            OnePlayPluginExampleController.Instance.SetUpData(cger);
        }

    }

    public void OnGetEventsError(object data) {
        Debug.Log((data as WWW).text);
    }

    public void OnGetQAComplete(object data) {
        Debug.Log((data as WWW).text);
        cgqar.QA = JsonConvert.DeserializeObject<QA[]>((data as WWW).text);
        QAController.Instance.SetupData();
    }

    public void OnGetQAError(object data) {
        Debug.Log((data as WWW).text);
    }


    public void GetEvents() {
        OPNetworkManager.Instance.GetEvents(this);
    }

    public void OnSubmitPointComplete(object data) {
        Debug.Log((data as WWW).text);

        sr = JsonConvert.DeserializeObject<SubmitResponse>((data as WWW).text);

        // Result is compared with "true" ignoring case; any other value leaves the events
        // unchanged and skips saving.
        if (sr.Result.ToLower().Equals("true")) {
            foreach (EventLite e in cger.Current) {
                if (e.EventId == currentEventAttened.EventId) {
                    e.SubmitedValue = SubmitedValue;
                    currentEventAttened.SubmitedValue = SubmitedValue;
                }
            }
            // Saves only the player name, phone number and quadeviaCode; the submitted score is
            // not written to PlayerPrefs.
            SaveData();
        }
        else {

        }
    }

    public void OnSubmitPointError(object data) {
        if (_canShowNotification) {
            _canShowNotification = false;
        }
        Debug.Log((data as WWW).text);
    }

    /// <summary>
    /// currentEventAttened must be set before this call, because its EventId is sent here and
    /// matched again in OnSubmitPointComplete.
    /// </summary>
    public void SubmitYourScore(int Score) {
        SubmitedValue = Score;
        OPNetworkManager.Instance.SubmitPoint(this, Score, currentEventAttened.EventId, this.playerName);
    }

    public void GetplayerRank() {
        OPNetworkManager.Instance.GetPlayerRank(this);
    }

    public void OnGetPlayerRankComplete(object data) {
        cgprr = JsonConvert.DeserializeObject<ClassGetPalyerRankResponse>((data as WWW).text);

        OPEventDetailController.Instance.SetUpRanking(cgprr.Ranking);
    }

    public void OnGetPlayerRankError(object data) {
        Debug.Log((data as WWW).text);
    }

    public void GetEventRanking() {
        OPNetworkManager.Instance.GetEventRanking(this);
    }

    public void OnGetEventRankingComplete(object data) {
        cgerr = JsonConvert.DeserializeObject<ClassGetEventRankingResponse>((data as WWW).text);

        OPEventDetailController.Instance.SetUpEventRanking(cgerr.Ranking);
    }

    public void OnGetEventRankingError(object data) {
        Debug.Log((data as WWW).text);
    }

    void Start() {
        
        // Each request passes this controller as the handler whose callbacks receive the reply.
        OPNetworkManager.Instance.GetConfigs(this);
        OPNetworkManager.Instance.GetQA(this);
    }

    private void GetData() {
        // Only PLAYER_NAME is checked; the phone number and code are then read as well, and
        // GetString returns an empty string for a key that is missing.
        if (PlayerPrefs.HasKey("PLAYER_NAME")) {
            playerName = PlayerPrefs.GetString("PLAYER_NAME");
            phoneNumber = PlayerPrefs.GetString("PHONE_NUMBER");
            quadeviaCode = PlayerPrefs.GetString("QUADEVIA_CODE");
        }
        else {
            quadeviaCode = string.Empty;
            phoneNumber = string.Empty;
            playerName = string.Empty;
        }
    }

    private void SaveData() {
        PlayerPrefs.SetString("PLAYER_NAME", playerName);
        PlayerPrefs.SetString("PHONE_NUMBER", phoneNumber);
        PlayerPrefs.SetString("QUADEVIA_CODE", quadeviaCode);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Rebuilds ListPrizeRule from RulesString for each event in the Current, ComeUp and Ended
    /// lists.
    /// </summary>
    private void ReSetEventLite() {
        if (cger.Current.Count > 0) {
            foreach (EventLite e in cger.Current) {
                e.ListPrizeRule = UpdatePrizeRule(e.RulesString);
            }
        }

        if (cger.ComeUp.Count > 0) {
            foreach (EventLite e in cger.ComeUp) {
                e.ListPrizeRule = UpdatePrizeRule(e.RulesString);
            }
        }

        if (cger.Ended.Count > 0) {
            foreach (EventLite e in cger.Ended) {
                e.ListPrizeRule = UpdatePrizeRule(e.RulesString);
            }
        }
    }

    /// <summary>
    /// Parses comma-separated integer key:value pairs, so "1:500,2:200" gives {1→500, 2→200}. An
    /// empty string or an entry without a colon makes int.Parse or the index throw, and a repeated
    /// key makes Add throw.
    /// </summary>
    private Dictionary<int, int> UpdatePrizeRule(string rule) {
        Dictionary<int, int> PrizeRule = new Dictionary<int, int>();

        string[] rules = rule.Split(',');

        for (int i = 0; i < rules.Length; i++) {

            string[] keyValue = rules[i].Split(':');

            PrizeRule.Add(int.Parse(keyValue[0]), int.Parse(keyValue[1]));
        }

        return PrizeRule;
    }

    public void IncreaseEventViews (long eventID) {
        OPNetworkManager.Instance.IncreaseEventViews(eventID, this);
    }

    public void IncreasePlays (long eventID) {
        OPNetworkManager.Instance.IncreasePlays(eventID, this);
    }

    /// <summary>
    /// Left empty, so a timeout reported for any request changes nothing in this controller.
    /// </summary>
    public void OnTimeOut (object data) {
    }
}
