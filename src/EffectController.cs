using UnityEngine;
using AssemblyCSharp;
using System;

/// <summary>
/// Plays pooled explosions and rolls the random drops (power-ups or weapon pickups) that appear
/// where an enemy dies.
/// </summary>
public class EffectController : MonoBehaviour
{

		/// <summary>
		/// The DropItem prefabs.
		/// This object will be instantiate when this enemy died.
		/// It has probability instante.
		/// </summary>
		public GameObject DropItem;
		private static  EffectController _instance;
		/// <summary>
		/// Looked up in the scene on first use and cached; returns null if no EffectController is
		/// in the scene.
		/// </summary>
		public static EffectController Instance {
				get {
						if (_instance == null) {
								_instance = FindObjectOfType (typeof(EffectController)) as EffectController;
						}

						return _instance;
				}
		}

		/// <summary>
		/// The explosion prefabs.
		/// </summary>
		public GameObject Explosion;


		/// <summary>
		/// Instantiates the effect.
		/// Enemy Died
		/// Player Died
		/// Enemy Hitted
		/// </summary>
		/// <param name="pos">Position.</param>
		/// <param name="type">Type.</param>
		public  void DoExplosion (Vector3 pos,Constant.TYPE_OF_EXPLOSION type)
		{


				GameObject obj = ObjectPoolController.Instance.GetGameObjectFromObjectPoolByTag ("Explosion");

				//this gameobject isn't exist in the object pool  so we have to create a new one
				if (obj == null) {
						obj = Instantiate (Explosion, pos, new Quaternion ()) as GameObject;
				} else {
						//if this gameobject exist, assign the position;
						obj.transform.position = pos;


				}
				// Scale is always reset because a pooled explosion may still carry the 0.3 scale
				// set by DoExplosionTiny.
				obj.transform.localScale = Vector3.one;
		
				obj.SendMessage ("SetupExplosion", type);

		}

		public  void DoExplosionTiny (Vector3 pos, Constant.TYPE_OF_EXPLOSION type)
		{
				
				
				GameObject obj = ObjectPoolController.Instance.GetGameObjectFromObjectPoolByTag ("Explosion");
				// Moves the small explosion one unit lower on z than the given position.
				pos.z--;
				//this gameobject isn't exist in the object pool  so we have to create a new one
				if (obj == null) {
						obj = Instantiate (Explosion, pos, new Quaternion ()) as GameObject;
				} else {
						//if this gameobject exist, assign the position;
						obj.transform.position = pos;
						
						
				}
				obj.transform.localScale = new Vector3 (0.3f, 0.3f, 0.3f);
				
				obj.SendMessage ("SetupExplosion", type);
				
		}

		public  void InstantiateDropItem (Vector3 pos)
		{

				// The integer Range excludes its maximum, so this gives -1..9 (11 values): 6 or 7
				// drops a power-up (2 in 11), 9 drops a weapon (1 in 11), and the other 8 values
				// drop nothing.
				int randomstep = UnityEngine.Random.Range (-1, 10);
				if (randomstep > 5 && randomstep < 8)
						InstantiateItem (pos);
				if (randomstep >= 9)
						InstantiateBullet (pos);

		}

		public  void InstantiateItem (Vector3 pos)
		{

				
				// Float Range includes both ends. Shield is about 30%, lighting 10%, triple arrow
				// 20%, double 30% and the top 10% is split further below.
				float randomstep = UnityEngine.Random.Range (0.001f, 1);

				if (randomstep < 0.3f && randomstep >= 0.001f) {
					
						InstantiateItem (pos, Constant.TYPE_OF_ITEM.item_shield);
				} else if (randomstep >= 0.3f && randomstep < 0.4f) {


						InstantiateItem (pos, Constant.TYPE_OF_ITEM.item_bulet_lighting);
				} else if (randomstep >= 0.4f && randomstep < 0.6f) {
						
						InstantiateItem (pos, Constant.TYPE_OF_ITEM.item_bulet_trip_arow);
				} else if (randomstep >= 0.6f && randomstep < 0.9f) {
					
						InstantiateItem (pos, Constant.TYPE_OF_ITEM.item_double);
				} else if (randomstep >= 0.9f) {
						// Gives 0, 1 or 2, so triple is 1 in 3 of that top 10% (about 3.3%
						// overall) and heart takes the rest.
						int triple = UnityEngine.Random.Range (0, 3);
						if (triple == 0) {
								InstantiateItem (pos, Constant.TYPE_OF_ITEM.item_triple);
						} else {
								InstantiateItem (pos, Constant.TYPE_OF_ITEM.item_heart);
						}

				}
		}

		public  void InstantiateBullet (Vector3 pos)
		{
				// Stays 0 if the difficulty matches none of the three cases.
				int  bulletIndex=0;
		
				
				switch (GameStatic.Instance.game_difficult) {
				case Constant.GAME_DIFFICULT.EASY:
						bulletIndex = ReturnRandomTypeOfItemBullet (GameStatic.Instance.currentLevel);
						break;
				case Constant.GAME_DIFFICULT.MEDIUM:
						bulletIndex = ReturnRandomTypeOfItemBullet (GameStatic.Instance.currentLevelMedium);
						break;
				case Constant.GAME_DIFFICULT.HARD:
						bulletIndex = ReturnRandomTypeOfItemBullet (GameStatic.Instance.currentLevelHard);
						break;
				}
				
				// The rolled number is cast straight to an item type, so its range must line up
				// with the weapon entries of TYPE_OF_ITEM.
				InstantiateItem (pos, (Constant.TYPE_OF_ITEM)bulletIndex);
		}

		/// <summary>
		/// Maximums are exclusive. Up to level 10 gives 2..3, 11-20 gives 2..4, 21-30 gives 3..5,
		/// 31-40 gives 4..6, and above 40 gives 5..8. Zero or negative levels fall in the first
		/// band.
		/// </summary>
		public  int ReturnRandomTypeOfItemBullet (int lvl)
		{
				int item = 0;
				if (lvl <= 10) {
						item = UnityEngine.Random.Range (2, 4);
				} else 
				if (lvl > 10 && lvl <= 20) {
						item = UnityEngine.Random.Range (2, 5);
				} else 
				if (lvl > 20 && lvl <= 30) {
						item = UnityEngine.Random.Range (3, 6);
				} else 
				if (lvl > 30 && lvl <= 40) {
						item = UnityEngine.Random.Range (4, 7);
				} else {
						item = UnityEngine.Random.Range (5, 9);
				}
				return item;
		}

		public  void InstantiateItem (Vector3 pos, Constant.TYPE_OF_ITEM t)
		{


				GameObject obj = ObjectPoolController.Instance.GetGameObjectFromObjectPoolByTag ("DropItem");
				
				//this gameobject isn't exist in the object pool  so we have to create a new one
				if (obj == null) {
						obj = Instantiate (DropItem, pos, new Quaternion ()) as GameObject;
				} else {
						//if this gameobject exist, assign the position;
						obj.transform.position = pos;
						
			
				}
				// The sprite is set before the velocity reset. Both messages need a receiver on
				// the drop item.
				obj.SendMessage ("UpdateSprite", t);
				obj.SendMessage ("ResetVelocityNoPara");

		}
	
}
