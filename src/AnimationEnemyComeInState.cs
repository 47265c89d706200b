/*
 * Handles an enemy's entrance animation. For a boss, it switches the entrance camera on for the
 * clip and off again either when the clip finishes, which also moves the boss to idle, or when the
 * state is left early.
 */
using UnityEngine;

public class AnimationEnemyComeInState : StateMachineBehaviour
{
    private Enemy curEnemy;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.出场;
        if (curEnemy.isBoss&&curEnemy.comeInCameraTf!=null)
        {
            curEnemy.comeInCameraTf.gameObject.SetActive(true);
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Only a boss is moved on from here; for other enemies this update changes nothing.
        if(curEnemy.isBoss&& stateInfo.normalizedTime >= 1f && curEnemy.curState == EnemyState.出场)
        {
            if(curEnemy.comeInCameraTf != null)
            {
                curEnemy.comeInCameraTf.gameObject.SetActive(false);
            }
            curEnemy.ChangerEnemyState(EnemyState.待机);

        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Repeats the shutdown so the camera is not left on when the state ends before the clip
        // completes.
        if(curEnemy.isBoss&&curEnemy.comeInCameraTf != null)
        {
            curEnemy.comeInCameraTf.gameObject.SetActive(false);
        }
        
    }
}
