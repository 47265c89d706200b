/*
 * Runs an enemy's life cycle: spawn setup from the config table, animator state changes, hit
 * effects, shield and limb damage, freezing and timed interrupts, lock-on markers, and the death
 * sequence that drops items and destroys the object. SpawnInit loads hit points, shield and attack
 * cooldown for the current MonsterId and level, and registers the enemy with LevelManager. Damage
 * flows through ReduceHp (numbers) and ReceiveAttack (effects, head removal, score UI). Death goes
 * through ChangerEnemyState(销毁), then YeildDead, which may slow Time.timeScale, then SetDead,
 * which updates kill counters, rolls drops and destroys the object. EnemyHeadLock keeps a UI
 * marker over a world point, and Fengchedao forwards windmill trigger hits to enemies as prop
 * attacks.
 */
using UnityEngine;
public partial class Enemy : RoleBase
{
    /// <summary>
    /// 怪物出生位置
    /// </summary>
    public Transform EnemyCreatPosition;
    /// <summary>
    /// Overwritten in SpawnInit from the spawn data's clownEnemyPathPoints, together with
    /// EnemyCreatPosition from CreatPos.
    /// </summary>
    public Transform[] SniperEnemyMovePos;
    [System.NonSerialized]
    public bool ISReceivePropDamage;
    
#region Gun
    /// <summary>
    /// YeildDead uses this as the slowed Time.timeScale when the last attacking enemy falls. The
    /// sniper destroy path uses 0.3 instead.
    /// </summary>
    public const float InteractIntervaltimes = 0.2f;
    public GameObject InteractElectric;
    /// <summary>
    /// 电传播
    /// </summary>
    public bool IsAddElectricSkill;
    /// <summary>
    /// 电杀死
    /// </summary>
    public bool IselectricGunSkill_Kill;
    /// <summary>
    /// 接收到电击技能
    /// </summary>
    public bool IsreceiveGunSkillElec;
    /// <summary>
    /// 撞击对象
    /// </summary>
    public GameObject CollideObject;
    /// <summary>
    /// 怪物身体
    /// </summary>
    public Transform BodyTf;
    /// <summary>
    /// 电击预制件
    /// </summary>
    public GameObject electricPrefab;
    /// <summary>
    /// 血液预制体
    /// </summary>
    public GameObject BloodPrefab;
    /// <summary>
    /// 绞死僵尸预制体
    /// </summary>
    [CNName("绞死僵尸预制体")]
    public GameObject BoomenemyPartial;
    #endregion

    public float zombiesHurtTime = 5;
    #region
    public float hurtInterval;          //夹子受伤时间间隔
    #endregion

    public trapType currentTrapType;

    [System.NonSerialized]
    public bool isLaserShoot;               //针对镭射枪攻击的处理

    [System.NonSerialized]
    public float LaserDamageShaketime = 1;

    public float shakeintervalT;
    public bool isElectricORFegncheHurting;

    /// <summary>
    /// In this file, written by ChangerEnemyState and by SpawnInit. CheckCanChange reads it to stop
    /// an enemy leaving 死亡 or 销毁.
    /// </summary>
    public EnemyState curState;
    public EnemyType monsterType;
    public MonsterId curMonsterId;
    public SpecialMonsterId curSpecialMonsterId = SpecialMonsterId.带四肢;

    public bool isBoss;

    /// <summary>
    /// Set through SetMoveSpeed, which GetAnimationPlayI feeds with walkSpeed, crawlSpeed or
    /// runSpeed from the config row.
    /// </summary>
    public float curMoveSpeed = 0.5f;

    //怪物动画
    public Animator animator;
    public GameObject enemyHead;
    public Transform headAccessories; 
    public float attackRadius;
    public EnemyState stopBeforeState;
    [System.NonSerialized]
    public int curComeStateI;
    [System.NonSerialized]
    public int curWakeUpI;
    [System.NonSerialized]
    public int curIdleI;
    [System.NonSerialized]
    public int curSpecialComeStateI;
    /// <summary>
    /// Animator parameter name. ChangerEnemyState writes the numeric EnemyState into it for every
    /// state except 销毁.
    /// </summary>
    public static string StateI = "StateI";
    [System.NonSerialized]
    public int curProvactionI;
    [System.NonSerialized]
    public int curRunI;
    [System.NonSerialized]
    public int waveI;
    [System.NonSerialized]
    public bool isStopDoAttack;
    public bool isHaveSkill;
    

    /// <summary>
    /// Chosen by GetAnimationPlayI for 行走 and pushed to the WalkI animator parameter.
    /// </summary>
    int curWalkI;
    /// <summary>
    /// Limb hit points are loaded from armHp and legHp in SpawnInit, lowered by ReduceSiteHp, and
    /// scaled down by ForzenEnemy. The broken-limb flags are only reset in this file, never set.
    /// </summary>
    public float leftArmHp;
    public float rightArmHp;
    public float leftLegHp;
    public float rightLegHp;
    public Transform comeInCameraTf;//摄像机进场点
    [System.NonSerialized]
    public bool isLocked;
    public Transform targetTf;
    public bool isShowNomoreDead = true;
    /// <summary>
    /// Passed to every ShowScoreAndHead call here; nothing in this file changes it.
    /// </summary>
    bool oneShowHeadKill = true;
    /// <summary>
    /// Shown and hidden all together by ForzenEnemy.
    /// </summary>
    public Transform[] iceBodys;
    /// <summary>
    /// While true, ReduceHp skips limb damage and Fengchedao ignores the enemy. UpdateInterruptTM
    /// clears it through ForzenEnemy(false) when the interrupt time runs out.
    /// </summary>
    public bool isBeForzen;
#region
    public bool isLegBroken;
    public bool isLeftArmBroken;
    public bool isRightArmBroken;
#endregion
    /// <summary>
    /// Where SetDead spawns the death effect. For non-crawling types the point is first dropped
    /// onto the ground by a raycast.
    /// </summary>
    public Transform DeadEffectCreatPoint;
    /// <summary>
    /// Set by SpawnInit and SetEnemyPigHead. GetMonsterDrop then forces the gold amount to 4, and a
    /// head kill hides pigHeadTf.
    /// </summary>
    public bool isBecomePig;
    public Transform pigHeadTf;
    public Transform redEyeTf;

