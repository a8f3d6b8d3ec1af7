using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Runs a normal level. The layout is loaded per difficulty, and the level is won when every map
/// entry has been counted down and no listed enemy is alive.
/// </summary>
public class GameControllerScript : MonoBehaviour
{

		/// <summary>
		/// The text digital game score.
		/// </summary>
		public TextMesh txtGameScore;


		/// <summary>
		/// The text digital game life.
		/// </summary>
		public TextMesh txtGameLife;

		/// <summary>
		/// Text Level
		/// </summary>
		public TextMesh txtLevel;

		/// <summary>
		/// The spanwer.
		/// A transparent object define the spawn position of enemy
		/// </summary>
		public GameObject spanwer;

	
		/// <summary>
		/// The DropItem prefabs.
		/// This object will be instantiate when this enemy died.
		/// It has probability instante.
		/// </summary>
		public GameObject DropItem;

		private static  GameControllerScript _instance;
		public static GameControllerScript Instance {
				get {
						if (_instance == null) {
								_instance = FindObjectOfType (typeof(GameControllerScript)) as GameControllerScript;
						}
						
						return _instance;
				}
		}

		/// <summary>
		/// Set to the number of map entries in SetupData; each ReduceEnemyCount takes one.
		/// </summary>
		public int enemyCount = 0;
		
		/// <summary>
		/// The current spawned enemy in map;
		/// </summary>
		public int  enemyCurrent = 0;
		/// <summary>
		/// The count of EnemyController is currently spawning and activing
		/// </summary>
		public  List<EnemyController> _listEnemyController = new List<EnemyController> ();

		/// <summary>
		/// The game score.
		/// </summary>
		public int  gameScore = 0;

		/// <summary>
		/// The number of game's life.
		/// First start: 3 life.
		/// </summary>
		private int _gamelife = 0;

		/// <summary>
		/// Gets or sets the gamelife.
		/// </summary>
		/// <value>The gamelife.</value>
		public int gameLife {
				get {
						return this._gamelife;
				}
				set {
						this._gamelife = value;
						// Only the upper bound is clamped: setting 5 stores 3. The life text is
						// refreshed on every set.
						if (_gamelife > 3)
								_gamelife = 3;
						UpdateLife ();
				}
		}

		/// <summary>
		/// text contain enemy positon. Map Data
		/// </summary>
		public List<MapEnemyPosition> ListMapEnemyPosition;


		/// <summary>
		/// The current index.
		/// </summary>
		public  int listMapEnemyPositionCurrentIndex = 0 ;

		public DemoSpawnerEnemyController _SpawnerEnemyController;
		public bool spawnEnemyPlz = false;
		// Use this for initialization
		void Start ()
		{
		
	
				// Runs before SetupData, which spawns the first enemies.
				ObjectPoolController.Instance.DisableAllActiveGameObjectInPool ();
				GameStatic.Instance.typeScene_Popup = Constant.TYPE_OF_SCENE_POPUP.Gameplay;
		
		
	
		

			
				this.SetupData ();
				this.UpdateLife ();
				SetupTxtLevel ();
				PlayerController.Instance.canControll = true;
				PlayerController.Instance.StartFire ();
				
				
		
		}

		private  void SetupTxtLevel ()
		{
		
	
		
				// Each difficulty keeps its own level counter. An unmatched difficulty leaves the
				// text unchanged.
				switch (GameStatic.Instance.game_difficult) {
				case Constant.GAME_DIFFICULT.EASY:
						txtLevel.text = "LEVEL " + GameStatic.Instance.currentLevel.ToString ();
						break;
				case Constant.GAME_DIFFICULT.MEDIUM:
						txtLevel.text = "LEVEL " + GameStatic.Instance.currentLevelMedium.ToString ();
						break;
				case Constant.GAME_DIFFICULT.HARD:
						txtLevel.text = "LEVEL " + GameStatic.Instance.currentLevelHard.ToString ();
			
						break;
				}
		
	
		}
	
		
		/// <summary>
		/// Setups the data.
		/// </summary>
		private void SetupData ()
		{
				// A saved life count of 0 is treated as none saved, and the level starts with 3.
				if (GameStatic.Instance.currentLife != 0) {
						this.gameLife = GameStatic.Instance.currentLife;
				} else {
						this.gameLife = 3;
				}
				
				
				// Loads "Maps/" plus the level for the current difficulty, e.g. hard level 3 loads
				// Maps/3.
				switch (GameStatic.Instance.game_difficult) {
				case Constant.GAME_DIFFICULT.EASY:
						this.ListMapEnemyPosition = Function.GetListEnemyFromMap ("Maps/"+GameStatic.Instance.currentLevel.ToString());
						break;
				case Constant.GAME_DIFFICULT.MEDIUM:
						this.ListMapEnemyPosition = Function.GetListEnemyFromMap ("Maps/"+GameStatic.Instance.currentLevelMedium.ToString());
						break;
				case Constant.GAME_DIFFICULT.HARD:
						this.ListMapEnemyPosition = Function.GetListEnemyFromMap ("Maps/"+GameStatic.Instance.currentLevelHard.ToString());
			
						break;
				}
			
				//set max enemy
				this.enemyCount = ListMapEnemyPosition.Count;
						
				// Runs after the list and enemyCount are set, which the spawn relies on.
				_SpawnerEnemyController.SpawnEnemy ();
				
		}
		
