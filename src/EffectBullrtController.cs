/*
 * At Start it shows a random sprite from b1 to b6, since the max 7 is excluded.
 */
using UnityEngine;

public class EffectBullrtController : MonoBehaviour
{
	public tk2dSprite sprite;
	void Start () {
		int random = Random.Range(1,7);
		string typeName = "b" + random.ToString();
		sprite.SetSprite(typeName);
	}
}
