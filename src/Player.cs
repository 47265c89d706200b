/*
 * Drives the player character each frame. It runs a timed list of scripted events, watches
 * enemy-wave creators until they finish, counts down hurt pauses, and halts when the player is too
 * far ahead of the boss on the coordinate line. Those checks only set flags (isInHurt,
 * isStopWaitForBoss, isStopDoEvent, isDead). CheckPlayerMove turns the flags into a Move or Stop
 * state that gates movement toward targetTf, so Update must keep that order. Damage, death and
 * revival go through ReceiveAttack and SetPlayerRevive, which also update game state, camera and
 * UI, and CreatGun equips a gun once.
 */
using UnityEngine;

public class Player : RoleBase
{
    /// <summary>
    /// Assigned in Awake, so it is only valid after this component has woken.
    /// </summary>
    public static Player instance;
    [Header("解锁怪物刷新")]
    public EnemyCreat[] unlockEnemyCreats;
    [Header("引导")]
    public EventPlayerProperty[] eventPropertys;
    /// <summary>
    /// Seconds of hurt pause left; set by SetPlayerHurtStop and counted down in CheckHurtStayTm.
    /// </summary>
    private float curHurtStayTm;
    [Header("角色停留时间")]
    public BossEnemy curBoss;
    /// <summary>
    /// Threshold in the units returned by curCoordinateLine.GetDistance; at or beyond it, the
    /// player halts to wait for curBoss.
    /// </summary>
    public int maxDisWithBoss;
    /// <summary>
    /// 追击的一个目标位置
    /// </summary>
    [HideInInspector]
    public Transform targetTf;
    private CharacterController curCharacter;
    public float normalChapterHigh;
    public GameObject planeObj;
    /// <summary>
    /// Units per second used by MoveTowards in Update.
    /// </summary>
    public float curMoveSpeed;
    private bool isAlreadCreatGun;
    /// <summary>
    /// When true, a Relive event does not turn the player to face targetTf.
    /// </summary>
    public bool isUnnecessaryLookTarget;
    /// <summary>
    /// 已经解锁的怪数
    /// </summary>
    private int unlockNum;
    #region 播报
    private bool isEventStart;
    /// <summary>
    /// 间隔时间
    /// </summary>
    private float intervalTm;
    /// <summary>
    /// 事件的长度
    /// </summary>
    private int eventLength;
    /// <summary>
    /// 当前事件的下标
    /// </summary>
    private int curEventI;
    #endregion
    private void Awake()
    {
        instance = this;
        curTransform = transform;
        curStayPathPoint = -1;
        curPathPoint = 0;
        CoordinateLinePointI = -1;
    }

    public bool isStopWaitForBoss;
    /// <summary>
    /// These shake parameters are passed straight to CameraShake on every hit in ReceiveAttack.
    /// </summary>
    public float shakeNowStrength;
    public float nowAttenuation;
    public float nowMinStrehgth;
    public float durtion;
    private void Start()
    {
        Init();
    }

