/*
 * Represents a building slot: its id comes from the GameObject name, it parents one BaseBuilding,
 * and it turns taps into highlight effects and messages sent up the hierarchy. AddHitEffect starts
 * the highlight and either sends the click at once or, for ground slots and calls with a callback,
 * leaves it to LateUpdate. LateUpdate waits for the shared FadeInAndOut to finish and then invokes
 * the callback or sends ClickSlot. RemoveHightLight ends that wait.
 */
using UnityEngine;

public class Slot : MonoBehaviour
{
    public virtual int Id
    {
        get
        {
            // A name that is not an integer gives -100, so "12" gives 12 and "slot" gives -100.
            int tempId = 0;
            if (int.TryParse(transform.name, out tempId))
            {
                return tempId;
            }
            return -100;
        }
    }
    public bool Visible
    {
        get
        {
            return gameObject.activeInHierarchy;
        }
        set
        {
            // The check reads activeInHierarchy, so under an inactive parent setting true still
            // calls SetActive(true) while the slot stays hidden.
            if (gameObject.activeInHierarchy != value)
            {
                gameObject.SetActive(value);
            }
        }
    }
    /// <summary>
    /// Static, so all slots share one effect instance, created on first use by whichever highlight
    /// method runs first.
    /// </summary>
    private static FadeInAndOut hitEffect; // 高亮动画
    /// <summary>
    /// Set by AddHitEffect and cleared when LateUpdate delivers the click or when RemoveHightLight
    /// runs; while it is set, LateUpdate advances the shared effect.
    /// </summary>
    private bool isHitted; // 是否被点击
    public virtual bool isGround
    {
        get
        {
            // An empty slot is not ground; ground means the held building's type_id equals
            // BuildingConstants.GROUND.
            return Building != null && Building.type_id == (int)BuildingConstants.GROUND;
        }
    }
    private BaseBuilding _building;
    public BaseBuilding Building
    {
        get
        {
            return _building;
        }
    }
    public void AddBuilding(BaseBuilding element, bool resetPosition = true)
    {
        element.transform.parent = transform;
        if (resetPosition)
        {
            element.transform.Reset();

            // GetComponentInParent checks the element itself and then its parents, which now
            // include this slot.
            Slot tempSlot = element.GetComponentInParent<Slot>();
            if (element.type_id == (int)BuildingConstants.GROUND)
            {
                if (tempSlot.Id >= 100)
                {
                    element.transform.localPosition = Vector3.zero;                    
                }
                else
                {
                    element.transform.localPosition = Vector3.zero;                    
                }
                // Only ground buildings go through fixLayer.
                fixLayer(tempSlot.Id, element);
            }
            else
            {
                if (tempSlot.Id < 100)
                {
                    // 只有内城需要改变建筑位置
                    if (element.type_id == (int)BuildingConstants.CASTLE)
                    {
                        element.transform.localPosition = Vector3.zero;                        
                    }
                    else
                    {
                        element.transform.localPosition = Vector3.zero;                        
                    }
                }
            }
        }
        // _building is stored even when resetPosition is false.
        _building = element;
    }
    private void fixLayer(int slodId, BaseBuilding element){
        // Slot id 7 sets the DepthAdjust sorting order of the building's child named "Slot" to 1;
        // other ids change nothing.
        if(slodId == 7){ // 联盟
            if (element != null && element.transform != null){
                Transform obj = element.transform.Find("Slot");
                if(obj!=null){
                    DepthAdjust adjust = obj.GetComponent<DepthAdjust>();
                    if(adjust!=null){
                        adjust.setorder = true;
                        adjust.sortingOrder = 1;
                    }
                }
            }
            
        }
    }
    public void RemoveBuilding()
    {
        // DestroyImmediate removes the child at once, so childCount drops and the loop ends; a
        // deferred Destroy would keep index 0 occupied.
        while (transform.childCount > 0)
        {
            GameObject obj = transform.GetChild(0).gameObject;
            DestroyImmediate(obj);
            obj = null;
        }
    }
    void LateUpdate()
    {
        if (hitEffect != null && isHitted)
        {
            hitEffect.Update();

            // 判断是否是地块，是否主城移动，是否联盟移动，是地块播放动画再回复，不是立马回复
            if (isGround || callBack!=null)
            {
                if (hitEffect.finished())
                {
                    isHitted = false;
                    // A callback takes the place of the ClickSlot message.
                    if (callBack != null)
                    {
                        callBack();
                    }
                    else
                    {
                        // 分发点击事件
                        SendMessageUpwards("ClickSlot", Id);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Replaced by each AddHitEffect call; null means the click is reported by SendMessageUpwards
    /// instead.
    /// </summary>
    private System.Action callBack;
    
    // 设置动画
    public void AddHightLight(GameObject hitObj)
    {
        if (hitEffect == null)
        {
            hitEffect = new FadeInAndOut();
        }
        hitEffect.AddHightLight(hitObj, true);
    }
    // 取消动画
    public void RemoveHightLight(GameObject hitObj)
    {
        if (hitEffect == null)
        {
            hitEffect = new FadeInAndOut();
        }
        hitEffect.RemoveHightLight(hitObj);
        isHitted = false;
        this.hitObj = null;
    }
    public GameObject hitObj { get; private set; }
    
    // 设置点击的动画效果
    public void AddHitEffect(GameObject hitObj, bool isCenter=false, System.Action callBack=null)
    {
        this.callBack = callBack;
        // PreClick goes out before any highlight starts, and DontRequireReceiver means no handler
        // is needed for it.
        SendMessageUpwards("PreClick", SendMessageOptions.DontRequireReceiver);
        if (hitEffect == null)
        {
            hitEffect = new FadeInAndOut();
        }
        isHitted = true;

        // 传入需要返回的时候，直接放大缩小动画效果就好了
        if (callBack != null)
        {
            // With a callback the second argument is false; without one it is true only for
            // non-ground slots.
            hitEffect.AddHightLight(hitObj, false);
        }
        else
        {
            hitEffect.AddHightLight(hitObj, !isGround);
        }
        this.hitObj = hitObj;
        // 如果不是地块再发送点击事件
        if (!isGround && this.callBack == null)
        {
            // These messages use the default SendMessageOptions, which require a receiver
            // somewhere up the hierarchy.
            if (isCenter)
            {
                SendMessageUpwards("ClickSlotCenter", Id);
            }
            else
            {
                SendMessageUpwards("ClickSlot", Id);
            }
        }        
    }
}
