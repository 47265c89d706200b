/*
 * Marks the enemy hurt on entering the state and sends it back to running once the clip has played
 * through.
 */
using UnityEngine;

public class AnimationClownEnemyHurt : StateMachineBehaviour
{
    Enemy curEnemy;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.受伤;

    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // If the state has already moved on, nothing is changed.
        if (stateInfo.normalizedTime >= 1.0f && curEnemy.curState == EnemyState.受伤)
        {
            curEnemy.ChangerEnemyState(EnemyState.跑步);
        }

    }
}