    public void Init()
    {
        gameObject.SetActive(true);
        GameManager.instance.gamestate = GameState.GameRun;
        if (LevelManager.instance.curChapterType == ChapterType.飞机关卡)
        {
            // In 飞机关卡 chapters, the head height comes from the selected chapter's level entry, and
            // a copy of planeObj is spawned at the player's position.
            headPoint.localPosition = new Vector3(0, LevelManager.instance.levelInfors[DataManager.Instance.curSelectChapterI].flyChapterHigh, 0);
            Instantiate(planeObj, curTransform.position, Quaternion.identity);
        }
        else
        {
            headPoint.localPosition = new Vector3(0, normalChapterHigh, 0);
        }
        // The camera follows the head point, so the height set above becomes the view height.
        CameraManager.instance.SetFollowTarget(headPoint);
        curRoleMoveState = RoleMoveState.Move;
        // Max health is looked up by the current player index and that player's saved level, and
        // the player starts at full health.
        HP = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers.level].life;
        curHp = HP;
        SoundManager.self.SetPlayPlayerSpeak(SoundManager.self.gameStartAc[Random.Range(0, SoundManager.self.gameStartAc.Length)]);
        // Chapter index 0 additionally plays the plane-flight clip.
        if (DataManager.Instance.curSelectChapterI == 0)
        {
            SoundManager.self.SetEffectAC(SoundManager.self.planeflyAudioClip);
        }
    }

    public void CreatGun()
    {
        // Guarded so that repeated calls equip a gun only once per Player instance.
        if (!isAlreadCreatGun)
        {
            if (LevelManager.instance.curChapterType == ChapterType.飞机关卡)
            {
                // 飞机关卡 chapters always use the last gun prefab instead of the saved selection;
                // with 5 prefabs, for example, the index is 4.
                CameraManager.instance.playerGun.StartSwitch(GameManager.instance.playerGunPre.Length-1, false, true);
            }
            else
            {
                CameraManager.instance.playerGun.StartSwitch(DataManager.Instance._savePlayers.selectGunIs, false, true);
            }
            isAlreadCreatGun = true;
        }
    }
    private void Update()
    {
        // The flag-setting checks run before CheckPlayerMove, so the movement below already
        // reflects this frame's hurt, boss-wait and event state.
        CheckEventIntervalTm();
        CheckUnlockEnemy();
        CheckHurtStayTm();
        CheckDisWithBoss();
        CheckPlayerMove();
        if (curRoleMoveState == RoleMoveState.Move && targetTf != null)
        {
            // MoveTowards never overshoots, so the player stops exactly at targetTf; at speed 4
            // and 0.02 s per frame, for example, it moves at most 0.08 units per frame.
            curTransform.position = Vector3.MoveTowards(curTransform.position, targetTf.position, curMoveSpeed * Time.deltaTime);
        }
    }

    public void SetUnlockenemyCreats(EnemyCreat[] ec)
    {
        unlockEnemyCreats = ec;        
    }

    private void CheckUnlockEnemy()
    {
        if (unlockEnemyCreats != null && unlockEnemyCreats.Length > 0)
        {
            unlockNum = 0;
            for (int i = 0; i < unlockEnemyCreats.Length; i++)
            {
                if (unlockEnemyCreats[i].isAllOver)
                {
                    unlockNum++;
                }
            }
            // With 3 creators and 2 finished, unlockNum is 2 and the stop holds; once all 3 report
            // isAllOver, the array is cleared and the stop lifted, but only while an event stop is
            // active, otherwise the array is kept and rechecked next frame.
            if (unlockNum >= unlockEnemyCreats.Length)
            {
                if (isStopDoEvent)
                {
                    unlockEnemyCreats = null;
                    isStopDoEvent = false;
                    SoundManager.self.SetPlayPlayerSpeak(SoundManager.self.enemyWaveUnlockAc[Random.Range(0, SoundManager.self.enemyWaveUnlockAc.Length)]);
                }
            }
        }
    }

    public void SetPlayerEvent(EventPlayerProperty[] Propertys)
    {
        // Starting with intervalTm at 0 makes the first event fire on the next Update.
        isEventStart = true;
        curEventI = 0;
        intervalTm = 0;
        eventPropertys = Propertys;
    }

    private void CheckEventIntervalTm()
    {
        if (!isEventStart) return;
        if (intervalTm > 0)
        {
            intervalTm -= Time.deltaTime;
        }
        else
        {
            // After the last event has run the sequence ends, and a new one needs another
            // SetPlayerEvent call.
            if (curEventI <= eventPropertys.Length - 1)
            {
                CreatEvents();
            }
            else
            {
                isEventStart = false;
            }
        }
    }

    private void CreatEvents()
    {
        EventPlayerProperty eventP = eventPropertys[curEventI];
        switch (eventP.eventType)
        {
            case EventPlayerType.CreatEnemy:
                eventP.enemyCreatTf.gameObject.SetActive(true);
                break;
            case EventPlayerType.Relive:
                // A Relive event clears the event stop, which is how a stop raised together with a
                // camera event is lifted here.
                isStopDoEvent = false;
                if (!isUnnecessaryLookTarget)
                {
                    curTransform.LookAt(instance.targetTf);
                }
                CameraManager.instance.SetRoleRotate();
                break;
            case EventPlayerType.Stop:
                isStopDoEvent = true;
                // A Stop that has wave creators is lifted by CheckUnlockEnemy once every creator
                // reports isAllOver; if creators and a camera event are both set, the creators win
                // and the camera event is not activated.
                if (eventP.unlockEnemyCreats != null && eventP.unlockEnemyCreats.Length > 0)
                {
                    SetUnlockenemyCreats(eventP.unlockEnemyCreats);
                }
                else if (eventP.curCameraEvent != null)
                {
                    eventP.curCameraEvent.gameObject.SetActive(true);
                }
                break;
        }
        curEventI++;
        // The event's nextTm is the wait before the following event; nextTm 2 gives two seconds,
        // and 0 fires the next event on the following frame.
        intervalTm = eventP.nextTm;
    }

    private void CheckPlayerMove()
    {
        // Any one of hurt, boss wait, event stop or death stops the player; the player moves only
        // when all of them are clear.
        if (!isInHurt && !isStopWaitForBoss && !isStopDoEvent && !isDead)
        {
            curRoleMoveState = RoleMoveState.Move;
        }
        else
        {
            curRoleMoveState = RoleMoveState.Stop;
        }
    }

    private void CheckDisWithBoss()
    {
        if (curBoss != null && curCoordinateLine != null && !isDead)
        {
            // With maxDisWithBoss 5, for example, a distance of 5 or more pauses the player, and
            // once it drops to 4 the pause is released.
            if (curCoordinateLine.GetDistance(CoordinateLinePointI, curBoss.CoordinateLinePointI) >= maxDisWithBoss)
            {
                if (!isStopWaitForBoss)
                {
                    isStopWaitForBoss = true;
                }
            }
            else
            {
                if (isStopWaitForBoss)
                {
                    isStopWaitForBoss = false;
                }
            }
        }
    }

    private void CheckHurtStayTm()
    {
        // The hurt flag clears only when the timer has run out while the player is stopped;
        // otherwise the timer keeps counting down. SetPlayerHurtStop(1.5), for example, stops the
        // player, and about 1.5 s later isInHurt is cleared and the timer reset to 0.
        if (curHurtStayTm <= 0 && curRoleMoveState == RoleMoveState.Stop)
        {
            curHurtStayTm = 0;
            isInHurt = false;
        }
        else
        {
            curHurtStayTm -= Time.deltaTime;
        }
    }

    public override void ReceiveAttack(AttackParam ap)
    {
        // Hits are ignored while invincible, after a win, or once every level enemy is dead.
        if (isInvincible || GameManager.instance.gamestate == GameState.Win || LevelManager.instance.isAllEnemyDead())
            return;
        if (isDead)
        {
            // A dead player takes no further damage; the skill bar is emptied instead.
            SkillSlider.instance.skillSliderImg.fillAmount = 0;
            return;
        }
        curHp -= ap.damage;
        // Health is clamped at 0, and the killing hit still plays the sound, shake and UI updates
        // below.
        if (curHp <= 0)
        {
            curHp = 0;            
            isDead = true;
            CameraManager.instance.SetPlayerDeadCamera(true);
            GameManager.instance.gamestate = GameState.Failed;
        }
        // The integer Range(0, 100) returns 0 to 99, so 40 of the 100 values pick the voice line
        // and the rest play the hurt effect clip.
        if (UnityEngine.Random.Range(0, 100) < 40)
        {
            SoundManager.self.SetPlayPlayerSpeak(SoundManager.self.playerHurtAc);
        }
        else
        {
            SoundManager.self.SetEffectAC(SoundManager.self.playerHurtAudioClip);
        }
        CameraManager.instance.CameraShake(CameraShakeType.VerticalShark, shakeNowStrength, nowAttenuation, nowMinStrehgth, durtion);
        Singleton<UIManager>.mInstance.panelGame.ShowRoleHurt(true);
        // The blood display receives max and current health, for example 100 and 70.
        Singleton<UIManager>.mInstance.panelGame.ShowRoleBlood(HP, curHp);
    }

    public void SetPlayerRevive()
    {
        AttackParam pa = new AttackParam();
        // Every nearby enemy below receives this same attack, carrying int.MaxValue damage and the
        // isSpecialDead flag.
        pa.damage = int.MaxValue;
        pa.enemySite = EnemySite.Body;
        pa.hitPoint = Vector3.zero;
        pa.isSpecialDead = true;
        // In 人质模式 the hostage is revived instead, and enemies near the hostage are struck; this
        // branch does not change the player's own health or dead flag.
        if (LevelManager.instance.curCombatMode == CombatMode.人质模式)
        {
            Hostage.Instance.SetRelive();
            //遍历所有人质周围的敌人
            for (int i = 0; i < LevelManager.instance.LevelEnemys.Count; i++)
            {
                // 小丑怪J and 小丑怪K are skipped, and the distance test is inclusive, so an enemy
                // exactly 10 units away is hit.
                if (LevelManager.instance.LevelEnemys[i].monsterType != EnemyType.小丑怪J && LevelManager.instance.LevelEnemys[i].monsterType != EnemyType.小丑怪K&&Vector3.Distance(LevelManager.instance.LevelEnemys[i].curTransform.position,Hostage.Instance.curTransform.position)<=10.0f)
                {
                    LevelManager.instance.LevelEnemys[i].ReceiveAttack(pa);
                }
            }
        }
        else
        {
            // The player returns to full health, the death camera is turned off and play resumes
            // before nearby enemies are struck.
            curHp = HP;
            isDead = false;
            CameraManager.instance.SetPlayerDeadCamera(false);
            GameManager.instance.gamestate = GameState.GameRun;
            for (int i = 0; i < LevelManager.instance.LevelEnemys.Count; i++)
            {
                if (LevelManager.instance.LevelEnemys[i].monsterType != EnemyType.小丑怪J && LevelManager.instance.LevelEnemys[i].monsterType != EnemyType.小丑怪K && Vector3.Distance(LevelManager.instance.LevelEnemys[i].curTransform.position, curTransform.position) <= 10.0f)
                {
                    LevelManager.instance.LevelEnemys[i].ReceiveAttack(pa);
                }
            }
        }
    }

    public void SetPlayerHurtStop(float hurtTm)
    {
        // Overwrites any remaining pause instead of adding to it.
        curHurtStayTm = hurtTm;
        isInHurt = true;
    }

    public override void AddHp(int rate)
    {
        // The heal itself is done by RoleBase; this override only adds the pooled effect at the
        // player's position.
        base.AddHp(rate);
        ResourcePool.Instance.Spawn(GameManager.instance.hpAddEffect, curTransform.position, Quaternion.identity);
    }
}
