/*
 * Plays an enemy skill. On entry it marks the state as 技能 and shows the NormalSkill selected by
 * curSkillI. When the clip finishes, it hides that skill, then idles the enemy if it stands on the
 * last point of its spring path and otherwise sends it back to walking.
 */
using UnityEngine;

public class AnimationEnemySkill : StateMachineBehaviour
{
    private Enemy curEnemy;
    private NormalSkill curSkill;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.技能;
        if (curEnemy.Skills.Length > 0 && curEnemy.Skills[curEnemy.curSkillI] != null)
        {
            curSkill = curEnemy.Skills[curEnemy.curSkillI];
            curSkill.gameObject.SetActive(true);
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1f && curEnemy.curState == EnemyState.技能)
        {
            if (curSkill != null && curSkill.gameObject.activeSelf)
            {
                curSkill.gameObject.SetActive(false);
            }
            // Requires curSpring and its path to be set. For example, with 4 path points, a
            // curStayPathPoint of 3 means the path is finished and the enemy idles.
            if (curEnemy.curStayPathPoint == curEnemy.curSpring.springPath.pathPointTFs.Length - 1)
            {
                curEnemy.ChangerEnemyState(EnemyState.待机);
            }
            else
            {
                curEnemy.ChangerEnemyState(EnemyState.行走);
            }
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
