using UnityEngine;

/// <summary>
/// The victory effect: a ring of effect shots sprayed from the gun.
/// </summary>
public class MachineGun : MonoBehaviour
{
	public GameObject EffectBullet;
	public int count = 12;
	public float speed = 4f;

	public void DoVictoryEffect ()
	{
		for (int i = 0; i < count; i++) {
			GameObject obj = Instantiate (EffectBullet, transform.position, new Quaternion ()) as GameObject;
			float angle = i * 2 * Mathf.PI / count;
			obj.GetComponent<Rigidbody2D> ().velocity = new Vector2 (Mathf.Cos (angle), Mathf.Sin (angle)) * speed;
		}
	}
}
