/*
 * While walking, a boss in violent mode plays the animation at violentSpeedAdd as the animator
 * speed, and at speed 1 otherwise. Leaving the state always resets the speed to 1, so the next
 * clips are not sped up.
 */
using UnityEngine;

public class AnimationEnemyWalk : StateMachineBehaviour
{
    private Enemy curEnemy;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.行走;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (curEnemy.isBoss)
        {
            // Relies on isBoss being set only on BossEnemy objects, because the as cast yields
            // null for any other type.
            BossEnemy boss = curEnemy as BossEnemy;
            if (boss.isVoilent)
            {
                animator.speed = boss.violentSpeedAdd;
            }
            else
            {
                animator.speed = 1f;
            }
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = 1f;
    }
}
