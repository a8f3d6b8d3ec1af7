using UnityEngine;
using AssemblyCSharp;
using DG.Tweening;

/// <summary>
/// The Explosion prefab's receiver: shows the explosion for its type, then goes back to the pool.
/// </summary>
public class ExplosionController : MonoBehaviour
{
	public tk2dSprite sprite;
	public float time = 0.5f;

	void SetupExplosion (Constant.TYPE_OF_EXPLOSION type)
	{
		sprite.SetSprite ("explosion_" + type.ToString ());
		DOVirtual.DelayedCall (time, () => {
			transform.position = Constant.NULL2;
			ObjectPoolController.Instance.AddGameObjectToObjectPool (gameObject);
		}, false);
	}
}
