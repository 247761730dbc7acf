/*
 * Holds a troop texture and count label; onFinished destroys the whole object.
 */
using UnityEngine;

public class TroopCollectAnimation : MonoBehaviour
{
    public UITexture troopTex;
    public UILabel troopCount;

    public void onFinished(){
        Destroy(this.gameObject);
    }
}
