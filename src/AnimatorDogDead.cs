/*
 * Marks the parent GoodDog as Dead when this animation state starts, and calls its SetDead once
 * the clip has finished.
 */
using UnityEngine;

public class AnimatorDogDead : StateMachineBehaviour
{
    GoodDog curGoodDog;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGoodDog = animator.GetComponentInParent<GoodDog>();
        curGoodDog.curDogState = GoodDog.DogState.Dead;        
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
        // normalizedTime 1 is the end of one pass of the clip, so every later update in this state
        // also passes this check.
        if (stateInfo.normalizedTime >= 1)
        {
            curGoodDog.SetDead();
        }
    }
}
