// Stand-in for 2D Toolkit's sprite (tk2dSprite): keeps the name of the sprite shown, readable as name.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
    string spriteName = "";
    public new string name { get { return spriteName; } }
    public void SetSprite(string name) { spriteName = name; }
}
