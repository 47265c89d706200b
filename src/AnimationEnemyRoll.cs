/*
 * Hides the enemy's shadow while the 翻滚 state is active and shows it again on exit. The null
 * checks let enemies that have no shadow use the same state.
 */
using UnityEngine;

public class AnimationEnemyRoll : StateMachineBehaviour
{
    private Enemy curEnemy;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.翻滚;
        if (curEnemy.shadowTf != null)
        {
            curEnemy.shadowTf.gameObject.SetActive(false);
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (curEnemy.shadowTf != null)
        {
            curEnemy.shadowTf.gameObject.SetActive(true);
        }
    }
}
