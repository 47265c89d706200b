/*
 * Runs an enemy's death. On entry it marks the enemy dead, hides its attacks, plays a random death
 * sound chosen by monster type and calls YeildDead, passing true only when the chapter type is
 * 狙击关卡. Once the clip ends, the enemy is switched to 销毁.
 */
using UnityEngine;

public class AnimationEnemyDead : StateMachineBehaviour
{
    private Enemy curEnemy;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.死亡;
        curEnemy.HideAllAttack();
        // Each case picks one clip at random; the integer Random.Range excludes its upper bound,
        // so Length is a valid limit as long as the array is not empty. 小丑怪J, 小丑怪K and any
        // unlisted type play no sound.
        switch (curEnemy.curMonsterId)
        {
            case MonsterId.瘦普通怪:
            case MonsterId.远程怪:
                SoundManager.self.SetEffectAC(SoundManager.self.normalEnemyDead[Random.Range(0, SoundManager.self.normalEnemyDead.Length)]);
                break;

            case MonsterId.胖普通怪:
                SoundManager.self.SetEffectAC(SoundManager.self.butchEnemyDead[Random.Range(0, SoundManager.self.butchEnemyDead.Length)]);
                break;

            case MonsterId.女普通怪:
            case MonsterId.爬行怪:
                SoundManager.self.SetEffectAC(SoundManager.self.nurseEnemyDead[Random.Range(0, SoundManager.self.nurseEnemyDead.Length)]);
                break;

            case MonsterId.小丑怪J:
            case MonsterId.小丑怪K:
                break;

        }

        if(LevelManager.instance.curChapterType==ChapterType.狙击关卡)
        {
            curEnemy.YeildDead(true);
        }
        else
        {
            curEnemy.YeildDead(false);
        }

    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // There is no curState check here, so the switch depends only on the clip having played
        // through once.
        if (stateInfo.normalizedTime >= 1f)
        {
            curEnemy.ChangerEnemyState(EnemyState.销毁);
        }
    }
}
