/*
 * Handles a normal enemy's hurt clip. Entry marks it 受伤, hides its attacks, halts it and lets the
 * attack cooldown tick. When the clip has played through, the enemy idles if it has reached its
 * goal or is not attacking. Otherwise it is allowed to chase the player and returns to its
 * pre-halt state, or walks if its leg is broken. In every case the halt is then lifted and
 * HurtOverDoThing runs.
 */
using UnityEngine;

public class AnimationNormalEnemyHurt : StateMachineBehaviour
{
    private Enemy curEnemy;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.受伤;
        curEnemy.HideAllAttack();
        curEnemy.SetEnemyStop(true);
        if (!curEnemy.isCanReduceAttackCd)
        {
            curEnemy.isCanReduceAttackCd = true;
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1f && curEnemy.curState == EnemyState.受伤)
        {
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
                    curEnemy.ChangerEnemyState(curEnemy.stopBeforeState);
                }
                else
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
    }
}
