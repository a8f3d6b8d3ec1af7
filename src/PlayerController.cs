using UnityEngine;
using AssemblyCSharp;
using DG.Tweening;

/// <summary>
/// The ship's hp and shot level; currentBullet starts at 1, indexes BulletDamage and Hp and names
/// the shot sprite.
/// </summary>
[System.Serializable]
public class PlayerModel
{
	public float hp = 100f;
	public int currentBullet = 1;
}

/// <summary>
/// The ship: follows the pointer while canControll, fires while on, takes enemy shots and picks up
/// drop items.
/// </summary>
public class PlayerController : MonoBehaviour
{
	private static PlayerController _instance;
	public static PlayerController Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<PlayerController> ();
			}
			return _instance;
		}
	}
	public PlayerModel pM = new PlayerModel ();
	public float maxHp = 100f;
	public bool isImmortal = false;
	public bool canControll = false;
	public bool isBossScene = false;
	public Rigidbody2D rd2D;
	/// <summary>
	/// The shot prefab, tag "Bullet1".
	/// </summary>
	public GameObject Bullet;
	public GameObject Shield;
	public float speed = 10f;
	public float fireRate = 0.2f;
	public float shieldTime = 5f;
	public float gunSpace = 0.3f;
	/// <summary>
	/// Shots at a time; a fan spreads them instead of setting them side by side.
	/// </summary>
	public int gunCount = 1;
	public bool isFan = false;
	bool isFire = false;
	float fireTime = 0f;
	Tween tShield;

	void Update ()
	{
		if (canControll && Input.GetMouseButton (0)) {
			transform.position = Vector3.MoveTowards (transform.position, Input.mousePosition, speed * Time.deltaTime);
		}
		if (!isFire)
			return;
		fireTime -= Time.deltaTime;
		if (fireTime > 0)
			return;
		// The lighting item doubles the rate while the laser beam plays.
		fireTime = SoundController.Instance.laser_beamPlaying ? fireRate / 2 : fireRate;
		for (int i = 0; i < gunCount; i++) {
			Fire (i - (gunCount - 1) / 2f);
		}
	}

	void Fire (float side)
	{
		Vector3 pos = transform.position + new Vector3 (isFan ? 0 : side * gunSpace, 0.5f, 0);
		GameObject obj = ObjectPoolController.Instance.GetBulletFromPool (Bullet, pos);
		if (isFan) {
			obj.SendMessage ("SetVelocity", new Vector2 (side * 0.3f, 1).normalized);
		}
	}

	public void StartFire ()
	{
		isFire = true;
	}

	public void StopFire ()
	{
		isFire = false;
	}

	public void ReSetLife ()
	{
		pM.hp = maxHp;
		InGameUIController.Instance.HideBrokenScene ();
	}

	/// <summary>
	/// Flies off the top of the screen.
	/// </summary>
	public void DoVictory ()
	{
		canControll = false;
		rd2D.velocity = Vector2.up * speed;
	}

	void GotBullet (BulletModel bm)
	{
		pM.hp -= bm.damage;
		ProgressBarController.Instance.UpdateProgressBar (pM.hp / maxHp);
		InGameUIController.Instance.ShowBrokenScene ();
		if (pM.hp <= 0) {
			if (isBossScene)
				GameBossController.Instance.Die ();
			else
				GameControllerScript.Instance.Die ();
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (!other.tag.Equals ("DropItem"))
			return;
		Constant.TYPE_OF_ITEM type = other.GetComponent<DropItemController> ().type;
		switch (type) {
		case Constant.TYPE_OF_ITEM.item_heart:
			if (isBossScene)
				GameBossController.Instance.gameLife++;
			else
				GameControllerScript.Instance.gameLife++;
			break;
		case Constant.TYPE_OF_ITEM.item_shield:
			Shield.SetActive (true);
			if (tShield != null)
				tShield.Kill ();
			tShield = DOVirtual.DelayedCall (shieldTime, () => {
				Shield.SetActive (false);
			}, false);
			break;
		case Constant.TYPE_OF_ITEM.item_double:
			SetGun (2, false);
			break;
		case Constant.TYPE_OF_ITEM.item_triple:
			SetGun (3, false);
			break;
		case Constant.TYPE_OF_ITEM.item_bulet_trip_arow:
			SetGun (3, true);
			break;
		case Constant.TYPE_OF_ITEM.item_bulet_lighting:
			SoundController.Instance.PlayLaser_beam ();
			break;
		case Constant.TYPE_OF_ITEM.item_null:
			break;
		default:
			// item_bulet_2 to item_bulet_8 carry their shot level as their value.
			pM.currentBullet = (int)type;
			break;
		}
		other.transform.position = Constant.NULL2;
		ObjectPoolController.Instance.AddGameObjectToObjectPool (other.gameObject);
	}

	void SetGun (int count, bool fan)
	{
		gunCount = count;
		isFan = fan;
	}
}
