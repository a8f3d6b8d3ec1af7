using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using AssemblyCSharp;

public class InGameUIController : MonoBehaviour
{
	public GameObject LockScene;
	public GameObject PopupGamePause;
	public GameObject PopupBonusFail;
	public GameObject PopupBonus;
	public GameObject PopupOps;
	private static InGameUIController _instance;
	public static InGameUIController Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<InGameUIController> ();
			}
			return _instance;
		}
	}
	public GameObject topSprite;
	Tween t;

	public GameObject bannerAd;
	void Start(){
		SoundController.Instance.StartMusic ();
		if (GameStatic.Instance.topBannerIsLoaded) {
			topSprite.SetActive (false);

			SelteNiaAdvertiserController.Instance.ShowAdmobBanner();
		} else {
			topSprite.SetActive (true);
		}
		bannerAd = GameObject.Find ("ShowBannerAds(Clone)");
	}
	bool lockEscape = false;
	void Update(){
		#if UNITY_ANDROID
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(!lockEscape){
				switch (GameStatic.Instance.typeScene_Popup) {
				case Constant.TYPE_OF_SCENE_POPUP.Gameplay:
					LockEscape ();
					ONPauseGameClick ();
					break;
				case Constant.TYPE_OF_SCENE_POPUP.Pause:
					LockEscape ();
					OnBtnContinueClick ();
					break;
				}
			}
		}
		
		#endif
		
	}
	void OnAplicationPause(){
		OnBtnContinueClick ();
	}
	void LockEscape(){
		lockEscape = true;
		DOVirtual.DelayedCall (0.6f, () => {
			lockEscape = false;
		});
	}
	public GameObject PopupGameOver;
	public GameObject PopupGameVictory;
	public void GameVictory() {
		SoundController.Instance.StopLaser_beam ();
		canNext = GameStatic.Instance.IncreaseCurrentLevel ();
		PlayerController.Instance.DoVictory ();
		DOVirtual.DelayedCall (0.2f, () => {
			machineGun.DoVictoryEffect ();
		});
		DOVirtual.DelayedCall (2f, () => {
			if (GameStatic.Instance.CanShowAdsFull ()) {
				SelteNiaAdvertiserController.Instance.ShowInterstitialAd();
			}

			
			GameStatic.Instance.typeScene_Popup = Constant.TYPE_OF_SCENE_POPUP.Vic;
			
			LockScene.SetActive (true);
			SetupTxtPopupGameVictory ();
			SetBannerAdsInGame (PopupGameVictory);
			DOVirtual.DelayedCall (0.2f, () => {
				PopupGameVictory.transform.DOScale (Vector3.one, 0.5f);
			});
		});
	}
	
	void SetupTxtPopupGameVictory () {
		int score;
		if (GameControllerScript.Instance != null)
			score = GameControllerScript.Instance.gameScore;
		else
			score = GameBossController.Instance.gameScore;
		int highScore = PlayerPrefs.GetInt (Constant.GAME_STATISTICS, 0);
		if (score > highScore) {
			highScore = score;
			PlayerPrefs.SetInt (Constant.GAME_STATISTICS, highScore);
		}
		txtScore.text = score.ToString ();
		txtHighScore.text = highScore.ToString ();
	}
	public MachineGun machineGun;
	public TextMesh txtScore;
	public TextMesh txtHighScore;
	public void GameOver() {
		SoundController.Instance.StopLaser_beam ();
		if (GameStatic.Instance.typeScene_Popup == Constant.TYPE_OF_SCENE_POPUP.Gameplay) {
			if (GameStatic.Instance.CanShowAdsFull ()) {
				SelteNiaAdvertiserController.Instance.ShowInterstitialAd();
			}
			GameStatic.Instance.typeScene_Popup = Constant.TYPE_OF_SCENE_POPUP.GameOver;
			Time.timeScale = 0.0f;
			SetBannerAdsInGame (PopupGameOver);
			LockScene.SetActive (true);
			if (t != null)
				t.Kill ();
			t = PopupGameOver.transform.DOScale (Vector3.one, 0.5f);
			t.SetUpdate (true);
			
		}
	}
	public void ONPauseGameClick() {
		SetBannerAdsInGame (PopupGamePause);
		GameStatic.Instance.typeScene_Popup = Constant.TYPE_OF_SCENE_POPUP.Pause;
		SoundController.Instance.PlaySound_button ();
		Init ();
		ScaleShowPopupGamePause ();
		Time.timeScale = 0.0f;
	}
	void ScaleShowPopupGamePause () {
		LockScene.SetActive (true);
		if (t != null)
			t.Kill ();
		t = PopupGamePause.transform.DOScale (Vector3.one, 0.5f);
		t.SetUpdate (true);
	}
	void SetBannerAdsInGame (GameObject pa) {
		if(bannerAd != null){
			bannerAd.transform.SetParent (pa.transform);
			bannerAd.transform.localScale = Vector3.one;
			bannerAd.transform.localPosition = new Vector3 (-0.17f, -3.6f, 0f);
		}
	}
	void OnLockSceneClick()
	{
		SoundController.Instance.PlaySound_button ();
	}
	void OnNewGameClick()
	{
		SoundController.Instance.PlaySound_button ();
		Time.timeScale = 1f; 
		switch (SceneManager.GetActiveScene ().name) {
		case "Demo Boss":
			SceneManager.LoadScene ("Demo Boss");
			break;
		case "Demo":
			SceneManager.LoadScene ("Demo");
			break;
		}
		GameStatic.Instance.typeScene_Popup = Constant.TYPE_OF_SCENE_POPUP.Gameplay;
	}
	
	#region Popup game pause
	void OnBtnContinueClick()
	{
		SoundController.Instance.PlaySound_button ();
		if (t != null)
			t.Kill ();
		t = PopupGamePause.transform.DOScale (Vector3.zero, 0.5f);
		t.SetUpdate (true);
		DOVirtual.DelayedCall (0.5f, () => {
			Time.timeScale = 1f;
			LockScene.SetActive (false);
		});
		GameStatic.Instance.typeScene_Popup = Constant.TYPE_OF_SCENE_POPUP.Gameplay;
	}
	void OnBtnHomeClick()
	{
		if(bannerAd != null){
			bannerAd.transform.localScale = Vector3.zero;
			bannerAd.transform.SetParent (null);
		}
		SoundController.Instance.PlaySound_button ();
		Time.timeScale = 1f;
		GameStatic.Instance.typeScene_Popup = Constant.TYPE_OF_SCENE_POPUP.Home;
		GameStatic.Instance.showFullAds = true;
		if (GameControllerScript.Instance != null)
			GameControllerScript.Instance.DeactiveAllEnemy (); 
		else
			GameBossController.Instance.DeactiveAllEnemy();
		SceneManager.LoadScene ("Home");
	}
	void OnPopupGameSettingBtnSoundEnableClick()
	{
		SoundController.Instance.PlaySound_button ();
		BtnSoundDisable.SetActive (true);
		BtnSoundEnable.SetActive (false);
		GameStatic.Instance.soundOn = false;
	}
	
	void OnPopupGameSettingBtnSoundDisableClick()
	{
		SoundController.Instance.PlaySound_button ();
		BtnSoundDisable.SetActive (false);
		BtnSoundEnable.SetActive (true);
		GameStatic.Instance.soundOn = true;
	}
	
	void OnPopupGameSettingBtnMusicEnableClick()
	{
		SoundController.Instance.PlaySound_button ();
		BtnMusicDisable.SetActive (true);
		BtnMusicEnable.SetActive (false);
		GameStatic.Instance.musicOn = false;
		SoundController.Instance.StopMusic ();
	}
	
	void OnPopupGameSettingBtnMusicDisableClick()
	{
		SoundController.Instance.PlaySound_button ();
		BtnMusicDisable.SetActive (false);
		BtnMusicEnable.SetActive (true);
		GameStatic.Instance.musicOn = true;
		SoundController.Instance.StartMusic ();
	}
	
	#endregion
	
	public void ShowPopupOps(){
		GameStatic.Instance.typeScene_Popup = Constant.TYPE_OF_SCENE_POPUP.Ops;
		DOVirtual.DelayedCall (0.5f, () => {
			if (t != null)
				t.Kill ();
			t = PopupOps.transform.DOScale (Vector3.one, 0.5f);
			t.SetUpdate (true);
		});
	}
	
	void Init()
	{
		if (GameStatic.Instance.musicOn) {
			BtnMusicDisable.SetActive (false);
			BtnMusicEnable.SetActive (true);
		} else {
			BtnMusicDisable.SetActive (true);
			BtnMusicEnable.SetActive (false);
		}
		
		if(GameStatic.Instance.soundOn)
		{
			BtnSoundDisable.SetActive (false);
			BtnSoundEnable.SetActive (true);
		}
		else 
		{
			BtnSoundDisable.SetActive (true);
			BtnSoundEnable.SetActive (false);
		}
		
	}
	
	public GameObject BtnSoundEnable;
	public GameObject BtnSoundDisable;
	
	public GameObject BtnMusicEnable;
	public GameObject BtnMusicDisable;
	
	void OnBtnWatchAdClick()
	{
		SoundController.Instance.PlaySound_button ();
		Tween t = PopupGameOver.transform.DOScale(Vector3.zero,0.5f);
		t.SetUpdate (true);
		SelteNiaAdvertiserController.Instance.ShowUnityVideoAds();
	}
	
	public void OnBtnContinue_PopupBonusClick(){
		SoundController.Instance.PlaySound_button ();
		if (t != null)
			t.Kill ();
		t = PopupBonus.transform.DOScale (Vector3.zero, 0.5f);
		t.SetUpdate (true);
		DOVirtual.DelayedCall (0.5f, () => {
			Time.timeScale = 1f;
			LockScene.SetActive (false);
		});
		GameStatic.Instance.typeScene_Popup = Constant.TYPE_OF_SCENE_POPUP.Gameplay;
	}
	public GameObject btnAdd1;
	public GameObject PopupFullLevel;
	public bool canNext = false;
	void OnBtnNextClick(){
		SoundController.Instance.PlaySound_button ();
		if (canNext) {
			foreach (int i in Constant.ListBossLevel) {
				switch (GameStatic.Instance.game_difficult) {
				case Constant.GAME_DIFFICULT.EASY:
					if (i == GameStatic.Instance.currentLevel) {
						SceneManager.LoadScene (2);
						GameStatic.Instance.typeScene_Popup = Constant.TYPE_OF_SCENE_POPUP.Gameplay;
						return;
					}
					break;
				case Constant.GAME_DIFFICULT.MEDIUM:
					if (i == GameStatic.Instance.currentLevelMedium) {
						SceneManager.LoadScene (2);
						GameStatic.Instance.typeScene_Popup = Constant.TYPE_OF_SCENE_POPUP.Gameplay;
						return;
					}
					break;
				case Constant.GAME_DIFFICULT.HARD:
					if (i == GameStatic.Instance.currentLevelHard) {
						SceneManager.LoadScene (2);
						GameStatic.Instance.typeScene_Popup = Constant.TYPE_OF_SCENE_POPUP.Gameplay;
						return;
					}
					break;
				}
			}
			SceneManager.LoadScene(1);
			GameStatic.Instance.typeScene_Popup = Constant.TYPE_OF_SCENE_POPUP.Gameplay;
		} else {
			PopupGameVictory.transform.DOScale(Vector3.zero,0.5f);
			DOVirtual.DelayedCall (0.5f, () => {
				PopupFullLevel.transform.DOScale (Vector3.one,0.5f);
			});
		}
	}
	public void OnBtnContinue_PopupFullLevel(){
		SoundController.Instance.PlaySound_button ();
		PopupFullLevel.transform.DOScale (Vector3.zero, 0.5f);
		DOVirtual.DelayedCall (0.5f, () => {
			PopupGameVictory.transform.DOScale (Vector3.one, 0.5f);
		});
	}
	
	public void FinishAds(bool b){
		if (b) {
			DOVirtual.DelayedCall (0f, () => {
				PopupBonus.transform.localScale = Vector3.one;
				switch (SceneManager.GetActiveScene ().name) {
				case "Demo Boss":
					GameBossController.Instance.Reborn();
					break;
				case "Demo":
					GameControllerScript.Instance.Reborn();
					break;
				}
			});
		} else {
			DOVirtual.DelayedCall (0f, () => {
				PopupBonusFail.transform.localScale = Vector3.one;
			});
		}
	}
	public void OnBtnContinue_PopupBonusFailClick(){
		SoundController.Instance.PlaySound_button ();
		if (t != null)
			t.Kill ();
		t = PopupBonusFail.transform.DOScale (Vector3.zero, 0.5f);
		t.SetUpdate (true);
		DOVirtual.DelayedCall (0.5f, () => {
			if (t != null)
				t.Kill ();
			t = PopupGameOver.transform.DOScale (Vector3.one, 0.5f);
			t.SetUpdate (true);
		});
		GameStatic.Instance.typeScene_Popup = Constant.TYPE_OF_SCENE_POPUP.GameOver;
	}
	
	public void OnBtnContinue_PopupOpsClick(){
		SoundController.Instance.PlaySound_button ();
		if (t != null)
			t.Kill ();
		t = PopupOps.transform.DOScale (Vector3.zero, 0.5f);
		t.SetUpdate (true);
		DOVirtual.DelayedCall (0.5f, () => {
			if (t != null)
				t.Kill ();
			t = PopupGameOver.transform.DOScale (Vector3.one, 0.5f);
			t.SetUpdate (true);
		});
		GameStatic.Instance.typeScene_Popup = Constant.TYPE_OF_SCENE_POPUP.GameOver;
	}
	
	public GameObject fx_brokenScene;
	public GameObject [] fx_brokenSceneChild;
	Tween tfx_brokenScene;
	public void ShowBrokenScene(){
		bool canBroken = false;
		if (PlayerController.Instance.isBossScene) {
			if (GameBossController.Instance.gameLife == 1)
				canBroken = true;
		} else {
			if (GameControllerScript.Instance.gameLife == 1)
				canBroken = true;
		}
		if (canBroken) {
			if (PlayerController.Instance.pM.hp / PlayerController.Instance.maxHp > 0.6f) {
				fx_brokenSceneChild [0].SetActive (true);
				fx_brokenSceneChild [1].SetActive (false);
				fx_brokenSceneChild [2].SetActive (false);
			} else if (PlayerController.Instance.pM.hp / PlayerController.Instance.maxHp > 0.3f) {
				fx_brokenSceneChild [0].SetActive (true);
				fx_brokenSceneChild [1].SetActive (true);
				fx_brokenSceneChild [2].SetActive (false);
			} else {
				fx_brokenSceneChild [0].SetActive (true);
				fx_brokenSceneChild [1].SetActive (true);
				fx_brokenSceneChild [2].SetActive (true);
			}
		}
	}
	public void HideBrokenScene(){
		fx_brokenSceneChild [0].SetActive (false);
		fx_brokenSceneChild [1].SetActive (false);
		fx_brokenSceneChild [2].SetActive (false);
	}
}
