using UnityEngine;

/// <summary>
/// The home screen: a ship chosen at random at each visit fires its own shots.
/// </summary>
public class HomeController : MonoBehaviour
{
	private static HomeController _instance;
	public static HomeController Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<HomeController> ();
			}
			return _instance;
		}
	}
	/// <summary>
	/// The ship shown, 1 to 6 as TYPE_OF_PLAYER; its number names the shot sprite.
	/// </summary>
	public int _randomSpace = 1;
	/// <summary>
	/// The shot prefab, tag "Bullet3".
	/// </summary>
	public GameObject Bullet;
	public float fireRate = 0.2f;
	float fireTime = 0f;

	void Awake ()
	{
		_randomSpace = Random.Range (1, 7);
	}

	void Update ()
	{
		fireTime -= Time.deltaTime;
		if (fireTime > 0)
			return;
		fireTime = fireRate;
		ObjectPoolController.Instance.GetBulletFromPool (Bullet, transform.position);
	}
}
