/*
 * On entering the dog's attack state, it marks the dog as attacking and turns on its first attack
 * object. Once the clip has played through, it moves the dog to the Dead animation.
 */
using UnityEngine;

public class AnimatorDogAttack : StateMachineBehaviour {

    private GoodDog curGoodDog;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGoodDog = animator.GetComponentInParent<GoodDog>();
        curGoodDog.curDogState = GoodDog.DogState.Attack;
        curGoodDog.Attacks[0].gameObject.SetActive(true);
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);

        // normalizedTime stays at 1 or more after the first loop, so SetAnimation(Dead) is called
        // on every update until the state is left.
        if (stateInfo.normalizedTime >= 1)
        {
            curGoodDog.SetAnimation(GoodDog.DogState.Dead);
        }
    }
}