    public bool isCanMoveToPlayer;
    public Quaternion crawlForward;

    Vector3 pos;
    //初始化数据
    public float attackCd;
    /// <summary>
    /// SpawnInit copies attackCd here on a 50% roll; otherwise the previous value stays.
    /// </summary>
    public float curAttackCd;
    public bool isCanReduceAttackCd;
    public bool isInit = false;
    public bool isStopToDoSomething;
    public bool isColliderOnWall;   //撞到墙
    public Transform colliderWallPoint;
    #region 添加身份标志
    public GameObject enemyTag;
    public Transform bloodDrop;
    #endregion
    /// <summary>
    /// Set once a killing hit lands on the head; after that, ReceiveAttack returns at once for
    /// every further hit.
    /// </summary>
    public bool isShowHeadDead;
    /// <summary>
    /// Reused as the output buffer for the ground raycast in GetDeadEffectCreatPoint.
    /// </summary>
    RaycastHit deadGroundhit;
    /// <summary>
    /// Marks that this enemy changed Time.timeScale. SetDead restores the scale to 1, and the
    /// non-sniper destroy path checks it so it doesn't start a second slow-down.
    /// </summary>
    bool isSetTimeScale;
    /// <summary>
    /// UI marker spawned by SetLockIma; SetBeLock(false) hides it and drops the reference.
    /// </summary>
    GameObject lockIma;

    /// <summary>
    /// Timed interrupt state. SetInterrupt records the start (curInterruptTm) and duration
    /// (InterruptTime), and UpdateInterruptTM ends it once the time has passed.
    /// </summary>
    public bool BeInterruptTime;
    float InterruptTime;
    float curInterruptTm;
    /// <summary>
    /// Ice effect spawned by ForzenEnemy(true); hidden and cleared on unfreeze or in SetDead.
    /// </summary>
    Transform iceGas;
    /// <summary>
    /// Runs before SpawnInit. It resets the stay path point to -1, caches the transform that later
    /// methods read as curTransform, and decides the goal tag's visibility once.
    /// </summary>
    void Awake()
    {
        curStayPathPoint = -1;
        curTransform = transform;
        JudgeEnemyTag();
    }

