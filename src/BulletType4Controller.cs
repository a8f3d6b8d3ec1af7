/*
 * Enemy-side projectile with its own hit points and a random "m" sprite. Touching a non-immortal
 * Player sends its BulletModel through GotBullet, and touching a Shield destroys it. Each player
 * bullet that hits it subtracts that bullet's damage and is told to destroy itself. At the border
 * it is destroyed and its hp is refilled for reuse.
 */
using UnityEngine;
using AssemblyCSharp;

public class BulletType4Controller : MonoBehaviour
{
	public Rigidbody2D rd2D;
	public tk2dSprite sprite;
	[SerializeField]
	public BulletModel bm = new BulletModel(); 
	public float speed = 7f;
	public int[] Hp;
	public float botLimit = -9f;

	void OnEnable()
	{
		// The integer Random.Range excludes its max, so sprite names run from m1 to m4.
		int random = Random.Range(1,5);
		string typeName = "m" + random.ToString();
		sprite.SetSprite(typeName);
	}

	void SetVelocity (Vector2 velocityNormalize) 
	{
		// Speed is rerolled between 0.5 and 4 on every call, so the argument sets only the
		// direction.
		speed = Random.Range(0.5f, 4f);
		rd2D.velocity = new Vector2(velocityNormalize.x * speed, velocityNormalize.y * speed);
	}

	void ResetVelocityNoPara () 
	{
		// The -0.5 factor reverses local up at half speed: with speed 7 it falls at 3.5 units per
		// second.
		rd2D.velocity = gameObject.transform.up * speed * -0.5f;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag.Equals("Player")) {
			if(!PlayerController.Instance.isImmortal){
				other.gameObject.SendMessage("GotBullet", bm);
				EffectController.Instance.DoExplosionTiny(this.gameObject.transform.position, Constant.TYPE_OF_EXPLOSION.SHIP);
				DestroyBullet();
			}
		} else if (other.tag.Equals("Shield")) {
			EffectController.Instance.DoExplosionTiny(this.gameObject.transform.position, Constant.TYPE_OF_EXPLOSION.MONSTER);
			DestroyBullet();
		} else if (other.tag.Equals("Bullet1")) {
			bm.hp -= other.GetComponent<BulletType1Controller>().damage;
			if(EffectController.Instance != null){
				EffectController.Instance.DoExplosionTiny(this.gameObject.transform.position, Constant.TYPE_OF_EXPLOSION.MONSTER);
			}
			// Strict less-than: with hp 7, a hit of damage 7 leaves hp at 0, and the projectile
			// survives until the next hit.
			if(bm.hp < 0){
				DestroyBullet();
			}
			other.gameObject.SendMessage("DestroyBullet");
		} else if (other.tag.Equals("BoderDeathBullet")) {
			DestroyBullet();
			//Get Current Bullet level of Player
			if(PlayerController.Instance != null){
				// This is the only refill in this class, so the next reuse starts with the hp
				// matching the player's bullet level at this moment.
				bm.hp = Hp[PlayerController.Instance.pM.currentBullet-1];
			}
		}
	}

	public void DestroyBullet(){
		transform.position =Constant.NULL;
		rd2D.velocity = Vector2.zero;
		// Add to Pool
		if(gameObject.GetComponent<UbhBullet>() == null){
			ObjectPoolController.Instance.AddGameObjectToBulletPool(gameObject);
		}
	}
}
