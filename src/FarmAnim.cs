/*
 * Switches an Animator back and forth between the configured work state and idle with delayed
 * Invoke calls. Each switch fires a trigger named after the enum value. Scheduling starts on
 * enable and is cancelled on disable.
 */
using UnityEngine;

public class FarmAnim : MonoBehaviour
{
    public enum AnimState
    {
        idle,
        mining, //挖矿
        cutting, //砍树
    }
    public AnimState state;
    private AnimState currentState;
    public Animator animator;
    public float walkTime = 30f;
    public float idleTime = 5f;

    public void Start()
    {
        SetState();
    }

    public void OnEnable()
    {
        SetState();
    }

    public void OnDisable()
    {        
        animator.enabled = false;
        if (IsInvoking("UpdateState")){
            CancelInvoke("UpdateState");
        }
    }

    private void SetState()
    {        
        animator.enabled = true;
        currentState = state;
        animator.SetTrigger(state.ToString());
        // Start and OnEnable both run on first activation; this check keeps just one UpdateState
        // pending.
        if (!IsInvoking("UpdateState")){
            Invoke("UpdateState", walkTime);
        }
        
    }

    private void UpdateState()
    {
        CancelInvoke("UpdateState");
        if (currentState == AnimState.idle)
        {
            currentState = state;
            // Random.Range with int arguments excludes the upper bound, so walkTime 30 gives 31 to
            // 39 seconds and idleTime 5 gives 6 to 9.
            Invoke("UpdateState", walkTime + UnityEngine.Random.Range(1, 10));            
        }
        else
        {
            currentState = AnimState.idle;
            Invoke("UpdateState", idleTime + UnityEngine.Random.Range(1, 5));
        }
        animator.SetTrigger(currentState.ToString());
    }
}
