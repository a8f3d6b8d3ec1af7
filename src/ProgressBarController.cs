/*
 * Drives a progress bar by sliding a mask along x and showing a floored percentage, reached
 * through a lazily found singleton.
 */
using UnityEngine;

public class ProgressBarController : MonoBehaviour {
	private static ProgressBarController _instance;
	public static ProgressBarController Instance {
		get {
			if (_instance == null){
				_instance = FindObjectOfType<ProgressBarController>();
			}
			return _instance;
		}
	}
	public TextMesh txtPercent;
	public float zeroPercentPos;
	public float fullPercentPos;
	public Transform Mask;
	
	public void UpdateProgressBar(float percent)
	{
		// Percent 0 puts the mask at fullPercentPos and 1 at zero; with fullPercentPos 4 and
		// percent 0.25, x becomes 3.
		Mask.localPosition = new Vector3(fullPercentPos - percent*fullPercentPos,Mask.localPosition.y,Mask.localPosition.z);
		txtPercent.text = Mathf.FloorToInt(percent*100) + "%";
	}
	
	public void ReSetValue()
	{
		Mask.localPosition = new Vector3(zeroPercentPos,Mask.localPosition.y,Mask.localPosition.z);
		txtPercent.text = "100%";
	}
}
