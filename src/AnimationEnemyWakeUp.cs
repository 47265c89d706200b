/*
 * After the get-up clip finishes, and only if nothing else has changed the state, the enemy is
 * allowed to move toward the player again and is switched to walking.
 */
using UnityEngine;

public class AnimationEnemyWakeUp : StateMachineBehaviour
{
    private Enemy curEnemy;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.起身;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1f && curEnemy.curState == EnemyState.起身)
        {
            curEnemy.isCanMoveToPlayer = true;
            curEnemy.ChangerEnemyState(EnemyState.行走);
        }
    }
}
