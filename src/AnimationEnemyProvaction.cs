/*
 * Marks the enemy as 挑衅 on entry and sends it back to idle once the clip has played through,
 * unless other code has already changed its state.
 */
using UnityEngine;

//挑衅
public class AnimationEnemyProvaction : StateMachineBehaviour
{
    private Enemy curEnemy;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.挑衅;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1f && curEnemy.curState == EnemyState.挑衅)
        {
            curEnemy.ChangerEnemyState(EnemyState.待机);
        }

    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