		private void SetupFakeData ()
		{
				// Always loads Maps/1, whatever the difficulty or level.
				this.ListMapEnemyPosition = Function.GetListEnemyFromMap ("Maps/1");
				//set max enemy 
				this.enemyCount = ListMapEnemyPosition.Count;
				
				_SpawnerEnemyController.SpawnEnemy ();
		}
		
		/// <summary>
		/// Game decrease the enemy count when this enemy is collision with bullet or to the bottom of screen.
		/// </summary>
		public void ReduceEnemyCount ()
		{
				this.enemyCount--;
				this.enemyCurrent--;
				// A map with 12 entries is won on the 12th call, provided no listed enemy is still
				// alive then.
				if (enemyCount <= 0 && CheckAllEnemyDie ()) {
						//Save Data
						GameStatic.Instance.SaveCurrentGameStatics (gameLife);
						
						//stop player fire
						PlayerController.Instance.isImmortal = true;
						//show up victory
						InGameUIController.Instance.GameVictory ();
						SoundController.Instance.PlayVictory ();
						PlayerController.Instance.StopFire ();

				}
				
				if (enemyCurrent <= 0 && spawnEnemyPlz == true) {
						//Now spawn other plane
						spawnEnemyPlz = false;
						// The first moving delay of the current entry is forced to 6 before the
						// next wave is spawned.
						ListMapEnemyPosition [listMapEnemyPositionCurrentIndex].movingDelayTime [0] = 6;
						
						// Goes through the static instance, not the _SpawnerEnemyController field.
						DemoSpawnerEnemyController.Instance.SpawnEnemy ();
			
				}
		}
		
		public bool  CheckAllEnemyDie ()
		{
				foreach (var e in _listEnemyController) {
						if (e._isAlive)
								return false;
				}
				
				return true;
				
		}
		
		/// <summary>
		/// Adds the score.
		/// </summary>
		/// <param name="score">Score.</param>
		public void AddGameScore (int score)
		{
				gameScore += score;
				UpdateScore ();
		}
		
		/// <summary>
		/// Minuses the score.
		/// </summary>
		/// <param name="score">Score.</param>
		public void MinusGameScore (int score)
		{
				gameScore -= score;
				UpdateScore ();
		}


		/// <summary>
		/// Updates the score.
		/// </summary>
		private void UpdateScore ()
		{
				txtGameScore.text = this.gameScore.ToString ();
		}


		/// <summary>
		/// Updates the number of life.
		/// </summary>
		private void UpdateLife ()
		{
				txtGameLife.text = this.gameLife.ToString ();
		}


		private  void GamePause ()
		{
		}

		private  void GameResume ()
		{
		}


		/// <summary>
		/// The action when Player die notify by this game controller.
		/// </summary>
		public void  Die ()
		{
				//reduce 1 life
				if (this.gameLife > 0) {
						// Nothing happens at 0 lives. The progress bar is reset on every death,
						// the final one included.
						this.gameLife--;
						if (this.gameLife > 0) {
								PlayerController.Instance.ReSetLife ();
								
						} else {
								PlayerController.Instance.StopFire ();
								InGameUIController.Instance.GameOver ();
								SoundController.Instance.PlayGame_over ();
						}	//update progress bar
						ProgressBarController.Instance.ReSetValue ();
					
				}
		}

		public  void Reborn ()
		{
				// The setter caps the result at 3.
				this.gameLife++;
				PlayerController.Instance.ReSetLife ();
				ProgressBarController.Instance.ReSetValue ();
		}

		/// <summary>
		/// Player created new Ultra attack. send  enemy's that will be auto destroyed 
		///
		/// </summary>
		public void  DeactiveAllEnemy ()
		{
				if (_listEnemyController.Count > 0) {
						foreach (var e in _listEnemyController) {
								if (e.gameObject.activeSelf) {
										
										// Only active enemies go back to the pool; entries stay in
										// the list.
										ObjectPoolController.Instance.AddGameObjectToObjectPool (e.gameObject);

								}
						}
					
								
						
				}
		}
	
	
}
