/*
 * Enemy bullet that chooses a random sprite "b1" to "b4" on enable. SetupDataBullet then sets its
 * damage and hp according to whether a boss or a monster fired it. Collision handling parallels
 * BulletType4Controller: player hits send the BulletModel, shields destroy it, player bullets wear
 * down its hp, and the border destroys it and refills hp.
 */
using UnityEngine;
using AssemblyCSharp;

public class BulletTypeEnemyController : MonoBehaviour
{
	public Rigidbody2D rd2D;
	public tk2dSprite sprite;
	[SerializeField]
	public BulletModel bm = new BulletModel(); 
	public float speed = 7f;
	public int[] Hp; 
	public float botLimit = -9f;

	void OnEnable() {
		int random = Random.Range(1,5);
		string typeName = "b" + random.ToString();
		sprite.SetSprite(typeName);
	}

	/// <summary>
	/// Must be called after OnEnable, because the BOSS branch replaces the sprite chosen there. The
	/// BOSS branch reads PlayerController.Instance without a check, so the player must exist.
	/// MONSTER keeps its old hp when there is no player.
	/// </summary>
	public void SetupDataBullet(Constant.TYPE_OF_ENEMY_BULLET type){
		switch(type){
		case Constant.TYPE_OF_ENEMY_BULLET.BOSS:
			bm.damage = 50;
			bm.hp = Hp[PlayerController.Instance.pM.currentBullet - 1];
			// Integer Random.Range(5, 7) gives 5 or 6, so boss bullets show b5 or b6.
			int random = Random.Range(5, 7);
			string typeName = "b" + random.ToString();
			sprite.SetSprite(typeName);
			break;
		case Constant.TYPE_OF_ENEMY_BULLET.MONSTER:
			bm.damage = 30;
			//Get Current Bullet level of Player
			if(PlayerController.Instance != null){
				bm.hp = Hp[PlayerController.Instance.pM.currentBullet - 1];
			}
			break;
		}
	}

	void SetVelocity (Vector2 velocityNormalize) 
	{
		speed = Random.Range(0.5f, 4f);
		rd2D.velocity = new Vector2(velocityNormalize.x * speed, velocityNormalize.y * speed);
	}

	void ResetVelocityNoPara () 
	{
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
			// Player bullet level 2 with BulletDamage[1] = 10 takes 10 hp off per hit. The damage
			// is read before that bullet is told to DestroyBullet.
			bm.hp -= other.GetComponent<BulletType1Controller>().damage;
			if(EffectController.Instance != null){
				EffectController.Instance.DoExplosionTiny(this.gameObject.transform.position, Constant.TYPE_OF_EXPLOSION.MONSTER);
			}
			other.gameObject.SendMessage("DestroyBullet");
			// hp must go below zero; a hit that leaves exactly 0 does not destroy it.
			if(bm.hp < 0){
				DestroyBullet();
			}
		} else if (other.tag.Equals("BoderDeathBullet")) {
			DestroyBullet();
			//Get Current Bullet level of Player
			if(PlayerController.Instance != null){
				// Refilled after parking, so the next SetupDataBullet or reuse starts from the
				// current bullet level's value.
				bm.hp = Hp[PlayerController.Instance.pM.currentBullet - 1];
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
