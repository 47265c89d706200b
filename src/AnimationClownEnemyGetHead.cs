/*
 * While the head-reattach state plays, J and K clowns show SecondHead in place of FirstHead. Once
 * the clip finishes, FirstHead returns, SecondHead hides and the enemy goes back to running. Other
 * enemy types only get the state changes.
 */
using UnityEngine;

public class AnimationClownEnemyGetHead : StateMachineBehaviour
{
    Enemy curEnemy;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.接头;

        if (curEnemy.monsterType == EnemyType.小丑怪J)
        {
            // The as casts rely on 小丑怪J enemies being ClownEnemy and 小丑怪K enemies being
            // ClownEnemyK.
            ClownEnemy c = curEnemy as ClownEnemy;
            c.FirstHead.gameObject.SetActive(false);
            c.SecondHead.gameObject.SetActive(true);
        }
        else if (curEnemy.monsterType == EnemyType.小丑怪K)
        {
            ClownEnemyK c = curEnemy as ClownEnemyK;
            c.FirstHead.gameObject.SetActive(false);
            c.SecondHead.gameObject.SetActive(true);
        }


    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Checking for 接头 stops the swap back from repeating after the state has changed to 跑步.
        if (stateInfo.normalizedTime >= 1.0f && curEnemy.curState == EnemyState.接头)
        {
            if (curEnemy.monsterType == EnemyType.小丑怪J)
            {
                ClownEnemy c = curEnemy as ClownEnemy;
                c.FirstHead.gameObject.SetActive(true);
                c.SecondHead.gameObject.SetActive(false);
            }
            else if (curEnemy.monsterType == EnemyType.小丑怪K)
            {
                ClownEnemyK c = curEnemy as ClownEnemyK;
                c.FirstHead.gameObject.SetActive(true);
                c.SecondHead.gameObject.SetActive(false);
            }

            curEnemy.ChangerEnemyState(EnemyState.跑步);
        }

    }


}
