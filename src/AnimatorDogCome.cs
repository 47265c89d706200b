/*
 * On entering the dog's arrival state, it marks the dog as arriving. When the clip finishes, it
 * has the dog find a target and lets it move.
 */
using UnityEngine;

public class AnimatorDogCome : StateMachineBehaviour {

    

    private GoodDog curGoodDog;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGoodDog = animator.GetComponentInParent<GoodDog>();
        curGoodDog.curDogState = GoodDog.DogState.Come;

    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);

        // At 1 or more the clip has played once; from then on this runs on every update until the
        // state changes, so GetTarget is called again each time.
        if (stateInfo.normalizedTime >= 1)
        {
            curGoodDog.GetTarget();
            curGoodDog.isCanMoveToTarget = true;
        }
    }
}
