/*
 * Drives a clown variant that patrols between random path points. When its attack cooldown runs
 * out, it rolls among a normal attack, a teleport-and-strike skill and a decoy skill. The same
 * class also serves as the decoys: instances with isFake set skip movement and attacks, and any
 * hit on one leaves a ClownEnemyBox and destroys it. The real clown keeps its decoys in
 * fakeEnemyList, passes freezing on to them, and destroys them when it is hurt or killed during
 * the decoy skill. SpawnInit for the real clown must run first to set pathPoints, the cooldown and
 * isInit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ClownEnemyK : Enemy
{
    public Transform FirstHead;
    public Transform SecondHead;
    public Transform[] pathPoints;
    public Transform[] bodyTfs;
    public GameObject clownEnemyHideEffectObj;
    public GameObject fakeClownEnemyK;
    public GameObject clownEnemyBoxObj;
    public bool isArriveTarget;

    /// <summary>
    /// skill0AttackCnt counts strikes in the teleport skill and stops at four. isFake marks a
    /// decoy, and fakeEnemyRealBody is the clown that spawned it.
    /// </summary>
    public int skill0AttackCnt;
    public bool isInSkill0;
    public bool isinSkill1;
    public bool isFake;
    public Enemy fakeEnemyRealBody;

    /// <summary>
    /// Seconds until the next teleport-skill strike: 1 before the first strike and 0.3 after each
    /// one.
    /// </summary>
    private float skill0AttackInterval;
    private List<Transform> tempGoalList = new List<Transform>();
    private List<Transform> skill1PointList = new List<Transform>();
    private List<ClownEnemyK> fakeEnemyList = new List<ClownEnemyK>();

    void Update()
    {
        if (GameManager.instance.gamestate != GameState.GameRun || isLocked)
            return;
        animaInfo = animator.GetCurrentAnimatorStateInfo(0);
        UpdateInterruptTM();
        // Decoys still update their animator info and interrupt timer but stop here, so they never
        // move or attack.
        if (isBeForzen || isFake)
            return;

        CheckEnemyAttack();
        CheckSkill0AttackInterval();
        CheckIsArriveTarget();
        if (curState == EnemyState.跑步)
        {
            if (targetTf != null && !isArriveTarget)
            {

                if (Vector3.Distance(curTransform.position, targetTf.position) <= curMoveSpeed * Time.deltaTime)
                {
                    isArriveTarget = true;
                }
                else
                {
                    Vector3 dir = (targetTf.position - curTransform.position).normalized;
                    curTransform.Translate(dir * curMoveSpeed * Time.deltaTime, Space.World);
                    curTransform.rotation = Quaternion.Slerp(curTransform.rotation, Quaternion.Euler(new Vector3(0, Quaternion.LookRotation(dir).eulerAngles.y, 0)), 5 * Time.deltaTime);
                }
            }
        }
    }

    public override void SpawnInit(EnemyClass enemyClass)
    {
        // SetSkill reaches the decoy branch with a null EnemyClass. This branch never reads it or
        // calls base.SpawnInit; it only shows the effect, activates the object and stands the
        // decoy in 挑衅 facing the player.
        if (isFake)
        {
            ResourcePool.Instance.Spawn(clownEnemyHideEffectObj, curTransform.position, Quaternion.identity);
            gameObject.SetActive(true);
            ChangerEnemyState(EnemyState.挑衅);
            curTransform.rotation = Quaternion.LookRotation(Player.instance.curTransform.position - curTransform.position);
            curTransform.eulerAngles = new Vector3(0, curTransform.eulerAngles.y, 0);
        }
        else
        {
            pathPoints = enemyClass.clownEnemyPathPoints;
            base.SpawnInit(enemyClass);
            curAttackCd = attackCd;
            SecondHead.gameObject.SetActive(false);
            isInit = true;
            isInSkill0 = false;
            isinSkill1 = false;

            // targetTf starts as the spawn position, so GetNextGoal picks a path point other than
            // it.
            targetTf = enemyClass.CreatPos;
            skill0AttackCnt = 0;
            GetNextGoal();
            ChangerEnemyState(EnemyState.跑步);

            SoundManager.self.SetEffectAC(SoundManager.self.xiaochouCome);
        }

    }

    public override void ReceiveAttack(AttackParam ap)
    {
        // Any hit on a decoy, frozen or not, first unfreezes it, then leaves a box whose damage is
        // the real clown's configured atk, and finally destroys the decoy. The real clown's
        // SetFakeEnemyDestroy later sees that entry as null.
        if (isFake)
        {
            if (isBeForzen)
                ForzenEnemy(false, 0);
            Transform box = ResourcePool.Instance.Spawn(clownEnemyBoxObj, curTransform.position, Quaternion.identity);

            box.GetComponent<ClownEnemyBox>().damage = ConfigData.Instance().enemyConfigdata[(int)fakeEnemyRealBody.curMonsterId][fakeEnemyRealBody.level].atk;
            Destroy(gameObject);
            return;
        }
        if (isDead || (isInvincible && !ap.isSpecialDead))
            return;
        // While this clown is locked by the level, a hit deals at least HP ×
        // InteractIntervaltimes.
        if (LevelManager.instance.curLockedEnemy == this && ap.damage < HP * InteractIntervaltimes)
        {
            ap.damage = HP * InteractIntervaltimes;
        }

        if (!isWillDead)
        {
            ReduceHp(ap);
            // Every hit that gets this far costs HP. While this clown is the locked enemy, any
            // such hit is fatal, because curHp is forced to 0.
            if (curHp <= 0 || LevelManager.instance.curLockedEnemy == this)
            {

                curHp = 0;
                isWillDead = true;
                // Death while frozen or in 接头 goes to 销毁; otherwise the clown plays 死亡 with
                // curDeadI reset. Dying during the decoy skill also removes the decoys, and the
                // teleport skill is ended in either case.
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

                if (isinSkill1)
                {
                    isinSkill1 = false;
                    SetFakeEnemyDestroy();
                }
                isInSkill0 = false;
            }
            else
            {
                // A non-fatal hit during the decoy skill reveals the real clown: it plays 受伤 and
                // all decoys vanish. Otherwise a head hit has a 50% chance (0–49 out of 0–99) of
                // 接头, unless the clown is already there or is in the teleport skill.
                if (isinSkill1)
                {
                    curHurtI = 1;
                    ChangerEnemyState(EnemyState.受伤);
                    SetFakeEnemyDestroy();
                    isinSkill1 = false;
                }
                else if (curState != EnemyState.接头 && !isInSkill0 && ap.enemySite == EnemySite.Head && UnityEngine.Random.Range(0, 100) < 50)
                {
                    ChangerEnemyState(EnemyState.接头);
                    SoundManager.self.SetEffectAC(SoundManager.self.xiaochouHeadHit);

                }
            }
            GamePanel.instance.SetBossBlood(HP, curHp);
            Singleton<UIManager>.mInstance.panelGame.SetCrossPointActive(true);

        }

        // The base handler runs for every hit that gets past the early returns.
        base.ReceiveAttack(ap);
    }

    void CheckIsArriveTarget()
    {
        if (curState == EnemyState.跑步 && isArriveTarget)
        {
            GetNextGoal();
        }
    }
    /// <summary>
    /// Picks a random path point other than targetTf; pathPoints needs at least one such entry.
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

    void CheckEnemyAttack()//判断敌人的攻击
    {
        if (curState == EnemyState.跑步 && isInit)
        {
            if (curAttackCd <= 0)
            {
                // Random.Range(0, 100) gives 0–99: 0–49 (50%) is a normal attack with curAttackI
                // 0, 50–79 (30%) the teleport skill, and 80–99 (20%) the decoy skill. Each choice
                // resets the cooldown and clears isCanReduceAttackCd, which gates the countdown.
                int ran = UnityEngine.Random.Range(0, 100);
                if (ran < 50)
                {
                    curAttackI = 0;
                    ChangerEnemyState(EnemyState.攻击);
                }
                else if (ran < 80)
                {
                    isInSkill0 = true;
                    skill0AttackCnt = 0;
                    SetSkill(0);
                    skill0AttackInterval = 1;
                }
                else
                {
                    SetSkill(1);
                }
                curAttackCd = attackCd;
                isCanReduceAttackCd = false;
            }
            else
            {
                if (isCanReduceAttackCd)
                    curAttackCd -= Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Runs the teleport skill's strikes. The timer counts down only while in 跑步; when it reaches
    /// zero, the body reappears and attacks. With the 1 s start and 0.3 s gaps, the four strikes
    /// come at about 1, 1.3, 1.6 and 1.9 s of accumulated 跑步 time, after which skill0AttackCnt
    /// blocks further strikes.
    /// </summary>
    void CheckSkill0AttackInterval()
    {
        if (isInSkill0 && skill0AttackCnt < 4)
        {
            if (skill0AttackInterval <= 0)
            {
                for (int i = 0; i < bodyTfs.Length; i++)
                {
                    bodyTfs[i].gameObject.SetActive(true);
                }
                ResourcePool.Instance.Spawn(clownEnemyHideEffectObj, curTransform.position, Quaternion.identity);
                curAttackI = 0;
                ChangerEnemyState(EnemyState.攻击);
                skill0AttackCnt++;
                skill0AttackInterval = 0.3f;
            }
            else
            {
                if (curState == EnemyState.跑步)
                    skill0AttackInterval -= Time.deltaTime;
            }
        }
    }

    public void SetSkill(int index)
    {
        // The teleport hides the body, leaves an effect at the old spot and jumps to the next goal
        // in 待机; the strikes then follow from CheckSkill0AttackInterval.
        if (index == 0)//瞬移
        {
            GetNextGoal();
            for (int i = 0; i < bodyTfs.Length; i++)
            {
                bodyTfs[i].gameObject.SetActive(false);
            }
            ResourcePool.Instance.Spawn(clownEnemyHideEffectObj, curTransform.position, Quaternion.identity);
            curTransform.position = targetTf.position;
            ChangerEnemyState(EnemyState.待机);
        }
        else//生成假怪物
        {
            isinSkill1 = true;
            skill1PointList.Clear();
            fakeEnemyList.Clear();
            for (int i = 0; i < pathPoints.Length; i++)
            {
                skill1PointList.Add(pathPoints[i]);
            }

            // Each decoy takes a distinct path point, which is removed from the working list, and
            // the real clown takes one of the points left. pathPoints therefore needs at least
            // five entries; e.g. with six points, two remain for the real clown.
            for (int i = 0; i < 4; i++)//随机生成四个假怪物
            {
                int pointI = UnityEngine.Random.Range(0, skill1PointList.Count);
                var enemyGo = Instantiate(fakeClownEnemyK, skill1PointList[pointI].position, Quaternion.identity);
                ClownEnemyK fakeEnemy = enemyGo.GetComponent<ClownEnemyK>();
                // isFake and fakeEnemyRealBody must be set before SpawnInit, which branches on
                // isFake.
                fakeEnemy.isFake = true;
                fakeEnemy.fakeEnemyRealBody = this;
                fakeEnemy.SpawnInit(null);
                fakeEnemyList.Add(fakeEnemy);
                skill1PointList.RemoveAt(pointI);//删除已随机的目标点，防止该目标点后续被随机
            }
            this.targetTf = skill1PointList[UnityEngine.Random.Range(0, skill1PointList.Count)];
            curTransform.position = targetTf.position;
            ResourcePool.Instance.Spawn(clownEnemyHideEffectObj, curTransform.position, Quaternion.identity);
            ChangerEnemyState(EnemyState.挑衅);
            curTransform.rotation = Quaternion.LookRotation(Player.instance.curTransform.position - curTransform.position);
            curTransform.eulerAngles = new Vector3(0, curTransform.eulerAngles.y, 0);

            // Through the callback handed to MyTool.SetCoroutine with the argument 2, the real
            // clown switches to 攻击 with curAttackI 1.
            MyTool.SetCoroutine(this, () =>
            {
                curAttackI = 1;
                ChangerEnemyState(EnemyState.攻击);
            }, 2, false);
        }
    }

    /// <summary>
    /// Entries already destroyed by a hit compare equal to null in Unity and are skipped.
    /// </summary>
    public void SetFakeEnemyDestroy()
    {
        for (int i = 0; i < fakeEnemyList.Count; i++)
        {
            if (fakeEnemyList[i] != null)
            {
                ResourcePool.Instance.Spawn(clownEnemyHideEffectObj, fakeEnemyList[i].curTransform.position, Quaternion.identity);
                Destroy(fakeEnemyList[i].gameObject);
            }
        }
        fakeEnemyList.Clear();

    }
    /// <summary>
    /// Freezing or thawing the real clown during the decoy skill applies the same call to every
    /// living decoy. Decoys have isinSkill1 false, so the call spreads no further.
    /// </summary>
    public override void ForzenEnemy(bool isForzen, float forzeTm, float hpReducePer = 0)
    {
        base.ForzenEnemy(isForzen, forzeTm, hpReducePer);
        if (isinSkill1)
        {
            for (int i = 0; i < fakeEnemyList.Count; i++)
            {
                if (fakeEnemyList[i] != null)
                {
                    fakeEnemyList[i].ForzenEnemy(isForzen, forzeTm, hpReducePer);
                }
            }
        }
    }
}
