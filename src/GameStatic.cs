using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The game's state across scenes: difficulty, the level of each difficulty, the lives carried
/// into the next level, the popup on show and the settings. Levels and settings are kept in
/// PlayerPrefs under the Constant keys.
/// </summary>
public class GameStatic : MonoBehaviour
{
	private static GameStatic _instance;
	public static GameStatic Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<GameStatic> ();
			}
			return _instance;
		}
	}
	public Constant.GAME_DIFFICULT game_difficult = Constant.GAME_DIFFICULT.EASY;
	public int currentLevel;
	public int currentLevelMedium;
	public int currentLevelHard;
	public int currentLife = 0;
	public Constant.TYPE_OF_SCENE_POPUP typeScene_Popup = Constant.TYPE_OF_SCENE_POPUP.Home;
	public bool topBannerIsLoaded = false;
	public bool showFullAds = false;
	bool _soundOn;
	bool _musicOn;

	public bool soundOn {
		get { return _soundOn; }
		set {
			_soundOn = value;
			PlayerPrefs.SetInt (Constant.GAME_SOUND, Function.ConvertBooleanTo01 (value));
		}
	}

	public bool musicOn {
		get { return _musicOn; }
		set {
			_musicOn = value;
			PlayerPrefs.SetInt (Constant.GAME_MUSIC, Function.ConvertBooleanTo01 (value));
		}
	}

	void Awake ()
	{
		// One copy is kept across scene loads; a copy laid out again with its scene goes.
		if (Instance != this) {
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
		currentLevel = PlayerPrefs.GetInt (Constant.GAME_CURRENT_LEVEL, 1);
		currentLevelMedium = PlayerPrefs.GetInt (Constant.GAME_CURRENT_LEVEL_MEDIUM, 1);
		currentLevelHard = PlayerPrefs.GetInt (Constant.GAME_CURRENT_LEVEL_HARD, 1);
		_soundOn = Function.Convert01ToBoolean (PlayerPrefs.GetInt (Constant.GAME_SOUND, 1));
		_musicOn = Function.Convert01ToBoolean (PlayerPrefs.GetInt (Constant.GAME_MUSIC, 1));
	}

	public void SaveCurrentGameStatics (int life)
	{
		currentLife = life;
	}

	/// <summary>
	/// Moves the chosen difficulty on to its next level and unlocks it; false at MAX_LEVEL.
	/// </summary>
	public bool IncreaseCurrentLevel ()
	{
		switch (game_difficult) {
		case Constant.GAME_DIFFICULT.MEDIUM:
			return IncreaseLevel (ref currentLevelMedium, Constant.GAME_CURRENT_LEVEL_MEDIUM, Constant.GAME_UNLOCKED_LEVEL_MEDIUM);
		case Constant.GAME_DIFFICULT.HARD:
			return IncreaseLevel (ref currentLevelHard, Constant.GAME_CURRENT_LEVEL_HARD, Constant.GAME_UNLOCKED_LEVEL_HARD);
		default:
			return IncreaseLevel (ref currentLevel, Constant.GAME_CURRENT_LEVEL, Constant.GAME_UNLOCKED_LEVEL);
		}
	}

	bool IncreaseLevel (ref int level, string levelKey, string unlockedKey)
	{
		if (level >= Constant.MAX_LEVEL) {
			return false;
		}
		level++;
		PlayerPrefs.SetInt (levelKey, level);
		if (PlayerPrefs.GetInt (unlockedKey, 1) < level) {
			PlayerPrefs.SetInt (unlockedKey, level);
		}
		return true;
	}

	public bool CanShowAdsFull ()
	{
		return showFullAds;
	}
}
