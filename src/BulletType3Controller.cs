/*
 * On each enable it takes its sprite name from HomeController's _randomSpace and launches up at
 * speed. After 0.5 s, timed regardless of timeScale, it returns to the bullet pool.
 */
using UnityEngine;
using AssemblyCSharp;
using DG.Tweening;

public class BulletType3Controller : MonoBehaviour
{
	public tk2dSprite spr;
	public Rigidbody2D rd2D;
	public float speed = 7f;

	void OnEnable()
	{
		if(spr.name != HomeController.Instance._randomSpace.ToString())
		{
			spr.SetSprite(HomeController.Instance._randomSpace.ToString());
		}
		rd2D.velocity = gameObject.transform.up * speed;
		DOVirtual.DelayedCall(0.5f, delegate{
			ObjectPoolController.Instance.AddGameObjectToBulletPool(this.gameObject);
		}, true);
	}
}
