/*
 * Runs a clown's three-part skill, SkillPre, SkillMiddle and SkillEnd, jumping between the states
 * with Animator.Play. The end of SkillPre shows the held ball and sets the target, SkillMiddle
 * waits for isArriveTarget, and SkillEnd throws a pooled ball before switching the enemy to 挑衅.
 */
using UnityEngine;

public class AnimationClownEnemySkill : StateMachineBehaviour
{
    ClownEnemy curEnemy;

    bool isCreatBall = false;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        curEnemy = animator.GetComponentInParent<ClownEnemy>();
        curEnemy.curState = EnemyState.技能;
             
        // Reset on every entry so each pass through SkillEnd spawns exactly one ball.
        isCreatBall = false;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (curEnemy.curState == EnemyState.技能)
        {
            if (stateInfo.IsName("SkillPre") && stateInfo.normalizedTime >= 1.0f)
            {
                curEnemy.enemyBallTf.gameObject.SetActive(true);
                // pathPoints needs at least two entries.
                curEnemy.targetTf = curEnemy.pathPoints[1];
                animator.Play("SkillMiddle");
            }

            if (stateInfo.IsName("SkillMiddle") && curEnemy.isArriveTarget)
            {
                animator.Play("SkillEnd");
            }

            if (stateInfo.IsName("SkillEnd"))
            {
                // The first frame at or past 20% of the clip, e.g. 0.23, spawns the ball, hides
                // the held copy and sets the flag so it does not repeat.
                if (stateInfo.normalizedTime >= 0.2f && !isCreatBall)
                {
                    isCreatBall = true;

                    Transform ballTf = ResourcePool.Instance.Spawn(curEnemy.enemyBallObj, curEnemy.curTransform.position, curEnemy.curTransform.rotation);
                    ballTf.GetComponent<ClownEnemyBall>().SetInit(curEnemy);
                    
                    curEnemy.enemyBallTf.gameObject.SetActive(false);
                }

                if (stateInfo.normalizedTime >= 1.0f)
                {
                    curEnemy.HideAllSkill();

                    curEnemy.ChangerEnemyState(EnemyState.挑衅);
                    curEnemy.isCanReduceAttackCd = true;
                }
            }
           
        }

    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy.HideAllSkill();
                    

        curEnemy.isCanReduceAttackCd = true;
    }
}
