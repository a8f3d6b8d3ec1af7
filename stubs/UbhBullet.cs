// Stand-in for Uni Bullet Hell's bullet (UbhBullet): only the component type, which marks a shot the
// bullet-hell pattern owns.
using UnityEngine;

public class UbhBullet : MonoBehaviour {}
