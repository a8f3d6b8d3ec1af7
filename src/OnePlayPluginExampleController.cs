using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The events screen: current, coming and ended events with their prizes by rank.
/// </summary>
public class OnePlayPluginExampleController : MonoBehaviour {
    private static OnePlayPluginExampleController _instance;
    public static OnePlayPluginExampleController Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<OnePlayPluginExampleController>();
            }
            return _instance;
        }
    }
    public TextMesh txtEvents;

    /// <summary>
    /// The current event on show is the one the player takes part in.
    /// </summary>
    public void SetUpData(ClassGetEventsResponse cger) {
        if (cger.Current.Count > 0) {
            OPPluginController.Instance.currentEventAttened = cger.Current[0];
        }
        txtEvents.text = "Current:" + Describe(cger.Current) + "\nComing up:" + Describe(cger.ComeUp) + "\nEnded:" + Describe(cger.Ended);
    }

    string Describe(List<EventLite> events) {
        string text = "";
        foreach (EventLite e in events) {
            text += "\n " + e.EventName;
            foreach (KeyValuePair<int, int> prize in e.ListPrizeRule) {
                text += " #" + prize.Key + ":" + prize.Value;
            }
        }
        return text;
    }
}
