/*
 * Renders OnePlay ranking data into two text meshes: one line with the player's rank and points,
 * and a list with one line per ranked player; the instance is found once and cached.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The event-detail screen: the player's rank and the event's ranking.
/// </summary>
public class OPEventDetailController : MonoBehaviour {
    private static OPEventDetailController _instance;
    public static OPEventDetailController Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<OPEventDetailController>();
            }
            return _instance;
        }
    }
    public TextMesh txtPlayerRank;
    public TextMesh txtEventRanking;

    public void SetUpRanking(OPRank ranking) {
        txtPlayerRank.text = "Your rank: " + ranking.Rank + " (" + ranking.Point + ")";
    }

    /// <summary>
    /// Entries keep list order; TrimEnd drops the final newline, and an empty list leaves the text
    /// empty.
    /// </summary>
    public void SetUpEventRanking(List<OPRank> ranking) {
        string text = "";
        foreach (OPRank r in ranking) {
            text += r.Rank + ". " + r.PlayerName + " " + r.Point + "\n";
        }
        txtEventRanking.text = text.TrimEnd();
    }
}
