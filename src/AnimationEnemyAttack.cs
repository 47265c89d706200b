/*
 * Drives an enemy attack animation state. Entry marks the Enemy as 攻击 and shows the NormalSkill
 * chosen by curAttackI. When the clip completes, the attacks are hidden and the enemy goes idle.
 * Both that path and the exit turn the attack cooldown countdown back on.
 */
using UnityEngine;

public class AnimationEnemyAttack : StateMachineBehaviour
{
    private Enemy curEnemy;
    private NormalSkill curAttack;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.攻击;
        // Skips an empty array or an unset slot, but curAttackI must still be a valid index into
        // Attacks.
        if (curEnemy.Attacks.Length > 0 && curEnemy.Attacks[curEnemy.curAttackI] != null)
        {
            curAttack = curEnemy.Attacks[curEnemy.curAttackI];
            curAttack.gameObject.SetActive(true);
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1f && curEnemy.curState == EnemyState.攻击)
        {

            curEnemy.HideAllAttack();
            curEnemy.ChangerEnemyState(EnemyState.待机);
            curEnemy.isCanReduceAttackCd = true;
        }
    }


    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy.HideAllAttack();
        curEnemy.isCanReduceAttackCd = true;
    }
}
