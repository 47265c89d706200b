/*
 * Drives the clown attack state. Entering it marks the enemy as attacking, shows the selected
 * attack object and turns the enemy toward the player. When the clip finishes, it hides the
 * attacks and picks what follows: a 小丑怪K leaves skill 1, chains another skill 0 attack or goes
 * back to running, while other enemies simply run. Leaving the state hides the attacks and lets
 * the attack cooldown run.
 */
using UnityEngine;

public class AnimationClownEnemyAttack : StateMachineBehaviour
{
    Enemy curEnemy;
    NormalSkill curAttack;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.攻击;

        // This only checks that the array is non-empty, so curAttackI must already be a valid
        // index.
        if (curEnemy.Attacks.Length > 0 && curEnemy.Attacks[curEnemy.curAttackI] != null)
        {
            curAttack = curEnemy.Attacks[curEnemy.curAttackI];
            curAttack.gameObject.SetActive(true);
        }
              
        // Looks straight at the player, then keeps only the yaw so the enemy does not tilt when
        // heights differ.
        curEnemy.curTransform.rotation = Quaternion.LookRotation(Player.instance.curTransform.position - curEnemy.curTransform.position);
        curEnemy.curTransform.eulerAngles = new Vector3(0, curEnemy.curTransform.eulerAngles.y, 0);
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // Requiring 攻击 means that once a branch below changes the state, later frames of this clip
        // skip the block.
        if (stateInfo.normalizedTime >= 1.0f && curEnemy.curState == EnemyState.攻击)
        {
            curEnemy.HideAllAttack();

            if (curEnemy.monsterType == EnemyType.小丑怪K)
            {
                ClownEnemyK classK = curEnemy as ClownEnemyK;
                if (classK.isinSkill1)
                {
                    classK.SetFakeEnemyDestroy();
                    curEnemy.ChangerEnemyState(EnemyState.跑步);
                    curEnemy.isCanReduceAttackCd = true;
                    classK.isinSkill1 = false;

                }
                else if (classK.isInSkill0 && classK.skill0AttackCnt < 4)
                {
                    classK.SetSkill(0);
                }
                else
                {
                    curEnemy.ChangerEnemyState(EnemyState.跑步);
                    if (classK.isInSkill0)
                    {
                        classK.isInSkill0 = false;
                        classK.skill0AttackCnt = 0;
                        classK.isArriveTarget = true;
                    }

                    curEnemy.isCanReduceAttackCd = true;
                }
            }
            else
            {
                curEnemy.ChangerEnemyState(EnemyState.跑步);
                curEnemy.isCanReduceAttackCd = true;
            }          

        }

    }

 
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy.HideAllAttack();
        curEnemy.isCanReduceAttackCd = true;
    }
}
