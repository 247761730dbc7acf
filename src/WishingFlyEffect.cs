/*
 * Spawns resource icons that fly from groups of scene objects to the matching counter in the
 * resource bar. collectionWish picks the destination, sprite and sound for the resource type and
 * plays the sound once. Play then creates three icons per group for up to count groups, and each
 * icon is animated by WishingFlyIcon.
 */
using UnityEngine;

public class WishingFlyEffect:MonoBehaviour
{
    public WishingFlyIcon flyIconPrefab;

    public void collectionWish(GameObject[] arr, ResourceConstants type, int count = 1){
        GKResource res = MainGame.Instance.chrome.resource;
        Vector3 des = Vector3.zero;
        string spriteName = string.Empty;
        string soundName = string.Empty;
        bool isFly = true;
        switch (type){
            case ResourceConstants.FOOD:
            // The target is the world position of the "ico" child under the label's parent.
            des = res.lblFood.transform.parent.Find("ico").position;
            spriteName = "ico_food";
            soundName = "sfx_food";
            break;
            case ResourceConstants.WOOD:
            des = res.lblWood.transform.parent.Find("ico").position;
            spriteName = "ico_wood";
            soundName = "sfx_wood";
            break;
            case ResourceConstants.ORE:
            des = res.lblOre.transform.parent.Find("ico").position;
            spriteName = "ico_ore";
            soundName = "sfx_ore";
            break;
            case ResourceConstants.STONE:
            des = res.lblStone.transform.parent.Find("ico").position;
            spriteName = "ico_stone";
            soundName = "sfx_stone";
            break;
            // SLIVER sets no destination or sound and turns flying off, so its icons only drop and
            // fade.
            case ResourceConstants.SLIVER:
            spriteName = "ico_sliver";
            isFly = false;
            break;
        }
        SoundManager.Instance.PlaySound(soundName);
        Play(arr,des, spriteName, count, isFly);
    }
    
    private WishingFlyIcon Create(){
        // Each icon is a new instance under the chrome root, with its transform reset and the
        // object set active.
        WishingFlyIcon flyIcon = GameObject.Instantiate(flyIconPrefab) as WishingFlyIcon;
        flyIcon.transform.parent = MainGame.Instance.chrome.transform;
        flyIcon.transform.Reset();
        flyIcon.gameObject.SetActive(true);
        return flyIcon;
    }
    
    private void Play(GameObject[] arr, Vector3 des, string spriteName, int count, bool isFly){
        // 使用酒馆数量定义
        int batchCount = arr.Length / 3;
        for (int i = 0; i < count; i++)
        {
            if (i >= batchCount) // 当值比动画还大时候，不处理
            {
                break;
            }
            
            for (int j = 0; j < 3; j++)
            {
                // 创建一个动画
                WishingFlyIcon wishFlyObj = Create();
                wishFlyObj.icon.spriteName = spriteName;
                
                // 调整层级
                wishFlyObj.panel.depth = 100;
                // 动画效果
                wishFlyObj.Move(arr[i*3+j].transform.position, des, isFly);
            }
        }
    }
}
