/*
 * Runs the level side of the game. It lives on a persistent object of the UI scene, so it exists in
 * the menu (ChoiceLevelPanel and WinPanel call loadGameLevel) and in every level. It holds the
 * per-chapter data (levelInfors, indexed by the chapter id), loads the one level scene that serves
 * every chapter, and while a level runs it keeps the list of living enemies, the kill counters, the
 * state the spawners report (last enemy created, last spawner over) and the head-lock, freeze and
 * pig-head skills. It also ends the level: all enemies dead (or, in a snipe level, every target
 * killed) opens WinPanel; a dead player or hostage opens RelivePanel; CutTimeShow ends a timed
 * level through SetLevelEnd. Endless levels end through EndlessLevel instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;
    /// <summary>
    /// 场景名  one scene holds the paths and spawners of every chapter
    /// </summary>
    public const string LevelSceneName = "Level";
    /// <summary>
    /// 每个关卡的数据  index = chapter id (DataManager.curSelectChapterI)
    /// </summary>
    public LevelInfor[] levelInfors;
    /// <summary>
    /// Seconds the camera takes to turn to the next locked head during the head-lock skill.
    /// </summary>
    public float lockTurnTm = 0.3f;

    [NonSerialized]
    public ChapterType curChapterType;
    [NonSerialized]
    public CombatMode curCombatMode;
    /// <summary>
    /// 当前关卡中活着的敌人
    /// </summary>
    [NonSerialized]
    public List<Enemy> LevelEnemys = new List<Enemy>();
    [NonSerialized]
    public List<Enemy> keyEnemys = new List<Enemy>();
    /// <summary>
    /// Set by the panels that leave a level; the level checks below stop until the next load.
    /// </summary>
    [NonSerialized]
    public bool isGameOver = true;
    /// <summary>
    /// 最后一个刷怪点已经刷出最后一只怪
    /// </summary>
    [NonSerialized]
    public bool isLastEnemyCreat;
    /// <summary>
    /// 最后一个刷怪点的怪已经全部刷完并被杀死
    /// </summary>
    [NonSerialized]
    public bool isLastEnemyCreatOver;
    [NonSerialized]
    public bool isSetLastEnmyDeadTime;
    [NonSerialized]
    public bool isInPigHeadTm;
    [NonSerialized]
    public bool isLockEnemy;
    [NonSerialized]
    public Enemy curLockedEnemy;

    #region 杀怪计数
    /// <summary>
    /// 狙击关卡: killNum targets to kill, curKillNum targets killed so far.
    /// </summary>
    [NonSerialized]
    public int killNum;
    [NonSerialized]
    public int curKillNum;
    [NonSerialized]
    public int curHeadKillNum;
    [NonSerialized]
    public int killBigEnemyNum;
    [NonSerialized]
    public int killCrawlEnemyNum;
    [NonSerialized]
    public int killDogEnemyNum;
    [NonSerialized]
    public int killFarawayEnemyNum;
    [NonSerialized]
    public int killNomoreEnemyNum;
    [NonSerialized]
    public int killWomenEnemyNum;
    #endregion

    bool isLevelStart;
    bool isShowRelive;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 加载关卡  The caller has already set DataManager.curSelectChapterI to levelId.
    /// </summary>
    public void loadGameLevel(int levelId)
    {
        StopAllCoroutines();
        curChapterType = levelInfors[levelId].chapterType;
        curCombatMode = levelInfors[levelId].combatMode;
        LevelEnemys.Clear();
        keyEnemys.Clear();
        isLastEnemyCreat = false;
        isLastEnemyCreatOver = false;
        isSetLastEnmyDeadTime = false;
        isInPigHeadTm = false;
        isLockEnemy = false;
        curLockedEnemy = null;
        killNum = 0;
        curKillNum = 0;
        curHeadKillNum = 0;
        killBigEnemyNum = 0;
        killCrawlEnemyNum = 0;
        killDogEnemyNum = 0;
        killFarawayEnemyNum = 0;
        killNomoreEnemyNum = 0;
        killWomenEnemyNum = 0;
        isLevelStart = false;
        isShowRelive = false;
        isGameOver = false;
        // Player.Init sets GameRun once the level scene has built its player.
        GameManager.instance.gamestate = GameState.Loading;

        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);
        StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene(LevelSceneName));
    }

    void Update()
    {
        if (isGameOver)
            return;
        if (GameManager.instance.gamestate == GameState.GameRun)
        {
            isShowRelive = false;
            if (!isLevelStart)
            {
                isLevelStart = true;
                Player.instance.CreatGun();
                SoundManager.self.PlayBgAudioClip();
            }
            // 无尽关卡 shows EndlessLevel after each wave and ends from there.
            if (curChapterType == ChapterType.无尽关卡)
                return;
            if (isAllEnemyDead() || (curChapterType == ChapterType.狙击关卡 && isLastEnemyCreat && curKillNum >= killNum))
            {
                SetLevelEnd(true);
            }
        }
        else if (GameManager.instance.gamestate == GameState.Failed && !isShowRelive)
        {
            // The player or the hostage has died.
            isShowRelive = true;
            Singleton<UIManager>.mInstance.panelGame.isCanStop = false;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.RelivePanel);
        }
    }

    /// <summary>
    /// 关卡结束  win opens WinPanel, a loss (time out) opens LostPanel without a relive
    /// </summary>
    public void SetLevelEnd(bool isWin)
    {
        if (isWin)
        {
            GameManager.instance.gamestate = GameState.Win;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.WinPanel);
        }
        else
        {
            isShowRelive = true;
            GameManager.instance.gamestate = GameState.Failed;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.LostPanel);
        }
    }

    /// <summary>
    /// 没有活着的敌人并且最后一只怪已经刷出
    /// </summary>
    public bool isAllEnemyDead()
    {
        return isLastEnemyCreat && LevelEnemys.Count == 0;
    }

    public void RefeshEnemyList(bool isAdd, Enemy enemy)
    {
        if (isAdd)
        {
            LevelEnemys.Add(enemy);
            if (IsGoalEnemy(enemy))
            {
                killNum++;
            }
        }
        else
        {
            LevelEnemys.Remove(enemy);
            keyEnemys.Remove(enemy);
            if (IsGoalEnemy(enemy))
            {
                curKillNum++;
            }
        }
    }

    /// <summary>
    /// 狙击关卡的目标怪  the types named by the chapter's first goal
    /// </summary>
    bool IsGoalEnemy(Enemy enemy)
    {
        if (curChapterType != ChapterType.狙击关卡)
            return false;
        EnemyGoal[] goals = levelInfors[DataManager.Instance.curSelectChapterI].levelGoals[0].enemyGoal;
        for (int i = 0; i < goals.Length; i++)
        {
            if (goals[i].enmeyType == enemy.curMonsterId)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 冰冻技能
    /// </summary>
    public void ForzenAllEnemy(float tm)
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            if (!LevelEnemys[i].isWillDead)
            {
                LevelEnemys[i].ForzenEnemy(true, tm);
            }
        }
    }

    /// <summary>
    /// 锁头技能  every living enemy is locked (slowed, lock mark on its head); the camera then turns
    /// to each locked head in turn and the locked enemy takes head shots until it dies.
    /// </summary>
    public void LockAllEnemy()
    {
        StartCoroutine(LockEnemys());
    }

    IEnumerator LockEnemys()
    {
        List<Enemy> lockEnemys = new List<Enemy>();
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            if (!LevelEnemys[i].isWillDead)
            {
                LevelEnemys[i].SetBeLock(true);
                LevelEnemys[i].SetLockIma();
                lockEnemys.Add(LevelEnemys[i]);
            }
        }
        isLockEnemy = true;
        for (int i = 0; i < lockEnemys.Count; i++)
        {
            Enemy enemy = lockEnemys[i];
            curLockedEnemy = enemy;
            while (enemy != null && !enemy.isWillDead)
            {
                CameraManager.instance.curTransform.DOLookAt(enemy.headPoint.position, lockTurnTm);
                yield return new WaitForSeconds(lockTurnTm);
                if (enemy == null)
                    break;
                AttackParam ap = new AttackParam();
                ap.damage = CameraManager.instance.playerGun.curGunProperty.gunData.damage;
                ap.shieldDamage = CameraManager.instance.playerGun.curGunProperty.gunData.shieldDamage;
                ap.enemySite = EnemySite.Head;
                ap.hitPoint = enemy.headPoint.position;
                ap.gunType = CameraManager.instance.playerGun.curGunProperty.curGuntype;
                enemy.ReceiveAttack(ap);
            }
        }
        curLockedEnemy = null;
        isLockEnemy = false;
    }

    /// <summary>
    /// 猪头时间  enemies (and those spawned meanwhile) wear pig heads for tm seconds
    /// </summary>
    public void SetPigHeadTm(float tm)
    {
        StartCoroutine(PigHeadTm(tm));
    }

    IEnumerator PigHeadTm(float tm)
    {
        isInPigHeadTm = true;
        SetAllEnemyPigHead(tm);
        yield return new WaitForSeconds(tm);
        isInPigHeadTm = false;
        SetAllEnemyPigHead(0);
    }

    void SetAllEnemyPigHead(float tm)
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            Enemy enemy = LevelEnemys[i];
            // The same types that Enemy.SpawnInit leaves out of pig-head time.
            if (!enemy.isWillDead && enemy.monsterType != EnemyType.Boss && enemy.monsterType != EnemyType.小丑怪J && enemy.monsterType != EnemyType.小丑怪K)
            {
                enemy.SetEnemyPigHead(tm);
            }
        }
    }
}

/// <summary>
/// 关卡数据  one entry per chapter id
/// </summary>
[Serializable]
public class LevelInfor
{
    public ChapterType chapterType;
    public CombatMode combatMode;
    /// <summary>
    /// 倒计时  seconds of a snipe level
    /// </summary>
    public float cutTime;
    /// <summary>
    /// 飞机关卡 head height of the player
    /// </summary>
    public float flyChapterHigh;
    public LevelGoal[] levelGoals;
}

[Serializable]
public class LevelGoal
{
    public ChapterGoalType goalType;
    public EnemyGoal[] enemyGoal;
}

[Serializable]
public class EnemyGoal
{
    /// <summary>
    /// 目标怪的类型
    /// </summary>
    public MonsterId enmeyType;
    /// <summary>
    /// 任务描述
    /// </summary>
    public string task;
}
