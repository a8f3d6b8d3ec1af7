/*
 * Pooled item pickup. Each enable schedules a return to the object pool after 10 seconds, and
 * disable kills that tween so a stale timer cannot pool the reused object. UpdateSprite stores the
 * item type and shows the sprite named after it.
 */
using UnityEngine;
using AssemblyCSharp;
using DG.Tweening;

public class DropItemController : MonoBehaviour {
    public tk2dSprite sprite;
    public Rigidbody2D rd2D;
    public Constant.TYPE_OF_ITEM type;

    Tween t;

    void OnEnable() {
        t = DOVirtual.DelayedCall(10, () =>{
            transform.position = Constant.NULL2;
            ObjectPoolController.Instance.AddGameObjectToObjectPool(this.gameObject);
        }, false);
    }
    void ResetVelocityNoPara () 
    {
        // Falls at 2.5 units per second (5 × -0.5) along reversed local up.
        rd2D.velocity = gameObject.transform.up * 5 * -0.5f;
    }

    void OnDisable(){
        if(t != null){
            t.Kill();
            t = null;
        }
    }

    public void UpdateSprite(Constant.TYPE_OF_ITEM type){
        this.type = type;
        sprite.SetSprite(type.ToString());
    }
}