    /// <summary>
    /// In 狙击关卡 chapters, the tag is shown when this MonsterId matches the first enemy goal of the
    /// selected chapter; a non-matching enemy keeps the tag's current state. In every other chapter
    /// type the tag is hidden.
    /// </summary>
    public void JudgeEnemyTag()
    {
        if (LevelManager.instance.curChapterType == ChapterType.狙击关卡)
        {
            // Reads index 0 of both levelGoals and enemyGoal, so in sniper chapters both lists
            // must be non-empty or this throws.
            if (LevelManager.instance.levelInfors[DataManager.Instance.curSelectChapterI].levelGoals[0].enemyGoal[0].enmeyType == curMonsterId)
                if (enemyTag != null)
                {
                    enemyTag.SetActive(true);
                }
        }
        else
        {
            if ((enemyTag != null))
            {
                enemyTag.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Linear search that compares GameObject references, not Enemy components, across GamePanel's
    /// ElectricEnemys list.
    /// </summary>
    public bool IsElectricEnemyContainsThis(GameObject go)
    {
        for (int i = 0; i < GamePanel.instance.ElectricEnemys.Count; i++)
        {
            if (GamePanel.instance.ElectricEnemys[i].gameObject == go)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Transition rule: from 死亡 only 销毁 is allowed, from 销毁 nothing is allowed, and from any other
    /// state every change passes. For example, a dead enemy asked to go to 受伤 stays in 死亡.
    /// </summary>
    bool CheckCanChange(EnemyState state)
    {
        switch (curState)
        {
            case EnemyState.死亡:
                if (state != EnemyState.销毁)
                    return false;
                break;
            case EnemyState.销毁:
                return false;
        }
        return true;
    }
    /// <summary>
    /// Order matters here: the guard runs first, then curState is stored, then animation indices
    /// are picked, then the state-specific parameter is set, and finally StateI. A rejected change
    /// leaves both the state and the animator untouched.
    /// </summary>
    public void ChangerEnemyState(EnemyState state)
    {
        if (!CheckCanChange(state))
            return;
        curState = state;
        // Must run before the switch below, because the switch reads the indices it picks and it
        // also sets the move speed for moving states.
        GetAnimationPlayI(curState);
        switch (state)
        {
            case EnemyState.待机:
                animator.SetInteger("IdleI", curIdleI);
                break;
            case EnemyState.出场:
                animator.SetInteger("ComeStateI", curComeStateI);
                break;
            case EnemyState.起身:
                animator.SetInteger("WakeUpI", curComeStateI);
                break;
            case EnemyState.攻击:
                animator.SetInteger("AttackI", curAttackI);
                break;
            case EnemyState.受伤:
                // A curHurtI of 0 means no hurt variant is chosen yet, so one of 1–3 is picked
                // (the integer Random.Range excludes the upper bound). It plays Hurt0 to Hurt2. A
                // nonzero value is kept; for example, SetEnemyPigHead's 7 plays Hurt6.
                if (curHurtI == 0)
                {
                    curHurtI = Random.Range(1, 4);
                }
                // Layer -1 with normalized time 0 restarts the hurt clip from its start, even if
                // it is already playing.
                animator.Play("Hurt" + (curHurtI - 1), -1, 0);
                break;
            case EnemyState.死亡:
                // Outside 飞机关卡, an angle under 90° between the player-to-enemy vector and the
                // enemy's forward means the enemy faces away from the player, so it turns to the
                // player first. Example: player at the origin, enemy at (0,0,10) facing +z gives
                // an angle of 0, so it turns.
                if (LevelManager.instance.curChapterType != ChapterType.飞机关卡)
                    if (Vector3.Angle(curTransform.position - Player.instance.curTransform.position, curTransform.forward) < 90)
                    {
                        curTransform.LookAt(Player.instance.curTransform);
                    }
                animator.SetInteger("DeadI", curDeadI);
                SetEnemyStop(true);
                if (shadowTf != null)
                {
                    shadowTf.gameObject.SetActive(false);
                }
                break;
            case EnemyState.行走:
                animator.SetInteger("WalkI", curWalkI);
                break;
            case EnemyState.跑步:
                animator.SetInteger("RunI", curRunI);
                break;
            case EnemyState.销毁:
                // YeildDead(true) either calls SetDead at once or after a slow-motion delay. For
                // this state the StateI parameter is left at its previous value.
                YeildDead(true);
                if (shadowTf != null)
                {
                    shadowTf.gameObject.SetActive(false);
                }
                break;
            case EnemyState.挑衅:
                animator.SetInteger("ProvactionI", curProvactionI);
                break;
            case EnemyState.技能:

                animator.Play("SkillPre");
                break;
        }

        if (curState != EnemyState.销毁)
        {
            animator.SetInteger(StateI, (int)state);
        }
    }

    public virtual void ReceivePropAttack(PropAttackParam pap)
    { }
    /// <summary>
    /// Only handles effects, head removal, sounds and score UI; hit points are changed in ReduceHp.
    /// isWillDead decides whether this hit counts as the killing one.
    /// </summary>
    public override void ReceiveAttack(AttackParam ap)
    {
        if (isShowHeadDead)
            return;

        if (ap.enemySite == EnemySite.Head)
        {
            ResourcePool.Instance.Spawn(GameManager.instance.headbloodEffect, ap.hitPoint, transform.rotation);
            // On a killing head shot the head is removed. With a SkinnedMeshCombine, the head
            // object is destroyed and the mesh recombined; otherwise it is only deactivated.
            if (ap.enemySite == EnemySite.Head && isWillDead)
            {
                if (enemyHead != null)
                {
                    if (transform.GetComponent<SkinnedMeshCombine>() != null)
                    {
                        // DestroyImmediate removes the head now, not at the end of the frame, so
                        // it is already gone when Combine runs next.
                        GameObject.DestroyImmediate(enemyHead.gameObject);
                        transform.GetComponent<SkinnedMeshCombine>().Combine();
                    }
                    else
                    {

                        enemyHead.SetActive(false);
                    }
                }
                if (bloodDrop != null)
                {
                    bloodDrop.gameObject.SetActive(true);
                }

                if (isBecomePig && pigHeadTf != null)
                {
                    pigHeadTf.gameObject.SetActive(false);
                }
                if (headAccessories != null)
                {
                    headAccessories.gameObject.SetActive(false);
                }
                if (redEyeTf != null)
                {
                    redEyeTf.gameObject.SetActive(false);
                }
                SoundManager.self.SetEffectAC(SoundManager.self.headShootAudioClip[Random.Range(0, SoundManager.self.headShootAudioClip.Length)]);
                LevelManager.instance.curHeadKillNum++;
                // Integer range 0–99, so values 0–49 (half of them) also play a player voice line.
                if (Random.Range(0, 100) < 50)
                {
                    SoundManager.self.SetPlayPlayerSpeak(SoundManager.self.headShootPlayerAc[Random.Range(0, SoundManager.self.headShootPlayerAc.Length)]);
                }
            }
            // Set before the UI calls so the head-kill score is shown once; the early return at
            // the top then blocks all later hits.
            if (isWillDead && !isShowHeadDead)
            {
                isShowHeadDead = true;
                Singleton<UIManager>.mInstance.panelGame.SetCreatHurtMess(ap.hitPoint, headPoint);
                Singleton<UIManager>.mInstance.panelGame.ShowScoreAndHead(ap.enemySite == EnemySite.Head, oneShowHeadKill);
            }
        }
        else
        {
            // Helmet hits spawn no blood. Grenade launcher (榴弹枪) hits use the burst effect instead
            // of the normal one.
            if (ap.enemySite != EnemySite.Helmet)
            {
                if (ap.gunType == GameGunType.榴弹枪)
                {
                    ResourcePool.Instance.Spawn(GameManager.instance.bloodBoomEffect, ap.hitPoint, transform.rotation);
                }
                else
                {
                    ResourcePool.Instance.Spawn(GameManager.instance.bloodEffect, ap.hitPoint, transform.rotation);
                }
                // For a killing hit away from the head, isShowNomoreDead makes the non-head score
                // show only once per life. SpawnInit does not reset it.
                if (!isShowHeadDead && isWillDead && isShowNomoreDead)
                {
                    isShowNomoreDead = false;
                    Singleton<UIManager>.mInstance.panelGame.ShowScoreAndHead(false, oneShowHeadKill);
                }
            }
        }
    }

    public virtual void SetEnemyHurtType(HurtType type)
    { }
    /// <summary>
    /// ap.shieldDamage is the share of damage that passes through the shield. Example: shield 10,
    /// damage 20, shieldDamage 0.3 gives shield 10−14 = −4 and hp −6. The overflow then adds −4 to
    /// hp (−10 in total), the limb also ends at −10, and the shield is clamped to 0. With
    /// shieldDamage 1 the shield is untouched and all damage reaches hp.
    /// </summary>
    public virtual void ReduceHp(AttackParam ap)
    {
        if (curShieldNum > 0)
        {
            curShieldNum -= (1 - ap.shieldDamage) * ap.damage;
            curHp -= ap.damage * ap.shieldDamage;
            if (!isBeForzen)
            {
                ReduceSiteHp(ap.enemySite, ap.damage * ap.shieldDamage);
            }
            if (curShieldNum <= 0)
            {
                curHp += curShieldNum;
                if (!isBeForzen)
                {
                    // curShieldNum is negative here, so passing its negation removes the overflow
                    // from the limb as well.
                    ReduceSiteHp(ap.enemySite, -curShieldNum);
                }
                curShieldNum = 0;
            }
        }
        else
        {
            curHp -= ap.damage;
            if (!isBeForzen)
            {
                ReduceSiteHp(ap.enemySite, ap.damage);
            }
        }
    }
    /// <summary>
    /// Only the four limb sites have their own hit points. Head, helmet and any other site change
    /// only curHp.
    /// </summary>
    void ReduceSiteHp(EnemySite site, float reduce)
    {
        switch (site)
        {
            case EnemySite.LeftArm:
                leftArmHp -= reduce;

                break;
            case EnemySite.RightArm:
                rightArmHp -= reduce;
                break;
            case EnemySite.LeftLeg:
                leftLegHp -= reduce;
                break;
            case EnemySite.RightLeg:
                rightLegHp -= reduce;
                break;
        }
    }

    /// <summary>
    /// Casts 100 units straight down on the ground layer. If nothing is hit, the transform's own
    /// position is returned.
    /// </summary>
    Vector3 GetDeadEffectCreatPoint(Transform tf)
    {
        if (Physics.Raycast(tf.position, -Vector3.up, out deadGroundhit, 100, ConstData.GroundLayerMask))
        {
            return deadGroundhit.point;
        }
        return tf.position;
    }
    /// <summary>
    /// Restores Time.timeScale if this enemy slowed it, unregisters from LevelManager, hides the
    /// boss bar, releases any lock marker, spawns the death effect, updates kill counters, rolls
    /// drops, and finally destroys the GameObject.
    /// </summary>
    public virtual void SetDead()
    {
        if (isSetTimeScale)
            Time.timeScale = 1;
        isDead = true;
        LevelManager.instance.RefeshEnemyList(false, this);
        if (isBoss)
        {
            Singleton<UIManager>.mInstance.panelGame.IsShowBoss(false);
        }
        SetBeLock(false);
        // Crawlers use DeadEffectCreatPoint as it is; every other type is dropped to the ground
        // first.
        if (monsterType == EnemyType.爬行怪)
        {
            ResourcePool.Instance.Spawn(GameManager.instance.crawlEnemyDeadEffectObj, DeadEffectCreatPoint.position, Quaternion.identity);
        }
        else
        {
            ResourcePool.Instance.Spawn(GameManager.instance.enemyDeadGroundEffect, GetDeadEffectCreatPoint(DeadEffectCreatPoint), Quaternion.identity);
        }
        if (iceGas != null)
        {
            iceGas.gameObject.SetActive(false);
            iceGas = null;
        }
        // Only these six MonsterIds bump a counter. The first three also update TaskManager; other
        // ids count nothing here.
        if (curMonsterId == MonsterId.胖普通怪)
        {
            LevelManager.instance.killBigEnemyNum++;
            TaskManager.instence.curKillBigEnemyNum++;
        }
        else if (curMonsterId == MonsterId.爬行怪)
        {
            LevelManager.instance.killCrawlEnemyNum++;
            TaskManager.instence.curKillCrawEnemylNum++;
        }
        else if (curMonsterId == MonsterId.远程怪)
        {
            LevelManager.instance.killFarawayEnemyNum++;
            TaskManager.instence.curKillFarEnemyNum++;
        }
        else if (curMonsterId == MonsterId.女普通怪)
        {
            LevelManager.instance.killWomenEnemyNum++;
        }
        else if (curMonsterId == MonsterId.瘦普通怪)
        {
            LevelManager.instance.killNomoreEnemyNum++;
        }
        else if (curMonsterId == MonsterId.BadDog)
        {
            LevelManager.instance.killDogEnemyNum++;
        }
        GetMonsterDrop();
        Destroy(gameObject);
    }
    /// <summary>
    /// Sniper chapters override the spawn level with snipePlayCount. A level of 0 or below becomes
    /// 1, so a fresh sniper run with a count of 0 reads row [id][1]. Every config read uses that
    /// same row.
    /// </summary>
    public virtual void SpawnInit(EnemyClass enemyClass)
    {
        if (LevelManager.instance.curChapterType == ChapterType.狙击关卡)
        {
            enemyClass.enemyLevel = DataManager.Instance.snipePlayCount;
        }
        level = enemyClass.enemyLevel <= 0 ? 1 : enemyClass.enemyLevel;
        isDead = false;
        HP = ConfigData.Instance().enemyConfigdata[(int)curMonsterId][level].life;
        curHp = HP;
        leftArmHp = rightArmHp = ConfigData.Instance().enemyConfigdata[(int)curMonsterId][level].armHp;
        leftLegHp = rightLegHp = ConfigData.Instance().enemyConfigdata[(int)curMonsterId][level].legHp;
        ShieldNum = ConfigData.Instance().enemyConfigdata[(int)curMonsterId][level].shieldValue;
        attackCd = ConfigData.Instance().enemyConfigdata[(int)curMonsterId][level].attackCd;
        // A 50% roll sets the cooldown to its full value; otherwise the previous curAttackCd
        // stays.
        if (Random.Range(0, 100) < 50)
        {
            curAttackCd = attackCd;
        }
        curShieldNum = ShieldNum;
        isAttackPlay = enemyClass.isAttackPlayer;
        waveI = enemyClass.curWaveI;
        CoordinateLinePointI = -1;
        curRoleMoveState = RoleMoveState.Move;
        isInHurt = false;
        isWillDead = false;
        isDead = false;
        isArriveGoal = false;
        isShowHeadDead = false;
        isLeftArmBroken = false;
        isRightArmBroken = false;
        isLegBroken = false;
        // Assigned directly rather than through ChangerEnemyState. That way a reused enemy left in
        // 死亡 or 销毁 is not blocked by CheckCanChange, and the animator is not driven here.
        curState = EnemyState.待机;
        gameObject.SetActive(true);
        if (bloodDrop != null)
        {
            bloodDrop.gameObject.SetActive(false);
        }
        if (enemyHead != null)
        {
            enemyHead.SetActive(true);
        }

        // Adds this enemy to LevelManager's enemy list; SetDead removes it again with
        // RefeshEnemyList(false, this).
        LevelManager.instance.RefeshEnemyList(true, this);
        SoundManager.self.SetEffectAC(SoundManager.self.enemyBornAudioClip[Random.Range(0, SoundManager.self.enemyBornAudioClip.Length)]);
        isCanMoveToPlayer = false;
        isCanReduceAttackCd = true;
        // Key enemies are added to keyEnemys; this file never removes them.
        if (enemyClass.isKeyEnemy)
        {
            LevelManager.instance.keyEnemys.Add(this);
        }
        if (enemyClass.isSpringEnemy)
        {
            curPathPoint = enemyClass.pathPointI;
        }
        // While the level's pig-head time is active, new spawns get the pig head, except Boss and
        // the two clown types J and K.
        if (LevelManager.instance.isInPigHeadTm && monsterType != EnemyType.Boss && monsterType != EnemyType.小丑怪J&&monsterType!=EnemyType.小丑怪K)
        {
            if (pigHeadTf != null)
            {
                pigHeadTf.gameObject.SetActive(true);
            }
            isBecomePig = true;
        }
        isStopToDoSomething = false;
        /// <summary>
        /// 小丑怪出生位置
        /// </summary>
        EnemyCreatPosition = enemyClass.CreatPos;
        // Overwrites both Inspector fields with the spawn data, so these are per-spawn values.
        SniperEnemyMovePos = enemyClass.clownEnemyPathPoints;
    }
    public virtual void SetEnemytarget()
    { }

    public virtual void SetEnemyAttack()
    { }
    /// <summary>
    /// True only when the current animator state name matches the clip this state should play. Hurt
    /// uses curHurtI − 1 to mirror the Play call in ChangerEnemyState, and any other state returns
    /// false.
    /// </summary>
    public override bool isNameWithCurStateStype()
    {
        if (curState == EnemyState.攻击 && animaInfo.IsName("Attack" + curAttackI))
            return true;
        if (curState == EnemyState.技能 && animaInfo.IsName("Skill" + curSkillI))
            return true;
        if (curState == EnemyState.受伤 && animaInfo.IsName("Hurt" + (curHurtI - 1)))
            return true;
        return false;
    }
    /// <summary>
    /// Deactivates every object in Attacks; HideAllSkill does the same for Skills.
    /// </summary>
    public void HideAllAttack()
    {
        for (int i = 0; i < Attacks.Length; i++)
        {
            Attacks[i].gameObject.SetActive(false);
        }
    }
    public void HideAllSkill()
    {
        for (int i = 0; i < Skills.Length; i++)
        {
            Skills[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 狙击关卡中:如果没有杀死所有的怪物,解决最后一只怪物死亡速度太慢
    /// </summary>
    /// <param name="isDestroy"></param>
    public void YeildDead(bool isDestroy)
    {
        // With isDestroy true, the enemy always ends in SetDead, either at once or inside a
        // delayed callback. With false, it may only slow time. In sniper chapters, destroy slows
        // to 0.3 for 0.5 while the game is not won, and it doesn't check whether other enemies
        // remain.
        if (LevelManager.instance.curChapterType == ChapterType.狙击关卡)
        {
            if (isDestroy)
            {
                if (GameManager.instance.gamestate != GameState.Win)
                {
                    Debug.Log("kkkkkk");
                    isSetTimeScale = true;
                    Time.timeScale = 0.3f;
                    MyTool.SetCoroutine(this, () =>
                    {
                        // Once set, this flag stops every later non-sniper call from starting
                        // another slow-down.
                        LevelManager.instance.isSetLastEnmyDeadTime = true;
                        Time.timeScale = 1;
                        SetDead();
                    }, 0.5f, false);
                }
                else
                {

                    SetDead();
                }
            }
            else
            {
                // The slow-down only starts when no slow-down has finished yet, all attacking
                // enemies are marked isWillDead, the game isn't won, and LevelManager reports the
                // last enemy has been created.
                if (LevelManager.instance.isSetLastEnmyDeadTime == false)
                {
                    if (IsAllEnemyDead())
                    {
                        if (GameManager.instance.gamestate != GameState.Win)
                        {
                            if (LevelManager.instance.isLastEnemyCreat == true)
                            {
                                isSetTimeScale = true;
                                Time.timeScale = InteractIntervaltimes;
                                MyTool.SetCoroutine(this, () =>
                                {
                                    LevelManager.instance.isSetLastEnmyDeadTime = true;
                                    Time.timeScale = 1;
                                }, 0.4f, false);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            if (isDestroy)
            {
                // In non-sniper chapters, every branch that doesn't start the slow-down calls
                // SetDead at once. Only the slowed branch delays it by 0.4.
                if (LevelManager.instance.isSetLastEnmyDeadTime == false && !isSetTimeScale)
                {
                    if (IsAllEnemyDead())
                    {
                        if (GameManager.instance.gamestate != GameState.Win)
                        {
                            if (LevelManager.instance.isLastEnemyCreat == true)
                            {
                                isSetTimeScale = true;
                                Time.timeScale = InteractIntervaltimes;
                                MyTool.SetCoroutine(this, () =>
                                {
                                    LevelManager.instance.isSetLastEnmyDeadTime = true;
                                    Time.timeScale = 1;
                                    SetDead();
                                }, 0.4f, false);
                            }
                            else
                            {
                                SetDead();
                            }
                        }
                        else
                        {
                            SetDead();
                        }
                    }
                    else
                    {
                        SetDead();
                    }
                }
                else
                {
                    SetDead();
                }
            }
            else
            {
                // Same conditions as the destroy branch, but only time is slowed and restored;
                // SetDead is not called here.
                if (LevelManager.instance.isSetLastEnmyDeadTime == false)
                {
                    if (IsAllEnemyDead())
                    {
                        if (GameManager.instance.gamestate != GameState.Win)
                        {
                            if (LevelManager.instance.isLastEnemyCreat == true)
                            {
                                isSetTimeScale = true;
                                Time.timeScale = InteractIntervaltimes;
                                MyTool.SetCoroutine(this, () =>
                                {
                                    LevelManager.instance.isSetLastEnmyDeadTime = true;
                                    Time.timeScale = 1;
                                }, 0.4f, false);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only enemies with isAttackPlay count, and each must be isWillDead, which includes this enemy
    /// itself. An empty list returns true.
    /// </summary>
    bool IsAllEnemyDead()
    {//isAttackPlay

        for (int i = 0; i < LevelManager.instance.LevelEnemys.Count; i++)
        {
            if (LevelManager.instance.LevelEnemys[i].isAttackPlay && !LevelManager.instance.LevelEnemys[i].isWillDead)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Locking only sets the flag; the marker is created separately by SetLockIma. Unlocking hides
    /// the marker and clears the reference.
    /// </summary>
    public virtual void SetBeLock(bool isLock)
    {
        if (isLock)
        {
            isLocked = true;
        }
        else
        {
            if (lockIma != null)
            {
                lockIma.gameObject.SetActive(false);
                lockIma = null;
            }
            isLocked = false;
        }
    }
    public void SetLockIma()
    {
        // The marker is spawned through the UI pool at headPoint, then bound to headPoint so
        // EnemyHeadLock keeps it there.
        lockIma = GameManager.instance.UIPool.SetSpawn(GameManager.instance.enemyLockedIma, headPoint.position, Quaternion.identity, null, true).gameObject;
        lockIma.GetComponent<EnemyHeadLock>().setFatherTF(headPoint);
    }
    public virtual void SetEnemyStop(bool isStop)
    { }
    public virtual void SetEnemySlowly(bool isSlow)
    { }
    /// <summary>
    /// 中断时间
    /// </summary>
    /// <param name="interruptTm"></param>
    /// <param name="isStart"></param>
    public void SetInterrupt(float interruptTm, bool isStart)
    {
        // Disabling the Animator freezes the current pose. The start time and duration are stored
        // for UpdateInterruptTM; stopping only re-enables the Animator.
        if (isStart)
        {
            curInterruptTm = Time.time;
            InterruptTime = interruptTm;
            animator.enabled = false;
            BeInterruptTime = true;
        }
        else
        {
            animator.enabled = true;
            BeInterruptTime = false;
        }
    }
    /// <summary>
    /// Nothing else in this file ends a timed interrupt, so this must be called repeatedly.
    /// Example: start 10, duration 3 ends on the first call after 13. A frozen enemy is thawed at
    /// the same moment.
    /// </summary>
    public void UpdateInterruptTM()
    {
        if (Time.time > curInterruptTm + InterruptTime)
        {
            SetInterrupt(0, false);
            if (isBeForzen)
            {
                ForzenEnemy(false, 0);
            }
        }
    }
    public virtual void SetEnemyEvent(EventEnemyProperty[] Propertys)
    { }
    /// <summary>
    /// Freezing starts an interrupt of forzeTm and scales hp and all limb hp by (1 − hpReducePer);
    /// for example, 0.25 turns 200 hp into 150. The default 0 costs no hp. Unfreezing removes the
    /// ice gas, and isBeForzen is written last.
    /// </summary>
    public virtual void ForzenEnemy(bool isForzen, float forzeTm, float hpReducePer = 0)
    {
        for (int i = 0; i < iceBodys.Length; i++)
        {
            iceBodys[i].gameObject.SetActive(isForzen);
        }
        if (isForzen)
        {
            SetInterrupt(forzeTm, true);
            curHp *= 1 - hpReducePer;
            leftArmHp *= 1 - hpReducePer;
            rightArmHp *= 1 - hpReducePer;
            leftLegHp *= 1 - hpReducePer;
            rightLegHp *= 1 - hpReducePer;
            iceGas = ResourcePool.Instance.Spawn(GameManager.instance.enemyIceGasObj, curTransform.position, Quaternion.identity);

        }
        else
        {
            if (iceGas != null)
            {
                iceGas.gameObject.SetActive(false);
                iceGas = null;
            }
        }
        isBeForzen = isForzen;
    }
    /// <summary>
    /// Picks animation indices from monster type and broken limbs, and for moving states sets the
    /// speed from the config row. Types not listed keep their previous index.
    /// </summary>
    void GetAnimationPlayI(EnemyState state)
    {
        switch (state)
        {
            case EnemyState.待机:
                if (monsterType == EnemyType.普通怪)
                {
                    if (isLegBroken)
                    {
                        curIdleI = 1;
                    }
                    else
                    {
                        curIdleI = 0;
                    }
                }
                else if (monsterType == EnemyType.爬行怪)
                {
                    curIdleI = 0;
                }
                else if (monsterType == EnemyType.远程怪)
                {
                    curIdleI = 0;
                }
                else if (monsterType == EnemyType.小丑怪J || monsterType == EnemyType.小丑怪K)
                {
                    curIdleI = 0;
                }
                break;
            case EnemyState.攻击:

                // Attack choice for 普通怪: a broken leg gives 3, both arms broken gives 2, a broken
                // left arm gives 1 or 2, a broken right arm gives 0 or 2, and otherwise 0–2.
                if (monsterType == EnemyType.普通怪)
                {
                    if (isLegBroken)
                    {
                        curAttackI = 3;
                    }
                    else if (isLeftArmBroken && isRightArmBroken)
                    {
                        curAttackI = 2;
                    }
                    else if (isLeftArmBroken)
                    {
                        curAttackI = Random.Range(1, 3);

                    }
                    else if (isRightArmBroken)
                    {
                        curAttackI = Random.Range(0, 2);
                        // Random.Range(0, 2) yields 0 or 1; 1 is remapped to 2, so the result is 0
                        // or 2.
                        curAttackI = curAttackI == 1 ? 2 : curAttackI;
                    }
                    else
                    {
                        curAttackI = Random.Range(0, 3);
                    }
                }
                else if (monsterType == EnemyType.爬行怪)
                {
                    curAttackI = 0;
                }
                else if (monsterType == EnemyType.远程怪)
                {
                    curAttackI = 0;
                }
                else if (monsterType == EnemyType.小丑怪J)
                {
                    curAttackI = 0;
                }
                break;

            case EnemyState.行走:
                if (monsterType == EnemyType.普通怪)
                {
                    if (isLegBroken)
                    {
                        // A 普通怪 with a broken leg uses walk variant 3 at crawlSpeed; other
                        // variants use walkSpeed.
                        curWalkI = 3;
                        SetMoveSpeed(ConfigData.Instance().enemyConfigdata[(int)curMonsterId][level].crawlSpeed);
                    }
                    else
                    {
                        curWalkI = Random.Range(0, 3);
                        SetMoveSpeed(ConfigData.Instance().enemyConfigdata[(int)curMonsterId][level].walkSpeed);
                    }
                }
                else if (monsterType == EnemyType.爬行怪)
                {
                    curWalkI = 0;
                    SetMoveSpeed(ConfigData.Instance().enemyConfigdata[(int)curMonsterId][level].crawlSpeed);
                }
                else if (monsterType == EnemyType.远程怪)
                {
                    curWalkI = Random.Range(0, 3);
                    SetMoveSpeed(ConfigData.Instance().enemyConfigdata[(int)curMonsterId][level].walkSpeed);
                }
                break;
            case EnemyState.挑衅:
                if (monsterType == EnemyType.普通怪)
                {
                    curProvactionI = Random.Range(0, 2);
                }
                else if (monsterType == EnemyType.爬行怪)
                {
                    curProvactionI = 0;
                }
                else if (monsterType == EnemyType.远程怪)
                {
                    curProvactionI = 0;
                }
                else if (monsterType == EnemyType.小丑怪J || monsterType == EnemyType.小丑怪K)
                {
                    curProvactionI = 0;
                }
                break;
            case EnemyState.跑步:
                if (monsterType == EnemyType.普通怪)
                {
                    curRunI = Random.Range(0, 2);

                }
                else if (monsterType == EnemyType.远程怪)
                {
                    curRunI = Random.Range(0, 2);
                }
                else if (monsterType == EnemyType.小丑怪J || monsterType == EnemyType.小丑怪K)
                {
                    curRunI = 0;
                }

                // runSpeed is applied for every monster type, including types not matched above.
                SetMoveSpeed(ConfigData.Instance().enemyConfigdata[(int)curMonsterId][level].runSpeed);
                break;
            case EnemyState.翻滚:
                SetMoveSpeed(ConfigData.Instance().enemyConfigdata[(int)curMonsterId][level].runSpeed);
                break;
            case EnemyState.技能:
                if (monsterType == EnemyType.小丑怪J)
                {
                    curSkillI = 0;
                }
                if(monsterType==EnemyType.小丑怪K)
                {
                    curSkillI = 0;
                }
                break;
        }
    }
    public virtual void HurtOverDoThing()
    { }
    public virtual void SetEnemyBeAttract(Transform blackHole, Vector3 groundPoint)
    { }
    /// <summary>
    /// Virtual; overrides can change how the speed is applied.
    /// </summary>
    public virtual void SetMoveSpeed(float speed)
    {
        curMoveSpeed = speed;
    }
    /// <summary>
    /// tm is only compared with 0 and its duration is not stored here. A positive tm adds the pig
    /// head and, for 普通怪 and 远程怪, forces hurt variant 7, which ChangerEnemyState plays as Hurt6.
    /// Zero or less removes it. The show effect spawns both ways.
    /// </summary>
    public virtual void SetEnemyPigHead(float tm)
    {
        if (tm > 0)
        {
            if (pigHeadTf != null)
            {
                pigHeadTf.gameObject.SetActive(true);
            }
            isBecomePig = true;
            if (monsterType == EnemyType.普通怪 || monsterType == EnemyType.远程怪)
            {
                curHurtI = 7;
                ChangerEnemyState(EnemyState.受伤);
            }

        }
        else
        {
            if (pigHeadTf != null)
            {
                pigHeadTf.gameObject.SetActive(false);
            }
            isBecomePig = false;
        }
        ResourcePool.Instance.Spawn(GameManager.instance.pigHeadShowObj, headPoint.position, Quaternion.identity);
    }


    bool isGetMonsterGold = false;
    public GameObject dropGoldObj;
    /// <summary>
    /// The drop string is a list of "itemId,min,max,rate" entries split by ';'. Each entry rolls
    /// 0–1 and pays only when the roll is at or below rate. An empty or malformed string makes
    /// int.Parse throw, and float.Parse uses the current culture.
    /// </summary>
    void GetMonsterDrop()
    {
        int gold = 0;
        isGetMonsterGold = true;
        string dropConfig = ConfigData.Instance().enemyConfigdata[(int)curMonsterId][level].drop;//获取当前怪物爆出道具信息
        string[] singleDropRate = dropConfig.Split(';');
        for (int i = 0; i < singleDropRate.Length; i++)
        {
            string[] dropInfors = singleDropRate[i].Split(',');
            ItemIdEnum itemID = (ItemIdEnum)int.Parse(dropInfors[0]);
            int minNum = int.Parse(dropInfors[1]);
            int maxNum = int.Parse(dropInfors[2]);
            float rate = float.Parse(dropInfors[3]);
            float randomNum = Random.Range(0f, 1f);
            if (randomNum > rate)
            {
                continue;
            }
            // The integer Random.Range excludes its maximum, so +1 makes max inclusive; for
            // example, 2 and 5 give 2–5. gold keeps only the last successful roll, and that amount
            // drives the visual drop below.
            gold = Random.Range(minNum, maxNum + 1);
            Payment.Instance.AddItem(itemID, gold);
        }

        if (isBecomePig)
        {

            // A pig-headed enemy always shows a visual gold drop of 4, whatever was rolled. Items
            // already paid through AddItem are not changed.
            gold = 4;
        }
        if (gold > 0)
        {
            Transform drop = ResourcePool.Instance.Spawn(dropGoldObj, headPoint.position, Quaternion.identity);
            drop.GetComponent<GoldDrop>().SetInit(gold, curTransform.position);
        }
    }

}
/// <summary>
/// Each frame it projects a world point through the main camera to the screen, then back out
/// through the UI camera, so a UI-camera object stays over that point.
/// </summary>
public class EnemyHeadLock : MonoBehaviour
{
    Transform WorldBiontTF;  //世界中开始跟随的物件
    Vector3 tempV3;
    public void setFatherTF(Transform tf)   //设置UI跟随的跟随世界物件
    {
        WorldBiontTF = tf;
    }
    /// <summary>
    /// Does nothing until setFatherTF has given it a target.
    /// </summary>
    void Update()
    {
        if (WorldBiontTF == null)
            return;
        tempV3 = CameraManager.instance.mainCameraTf.WorldToScreenPoint(WorldBiontTF.position);
        tempV3 = new Vector3(tempV3.x, tempV3.y, tempV3.z);
        tempV3 = GameManager.instance.UICamera.ScreenToWorldPoint(tempV3);

        tempV3.z = 1;//设置UI血条的Z方向高度值，因为标签锁已经是UI摄像机渲染，所以可以忽略设置。记住世界坐标转化为UI坐标是摄像机渲染层级不一致模型数据变化大。
        transform.position = tempV3;
    }
}

/// <summary>
/// Windmill damage relay: when a collider tagged ElectTowerCol on the enemy layer enters the
/// trigger, it finds the Enemy on that collider or a parent and sends it one prop attack.
/// </summary>
public class Fengchedao : MonoBehaviour { 

      RoleBase roleBase;
    public GameObject fengche;
    public GameObject BloodPrefab;
private PropAttackParam propAp = new PropAttackParam();//PropAttackParam类，propAp 实例化PropAttackParam类
private AttackParam ap = new AttackParam();//AttackParam类，ap 实例化AttackParam类，创建ap对象

    // Use this for initialization
    void Start () {

    }
    // Update is called once per frame
    void Update () {

    }
    /// <summary>
    /// propAp is refilled on every entry, even for colliders that are then rejected, and the same
    /// instance is passed to every enemy. fengche must carry a Windmill component.
    /// </summary>
    public void OnTriggerEnter(Collider col)//触发器系统，OnTriegeEnter()、OnTriegrStay()、OnTriegrExit()
    {
        propAp._propType = PropType.风车;//风车类型，风车
        propAp._damage = fengche.GetComponent<Windmill>().WindDamage;//风车的伤害，等于给定风车的伤害
        // Both the damage and the shield value take WindDamage.
        propAp._shieldDamage = fengche.GetComponent<Windmill>().WindDamage;
        if (col.gameObject.layer == ConstData.EnemyLayer && col.tag == "ElectTowerCol")
        {
            Enemy enemy;
            if (col.GetComponent<Enemy>() != null)
            {
                enemy = col.GetComponent<Enemy>();//enemy为碰撞物体上的cs脚本类的Enemy类
            }
            else {
                enemy = col.GetComponentInParent<Enemy>();//enemy为碰撞物体的父级物体，cs脚本类Enemy类
            }
            if (enemy != null)//如果enemy不为空
            {
                // Frozen enemies are skipped without setting ISReceivePropDamage, so they can
                // still be hit after thawing.
                if (enemy.isBeForzen)
                    return;//停止执行这个方法
                if (!enemy.ISReceivePropDamage)
                {
                    enemy.ISReceivePropDamage = true;
                    enemy.ReceivePropAttack(propAp);//enemy受到propAp的攻击
                }
            }
        }
    }
}
