using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Runs the boss stage. It is won only when the boss has died, enemyCount has gone below zero and
/// no listed enemy is still alive.
/// </summary>
public class GameBossController : MonoBehaviour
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
		/// The Explosion prefabs.
		/// </summary>
		public GameObject Explosion;
		
		

		/// <summary>
		/// The DropItem prefabs.
		/// This object will be instantiate when this enemy died.
		/// It has probability instante.
		/// </summary>
		public GameObject DropItem;
		
		private static GameBossController _instance;
		public static GameBossController Instance {
				get {
						if (_instance == null) {
								_instance = FindObjectOfType (typeof(GameBossController)) as GameBossController;
						}
						
						return _instance;
				}
		}
		
		
		/// <summary>
		/// When set, the next ReduceEnemyCount that leaves enemyCount at or below zero spawns one
		/// more wave and clears the flag.
		/// </summary>
		public bool spawnEnemyPlz = false;

		public bool isBossDied = false;
		

		/// <summary>
		/// SetupData resets this to 0. Victory needs it below zero, so at least one
		/// ReduceEnemyCount must follow setup.
		/// </summary>
		public int enemyCount = 0;
		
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
				// Only the upper bound is clamped: setting 5 stores 3. The life text is refreshed
				// on every set.
				set {
						this._gamelife = value;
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
		void Start ()
		{
				this.SetupData ();
				this.UpdateLife ();
				SetupTxtLevel ();
				ObjectPoolController.Instance.DisableAllActiveGameObjectInPool ();

		}


		private  void SetupTxtLevel ()
		{
		
	
		
				txtLevel.text = "BOSS";}
		
		
	
		
		/// <summary>
		/// Setups the data.
		/// </summary>
		private void SetupData ()
		{
				// A saved life count of 0 is treated as none saved, and the stage starts with 3.
				if (GameStatic.Instance.currentLife != 0) {
						this.gameLife = GameStatic.Instance.currentLife;
				} else {
						this.gameLife = 3;
				}
				
				
		
				this.enemyCount = 0;
				this.isBossDied = false;
		
		
				// The boss map is the level of the chosen difficulty.
				int level = GameStatic.Instance.currentLevel;
				if (GameStatic.Instance.game_difficult == Constant.GAME_DIFFICULT.MEDIUM)
						level = GameStatic.Instance.currentLevelMedium;
				else if (GameStatic.Instance.game_difficult == Constant.GAME_DIFFICULT.HARD)
						level = GameStatic.Instance.currentLevelHard;
				this.ListMapEnemyPosition = Function.GetListEnemyFromMap ("Maps/"+level.ToString());
		}
		

		/// <summary>
		/// Games the start.. Boss Game start
		/// </summary>
		public void GameStart ()
		{
				// Called separately from Start, so control and firing stay off until then.
				PlayerController.Instance.canControll = true;
				PlayerController.Instance.StartFire ();
				BossController.Instance.SpawnEnemy ();


		}
		
		/// <summary>
		/// Checks the game victory.
		/// </summary>
		public void CheckGameVictory ()
		{
				if (isBossDied && enemyCount < 0 && CheckAllEnemyDie ()) {

						//Save Data
						GameStatic.Instance.SaveCurrentGameStatics (gameLife);
						
						//stop player fire
						PlayerController.Instance.isImmortal = true;
						//show up victory
						InGameUIController.Instance.GameVictory ();
						SoundController.Instance.PlayVictory ();
						PlayerController.Instance.StopFire ();

				}
		}

		public bool  CheckAllEnemyDie ()
		{
				// An empty list counts as all dead.
				foreach (var e in _listEnemyController) {
						if (e._isAlive)
								return false;
				}

				return true;

		}


		public void SetBossDied ()
		{
				isBossDied = true;
				// Checked here because the boss may be the last to die after its escorts.
				CheckGameVictory ();

		}

		public void ReduceEnemyCount ()
		{
				this.enemyCount--;
				CheckGameVictory ();
				// Victory is checked before a new wave is spawned. The wave's first moving delay
				// is forced to 6 before SpawnEnemy. The flag is cleared after the spawn, so a
				// request raised inside SpawnEnemy is dropped.
				if (enemyCount <= 0 && spawnEnemyPlz == true) {
						//Now spawn other plane
						ListMapEnemyPosition [listMapEnemyPositionCurrentIndex].movingDelayTime [0] = 6;
						
						BossController.Instance.SpawnEnemy ();
						spawnEnemyPlz = false;
			
				}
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
				// No floor, so the score can go negative.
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
		
		
		private void GamePause ()
		{
		}
		
		private void GameResume ()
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
		
		public void Reborn ()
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
		public void DeactiveAllEnemy ()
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
