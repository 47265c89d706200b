/*
 * Marks the parent Enemy as 跑步 whenever this animator state is entered; nothing runs per frame.
 */
using UnityEngine;

public class AnimationEnemyRun : StateMachineBehaviour
{
    private Enemy curEnemy;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.跑步;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
