using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// An enemy of a map entry: it waits movingDelayTime[k] and flies to lastPosition[k] for each k,
/// then dives off the bottom. It fires at the ship once it has come in.
/// </summary>
public class EnemyController : MonoBehaviour
{
	public bool _isAlive = false;
	public float maxHp = 20f;
	public float hp = 20f;
	public int score = 10;
	public float speed = 3f;
	public float fireRate = 2f;
	public float botLimit = -6f;
	/// <summary>
	/// The enemy shot prefab, tag "EnemyBullet".
	/// </summary>
	public GameObject Bullet;
	MapEnemyPosition data;
	int step;
	float delay;
	float fireTime;

	public void SetupData (MapEnemyPosition data)
	{
		this.data = data;
		step = 0;
		delay = data.movingDelayTime [0];
		fireTime = fireRate;
		hp = maxHp;
		_isAlive = true;
	}

	void Update ()
	{
		if (!_isAlive)
			return;
		if (delay > 0) {
			delay -= Time.deltaTime;
			return;
		}
		if (step < data.lastPosition.Length) {
			transform.position = Vector3.MoveTowards (transform.position, data.lastPosition [step], speed * Time.deltaTime);
			if (transform.position == data.lastPosition [step] && ++step < data.lastPosition.Length) {
				delay = data.movingDelayTime [step];
			}
		} else {
			transform.position += Vector3.down * speed * Time.deltaTime;
			if (transform.position.y < botLimit) {
				Remove ();
				return;
			}
		}
		if (step > 0 && (fireTime -= Time.deltaTime) <= 0) {
			fireTime = fireRate;
			Fire ();
		}
	}

	void Fire ()
	{
		if (PlayerController.Instance == null)
			return;
		GameObject obj = ObjectPoolController.Instance.GetBulletFromPool (Bullet, transform.position);
		obj.GetComponent<BulletTypeEnemyController> ().SetupDataBullet (Constant.TYPE_OF_ENEMY_BULLET.MONSTER);
		obj.SendMessage ("SetVelocity", (Vector2)(PlayerController.Instance.transform.position - transform.position).normalized);
	}

	void GotBullet (float damage)
	{
		if (!_isAlive)
			return;
		hp -= damage;
		if (hp > 0)
			return;
		EffectController.Instance.DoExplosion (transform.position, Constant.TYPE_OF_EXPLOSION.MONSTER);
		EffectController.Instance.InstantiateDropItem (transform.position);
		if (GameControllerScript.Instance != null)
			GameControllerScript.Instance.AddGameScore (score);
		else
			GameBossController.Instance.AddGameScore (score);
		Remove ();
	}

	/// <summary>
	/// Back to the pool, counted down by the scene's controller.
	/// </summary>
	void Remove ()
	{
		_isAlive = false;
		transform.position = Constant.NULL;
		ObjectPoolController.Instance.AddGameObjectToObjectPool (gameObject);
		if (GameControllerScript.Instance != null)
			GameControllerScript.Instance.ReduceEnemyCount ();
		else
			GameBossController.Instance.ReduceEnemyCount ();
	}
}
