using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Spawns the waves of a normal level's map at GameControllerScript's spanwer.
/// </summary>
public class DemoSpawnerEnemyController : MonoBehaviour
{
	private static DemoSpawnerEnemyController _instance;
	public static DemoSpawnerEnemyController Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<DemoSpawnerEnemyController> ();
			}
			return _instance;
		}
	}
	/// <summary>
	/// The enemy prefab, tag "Enemy".
	/// </summary>
	public GameObject Enemy;

	/// <summary>
	/// Spawns the next wave and asks for another while map entries remain.
	/// </summary>
	public void SpawnEnemy ()
	{
		GameControllerScript gc = GameControllerScript.Instance;
		int next = SpawnWave (gc.ListMapEnemyPosition, gc.listMapEnemyPositionCurrentIndex, Enemy, gc.spanwer.transform.position, gc._listEnemyController);
		gc.enemyCurrent += next - gc.listMapEnemyPositionCurrentIndex;
		gc.listMapEnemyPositionCurrentIndex = next;
		gc.spawnEnemyPlz = next < gc.ListMapEnemyPosition.Count;
	}

	/// <summary>
	/// A wave is the run of entries from index on that share one typeOfEnemy. Each entry gets an
	/// enemy, from the object pool or the prefab, added to list. Returns the index after the wave.
	/// </summary>
	public static int SpawnWave (List<MapEnemyPosition> map, int index, GameObject prefab, Vector3 position, List<EnemyController> list)
	{
		Constant.TYPE_OF_ENEMY type = map [index].typeOfEnemy;
		for (; index < map.Count && map [index].typeOfEnemy == type; index++) {
			GameObject obj = ObjectPoolController.Instance.GetGameObjectFromObjectPoolByTag ("Enemy");
			if (obj == null) {
				obj = Instantiate (prefab, position, new Quaternion ()) as GameObject;
			} else {
				obj.transform.position = position;
			}
			EnemyController e = obj.GetComponent<EnemyController> ();
			e.SetupData (map [index]);
			list.Add (e);
		}
		return index;
	}
}
