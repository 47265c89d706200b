/*
 * Tracks daily task progress as pairs of a target count and a current count, and stores the
 * current counts in PlayerPrefs. On a new day, Start resets the stored counts and the finish and
 * award flags of DataManager.choiseTasks, then loads the counts and writes them back. Each frame,
 * Update calls SetFinishTasks. That method matches each chosen task's TaskAwrdType to one pair and
 * sets isFinishi once the current count reaches the target and the award is unclaimed.
 * CrateGunImage is a separate helper that clones an object under a parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it is null before this component's Start has run.
    /// </summary>
    public static TaskManager instence;

    /// <summary>
    /// Each public target below pairs with a NonSerialized current count. Targets come from the
    /// Inspector, while Unity never serializes the current counts, which only come from PlayerPrefs
    /// through SetLoadTaskDate.
    /// </summary>
    public int headKillNum;//爆头击杀                   16
    [System.NonSerialized]
    public int cerHeadKillNum;

    public int shotArmsNum;//击杀士兵  胳膊数量          17
    [System.NonSerialized]
    public int curShotArmsNum;

    public int shotLegsNum;//击杀士兵  腿数量           18
    [System.NonSerialized]
    public int curShotLegsNum;

    public int shotVenomNum;//击杀蜘蛛数量              19
    [System.NonSerialized]
    public int curShotVenomNum;

    public int getDiamondNum;//获得钻石数量              20
    [System.NonSerialized]
    public int curGetDiamondNum;

    public int addBloodPassNum;//血量加满数量             21
    [System.NonSerialized]
    public int curFullBloodPassNum;

    /// <summary>
    /// killFarEnemyNum is the pair checked for TaskAwrdType.KillNomoreEnemyNum, and its count is
    /// stored under the key curKillNomoreEnemyNum. Renaming any one of these means changing the
    /// enum case and all three PlayerPrefs calls together, or saved progress no longer loads.
    /// </summary>
    public int killFarEnemyNum;//击杀浪人数量              22
    [System.NonSerialized]
    public int curKillFarEnemyNum;

    public int killBigEnemyNum;//击杀巨人数量              23
    [System.NonSerialized]
    public int curKillBigEnemyNum;

    public int killCrawEnemylNum;//击杀爬僵数量             24
    [System.NonSerialized]
    public int curKillCrawEnemylNum;

    public int shotOildrumNum;//击杀石油桶数量             25
    [System.NonSerialized]
    public int curShotOildrumNum;

    /// <summary>
    /// shotBoxNum pairs with TaskAwrdType.ShotPigNum and the key curShotPigNum, so the field, enum
    /// case and key all use different names.
    /// </summary>
    public int shotBoxNum;//打开箱子数量              26
    [System.NonSerialized]
    public int curShotBoxNum;

    public int saveHostageNum;//解救人质数量             27
    [System.NonSerialized]
    public int curSaveHostageNum;

    public int useSkillNum;//使用技能数量               28
    [System.NonSerialized]
    public int curUseSkillNum;

    public int upgradeGunNum;//升级枪械数量               29
    [System.NonSerialized]
    public int curUpgradeGunNum;

    public int finishLuckAwardNum;//完成幸运之轮奖励         30
    [System.NonSerialized]
    public int curFinishLuckAwardNum;

    public int watchVideoNum;//完成看视频奖励            31
    [System.NonSerialized]
    public int curWatchVideoNum;

    public int finishAwardLevelNum;//通过奖励关卡           32
    [System.NonSerialized]
    public int curFinishAwardLevelNum;

    public int getOnlineAwardNum;//获取时长奖励            33
    [System.NonSerialized]
    public int curGetOnlineAwardNum;

    public GameObject[] gunsImg;
    public GameObject[] gold;
    public GameObject[] diamond;
    public GameObject creatObj;

    public TaskIt[] tasks;
    public List<GameObject> finishTasks;

    public TaskAwrdType taskAwatdType;
    public List<GameObject> tastList;

    public bool isStart = false;

    /// <summary>
    /// Flags chosen tasks as finished by comparing counts each frame. For example, a task with a
    /// head-kill target of 5 is flagged when cerHeadKillNum reaches 5, provided isGetAward is
    /// false. Only the daily reset in Start clears isFinishi again, so a finished task stays
    /// finished. A target of 0 flags the task at once, and TaskAwrdType values without a case leave
    /// the task untouched.
    /// </summary>
    public void SetFinishTasks()
    {
        for (int i = 0; i < DataManager.Instance.choiseTasks.Count; i++)
        {
            // The first entry with no taskObj ends the whole scan with return, so entries after it
            // are not checked in that frame.
            if (DataManager.Instance.choiseTasks[i].taskObj == null)
            {
                return;
            }
            // The task kind is read from the TaskIt component on taskObj, with one GetComponent
            // lookup per task per frame.
            switch (DataManager.Instance.choiseTasks[i].taskObj.GetComponent<TaskIt>().taskAwatdType)
            {
                // Every case has the same shape. Adding a task kind needs a new field pair, a case
                // here, and matching lines in the save, clear and load methods.
                case TaskAwrdType.FinishAwardLevelNum:
                    if (curFinishAwardLevelNum >= finishAwardLevelNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                case TaskAwrdType.FinishLuckAwardNum:
                    if (curFinishLuckAwardNum >= finishLuckAwardNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                // This kind compares curFullBloodPassNum against addBloodPassNum, whose name does
                // not match its count's name.
                case TaskAwrdType.FullBloodPassNum:
                    if (curFullBloodPassNum >= addBloodPassNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                case TaskAwrdType.GetDiamondNum:
                    if (curGetDiamondNum >= getDiamondNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                case TaskAwrdType.GetOnlineAwardNum:
                    if (curGetOnlineAwardNum >= getOnlineAwardNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                // The head-kill count is the field spelled cerHeadKillNum, and its PlayerPrefs key
                // uses the same spelling.
                case TaskAwrdType.HeadKillNum:
                    if (cerHeadKillNum >= headKillNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                case TaskAwrdType.KillBigEnemyNum:
                    if (curKillBigEnemyNum >= killBigEnemyNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                case TaskAwrdType.KillCrawEnemylNum:
                    if (curKillCrawEnemylNum >= killCrawEnemylNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                case TaskAwrdType.KillNomoreEnemyNum:
                    if (curKillFarEnemyNum >= killFarEnemyNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                case TaskAwrdType.SaveHostageNum:
                    if (curSaveHostageNum >= saveHostageNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                case TaskAwrdType.ShotArmsNum:
                    if (curShotArmsNum >= shotArmsNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                case TaskAwrdType.ShotLegsNum:
                    if (curShotLegsNum >= shotLegsNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                case TaskAwrdType.ShotOildrumNum:
                    if (curShotOildrumNum >= shotOildrumNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                case TaskAwrdType.ShotPigNum:
                    if (curShotBoxNum >= shotBoxNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                case TaskAwrdType.ShotVenomNum:
                    if (curShotVenomNum >= shotVenomNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                case TaskAwrdType.UpgradeGunNum:
                    if (curUpgradeGunNum >= upgradeGunNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                case TaskAwrdType.UseSkillNum:
                    if (curUseSkillNum >= useSkillNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
                case TaskAwrdType.WatchVideoNum:
                    if (curWatchVideoNum >= watchVideoNum)
                    {
                        if (DataManager.Instance.choiseTasks[i].isGetAward == false)
                        {
                            DataManager.Instance.choiseTasks[i].isFinishi = true;
                        }
                    }
                    break;
            }

        }
    }

    void Start()
    {
        instence = this;
        // 每天重置任务
        if (DataManager.Instance.JudgeTimeIsMoreOneDay(DataManager.Instance.lastTaskTime))
        {
            SetClearTaskDate();
            // The flags are cleared on DataManager's shared task list, so every chosen task can be
            // completed and claimed again.
            foreach (TaskMess task in DataManager.Instance.choiseTasks)
            {
                task.isFinishi = false;
                task.isGetAward = false;
            }
            // The reset time is stored as DateTime.Now ticks in a string; this is what
            // JudgeTimeIsMoreOneDay receives on the next start. DataManager's SetLastTaskTime and
            // SetSaveData are then called.
            DataManager.Instance.lastTaskTime = System.DateTime.Now.Ticks.ToString();
            DataManager.Instance.SetLastTaskTime();
            DataManager.Instance.SetSaveData();
        }
        // Loading and then saving writes back the same numbers; for keys never stored before, the
        // 0 default from GetInt is what gets written.
        SetLoadTaskDate();
        SetSaveTaskDate();

    }

    void Update()
    {
        // Because the check runs every frame, a raised count takes effect on the next frame, at a
        // cost that grows with the number of chosen tasks.
        SetFinishTasks();
    }
    /// <summary>
    /// Each count is written under its own key; the far-enemy and box keys follow the enum names
    /// rather than the field names. SetInt stages the value, and Unity writes PlayerPrefs to disk
    /// on quit or on PlayerPrefs.Save.
    /// </summary>
    public void SetSaveTaskDate()
    {
        PlayerPrefs.SetInt("cerHeadKillNum", cerHeadKillNum);
        PlayerPrefs.SetInt("curShotArmsNum", curShotArmsNum);
        PlayerPrefs.SetInt("curShotLegsNum", curShotLegsNum);
        PlayerPrefs.SetInt("curShotVenomNum", curShotVenomNum);
        PlayerPrefs.SetInt("curGetDiamondNum", curGetDiamondNum);
        PlayerPrefs.SetInt("curFullBloodPassNum", curFullBloodPassNum);
        PlayerPrefs.SetInt("curKillNomoreEnemyNum", curKillFarEnemyNum);
        PlayerPrefs.SetInt("curKillBigEnemyNum", curKillBigEnemyNum);
        PlayerPrefs.SetInt("curKillCrawEnemylNum", curKillCrawEnemylNum);
        PlayerPrefs.SetInt("curShotOildrumNum", curShotOildrumNum);
        PlayerPrefs.SetInt("curShotPigNum", curShotBoxNum);
        PlayerPrefs.SetInt("curSaveHostageNum", curSaveHostageNum);
        PlayerPrefs.SetInt("curUseSkillNum", curUseSkillNum);
        PlayerPrefs.SetInt("curUpgradeGunNum", curUpgradeGunNum);
        PlayerPrefs.SetInt("curFinishLuckAwardNum", curFinishLuckAwardNum);
        PlayerPrefs.SetInt("curWatchVideoNum", curWatchVideoNum);
        PlayerPrefs.SetInt("curFinishAwardLevelNum", curFinishAwardLevelNum);
        PlayerPrefs.SetInt("curGetOnlineAwardNum", curGetOnlineAwardNum);
    }

    /// <summary>
    /// Only the stored values are zeroed; the counts in memory keep their values until
    /// SetLoadTaskDate reads the zeros back.
    /// </summary>
    public void SetClearTaskDate()
    {
        PlayerPrefs.SetInt("cerHeadKillNum", 0);
        PlayerPrefs.SetInt("curShotArmsNum", 0);
        PlayerPrefs.SetInt("curShotLegsNum", 0);
        PlayerPrefs.SetInt("curShotVenomNum", 0);
        PlayerPrefs.SetInt("curGetDiamondNum", 0);
        PlayerPrefs.SetInt("curFullBloodPassNum", 0);
        PlayerPrefs.SetInt("curKillNomoreEnemyNum", 0);
        PlayerPrefs.SetInt("curKillBigEnemyNum", 0);
        PlayerPrefs.SetInt("curKillCrawEnemylNum", 0);
        PlayerPrefs.SetInt("curShotOildrumNum", 0);
        PlayerPrefs.SetInt("curShotPigNum", 0);
        PlayerPrefs.SetInt("curSaveHostageNum", 0);
        PlayerPrefs.SetInt("curUseSkillNum", 0);
        PlayerPrefs.SetInt("curUpgradeGunNum", 0);
        PlayerPrefs.SetInt("curFinishLuckAwardNum", 0);
        PlayerPrefs.SetInt("curWatchVideoNum", 0);
        PlayerPrefs.SetInt("curFinishAwardLevelNum", 0);
        PlayerPrefs.SetInt("curGetOnlineAwardNum", 0);
    }

    /// <summary>
    /// A missing key loads as 0, so a first run starts every count at zero.
    /// </summary>
    public void SetLoadTaskDate()
    {
        cerHeadKillNum = PlayerPrefs.GetInt("cerHeadKillNum", 0);
        curShotArmsNum = PlayerPrefs.GetInt("curShotArmsNum", 0);
        curShotLegsNum = PlayerPrefs.GetInt("curShotLegsNum", 0);
        curShotVenomNum = PlayerPrefs.GetInt("curShotVenomNum", 0);
        curGetDiamondNum = PlayerPrefs.GetInt("curGetDiamondNum", 0);
        curFullBloodPassNum = PlayerPrefs.GetInt("curFullBloodPassNum", 0);
        curKillFarEnemyNum = PlayerPrefs.GetInt("curKillNomoreEnemyNum", 0);
        curKillBigEnemyNum = PlayerPrefs.GetInt("curKillBigEnemyNum", 0);
        curKillCrawEnemylNum = PlayerPrefs.GetInt("curKillCrawEnemylNum", 0);
        curShotOildrumNum = PlayerPrefs.GetInt("curShotOildrumNum", 0);
        curShotBoxNum = PlayerPrefs.GetInt("curShotPigNum", 0);
        curSaveHostageNum = PlayerPrefs.GetInt("curSaveHostageNum", 0);
        curUseSkillNum = PlayerPrefs.GetInt("curUseSkillNum", 0);
        curUpgradeGunNum = PlayerPrefs.GetInt("curUpgradeGunNum", 0);
        curFinishLuckAwardNum = PlayerPrefs.GetInt("curFinishLuckAwardNum", 0);
        curWatchVideoNum = PlayerPrefs.GetInt("curWatchVideoNum", 0);
        curFinishAwardLevelNum = PlayerPrefs.GetInt("curFinishAwardLevelNum", 0);
        curGetOnlineAwardNum = PlayerPrefs.GetInt("curGetOnlineAwardNum", 0);
    }

    /// <summary>
    /// Clones beObj and parents the copy under tf. By default, SetParent keeps the world transform,
    /// which changes the local scale under a scaled parent, so the local scale is set back to one
    /// afterwards. The caller owns the returned object.
    /// </summary>
    public GameObject CrateGunImage(GameObject beObj, Transform tf)
    {
        GameObject imgObj = GameObject.Instantiate(beObj);
        imgObj.transform.SetParent(tf);
        imgObj.transform.localScale = Vector3.one;
        return imgObj;
    }
}
