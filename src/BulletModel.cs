/// <summary>
/// An enemy shot or meteor: hp is worn down by player shots, damage is taken from the ship's hp.
/// </summary>
[System.Serializable]
public class BulletModel
{
	public float hp = 10f;
	public float damage = 30f;
}
