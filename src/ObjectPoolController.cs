using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps shots in the bullet pool and enemies, explosions and drops in the object pool, parked
/// inactive until taken again. It and what it keeps outlive a scene load.
/// </summary>
public class ObjectPoolController : MonoBehaviour
{
	private static ObjectPoolController _instance;
	public static ObjectPoolController Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<ObjectPoolController> ();
			}
			return _instance;
		}
	}
	List<GameObject> bulletPool = new List<GameObject> ();
	List<GameObject> objectPool = new List<GameObject> ();

	void Awake ()
	{
		if (Instance != this) {
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
	}

	public void AddGameObjectToBulletPool (GameObject obj)
	{
		AddGameObjectToPool (bulletPool, obj);
	}

	public void AddGameObjectToObjectPool (GameObject obj)
	{
		AddGameObjectToPool (objectPool, obj);
	}

	void AddGameObjectToPool (List<GameObject> pool, GameObject obj)
	{
		obj.SetActive (false);
		DontDestroyOnLoad (obj);
		if (!pool.Contains (obj)) {
			pool.Add (obj);
		}
	}

	/// <summary>
	/// A pooled object with the tag, active again, or null when none is parked.
	/// </summary>
	public GameObject GetGameObjectFromObjectPoolByTag (string tag)
	{
		return GetGameObjectFromPoolByTag (objectPool, tag);
	}

	/// <summary>
	/// A parked shot of the prefab's tag, active again at the position, else a new one.
	/// </summary>
	public GameObject GetBulletFromPool (GameObject prefab, Vector3 position)
	{
		GameObject obj = GetGameObjectFromPoolByTag (bulletPool, prefab.tag);
		if (obj == null) {
			return Instantiate (prefab, position, new Quaternion ()) as GameObject;
		}
		obj.transform.position = position;
		return obj;
	}

	GameObject GetGameObjectFromPoolByTag (List<GameObject> pool, string tag)
	{
		foreach (GameObject obj in pool) {
			if (obj != null && !obj.activeSelf && obj.tag == tag) {
				obj.SetActive (true);
				return obj;
			}
		}
		return null;
	}

	public void DisableAllActiveGameObjectInPool ()
	{
		foreach (GameObject obj in bulletPool) {
			if (obj != null && obj.activeSelf)
				obj.SetActive (false);
		}
		foreach (GameObject obj in objectPool) {
			if (obj != null && obj.activeSelf)
				obj.SetActive (false);
		}
	}
}
