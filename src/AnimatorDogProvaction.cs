/*
 * Sets the parent GoodDog's state to Provaction when this animation state starts, and calls
 * SetDamageToEnemy from the clip's halfway point on.
 */
using UnityEngine;

public class AnimatorDogProvaction : StateMachineBehaviour
{
    GoodDog curGoodDog;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGoodDog = animator.GetComponentInParent<GoodDog>();
        curGoodDog.curDogState = GoodDog.DogState.Provaction;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
        // From halfway (0.5) onward this check holds on every update, not only on the first frame
        // past it.
        if (stateInfo.normalizedTime >= 0.5f)
        {
            curGoodDog.SetDamageToEnemy();
        }
    }
}
