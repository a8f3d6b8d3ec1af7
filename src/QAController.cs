/*
 * Builds the questions screen's text on txtQA from the question-and-answer pairs that
 * OPPluginController holds, with a "Q:" line and an "A:" line for each pair.
 */
using UnityEngine;

/// <summary>
/// The questions screen.
/// </summary>
public class QAController : MonoBehaviour {
    private static QAController _instance;
    public static QAController Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<QAController>();
            }
            return _instance;
        }
    }
    public TextMesh txtQA;

    public void SetupData() {
        string text = "";
        foreach (QA qa in OPPluginController.Instance.cgqar.QA) {
            text += "Q: " + qa.Question + "\nA: " + qa.Answer + "\n";
        }
        // TrimEnd drops the newline left after the last answer.
        txtQA.text = text.TrimEnd();
    }
}
