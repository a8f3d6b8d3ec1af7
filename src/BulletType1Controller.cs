/*
 * Drives a pooled player bullet. On Start and on every enable it takes its sprite and damage from
 * the player's current bullet level, then launches along its local up axis at speed. Hitting an
 * Enemy or Boss spawns a tiny explosion, sends GotBullet with the damage, then parks the bullet at
 * Constant.NULL2, stops it and returns it to the bullet pool. Reaching BoderDeathBullet does the
 * same without dealing damage.
 */
using UnityEngine;
using AssemblyCSharp;

[RequireComponent(typeof (Rigidbody2D))]
public class BulletType1Controller : MonoBehaviour {
    public Rigidbody2D rd2D;
    /// <summary>
    /// Indexed by currentBullet - 1: bullet level 3 reads BulletDamage[2], so there must be one
    /// entry per bullet level.
    /// </summary>
    public int[] BulletDamage;
    public tk2dSprite sprite;
    [SerializeField]
    public float speed = 7f;
    public float damage = 7f;
    public float topLimit = 9f;

    void Start() {
        SetBullet();
        rd2D.velocity = gameObject.transform.up * speed;
    }

    void SetBullet() {
        if (PlayerController.Instance != null) {
            // Sprite names must equal the level number as text, for example "3". The comparison
            // skips SetSprite when that sprite is already shown.
            if (sprite.name != PlayerController.Instance.pM.currentBullet.ToString()) {
                sprite.SetSprite(PlayerController.Instance.pM.currentBullet.ToString());
            }
            // When PlayerController.Instance is null, damage keeps its last value, which starts at
            // 7.
            damage = BulletDamage[PlayerController.Instance.pM.currentBullet - 1];
        }
    }

    public void OnEnable() {
        ResetVelocity();
    }

    void ResetVelocity() {
        SetBullet();
        rd2D.velocity = gameObject.transform.up * speed;
    }

    /// <summary>
    /// Scales the given direction by speed, so a unit vector moves the bullet at exactly speed.
    /// </summary>
    void SetVelocity(Vector2 velocityNormalize) {
        SetBullet();
        rd2D.velocity = new Vector2(velocityNormalize.x * speed, velocityNormalize.y * speed);
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.tag.Equals("Enemy") || other.tag.Equals("Boss")) {
            if (other.tag.Equals("Enemy")) {
                EffectController.Instance.DoExplosionTiny(gameObject.transform.position, Constant.TYPE_OF_EXPLOSION.MONSTER);
            } else {
                EffectController.Instance.DoExplosionTiny(gameObject.transform.position, Constant.TYPE_OF_EXPLOSION.BOSS);
            }
            other.gameObject.SendMessage("GotBullet", damage);
            // Moved off-screen and stopped so it sits idle in the pool until its next enable
            // relaunches it.
            transform.position = Constant.NULL2;
            rd2D.velocity = Vector2.zero;
            // Add to Pool
            ObjectPoolController.Instance.AddGameObjectToBulletPool(gameObject);
        } else if (other.tag.Equals("BoderDeathBullet")) {
            transform.position = Constant.NULL2;
            rd2D.velocity = Vector2.zero;
            ObjectPoolController.Instance.AddGameObjectToBulletPool(gameObject);
        }
    }

    /// <summary>
    /// The enemy bullet controllers call this by name through SendMessage, so it can stay private.
    /// </summary>
    void DestroyBullet() {
        transform.position = Constant.NULL2;
        rd2D.velocity = Vector2.zero;
        ObjectPoolController.Instance.AddGameObjectToBulletPool(gameObject);
    }
}
