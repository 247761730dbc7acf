/*
 * Animates one icon in two 0.5 s stages with Go tweens. The first stage drops it 50 units in local
 * space. The second either moves it to the end world position or fades the panel alpha to zero,
 * and then the object destroys itself.
 */
using UnityEngine;

/// <summary>
/// 飞出效果
/// </summary>
public class WishingFlyIcon:MonoBehaviour
{
    public UIPanel panel;
    public UISprite icon;
    
    private Vector3 movepos;
    private Vector3 endpos;
    private bool isFly;
    
    public void Move(Vector3 start,Vector3 end, bool _isFly = true){
        this.transform.position = start;
        endpos = end;
        isFly = _isFly;
        // Computed after the start position is set, so the target lies 50 below the start in local
        // space, with z fixed at 1.
        movepos = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y - 50f, 1f);
        VerticalMove();
    }

    private void VerticalMove(){

        GoTweenConfig config = new GoTweenConfig();
        config.setIterations(1);
        config.setEaseType(GoEaseType.CircOut);
        config.localPosition(movepos,false);
        // isFly is read when the drop finishes and chooses the second stage.
        config.onComplete(arg=>{
                if (isFly){
                    PlayFly();
                }
                else{
                    PlayAlpha();
                }
                
             });
        Go.to(this.gameObject.transform, 0.5f,config);
    }
    
    void PlayAlpha()
    {
        Go.to(panel, 0.5f,new GoTweenConfig().floatProp("alpha",0).setEaseType(GoEaseType.Linear).setIterations(1).onComplete(arg=>{
                    Destroy(this.gameObject);
                }));
    }
    
    void PlayFly()
    {
        Go.to(this.gameObject.transform, 0.5f,
              new GoTweenConfig().setIterations(1).setEaseType(GoEaseType.CircOut).position(endpos,false).onComplete(arg=>{
                    Destroy(this.gameObject);
                }));
    }
}
