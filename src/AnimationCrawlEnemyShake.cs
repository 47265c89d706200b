/*
 * Animator state behaviour for an enemy's shake clip. On entry it marks the parent Enemy as 抖动,
 * hides its attacks, halts it and lets its attack cooldown run. Once the clip has played through
 * and a two-second timer has also run out, it picks the next state and lifts the halt. Leaving the
 * state sends the enemy to 攻击 if it has reached its goal, and to 行走 otherwise.
 */
using UnityEngine;

public class AnimationCrawlEnemyShake : StateMachineBehaviour
{
    private Enemy curEnemy;
    /// <summary>
    /// Counts down over updates and is reset to 2 only when the recovery branch fires, so a later
    /// entry after an early exit starts from the value that was left.
    /// </summary>
    private float shakeWaitTm = 2f;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.抖动;
        curEnemy.HideAllAttack();
        curEnemy.SetEnemyStop(true);
        //受伤后会抖肩, 这时有概率会投技能
        if (!curEnemy.isCanReduceAttackCd)
        {
            curEnemy.isCanReduceAttackCd = true;
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        shakeWaitTm -= Time.deltaTime;
        // All three conditions must hold: the clip has played once, no other code has changed the
        // state, and the wait has elapsed. For example, a 0.5 s clip still holds the enemy here
        // for about 2 s in total.
        if (stateInfo.normalizedTime >= 1f && curEnemy.curState == EnemyState.抖动&&shakeWaitTm<=0)
        {
            shakeWaitTm = 2f;
            if (curEnemy.isArriveGoal || !curEnemy.isAttackPlay)
            {
                curEnemy.ChangerEnemyState(EnemyState.待机);
            }
            else
            {
                if (!curEnemy.isCanMoveToPlayer)
                {
                    curEnemy.isCanMoveToPlayer = true;
                }
                if (!curEnemy.isLegBroken)
                {
                    // Resumes the state saved before the halt; a broken leg forces walking
                    // instead.
                    curEnemy.ChangerEnemyState(curEnemy.stopBeforeState);
                }else
                {
                    curEnemy.ChangerEnemyState(EnemyState.行走);
                }
            }
            curEnemy.SetEnemyStop(false);
            curEnemy.HurtOverDoThing();
        }
    }


    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (curEnemy.isArriveGoal)
        {
            curEnemy.ChangerEnemyState(EnemyState.攻击);
        }
        else
        {
            curEnemy.ChangerEnemyState(EnemyState.行走);
        }
    }
}
