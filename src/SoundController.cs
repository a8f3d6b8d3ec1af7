using UnityEngine;
using DG.Tweening;

/// <summary>
/// Keeps what is playing: the music while musicOn, the last sound while soundOn. The laser beam
/// plays for laser_beamTime, muted or not, and the ship fires faster while it does.
/// </summary>
public class SoundController : MonoBehaviour
{
	private static SoundController _instance;
	public static SoundController Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<SoundController> ();
			}
			return _instance;
		}
	}
	public bool musicPlaying = false;
	public bool laser_beamPlaying = false;
	public string lastSound = "";
	public float laser_beamTime = 5f;
	Tween tLaser_beam;

	public void StartMusic ()
	{
		musicPlaying = GameStatic.Instance.musicOn;
	}

	public void StopMusic ()
	{
		musicPlaying = false;
	}

	public void PlayVictory ()
	{
		PlaySound ("victory");
	}

	public void PlayGame_over ()
	{
		PlaySound ("game_over");
	}

	public void PlaySound_button ()
	{
		PlaySound ("button");
	}

	public void PlayLaser_beam ()
	{
		PlaySound ("laser_beam");
		laser_beamPlaying = true;
		if (tLaser_beam != null)
			tLaser_beam.Kill ();
		tLaser_beam = DOVirtual.DelayedCall (laser_beamTime, StopLaser_beam, false);
	}

	public void StopLaser_beam ()
	{
		laser_beamPlaying = false;
	}

	void PlaySound (string sound)
	{
		if (GameStatic.Instance.soundOn) {
			lastSound = sound;
		}
	}
}
