/*
 * Drives a clown enemy that runs between randomly chosen path points, counts down an attack
 * cooldown and a skill cooldown, and reacts to hits by entering a head state or by hiding. Each
 * frame, Update runs the cooldown check, the hide timer and the arrival check, then steers toward
 * targetTf. Reaching the target sets isArriveTarget, and the next frame's CheckIsArriveTarget
 * picks a new goal. Hiding leaves a ClownEnemyBox behind, turns the body parts off for hideTm
 * seconds and makes the clown ignore hits; when the timer runs out the clown reappears at a random
 * path point. SpawnInit must run first, since it sets pathPoints, the cooldowns and isInit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ClownEnemy : Enemy
{
    public Transform FirstHead;
    public Transform SecondHead;
    [HideInInspector]
    public Transform enemyBallTf;
    public Transform[] pathPoints;
    public Transform[] bodyTfs;
    public GameObject enemyBallObj;
    public GameObject clownEnemyBoxObj;
    public GameObject clownEnemyHideEffectObj;

    public bool isArriveTarget;

    /// <summary>
    /// Seconds a hide lasts; HideSelf copies it into curHideTm.
    /// </summary>
    private float hideTm = 3;
    private float skillCd;
    private bool isHideSelf;
    private float curSkillCd;
    private float curHideTm;
    private List<Transform> tempGoalList = new List<Transform>();

    void Update()
    {
        if (GameManager.instance.gamestate != GameState.GameRun || isLocked)
            return;
        animaInfo = animator.GetCurrentAnimatorStateInfo(0);
        UpdateInterruptTM();
        if (isBeForzen)
            return;

        CheckEnemyAttack();
        CheckHideTm();
        CheckIsArriveTarget();

        // Movement also runs while the animator is in the SkillMiddle state, so the clown travels
        // during its skill as well as in 跑步.
        if (curState == EnemyState.跑步 || animaInfo.IsName("SkillMiddle"))
        {
            if (targetTf != null && !isArriveTarget)
            {
                // The clown counts as arrived once the remaining distance fits within one frame's
                // step, so it never overshoots; e.g. speed 4 at 0.02 s per frame gives an arrival
                // radius of 0.08 units.
                if (Vector3.Distance(curTransform.position, targetTf.position) <= curMoveSpeed * Time.deltaTime)
                {
                    isArriveTarget = true;
                }
                else
                {
                    Vector3 dir = (targetTf.position - curTransform.position).normalized;
                    curTransform.Translate(dir * curMoveSpeed * Time.deltaTime, Space.World);
                    // The clown turns on the yaw axis only, moving 5 × deltaTime of the way toward
                    // the travel direction each frame.
                    curTransform.rotation = Quaternion.Slerp(curTransform.rotation, Quaternion.Euler(new Vector3(0, Quaternion.LookRotation(dir).eulerAngles.y, 0)), 5 * Time.deltaTime);
                }
            }
        }
    }

    public override void SpawnInit(EnemyClass enemyClass)
    {
        pathPoints = enemyClass.clownEnemyPathPoints;
        base.SpawnInit(enemyClass);
        skillCd = ConfigData.Instance().enemyConfigdata[(int)curMonsterId][level].skillCd;
        curSkillCd = skillCd;
        curAttackCd = attackCd;
        enemyBallTf.gameObject.SetActive(false);
        SecondHead.gameObject.SetActive(false);
        isInit = true;
        isHideSelf = false;

        // targetTf starts as the spawn position, which GetNextGoal then leaves out of the choice.
        targetTf = enemyClass.CreatPos;
        GetNextGoal();
        ChangerEnemyState(EnemyState.跑步);

        SoundManager.self.SetEffectAC(SoundManager.self.xiaochouCome);
    }

    public override void ReceiveAttack(AttackParam ap)
    {
        // Hits are ignored in the 挑衅 and 技能 states, while hidden, after death, and while
        // invincible unless the hit is a special kill.
        if (curState == EnemyState.挑衅 || curState == EnemyState.技能 || isHideSelf || isDead || (isInvincible && !ap.isSpecialDead))
            return;
        // While this enemy is the level's locked target, each hit deals at least HP ×
        // InteractIntervaltimes; e.g. HP 1000 and a factor of 0.5 raise a 100-point hit to 500.
        if (LevelManager.instance.curLockedEnemy == this && ap.damage < HP * InteractIntervaltimes)
        {
            ap.damage = HP * InteractIntervaltimes;
        }

        if (!isWillDead)
        {
            if (curState == EnemyState.接头)
            {
                ReduceHp(ap);
            }
            else if (ap.enemySite == EnemySite.Head && !isBeForzen)
            {
                // A head hit outside 接头 deals no damage. Random.Range(0, 100) yields 0–99, so 65%
                // of the time the clown enters 接头; otherwise it hides.
                if (UnityEngine.Random.Range(0, 100) < 65)
                {
                    ChangerEnemyState(EnemyState.接头);

                    SoundManager.self.SetEffectAC(SoundManager.self.xiaochouHeadHit);
                }
                else
                {
                    HideSelf();
                }
            }
            else
            {
                ReduceHp(ap);
                // After body damage is applied, a 35% roll hides the clown, unless it is frozen.
                if (UnityEngine.Random.Range(0, 100) < 35 && !isBeForzen)
                {
                    HideSelf();
                }
            }

            if (curHp <= 0)
            {
                curHp = 0;
                isWillDead = true;
                // A kill while frozen or in 接头 goes straight to 销毁, with the ice burst only when
                // frozen; any other kill plays 死亡 with curDeadI reset to 0.
                if (isBeForzen || curState == EnemyState.接头)
                {
                    if (isBeForzen)
                        ResourcePool.Instance.Spawn(GameManager.instance.iceEnemyDeadEffect, ap.hitPoint, Quaternion.identity);
                    ChangerEnemyState(EnemyState.销毁);
                }
                else
                {
                    curDeadI = 0;
                    ChangerEnemyState(EnemyState.死亡);
                }
            }
            GamePanel.instance.SetBossBlood(HP, curHp);
            Singleton<UIManager>.mInstance.panelGame.SetCrossPointActive(true);

        }

        base.ReceiveAttack(ap);
    }

    /// <summary>
    /// Picks a random path point that differs from the current targetTf. pathPoints needs at least
    /// one such entry for the pick to succeed.
    /// </summary>
    public void GetNextGoal()
    {
        isArriveTarget = false;
        tempGoalList.Clear();
        for (int i = 0; i < pathPoints.Length; i++)
        {
            if (pathPoints[i] != this.targetTf)
                tempGoalList.Add(pathPoints[i]);
        }
        targetTf = tempGoalList[UnityEngine.Random.Range(0, tempGoalList.Count)];
    }

    /// <summary>
    /// Cooldowns tick only in 跑步, after init, while the clown is not hidden, and only while
    /// isCanReduceAttackCd is true; starting an attack or the skill clears that flag.
    /// </summary>
    void CheckEnemyAttack()
    {
        if (curState == EnemyState.跑步 && isInit && !isHideSelf)
        {
            if (curSkillCd <= 0)
            {
                // The skill resets both cooldowns, teleports the clown to pathPoints[0] and turns
                // it to face the player on the yaw axis.
                ChangerEnemyState(EnemyState.技能);
                curSkillCd = skillCd;
                curAttackCd = attackCd;
                isCanReduceAttackCd = false;
                isArriveTarget = false;
                curTransform.position = pathPoints[0].position;
                curTransform.rotation = Quaternion.LookRotation(Player.instance.curTransform.position - curTransform.position);
                curTransform.eulerAngles = new Vector3(0, curTransform.eulerAngles.y, 0);

                if (clownEnemyHideEffectObj != null)
                    ResourcePool.Instance.Spawn(clownEnemyHideEffectObj, curTransform.position, Quaternion.identity);
                // The temporary background clip is switched off again by the callback handed to
                // MyTool.SetCoroutine with the argument 5.
                SoundManager.self.TemporaryBgAc(true, SoundManager.self.xiaochouUpBall);
                MyTool.SetCoroutine(this, () =>
                {
                    SoundManager.self.TemporaryBgAc(false, null);
                }, 5, false);
            }
            else
            {
                if (curAttackCd <= 0)
                {
                    ChangerEnemyState(EnemyState.攻击);
                    curAttackCd = attackCd;
                    isCanReduceAttackCd = false;
                }
                else
                {
                    if (isCanReduceAttackCd)
                        curAttackCd -= Time.deltaTime;
                }

                // In a frame that starts an attack, the flag has just been cleared, so the skill
                // cooldown does not tick.
                if (isCanReduceAttackCd)
                    curSkillCd -= Time.deltaTime;
            }
        }
    }

    void CheckIsArriveTarget()
    {
        if (curState == EnemyState.跑步 && isArriveTarget)
        {
            GetNextGoal();
        }
    }

    /// <summary>
    /// Counts curHideTm down to zero. When it expires during a hide, the body parts come back and
    /// the clown reappears elsewhere.
    /// </summary>
    void CheckHideTm()
    {
        if (curHideTm <= 0)
        {
            if (isHideSelf)
            {
                for (int i = 0; i < bodyTfs.Length; i++)
                {
                    bodyTfs[i].gameObject.SetActive(true);
                }
                GetTheMaxDistanceTarget();
                isHideSelf = false;
            }
        }
        else
        {
            curHideTm -= Time.deltaTime;
        }
    }

    void HideSelf()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.xiaochouHide);

        // The box's damage is the configured atk for this monster id and level.
        Transform box = ResourcePool.Instance.Spawn(clownEnemyBoxObj, curTransform.position, Quaternion.identity);
        box.GetComponent<ClownEnemyBox>().damage = ConfigData.Instance().enemyConfigdata[(int)curMonsterId][level].atk;

        if (clownEnemyHideEffectObj != null)
            ResourcePool.Instance.Spawn(clownEnemyHideEffectObj, curTransform.position, Quaternion.identity);

        isHideSelf = true;
        curHideTm = hideTm;
        for (int i = 0; i < bodyTfs.Length; i++)
        {
            bodyTfs[i].gameObject.SetActive(false);
        }
        // Switching to 跑步 keeps the hidden clown moving along its path while its body is
        // invisible.
        ChangerEnemyState(EnemyState.跑步);
    }

    /// <summary>
    /// Chooses the reappearance point uniformly at random from pathPoints and places the clown on
    /// it, then lets GetNextGoal pick a different point to run to.
    /// </summary>
    void GetTheMaxDistanceTarget()
    {
        targetTf = pathPoints[UnityEngine.Random.Range(0, pathPoints.Length)];
        curTransform.position = targetTf.position;
        GetNextGoal();
        if (clownEnemyHideEffectObj != null)
            ResourcePool.Instance.Spawn(clownEnemyHideEffectObj, curTransform.position, Quaternion.identity);
    }
}
