using UnityEngine;
using AssemblyCSharp;
using DG.Tweening;

/// <summary>
/// The boss (tag "Boss") and the escort waves of the boss stage. It starts the stage once the
/// "BOSS" title has shown, comes in on the first SpawnEnemy, then fires boss shots and meteors
/// at the ship until it dies.
/// </summary>
public class BossController : MonoBehaviour
{
	private static BossController _instance;
	public static BossController Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<BossController> ();
			}
			return _instance;
		}
	}
	public float hp = 300f;
	public float speed = 2f;
	public float startDelay = 2f;
	public Vector3 stopPosition = new Vector3 (0, 3.5f, 0);
	/// <summary>
	/// The escort prefab, tag "Enemy".
	/// </summary>
	public GameObject Enemy;
	/// <summary>
	/// The boss shot prefab (BulletTypeEnemyController) and the meteor prefab (BulletType4Controller).
	/// </summary>
	public GameObject Bullet;
	public GameObject Meteor;
	public float fireRate = 1f;
	public float meteorRate = 3f;
	bool isComing = false;
	bool isDied = false;
	float fireTime;
	float meteorTime;

	void Start ()
	{
		DOVirtual.DelayedCall (startDelay, GameBossController.Instance.GameStart, false);
	}

	/// <summary>
	/// The boss comes on the first call; every call brings the next escort wave of the map.
	/// </summary>
	public void SpawnEnemy ()
	{
		isComing = true;
		GameBossController gc = GameBossController.Instance;
		int next = DemoSpawnerEnemyController.SpawnWave (gc.ListMapEnemyPosition, gc.listMapEnemyPositionCurrentIndex, Enemy, gc.spanwer.transform.position, gc._listEnemyController);
		gc.enemyCount += next - gc.listMapEnemyPositionCurrentIndex;
		gc.listMapEnemyPositionCurrentIndex = next;
		gc.spawnEnemyPlz = next < gc.ListMapEnemyPosition.Count;
	}

	void Update ()
	{
		if (!isComing || isDied)
			return;
		if (transform.position != stopPosition) {
			transform.position = Vector3.MoveTowards (transform.position, stopPosition, speed * Time.deltaTime);
			return;
		}
		if ((fireTime -= Time.deltaTime) <= 0) {
			fireTime = fireRate;
			GameObject obj = Fire (Bullet);
			obj.GetComponent<BulletTypeEnemyController> ().SetupDataBullet (Constant.TYPE_OF_ENEMY_BULLET.BOSS);
		}
		if ((meteorTime -= Time.deltaTime) <= 0) {
			meteorTime = meteorRate;
			Fire (Meteor);
		}
	}

	GameObject Fire (GameObject prefab)
	{
		GameObject obj = ObjectPoolController.Instance.GetBulletFromPool (prefab, transform.position);
		obj.SendMessage ("SetVelocity", (Vector2)(PlayerController.Instance.transform.position - transform.position).normalized);
		return obj;
	}

	void GotBullet (float damage)
	{
		if (!isComing || isDied)
			return;
		hp -= damage;
		if (hp > 0)
			return;
		isDied = true;
		EffectController.Instance.DoExplosion (transform.position, Constant.TYPE_OF_EXPLOSION.BOSS);
		gameObject.SetActive (false);
		GameBossController.Instance.SetBossDied ();
		GameBossController.Instance.ReduceEnemyCount ();
	}
}
