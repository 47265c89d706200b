/*
 * An Enemy subclass that crawls toward a target transform, runs a timed list of scripted events,
 * starts attacks on a cooldown once at its goal, and reacts to prop and gun hits. Update drives
 * it: a DianliuFa jitter left by a prop hit runs first, then, only while the game runs and the
 * enemy isn't locked, events, move state, attack and movement are updated in that order. Hit
 * handlers lower curHp, switch to EnemyState.抖动 and, on a kill, delay the final state through
 * coroutines timed by LaserDamageShaketime. Under the electric gun skill a hit enemy passes the
 * same attack on to one nearby enemy that is not yet registered, after a delay.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CrawlEnemy : Enemy {
    /// <summary>
    /// Scripted events stepped through by CheckEventIntervalTm using curEventI; SetEnemyEvent
    /// replaces the whole array.
    /// </summary>
    public EventEnemyProperty[] eventPropertys;
    private CharacterController curCharacter;
    public Rigidbody curRigidbody;
    /// <summary>
    /// True while the 风车 hit jitter runs; propShake counts it down from 2 seconds and
    /// propShakeDianliuPos holds DianliuFa's local position to restore afterward.
    /// </summary>
    private bool IsPlayPropHurt;
    private float propShake=2;
    private Vector3 propShakeDianliuPos;
    
    public override void SpawnInit(EnemyClass enemyClass)
    {
        base.SpawnInit(enemyClass);
        curRoleMoveState = RoleMoveState.Move;
    }

    void Start () {
    }

    private bool isEventStart;
    private float intervalTm;
    private int eventLength;
    private int curEventI;
    /// <summary>
    /// Set by 电枪 hits; while true, movement pauses until LaserGunShakeEnemyTimes, seeded from
    /// LaserDamageShaketime, drops below zero.
    /// </summary>
    private bool IsLaserGun;
    private float LaserGunShakeEnemyTimes;


    void Update ()
    {
        // Runs before the game-state check, so the jitter continues while paused or locked: each
        // frame DianliuFa is offset by ±0.5 on x, +1 on y and ±0.3 on z from the saved position,
        // and blood spawns there.
        if (IsPlayPropHurt)
        {
            propShake -= Time.deltaTime;
            if (propShake <= 0)
            {
                propShake = 2;
                IsPlayPropHurt = false;
                DianliuFa.transform.localPosition = propShakeDianliuPos;
            }
            else
            {
                DianliuFa.transform.localPosition = new Vector3(propShakeDianliuPos.x + Random.Range(-0.5f, 0.5f), propShakeDianliuPos.y + 1, propShakeDianliuPos.z + Random.Range(-0.3f, 0.3f));
                if (BloodPrefab != null)
                {
                    ResourcePool.Instance.Spawn(BloodPrefab, DianliuFa.transform.position, Quaternion.identity);
                }
            }
        }

        if (GameManager.instance.gamestate != GameState.GameRun || isLocked)
            return;
        animaInfo = animator.GetCurrentAnimatorStateInfo(0);
        UpdateInterruptTM();
  
        // Events run before CheckEnemyMove, so a Stop or Relive event changes movement in the same
        // frame.
        CheckEventIntervalTm();
        CheckEnemyMove();
        CheckAttack();
        if (IsLaserGun)
        {
            LaserGunShakeEnemyTimes -= Time.deltaTime;
            if (LaserGunShakeEnemyTimes < 0)
            {
                IsLaserGun = false;
            }
        }
        // MoveTowards caps each step at curMoveSpeed*deltaTime, so the enemy never overshoots the
        // target; rotation eases toward crawlForward by a 5*deltaTime fraction per frame.
        if (curRoleMoveState == RoleMoveState.Move && targetTf != null && !isArriveGoal && !isBeForzen&&!IsLaserGun)
        {

      
            curTransform.position = Vector3.MoveTowards(curTransform.position, targetTf.position, curMoveSpeed * Time.deltaTime);
            curTransform.rotation=Quaternion.Slerp(curTransform.rotation, crawlForward, 5*Time.deltaTime);
        }

        // Once at the goal the enemy stops moving but keeps turning toward crawlForward.
        if (isArriveGoal)
        {
            curTransform.rotation = Quaternion.Slerp(curTransform.rotation, crawlForward, 5 * Time.deltaTime);
        }

    }

    /// <summary>
    /// Both prop types subtract damage; a lethal hit clamps curHp to 0, sets isWillDead and
    /// schedules 销毁 through propKillenemy. A nonlethal 电塔 hit spawns the electric effect, while a
    /// nonlethal 风车 hit starts the DianliuFa jitter instead.
    /// </summary>
    public override void ReceivePropAttack(PropAttackParam pap)
    {
        if (isDead || isInvincible)
            return;
        if (pap._propType==PropType.电塔)
        {
            curHp = curHp - pap._damage;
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
        else if(pap._propType==PropType.风车)
        {
            curHp = curHp - pap._damage;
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
                ChangerEnemyState(EnemyState.抖动);
                // Saved before IsPlayPropHurt is set so Update offsets from, and finally restores,
                // this position.
                propShakeDianliuPos = DianliuFa.transform.localPosition;
                IsPlayPropHurt = true;
            }

        }
    }

    /// <summary>
    /// The wait lets the 抖动 state play before the enemy switches to 销毁.
    /// </summary>
    private IEnumerator propKillenemy()
    {
        yield return new WaitForSeconds(LaserDamageShaketime);
        ChangerEnemyState(EnemyState.销毁);
    }

    /// <summary>
    /// Overwrites curRoleMoveState every running frame, so the Move set in SpawnInit lasts only
    /// until the first update here.
    /// </summary>
    void CheckEnemyMove()
    {
        if (!isStopDoEvent && !isWillDead)
            curRoleMoveState = RoleMoveState.Move;
        else
            curRoleMoveState = RoleMoveState.Stop;

    }

    /// <summary>
    /// Resets the wait to zero so the first event fires on the next running frame.
    /// </summary>
    public override void SetEnemyEvent(EventEnemyProperty[] Propertys)
    {
        isEventStart = true;
        curEventI = 0;
        intervalTm = 0;
        eventPropertys = Propertys;
    }

    /// <summary>
    /// At most one event fires per frame. Example: nextTm values 1 and 0.5 fire the first event at
    /// once and the second about 1s later, and after another 0.5s curEventI equals Length and
    /// isEventStart turns off.
    /// </summary>
    void CheckEventIntervalTm()
    {
        if (!isEventStart)
            return;
        if (intervalTm > 0)
        {
            intervalTm -= Time.deltaTime;
            return;
        }
        if (curEventI <= eventPropertys.Length - 1)
        {
           
                CreatEvents();

            
        }
        else
        {
            isEventStart = false;
        }

    }

    void CreatEvents()
    {
        EventEnemyProperty eep  =eventPropertys[curEventI];
        switch (eep.eventType)
        {
            case EventEnemyType.ChangeState:
                ChangerEnemyState(eep.state);
                break;
            case EventEnemyType.Relive:               
                isStopDoEvent = false;
                break;
            case EventEnemyType.Stop:
                isStopDoEvent = true;
                break;
        }
        // The fired event's nextTm sets the wait before the next one; an event type outside the
        // switch only advances the index.
        curEventI++;
        intervalTm = eep.nextTm;
    }

    /// <summary>
    /// An attack starts only from 待机 with the cooldown spent; clearing isCanReduceAttackCd freezes
    /// the new cooldown until that flag is set true again.
    /// </summary>
    void CheckAttack()
    {
        if (isArriveGoal && !isLocked &&!isBeForzen)
        {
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
                    curAttackCd -= Time.deltaTime;
            }
        }

    }
    //接收枪械伤害
    public override void ReceiveAttack(AttackParam ap)
    {
        // A 电枪 hit starts the movement pause, and any other gun ends it at once.
        if (ap.gunType == GameGunType.电枪)
        {
            IsLaserGun = true;
            LaserGunShakeEnemyTimes = LaserDamageShaketime;
        }
        else
        {
            IsLaserGun = false;
        }
        // Forces lethal body damage, registers this enemy once in ElectricEnemys, then chains to
        // the first level enemy within ElectricGunDamageRadius that is not yet registered,
        // provided the registered count is below ElectricGunInfectMaxNum. This runs before the
        // dead or invincible check below.
        if (IsreceiveGunSkillElec)
        {
            ap.damage = int.MaxValue;
            ap.enemySite = EnemySite.Body;
            IselectricGunSkill_Kill = true;
            if (electricPrefab != null)
            {
                ResourcePool.Instance.Spawn(electricPrefab, DianliuFa.transform.position, Quaternion.identity);
            }
            if (!IsAddElectricSkill)
            {
                GamePanel.instance.ElectricEnemys.Add(this);
                IsAddElectricSkill = true;
            }
            for (int i = 0; i < LevelManager.instance.LevelEnemys.Count; i++)
            {
                if (Vector3.Distance(LevelManager.instance.LevelEnemys[i].curTransform.position,transform.position)<=GamePanel.instance.ElectricGunDamageRadius&&!LevelManager.instance.LevelEnemys[i].IsAddElectricSkill&&GamePanel.instance.ElectricEnemys.Count < GamePanel.instance.ElectricGunInfectMaxNum)
                {
                    StartCoroutine(ShakeEnemyElectric(LevelManager.instance.LevelEnemys[i], ap));
                    break;
                }
            }           
        }
        // By C# precedence this returns when dead, or when invincible and the hit is not
        // special-dead.
        if (isDead || isInvincible && !ap.isSpecialDead)
            return;
        // During the death delay further hits skip HP loss, but base.ReceiveAttack still runs.
        if (!isWillDead)
        {
            ReduceHp(ap);
            // Being curLockedEnemy makes any hit lethal whatever HP remains.
            if (curHp <= 0 || LevelManager.instance.curLockedEnemy == this)
            {     
                curHp = 0;
                isWillDead = true;
                // A 电枪 kill shakes for LaserDamageShaketime before the death type is applied;
                // other guns apply it at once.
                if (ap.gunType == GameGunType.电枪)
                {
                    if (electricPrefab != null)
                    {
                        ResourcePool.Instance.Spawn(electricPrefab, DianliuFa.transform.position, Quaternion.identity);
                    }
                    ChangerEnemyState(EnemyState.抖动);
                    StartCoroutine(ShakeBeforeDead(LaserDamageShaketime,ap));
                }
                else
                {
                    SetDeadType(ap);
                }
            }
            else
            {
                if (ap.gunType == GameGunType.电枪)
                {
                    if (electricPrefab != null)
                    {
                        ResourcePool.Instance.Spawn(electricPrefab, DianliuFa.transform.position, Quaternion.identity);
                    }
                    ChangerEnemyState(EnemyState.抖动);
                   
                }
            }
            UIManager.mInstance.panelGame.SetCrossPointActive(true);
        }
        base.ReceiveAttack(ap);
    }

    IEnumerator ShakeBeforeDead(float cd, AttackParam ap)
    {
        yield return new WaitForSeconds(cd);
        SetDeadType(ap);
    }


    /// <summary>
    /// After InteractIntervaltimes, aims the lightning effect at the target's DianliuFa and hands
    /// it the same AttackParam, already carrying int.MaxValue damage. The target's own
    /// ReceiveAttack can then chain again, one hop at a time, until no enemy qualifies.
    /// </summary>
    IEnumerator ShakeEnemyElectric(Enemy _enemy,AttackParam aap)
    {
        yield return new WaitForSeconds(InteractIntervaltimes);
        InteractElectric.SetActive(true);
        InteractElectric.GetComponent<UVChainLightning>().target = _enemy.DianliuFa.transform;
        _enemy.IsreceiveGunSkillElec = true;
        _enemy.ReceiveAttack(aap);
        
    }

    /// <summary>
    /// Frozen enemies spawn the ice effect at the hit point and go straight to 销毁. Others get
    /// curDeadI of 0 or 1 (the integer Random.Range excludes 2) and enter 死亡, with gravity on and X
    /// and Z frozen so the body falls straight down.
    /// </summary>
    private void SetDeadType(AttackParam ap)
    {
        if (isBeForzen)
        {

            if (isBeForzen)
            {
                ResourcePool.Instance.Spawn(GameManager.instance.iceEnemyDeadEffect, ap.hitPoint, Quaternion.identity);
            }
            ChangerEnemyState(EnemyState.销毁);
        }
        else
        {
         
            curDeadI = Random.Range(0, 2);
            ChangerEnemyState(EnemyState.死亡);
            if (curRigidbody != null)
            {
                curRigidbody.useGravity = true;
                curRigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            }
        }
    }
}
