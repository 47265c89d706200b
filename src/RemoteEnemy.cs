/*
 * Drives a ranged enemy that walks on a NavMeshAgent toward a target transform, stops there and
 * then alternates attacks and taunts on timers. SpawnInit must run first: it caches the agent and
 * obstacle, picks the target through SetEnemytarget and starts the move. After that, each Update
 * checks arrival, the knockback slide, attack timing and patrol turns, and it steers the agent
 * only while isAttackPlay and isCanMoveToPlayer are both true. On arrival the agent is swapped for
 * the NavMeshObstacle. Hurt, freeze and stop calls switch the two components back. Incoming hits
 * pick a hurt or death animation index from the body site and the gun type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.AI;
using UnityEngine.UI;

public class RemoteEnemy : Enemy
{
    /// <summary>
    /// On arrival, agent is turned off and obstacle on; leaving the goal in SetEnemytarget or
    /// HurtOverDoThing reverses both.
    /// </summary>
    private NavMeshAgent agent;
    private NavMeshObstacle obstacle;
    public Transform target;

    /// <summary>
    /// 挑衅的间隔时间
    /// </summary>
    public float provactionCd;
    /// <summary>
    /// Starts at 0, so the first idle frame that has an attack cooldown pending taunts at once; the
    /// countdown then reloads from provactionCd.
    /// </summary>
    private float curProvactionCd ;

    /// <summary>
    /// Seconds left of the windmill hurt jitter. It counts down only while IsPlayPropHurt is true
    /// and is reset to 2 when it runs out.
    /// </summary>
    private float propShake = 2.0f;
    /// <summary>
    /// DianliuFa's local position when the jitter starts; the jitter moves it from there and puts it
    /// back when it ends.
    /// </summary>
    private Vector3 propShakeDianliuPos;

    private EnemyClass curEnemyClass;

    /// <summary>
    /// Set to true for the 2-second pause in 闹铃炸弹 mode, and back to false when the enemy starts
    /// running again.
    /// </summary>
    private bool isStayForFirebalBoom;

    public bool IsPalyHurt;

    /// <summary>
    /// Set by a non-lethal 风车 hit. While it is true, Update jitters DianliuFa and spawns blood
    /// every frame until propShake runs out.
    /// </summary>
    private bool IsPlayPropHurt;

    /// <summary>
    /// Raised by CheckAttack when a patrolling enemy is at its point. It lets CheckTurnAround count
    /// down turnWaitTm and then pick the next point.
    /// </summary>
    private bool ISArrivalAtGoalChangeTar = false;

    /// <summary>
    /// Seconds to wait at a patrol point. The value comes from the point's
    /// SnipeTurnPoint.TurnIntervalTime, or 2 when the point has none.
    /// </summary>
    float turnWaitTm = 1;

    /// <summary>
    /// Knockback slide. It starts at speed 3 and loses 10 per second in SetEnemyAddForce, so it
    /// lasts 0.3 s and covers about 3 × 0.3 / 2 = 0.45 units.
    /// </summary>
    bool isForceMove = false;
    float forceSpeed = 0;

    /// <summary>
    /// Resets the spawn state, enables the agent, disables the obstacle and chooses a target.
    /// curEnemyClass must be assigned before SetEnemytarget runs, because that method reads
    /// remoteEnemyTarget from it in some modes.
    /// </summary>
    public override void SpawnInit(EnemyClass enemyClass)
    {
        base.SpawnInit(enemyClass);
        isStayForFirebalBoom = false;
        agent = GetComponent<NavMeshAgent>();
        obstacle = GetComponent<NavMeshObstacle>();
        // The entrance index is copied before ChangerEnemyState, so it is already set when the
        // state change runs.
        curComeStateI = enemyClass.enemyComeStateI;
        ChangerEnemyState(enemyClass.enemyComeState);
        agent.enabled = true;
        obstacle.enabled = false;
        curEnemyClass = enemyClass;

        SetEnemytarget();
        // Only enemies with isAttackPlay are ever released to move. Without it, Update never calls
        // SetDestination.
        if (isAttackPlay)
        {
            // For the 出场 entrance, movement starts from the callback passed to MyTool.SetCoroutine
            // with enemyComeStateTm. Entrance indices 3 and 4 go straight to 行走; the others go to
            // 起身 first.
            if (enemyClass.enemyComeState == EnemyState.出场)
            {
                stopBeforeState = EnemyState.行走;
                MyTool.SetCoroutine(this, () =>
                {
                    if (curComeStateI == 3 || curComeStateI == 4)
                    {
                        isCanMoveToPlayer = true;
                        ChangerEnemyState(EnemyState.行走);
                    }
                    else
                    {
                        ChangerEnemyState(EnemyState.起身);
                    }
                }, enemyClass.enemyComeStateTm);
            }
            else
            {
                // Any other entrance state is recorded in stopBeforeState, and the enemy may move
                // at once.
                stopBeforeState = enemyClass.enemyComeState;
                isCanMoveToPlayer = true;
            }
        }
    }

    /// <summary>
    /// Chooses the goal transform. If SniperEnemyMovePos has entries, the goal is the first entry;
    /// otherwise it depends on the combat mode.
    /// </summary>
    public override void SetEnemytarget()
    {
        // If the enemy is already marked as arrived, it is sent walking again. Its agent is
        // re-enabled only when it was off, and the obstacle is turned off before that.
        if (SniperEnemyMovePos.Length > 0)
        {
            int index = UnityEngine.Random.Range(0, SniperEnemyMovePos.Length);
            target = SniperEnemyMovePos[0];

            if (target.GetComponent<SnipeTurnPoint>())
            {
                turnWaitTm = target.GetComponent<SnipeTurnPoint>().TurnIntervalTime;
            }
            if (isArriveGoal)
            {
                isArriveGoal = false;
                ChangerEnemyState(EnemyState.行走);
                if (!agent.enabled)
                { 
                    obstacle.enabled = false;
                    agent.enabled = true;
                }
            }
        }
        else
        {
            // In 普通模式 and 人质模式 the goal comes from the spawn data, so this branch depends on
            // curEnemyClass being set.
            if (LevelManager.instance.curCombatMode == CombatMode.普通模式 || LevelManager.instance.curCombatMode == CombatMode.人质模式)
            {
                target = curEnemyClass.remoteEnemyTarget;
            }
            else if (LevelManager.instance.curCombatMode == CombatMode.闹铃炸弹)
            {
                // In 闹铃炸弹 the goal is BlackHole.Instance.curTransform. An enemyWenHaoObj marker is
                // parented to headPoint with zero local offset and zero rotation.
                target = BlackHole.Instance.curTransform;

                var wenhao = UnityEngine.Object.Instantiate(GameManager.instance.enemyWenHaoObj, headPoint.position, Quaternion.identity).transform;
                wenhao.SetParent(headPoint);
                wenhao.localPosition = Vector3.zero;
                wenhao.localEulerAngles = Vector3.zero;
                /// <summary>
                /// 需要判断如果正在向玩家那里跑  而又开启跟随模式
                /// </summary>
                if (isCanMoveToPlayer)
                {
                    // An enemy that is already moving halts and idles, unless it is in 受伤. After 2
                    // seconds it runs again, or walks if isLegBroken is set.
                    isStayForFirebalBoom = true;
                    if (isArriveGoal)
                    {
                        isArriveGoal = false;
                        if (curState != EnemyState.受伤)
                        {
                            ChangerEnemyState(EnemyState.待机);
                        }
                    }
                    else
                    {
                        if (curState != EnemyState.受伤)
                        {
                            // isArriveGoal is false here, so SetEnemyStop really disables the
                            // agent instead of returning early.
                            SetEnemyStop(true);
                            ChangerEnemyState(EnemyState.待机); 
                        }
                    }
                    // The resume turns the obstacle off before SetEnemyStop(false) enables the
                    // agent again.
                    MyTool.SetCoroutine(this, () =>
                    {
                        obstacle.enabled = false;
                        SetEnemyStop(false);
                        isStayForFirebalBoom = false;
                        /// <summary>
                        /// 断腿不能强制跑步
                        /// </summary>
                        if (isLegBroken)
                        {
                            ChangerEnemyState(EnemyState.行走);
                        }
                        else
                        {
                            ChangerEnemyState(EnemyState.跑步);
                        }

                    }, 2f);
                }
            }
        }
    }


    // Update is called once per frame
    void Update()
    {
        // This jitter runs before the GameRun, locked and dying check, so it keeps playing while
        // the game is paused or the enemy is dying.
        if (IsPlayPropHurt)
        {
            propShake -= Time.deltaTime;
            if (propShake <= 0)
            {
                propShake = 2.0f;
                IsPlayPropHurt = false;
                DianliuFa.transform.localPosition = propShakeDianliuPos;
            }
            else
            {
                // Each frame DianliuFa is put 1 unit above where it was when the jitter started,
                // moved randomly in x and z.
                DianliuFa.transform.localPosition = new Vector3(propShakeDianliuPos.x + UnityEngine.Random.Range(-0.5f, 0.5f),
                    propShakeDianliuPos.y + 1.0f, propShakeDianliuPos.z + UnityEngine.Random.Range(-0.3f, 0.3f));
                if (BloodPrefab != null)
                {
                    ResourcePool.Instance.Spawn(BloodPrefab, DianliuFa.transform.position, Quaternion.identity);
                }

            }
        }

        // Everything below is skipped outside GameRun, while the enemy is locked, and once
        // isWillDead is set.
        if (GameManager.instance.gamestate != GameState.GameRun || isLocked || isWillDead)
        {
            return;
        }
        animaInfo = animator.GetCurrentAnimatorStateInfo(0);

        // Arrival is checked first, so CheckAttack and CheckTurnAround see this frame's
        // isArriveGoal.
        CheckIsArriveGoal();

        UpdateInterruptTM();
        SetEnemyAddForce();
        CheckAttack();
        CheckTurnAround();
        if (isAttackPlay)
        {
            if (isCanMoveToPlayer)
            {
                // SetDestination is called every frame to follow a moving target. It is skipped
                // after arrival, while the enemy is frozen or locked, and while the agent is
                // disabled, because Unity rejects SetDestination on an inactive agent.
                if (agent != null && !isArriveGoal && !isLocked && !isBeForzen && agent.enabled)
                {
                    agent.SetDestination(target.position);
                }
            }
        }
        if (colliderWallPoint != null)
        {
            // A 1-unit ray along world -Z from colliderWallPoint, tested against the ground and
            // default layers, sets isColliderOnWall. That flag stops or blocks the knockback
            // slide.
            if (Physics.Raycast(colliderWallPoint.position, -Vector3.forward, 1f, ConstData.GroundLayerMask | ConstData.DefaultLayerMask))
            {
                isColliderOnWall = true;
            }
            else
            {
                isColliderOnWall = false;
            }
        }
    }
    /// <summary>
    /// 转身的等待时间
    /// </summary>
    void CheckTurnAround()
    {
        // After a patrol arrival, the enemy waits turnWaitTm seconds. It then reloads the wait
        // from the current point and walks to another point.
        if (ISArrivalAtGoalChangeTar)
        {
            turnWaitTm -= Time.deltaTime;
            if (turnWaitTm <= 0)
            {
                if (target.GetComponent<SnipeTurnPoint>())
                {
                    turnWaitTm = target.GetComponent<SnipeTurnPoint>().TurnIntervalTime;
                }
                else
                {
                    turnWaitTm = 2;
                }
                // The random pick skips the current point by stepping to the next index with
                // wraparound. With 3 points, current index 2 and a roll of 2, the enemy goes to
                // index 0. With only one point, (0 + 1) % 1 = 0, so it stays.
                int index = UnityEngine.Random.Range(0, SniperEnemyMovePos.Length);
                if (target == SniperEnemyMovePos[index])
                {
                    target = SniperEnemyMovePos[(index + 1) % SniperEnemyMovePos.Length];
                }
                else
                {
                    target = SniperEnemyMovePos[index];
                }
                // The flag is cleared, so the next countdown starts only after the next arrival.
                isArriveGoal = false;
                obstacle.enabled = false;
                agent.enabled = true;
                ChangerEnemyState(EnemyState.行走);
                ISArrivalAtGoalChangeTar = false;
            }
        }

    }
    /// <summary>
    /// Only 电塔 and 风车 props take effect here. A lethal hit sets HP to 0 and isWillDead, plays 抖动,
    /// then switches to 销毁 after LaserDamageShaketime. Dead or invincible enemies ignore props
    /// entirely.
    /// </summary>
    public override void ReceivePropAttack(PropAttackParam pap)
    {
        if (isDead || isInvincible)
            return;
        if (pap._propType == PropType.电塔)
        {
            curHp -= pap._damage;
            if (curHp <= 0)
            {
                curHp = 0;
                isWillDead = true;
                if (electricPrefab != null)
                {
                    ResourcePool.Instance.Spawn(electricPrefab, DianliuFa.transform.position, Quaternion.identity);
                }
                ChangerEnemyState(EnemyState.抖动);
                StartCoroutine(propKillenemy());
            }
            else
            {
                if (electricPrefab != null)
                {
                    ResourcePool.Instance.Spawn(electricPrefab, DianliuFa.transform.position, Quaternion.identity);
                }
                ChangerEnemyState(EnemyState.抖动);
            }
        }
        else if (pap._propType == PropType.风车)
        {

            curHp -= pap._damage;
            if (curHp <= 0)
            {
                curHp = 0;
                isWillDead = true;
                if (BloodPrefab != null)
                {
                    ResourcePool.Instance.Spawn(BloodPrefab, DianliuFa.transform.position, Quaternion.identity);
                }
                ChangerEnemyState(EnemyState.抖动);

                StartCoroutine(propKillenemy());
            }
            else
            {
                ChangerEnemyState(EnemyState.抖动);
                // A non-lethal windmill hit starts the 2-second jitter in Update.
                propShakeDianliuPos = DianliuFa.transform.localPosition;
                IsPlayPropHurt = true;
            }
        }

    }
    /// <summary>
    /// Lets 抖动 play for LaserDamageShaketime seconds before the enemy is removed through 销毁.
    /// </summary>
    IEnumerator propKillenemy()
    {

        yield return new WaitForSeconds(LaserDamageShaketime);
        ChangerEnemyState(EnemyState.销毁);
    }

    /// <summary>
    /// 检测攻击
    /// </summary>
    void CheckAttack()
    {
        // Patrolling enemies never attack here. For them, arrival only starts the turn countdown.
        if (SniperEnemyMovePos.Length > 0)
        {
            if (isArriveGoal)
            {
                ISArrivalAtGoalChangeTar = true;
            }
            return;
        }
        // Fixed shooters attack only after they arrive, while unlocked and unfrozen, and never in
        // 闹铃炸弹 mode.
        if (!isArriveGoal || isLocked || isBeForzen || LevelManager.instance.curCombatMode == CombatMode.闹铃炸弹)
        {
            return;
        }
        // A ready cooldown fires only from 待机. It then reloads attackCd and freezes the countdown
        // until isCanReduceAttackCd becomes true again.
        if (curAttackCd <= 0)
        {
            if (curState == EnemyState.待机)
            {
                ChangerEnemyState(EnemyState.攻击);
                curAttackCd = attackCd;
                isCanReduceAttackCd = false;
            }
        }
        else
        {
            if (isCanReduceAttackCd)
            {
                curAttackCd -= Time.deltaTime;
            }
            // The taunt timer also counts down in frames that are not idle, so it can go below
            // zero. Example: if it reaches -1 during an attack, 挑衅 fires on the first idle frame
            // after that.
            if (curProvactionCd <= 0 && curState == EnemyState.待机)
            {
                ChangerEnemyState(EnemyState.挑衅);
                curProvactionCd = provactionCd;
            }
            else
            {
                curProvactionCd -= Time.deltaTime;
            }
        }

    }

    /// <summary>
    /// 检测是否到达目的地
    /// </summary>
    void CheckIsArriveGoal()
    {
        /// <summary>
        /// 如果距离目的地的距离少于设定值且没有到达过目的地
        /// </summary>
        if (Vector3.Distance(target.position, curTransform.position) <= 0.5f && isCanMoveToPlayer)
        {

            // The first frame within 0.5 units marks arrival, idles, and swaps the agent for the
            // obstacle.
            if (!isArriveGoal)
            {
                isArriveGoal = true;
                ChangerEnemyState(EnemyState.待机);
                agent.enabled = false;
                obstacle.enabled = true;
            }
            else
            {
                // Later frames face the Player in 普通模式, the Hostage in 人质模式, and the target
                // otherwise. Only the yaw is kept, so the enemy stays upright.
                if (LevelManager.instance.curCombatMode == CombatMode.普通模式)
                {
                    curTransform.rotation = Quaternion.LookRotation(Player.instance.curTransform.position - curTransform.position);
                    curTransform.eulerAngles = new Vector3(0, curTransform.eulerAngles.y, 0);
                }
                else if (LevelManager.instance.curCombatMode == CombatMode.人质模式)
                {
                    curTransform.rotation = Quaternion.LookRotation(Hostage.Instance.curTransform.position - curTransform.position);
                    curTransform.eulerAngles = new Vector3(0, curTransform.eulerAngles.y, 0);
                }
                else
                {
                    curTransform.rotation = Quaternion.LookRotation(target.position - curTransform.position);
                    curTransform.eulerAngles = new Vector3(0, curTransform.eulerAngles.y, 0);
                }
            }

        }
    }
    /// <summary>
    /// Locking also slows the agent and the animator.
    /// </summary>
    public override void SetBeLock(bool isLock)
    {
        base.SetBeLock(isLock);
        SetEnemySlowly(isLock);
    }
    /// <summary>
    /// This is ignored after arrival, so a stop or resume never re-enables the agent of an enemy
    /// that stands at its goal with the obstacle on.
    /// </summary>
    public override void SetEnemyStop(bool isStop)
    {
        if (isArriveGoal)
        {
            return;
        }
        /// <summary>
        /// 不能再双枪 闹铃中用暂停
        /// </summary>
        if (isStop)
        {
            agent.enabled = false;
        }
        else
        {
            agent.enabled = true;
        }
    }
    /// <summary>
    /// Slowing multiplies the animator speed, and the agent speed while not arrived, by
    /// InteractIntervaltimes. Restoring sets the speeds back instead of dividing. Example with a
    /// factor of 0.5: agent speed goes 4 → 2 → 1 over two slow calls, and one restore brings it
    /// back to curMoveSpeed.
    /// </summary>
    public override void SetEnemySlowly(bool isSlow)
    {
        base.SetEnemySlowly(isSlow);
        if (isSlow)
        {
            if (!isArriveGoal)
            {
                agent.speed = agent.speed * InteractIntervaltimes;
            }
            animator.speed = animator.speed * InteractIntervaltimes;
        }
        else
        {
            if (!isArriveGoal)
            {
                agent.speed = curMoveSpeed;
            }
            animator.speed = 1f;
        }
    }

    /// <summary>
    /// The agent is switched only before arrival, because after arrival it stays off.
    /// </summary>
    public override void ForzenEnemy(bool isForzen, float forzeTm, float hpReducePer = 0)
    {
        base.ForzenEnemy(isForzen, forzeTm, hpReducePer);
        if (!isArriveGoal)
        {
            if (isForzen)
            {
                agent.enabled = false;
            }
            else
            {
                agent.enabled = true;
            }
        }
    }
    /// <summary>
    /// 这里处理受到的伤害  ap为战斗信息
    /// </summary>
    /// <param name="ap"></param>
    public override void ReceiveAttack(AttackParam ap)
    {
        /// <summary>
        /// 电枪技能的攻击效果
        /// </summary>
        if (IsreceiveGunSkillElec)
        {
            // While IsreceiveGunSkillElec is set, any hit becomes a maximum-damage body hit and
            // sets IselectricGunSkill_Kill.
            ap.damage = Int32.MaxValue;
            ap.enemySite = EnemySite.Body;
            IselectricGunSkill_Kill = true;
            if (electricPrefab != null)
            {
                ResourcePool.Instance.Spawn(electricPrefab, DianliuFa.transform.position, Quaternion.identity);
            }
            // IsAddElectricSkill makes sure the enemy is added to ElectricEnemys only once.
            if (!IsAddElectricSkill)
            {
                GamePanel.instance.ElectricEnemys.Add(this);
                IsAddElectricSkill = true;
            }
            // The chain passes to the first enemy within ElectricGunDamageRadius that is not yet
            // added, while the list is below ElectricGunInfectMaxNum. Because of the break, each
            // enemy passes it on to at most one more. The enemy itself is skipped because its own
            // flag is already set.
            for (int i = 0; i < LevelManager.instance.LevelEnemys.Count; i++)
            {
                if (Vector3.Distance(LevelManager.instance.LevelEnemys[i].curTransform.position, transform.position) <= GamePanel.instance.ElectricGunDamageRadius && !LevelManager.instance.LevelEnemys[i].IsAddElectricSkill
                    && GamePanel.instance.ElectricEnemys.Count < GamePanel.instance.ElectricGunInfectMaxNum)
                {
                    StartCoroutine(ShakeEnemyElectric(LevelManager.instance.LevelEnemys[i], ap));
                    break;
                }
            }
        }
        // The chain above runs even when the enemy is dead or invincible. Invincibility is ignored
        // only for ap.isSpecialDead.
        if (isDead || (isInvincible && !ap.isSpecialDead))
            return;
        // isWillDead stops a second lethal hit from starting the death sequence again.
        if (!isWillDead)
        {
            ReduceHp(ap);
            // Death is also forced for a broken leg, or when this enemy is the level's
            // curLockedEnemy, whatever its HP.
            if (curHp <= 0 || isLegBroken || LevelManager.instance.curLockedEnemy == this)
            {
                curHp = 0;
                isWillDead = true;
                // An electric-gun kill plays 抖动 first and picks the death type only after
                // LaserDamageShaketime.
                if (ap.gunType == GameGunType.电枪)
                {
                    if (electricPrefab != null)
                    {
                        ResourcePool.Instance.Spawn(electricPrefab, DianliuFa.transform.position, Quaternion.identity);
                    }
                    ChangerEnemyState(EnemyState.抖动);
                    StartCoroutine(ShakeBeforeDead(LaserDamageShaketime, ap));
                }
                else
                {
                    SetDeadType(ap);
                }
            }
            else
            {
                // No hurt reaction is played during 技能, 死亡 or 出场.
                if (curState != EnemyState.技能 && curState != EnemyState.死亡 && curState != EnemyState.出场)
                {
                    if (ap.gunType == GameGunType.电枪)
                    {
                        if (electricPrefab != null)
                        {
                            ResourcePool.Instance.Spawn(electricPrefab, DianliuFa.transform.position, Quaternion.identity);
                        }
                        ChangerEnemyState(EnemyState.抖动);
                    }
                    else
                    {
                        CheckHurtType(ap);
                    }
                }
            }
            UIManager.mInstance.panelGame.SetCrossPointActive(true);
        }
        // The base method is always called, even after isWillDead is set.
        base.ReceiveAttack(ap);
    }

    /// <summary>
    /// 被电死亡的时间
    /// </summary>
    /// <param name="ap"></param>
    /// <returns></returns>
    IEnumerator ShakeBeforeDead(float cd, AttackParam ap)
    {
        yield return new WaitForSeconds(cd);

        SetDeadType(ap);
    }
    /// <summary>
    /// 被电敌人产生链式效果
    /// </summary>
    /// <param name="_enemy"></param>
    /// <param name="aap"></param>
    /// <returns></returns>
    IEnumerator ShakeEnemyElectric(Enemy _enemy, AttackParam aap)
    {
        // Waits InteractIntervaltimes, then points the UVChainLightning at the neighbour's
        // DianliuFa. It flags the neighbour and hits it with the same maximum-damage ap, so the
        // chain can continue from there.
        yield return new WaitForSeconds(InteractIntervaltimes);
        InteractElectric.SetActive(true);
        InteractElectric.GetComponent<UVChainLightning>().target = _enemy.DianliuFa.transform;
        _enemy.IsreceiveGunSkillElec = true;
        _enemy.ReceiveAttack(aap);
    }


    /// <summary>
    /// Picks curHurtI, where Random.Range(int, int) excludes the upper bound. Head hits always get
    /// 1. Pistol or machine-gun body hits get 1–3. Other guns get 5–7 and start a knockback unless
    /// one is already running or the enemy is against a wall. Other sites keep the first roll of
    /// 1–3.
    /// </summary>
    void CheckHurtType(AttackParam ap)
    {
        ///受击打的位置
        curHurtI = UnityEngine.Random.Range(1, 4);
        {
            switch (ap.enemySite)
            {
                case EnemySite.Head:
                    curHurtI = 1;
                    break;
                case EnemySite.Body:
                    if (ap.gunType == GameGunType.普通手枪 || ap.gunType == GameGunType.机关枪)
                    {
                        curHurtI = UnityEngine.Random.Range(1, 4);
                    }
                    else
                    {
                        curHurtI = UnityEngine.Random.Range(5, 8);
                        if (!isForceMove)
                        {
                            if (!isColliderOnWall)
                            {
                                isForceMove = true;
                                forceSpeed = 3;
                            }
                        }
                    }
                    break;
            }
        }
        ChangerEnemyState(EnemyState.受伤);
    }
    /// <summary>
    /// A frozen or leg-broken enemy skips the death animation and goes straight to 销毁; a frozen one
    /// also spawns the ice effect at the hit point.
    /// </summary>
    void SetDeadType(AttackParam ap)
    {
        if (isBeForzen || isLegBroken)
        {
            if (isBeForzen)
            {
                ResourcePool.Instance.Spawn(GameManager.instance.iceEnemyDeadEffect, ap.hitPoint, Quaternion.identity);
            }
            ChangerEnemyState(EnemyState.销毁);
        }
        else
        {
            // Death indices are 0–3 for the pistol, 4–6 for the rifle and shotgun, and 0–6 for the
            // machine gun. Any other gun keeps the previous curDeadI.
            switch (ap.gunType)
            {
                case GameGunType.普通手枪:
                    curDeadI = UnityEngine.Random.Range(0, 4);
                    break;
                case GameGunType.步枪:
                case GameGunType.散弹枪:
                    curDeadI = UnityEngine.Random.Range(4, 7);
                    break;
                case GameGunType.机关枪:
                    curDeadI = UnityEngine.Random.Range(0, 7);
                    break;
            }
            ChangerEnemyState(EnemyState.死亡);
        }
    }
    /// <summary>
    /// Translate uses local space, so the slide pushes the enemy backward along its own -Z.
    /// Touching a wall ends it at once.
    /// </summary>
    void SetEnemyAddForce()
    {
        if (isForceMove)
        {
            if (isColliderOnWall)
            {
                isForceMove = false;
                forceSpeed = 0;
            }
            else
            {
                curTransform.Translate(Vector3.forward * -forceSpeed * Time.deltaTime);
                forceSpeed -= 10 * Time.deltaTime;
                if (forceSpeed <= 0)
                {
                    isForceMove = false;
                    forceSpeed = 0;
                }
            }
        }
    }

    public override void HurtOverDoThing()
    {
        base.HurtOverDoThing();
        // If a knockback pushed the enemy more than 0.1 from a goal it had reached, the enemy
        // walks back. The 0.45-unit slide is enough to trigger this.
        if (Vector3.Distance(target.position, curTransform.position) > 0.1f && isArriveGoal)
        {
            isArriveGoal = false;
            ChangerEnemyState(EnemyState.行走);
            if (obstacle.enabled)
            {
                obstacle.enabled = false;
            }
            if (!agent.enabled)
            {
                agent.enabled = true;
            }
        }
        if (isInvincible)
        {
            isInvincible = false;
        }
    }
    /// <summary>
    /// Acceleration equals speed, so the agent reaches full speed in about one second.
    /// </summary>
    public override void SetMoveSpeed(float speed)
    {
        base.SetMoveSpeed(speed);
        agent.speed = curMoveSpeed;
        agent.acceleration = curMoveSpeed;
    }

}
