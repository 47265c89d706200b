/*
 * Runs the victory screen. Each time the panel is enabled, it registers itself in
 * DataManager.uiPanels, and SetAward works out the rewards for the current chapter type, grants
 * them, fills the labels, saves, and starts a chained scale-in of the reward rows. OnEnable then
 * may open a gun offer and requests a screen ad slot chosen by chapter. It also keeps the buttons
 * locked until WaitForClick releases them two seconds later. Clicks go through OnButtonClick:
 * continue loads the next chapter, return goes back through a loading scene, and the video button
 * grants the gold once more on success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

// 胜利面板
public class WinPanel : MonoBehaviour
{
    public Button returnBtn;            // "返回按钮",
    public Button continueBtn;          // 继续按钮
    public Button gdBtn;                // 更多游戏按钮
    public Button watchVideo;           // 看视频翻倍收益

    public Vector3 posStar;             // 星组位置
    public int openStarNum;             // 显示星个数
    public GameObject top;              // 标题对象
    public bool isclick = false;        // 是否激活
    public int score;                   //计算出的分数

    public GameObject nomoreKill;       //不再使用按钮
    public GameObject headKill;         //爆头按钮
    public GameObject scoreText;        //获取分数
    public GameObject goldText;         //获取金币
    public GameObject diamondText;      //获取钻石
    public GameObject ExpText;          //获取经验
    public GameObject clipText;         //获取枪弹薄

    public Image clipImg;              //枪弹薄图片

    public Text nomoreKillnum;          //不再使用数量
    public Text headKillnum;            //爆头数量
    public Text totalScore;             //总分数
    public Text goldAward;              //金币奖励
    public Text diamondAward;           //钻石奖励
    public Text ExpAward;               //经验奖励
    public Text clipAward;              //枪弹薄奖励
    public Text textMess;               //提示文本

    public GameObject topTitle;         //上方标题内容
    public GameObject BGMess;           //信息播放背景

    private int num;                    //奖励每个数目
    /// <summary>
    /// Half the gold that SetAward granted, using integer division; SuccedCallBack adds it twice.
    /// </summary>
    private int awardNumber;            //双倍奖励数目
    private DateTime time;
    private GameObject adtip;           //广告提示
    /// <summary>
    /// One generator per panel, used by SetClipAward to pick the clip reward.
    /// </summary>
    System.Random ran = new System.Random();          ///普通随机数

    void Start()
    {
        // Start runs once, after the first OnEnable, so the handlers are registered after the
        // first SetAward, and the 人质模式 count below rises once per component, not on each
        // re-enable.
        PromotionManager.instance.LoadData();
        EventTriggerListener.Get(returnBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(continueBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(watchVideo.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        if (LevelManager.instance.curCombatMode == CombatMode.人质模式)
        {
            TaskManager.instence.curSaveHostageNum++;
            TaskManager.instence.SetSaveTaskDate();
        }
    }

    /// <summary>
    /// 显示胜利界面
    /// </summary>
    public void SetShowWinPanel(bool isShowGold, bool isShowDiamond,bool isShowExp,bool isShowClip)
    {
        // Title and background grow together. The reward rows then follow one after another, each
        // 0.2 s bounce starting when the previous one ends. A row's flag only decides whether it
        // is activated; its tween runs either way, so the buttons start about 1 s after the call
        // whatever is shown.
        topTitle.transform.DOScale(new Vector3(1, 1, 1), 0.2f).SetUpdate(true);
        BGMess.transform.DOScale(new Vector3(1, 1, 1), 0.2f).SetUpdate(true).OnComplete(() =>
        {
            if (isShowGold)
            {
                goldText.SetActive(true);
            }
            goldText.transform.DOScale(new Vector3(1, 1, 1), .2f).SetEase(Ease.OutBounce).SetUpdate(true).OnComplete(() =>
            {
                if (isShowDiamond)
                {
                    diamondText.SetActive(true);
                }
                diamondText.transform.DOScale(new Vector3(1, 1, 1), .2f).SetEase(Ease.OutBounce).SetUpdate(true).OnComplete(() =>
                {
                    if (isShowExp)
                    {
                        ExpText.SetActive(true);
                    }
                    ExpText.transform.DOScale(new Vector3(1, 1, 1), .2f).SetEase(Ease.OutBounce).SetUpdate(true).OnComplete(() =>
                    {
                        if (isShowClip)
                        {
                            clipText.SetActive(true);
                        }
                        // SetUpdate(true) on every tween keeps the chain playing on unscaled time.
                        clipText.transform.DOScale(new Vector3(1, 1, 1), .2f).SetEase(Ease.OutBounce).SetUpdate(true).OnComplete(() =>
                        {
                            //显示最后的按钮
                            returnBtn.transform.DOScale(new Vector3(1, 1, 1), 0.2f).SetUpdate(true).SetEase(Ease.OutBounce);
                            // Continue is only animated when SetAward has left it active.
                            if (continueBtn.gameObject.activeSelf)
                            {
                                continueBtn.transform.DOScale(new Vector3(1, 1, 1), 0.2f).SetUpdate(true).SetEase(Ease.OutBounce);
                            }
                        });
                    });
                });
            });
        });
    }

    void Update()
    {
        // The flag is raised once the data requested by LoadData in Start has loaded; clearing it
        // makes the more-games button appear once per load.
        if (PromotionManager.instance.isLoadDate)
        {
            PromotionManager.instance.isLoadDate = false;
            gdBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 设置枪弹薄奖励
    /// </summary>
    public void SetClipAward()
    {
        // Next(0, 100) gives 0–99. Below 30 picks the first clip entry, 30–59 the second, and
        // 60–99 the third, which is 30/30/40 percent, so mGunsClips needs at least three entries.
        int num = ran.Next(0, 100);
        if (num < 30)
        {
            DataManager.Instance.awardClips = 1;
            DataManager.Instance.curGunClipId = DataManager.Instance.mGunsClips[0].gunId;
        }
        else if (num < 60)
        {
            DataManager.Instance.awardClips = 1;
            DataManager.Instance.curGunClipId = DataManager.Instance.mGunsClips[1].gunId;
        }
        else if (num < 100)
        {
            DataManager.Instance.awardClips = 1;
            DataManager.Instance.curGunClipId = DataManager.Instance.mGunsClips[2].gunId;
        }
        else
        {
            DataManager.Instance.awardClips = 0;
            DataManager.Instance.curGunClipId = -1;
        }
    }

    /// <summary>
    /// 计算并显示奖金
    /// </summary>
    public void SetAward()
    {
        // 设置每个击杀的金币数 --- num
        if (LevelManager.instance.curChapterType == ChapterType.金猪关卡)
        {
            // Gold per kill by page runs from 10 on page 1 to 30 on page 5, in steps of 5; any
            // other page leaves num at its previous value, which is 0 on first use.
            switch (DataManager.Instance.curPageNum)
            {
                case 1:
                    num = 10;
                    break;
                case 2:
                    num = 15;
                    break;
                case 3:
                    num = 20;
                    break;
                case 4:
                    num = 25;
                    break;
                case 5:
                    num = 30;
                    break;
            }
            //隐藏下一行按钮
            continueBtn.gameObject.SetActive(false);
            TaskManager.instence.curFinishAwardLevelNum += 1;
            DataManager.Instance.isShowNewAwardLevelImg = false;
            // The score weights headshots by headKillScor and plain kills by DataManager.score,
            // while the kill label shows both kinds added together.
            score = (DataManager.Instance.HeadKillNum * DataManager.Instance.headKillScor
                + DataManager.Instance.score * DataManager.Instance.nomoreKillNum);
            nomoreKillnum.text = (DataManager.Instance.nomoreKillNum + DataManager.Instance.HeadKillNum) + string.Empty;
            headKillnum.text = DataManager.Instance.HeadKillNum + string.Empty;
            totalScore.text = score + string.Empty;
            // Example on page 3 with 6 plain kills and 4 headshots: the kill count is 10, the gold
            // is 10 × 20 = 200, and awardNumber is 100.
            goldAward.text = ((DataManager.Instance.nomoreKillNum + DataManager.Instance.HeadKillNum) * num) + string.Empty;
            awardNumber = (DataManager.Instance.nomoreKillNum + DataManager.Instance.HeadKillNum) * num / 2;
            DataManager.Instance.goldNum += (DataManager.Instance.nomoreKillNum + DataManager.Instance.HeadKillNum) * num;

            // 不显示钻石、经验、弹夹
            diamondText.SetActive(false);
            ExpText.SetActive(false);
            // Only the gold row is activated here, and continue stays hidden, so the panel offers
            // just the return button.
            SetShowWinPanel(true, false, false, false);
        }
        else if (LevelManager.instance.curChapterType == ChapterType.无尽关卡)
        {
        }
        else if (LevelManager.instance.curChapterType == ChapterType.狙击关卡)
        {
            DataManager.Instance.isShowNewSnipeLevelImg = false;
            //设置奖励
            SetClipAward();
            // Continue stays available while the snipe level is within the maximum, and the id
            // then advances. Example with max 10 and id 10: continue is enabled and the id becomes
            // 11. The next check then hides continue again and counts a play, capped at 3.
            if (DataManager.Instance.snipeLevelId <= DataManager.Instance.maxSnipeLevelNum)
            {
                continueBtn.gameObject.SetActive(true);
                DataManager.Instance.snipeLevelId += 1;
                // The play time is stored as DateTime ticks in string form.
                DataManager.Instance.lastPlaySnipelevel = DateTime.Now.Ticks.ToString();
            }
            if (DataManager.Instance.snipeLevelId > DataManager.Instance.maxSnipeLevelNum)
            {
                if (DataManager.Instance.snipePlayCount < 3)
                {
                    DataManager.Instance.snipePlayCount += 1;
                }
                continueBtn.gameObject.SetActive(false);
            }
            score = (DataManager.Instance.HeadKillNum * DataManager.Instance.headKillScor
                + DataManager.Instance.score * DataManager.Instance.nomoreKillNum);
            nomoreKillnum.text = (DataManager.Instance.nomoreKillNum + DataManager.Instance.HeadKillNum) + string.Empty;
            headKillnum.text = DataManager.Instance.HeadKillNum + string.Empty;
            totalScore.text = score + string.Empty;

            //金币，钻石，经验，枪弹薄
            diamondAward.text = DataManager.Instance.awarddiamondNum.ToString();
            // Snipe rewards come from the preset award amounts in DataManager rather than from
            // kill counts; each is shown and added to the saved totals.
            DataManager.Instance.diamondNum += DataManager.Instance.awarddiamondNum;
            goldAward.text = DataManager.Instance.awardgoldNum.ToString();
            awardNumber = DataManager.Instance.awardgoldNum / 2;
            DataManager.Instance.goldNum += DataManager.Instance.awardgoldNum;
            ExpAward.text = DataManager.Instance.awardExp.ToString();
            DataManager.Instance._savePlayers.curEp = DataManager.Instance._savePlayers.curEp + DataManager.Instance.awardExp;
            clipAward.text = DataManager.Instance.awardClips.ToString();
            // Each clip entry whose gunId matches gets one more clip and gives its image to the
            // clip row.
            for (int i = 0; i < DataManager.Instance.mGunsClips.Length; i++)
            {
                if (DataManager.Instance.curGunClipId == DataManager.Instance.mGunsClips[i].gunId)
                {
                    DataManager.Instance.mGunsClips[i].curGunClip += 1;
                    clipImg.sprite = DataManager.Instance.mGunsClips[i].curGunClipImg;
                }
            }
            // The clip row is only activated when at least one clip was awarded.
            if (DataManager.Instance.awardClips <= 0)
            {
                SetShowWinPanel(true, true, true, false);
            }
            else
            {
                SetShowWinPanel(true, true, true, true);
            }
        }
        else
        {
            //隐藏下一行按钮
            continueBtn.gameObject.SetActive(false);
            score = (DataManager.Instance.HeadKillNum * DataManager.Instance.headKillScor
                + DataManager.Instance.score * DataManager.Instance.nomoreKillNum);

            nomoreKillnum.text = (DataManager.Instance.nomoreKillNum + DataManager.Instance.HeadKillNum) + string.Empty;
            headKillnum.text = DataManager.Instance.HeadKillNum + string.Empty;
            totalScore.text = score + string.Empty;

            //存储
            goldAward.text = DataManager.Instance.awardgoldNum.ToString();
            awardNumber = DataManager.Instance.awardgoldNum / 2;
            ExpAward.text = DataManager.Instance.awardExp.ToString();
            clipAward.text = DataManager.Instance.awardClips.ToString();
            DataManager.Instance.goldNum += DataManager.Instance.awardgoldNum;
            // In this branch experience is scaled by awardExpDouble; the snipe branch adds it
            // unscaled.
            DataManager.Instance._savePlayers.curEp = DataManager.Instance._savePlayers.curEp + DataManager.Instance.awardExp * DataManager.Instance.awardExpDouble;

            // ------ --- 钻石奖励
            // 是第一通关奖励
            if (DataManager.Instance.savePassChapterI < DataManager.Instance.curSelectChapterI)
            {
                // Reached only when the chapter is past the saved pass index, which is a first
                // clear. This test runs before the progress update below raises that index, and it
                // also sets whether the VIP box may open.
                diamondAward.text = DataManager.Instance.awarddiamondNum.ToString();
                DataManager.Instance.diamondNum += DataManager.Instance.awarddiamondNum;
                DataManager.Instance.isCanOpenVipBox = true;
                SetShowWinPanel(true, true, true, false);
            }
            // 不是第一通关奖励
            else
            {
                diamondText.SetActive(false);
                DataManager.Instance.isCanOpenVipBox = false;
                SetShowWinPanel(true, false, true, false);
            }

            // Progress only advances when the cleared chapter is the highest one unlocked. Both
            // counters are capped at ChapterMaxNum, and each is written and then read back.
            if (DataManager.Instance.saveUnclockChapterI == DataManager.Instance.curSelectChapterI)
            {
                if (DataManager.Instance.savePassChapterI < DataManager.Instance.ChapterMaxNum)
                {
                    DataManager.Instance.savePassChapterI++;

                }
                if (DataManager.Instance.saveUnclockChapterI < DataManager.Instance.ChapterMaxNum)
                {
                    DataManager.Instance.saveUnclockChapterI++;
                }
                DataManager.Instance.SetPassLevelNum(DataManager.Instance.savePassChapterI);
                DataManager.Instance.GetPassLevelNum();
                DataManager.Instance.SetUnclockLevelNum(DataManager.Instance.saveUnclockChapterI);
                DataManager.Instance.GetUnclockLevelNum();
            }
        }
        // Every branch ends here with a save and then a reload, including the 无尽关卡 branch, which
        // computes nothing.
        DataManager.Instance.SetSaveData();
        DataManager.Instance.SetLoadData();
    }

    private void OnButtonClick(GameObject go, System.Object _args, params object[] _params)
    {
        // All three buttons need isclick, which OnEnable clears and WaitForClick sets again.
        if (go == returnBtn.gameObject && isclick)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
            SetReturnBtn();
        }
        if (go == watchVideo.gameObject && isclick)
        {
            // Return and continue play the MENU clip, while the video button uses clip index 1.
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetWatchVideo();
        }
        if (go == continueBtn.gameObject && isclick)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
            SetContinueBtn();
        }
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    public void SetContinueBtn()
    {
        // Unpauses and clears the pooled objects before the panels close.
        TimeScale.SetPause(false);
        ResourcePool.Instance.SetHideAll();
        GameManager.instance.UIPool.SetHideAll();

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.WinPanel);
        // The chapter index is raised before loadGameLevel, so the next chapter is the one that
        // loads.
        DataManager.Instance.curSelectChapterI += 1;
        LevelManager.instance.isGameOver = true;
        LevelManager.instance.loadGameLevel(DataManager.Instance.curSelectChapterI);
    }

    /// <summary>
    /// 退出关卡返回关卡界面
    /// </summary>
    public void SetReturnBtn()
    {
        OnClickExitSure();
    }

    /// <summary>
    /// 退出关卡并开启返回协程
    /// </summary>
    public void OnClickExitSure(bool isSnipe = false)
    {
        TimeScale.SetPause(false);
        LevelManager.instance.isGameOver = true;
        GameManager.instance.gamestate = GameState.Failed;
        // The loading panel must be open before the coroutine starts, because StartGoBackCapter
        // fetches its PanelLoading component through GetUIObject.
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);
        SoundManager.self.SetPlayBgAC(SoundManager.self.ef_UI);
        StartCoroutine(StartGoBackCapter(isSnipe));
    }

    IEnumerator StartGoBackCapter(bool isSnipe = false)
    {
        ResourcePool.Instance.SetHideAll();
        GameManager.instance.UIPool.SetHideAll();
        // Waits for the loading panel's coroutine for the "Clear" scene to finish before closing
        // the game and win panels.
        Coroutine LoadCoroutine = StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear"));
        yield return LoadCoroutine;
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.WinPanel);
        // The 无尽关卡, 金猪关卡 and 狙击关卡 types all return to TaskPanel, and every other type opens
        // BoxPanel; the opened panel is pushed onto uiPanels and logged.
        if (LevelManager.instance.curChapterType == ChapterType.无尽关卡)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TaskPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.TaskPanel);
            GMGSDK.SendPageLog(false, "WinPanel", "TaskPanel", "next");
        }
        else if(LevelManager.instance.curChapterType == ChapterType.金猪关卡)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TaskPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.TaskPanel);
            GMGSDK.SendPageLog(false, "WinPanel", "TaskPanel", "next");
        }
        else if(LevelManager.instance.curChapterType == ChapterType.狙击关卡)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TaskPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.TaskPanel);
            GMGSDK.SendPageLog(false, "WinPanel", "TaskPanel", "next");
        }
        else
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.BoxPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.BoxPanel);
            GMGSDK.SendPageLog(false, "WinPanel", "BoxPanel", "next");
        }
    }

    /// <summary>
    /// 设置广告位置
    /// </summary>
    public void SetADPos()
    {
        // Chapters 0–9 request screen ad slot chapter + 22, which is 22–31. Chapters 12, 17, 23
        // and 24 request no ad, and any other chapter uses slot 32. Chapters 3, 6, 9, 12, 17, 23
        // and 24 also raise an isShowNew flag when the chapter is not beyond saveUnclockChapterI,
        // which SetAward may already have raised.
        switch (DataManager.Instance.curSelectChapterI)
        {
            case 0:
                    DataManager.Instance.OpenScreenAdvertisement(22);
                break;
            case 1:
                    DataManager.Instance.OpenScreenAdvertisement(23);
                break;
            case 2:
                    DataManager.Instance.OpenScreenAdvertisement(24);
                break;
            case 3:
                if (DataManager.Instance.curSelectChapterI <= DataManager.Instance.saveUnclockChapterI)
                {
                    DataManager.Instance.isShowNewAwardLevelImg = true;
                }
                DataManager.Instance.OpenScreenAdvertisement(25);
                break;
            case 4:
                DataManager.Instance.OpenScreenAdvertisement(26);
                break;
            case 5:
                DataManager.Instance.OpenScreenAdvertisement(27);
                break;
            case 6:
                if (DataManager.Instance.curSelectChapterI <= DataManager.Instance.saveUnclockChapterI)
                {
                    DataManager.Instance.isShowNewEndlessLevelImg = true;
                }
                DataManager.Instance.OpenScreenAdvertisement(28);
                break;
            case 7:
                DataManager.Instance.OpenScreenAdvertisement(29);
                break;
            case 8:
                DataManager.Instance.OpenScreenAdvertisement(30);
                break;
            case 9:
                DataManager.Instance.OpenScreenAdvertisement(31);
                if (DataManager.Instance.curSelectChapterI <= DataManager.Instance.saveUnclockChapterI)
                {
                    DataManager.Instance.isShowNewSnipeLevelImg = true;
                }
                break;
            case 12:
                if (DataManager.Instance.curSelectChapterI <= DataManager.Instance.saveUnclockChapterI)
                {
                    DataManager.Instance.isShowNewAwardLevelImg = true;
                }
                break;
            case 17:
                if (DataManager.Instance.curSelectChapterI <= DataManager.Instance.saveUnclockChapterI)
                {
                    DataManager.Instance.isShowNewEndlessLevelImg = true;
                }
                break;
            case 23:
                if (DataManager.Instance.curSelectChapterI <= DataManager.Instance.saveUnclockChapterI)
                {
                    DataManager.Instance.isShowNewAwardLevelImg = true;
                }
                break;
            case 24:
                if (DataManager.Instance.curSelectChapterI <= DataManager.Instance.saveUnclockChapterI)
                {
                    DataManager.Instance.isShowNewEndlessLevelImg = true;
                }
                break;
            default:
                DataManager.Instance.OpenScreenAdvertisement(32);
                break;
        }
        // Saves so the flags set above are kept.
        DataManager.Instance.SetSaveData();
    }

    private void OnEnable()
    {
        // SetAward runs on every enable, so rewards are granted each time the panel is shown. It
        // also decides whether continue is active before the button animation reads it.
        DataManager.Instance.uiPanels.Add(EnumUIType.WinPanel);
        SetAward();
        //推荐枪
        //第一把枪推荐
        if (DataManager.Instance.curSelectChapterI == DataManager.Instance.demoGunRecomd1 && DataManager.Instance.isShowGunRecomd1)
        {
            // Each offer opens GunsBag only on the chapter equal to its demoGunRecomd value, and
            // at most once, since its isShowGunRecomd flag is cleared here.
            DataManager.Instance.myPayType = PayType.FlashCatGun;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunsBag);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunsBag);
            DataManager.Instance.isShowGunRecomd1 = false;
            GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunsBag", "next");
        }
        //第二把枪推荐
        if (DataManager.Instance.curSelectChapterI == DataManager.Instance.demoGunRecomd2 && DataManager.Instance.isShowGunRecomd2)
        {
            DataManager.Instance.myPayType = PayType.ManicGun;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunsBag);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunsBag);
            DataManager.Instance.isShowGunRecomd2 = false;
            GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunsBag", "next");
        }
        /// 设置广告位置
        SetADPos();
        // Locks the buttons again on every enable until WaitForClick releases them.
        isclick = false;
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.WIN]);
        //game over 数据埋点
        GMGSDK.SendGameOverLog(true, 1, 1000f, 2999f, 20, 100);
        StartCoroutine(WaitForClick());
    }

    private void OnDisable()
    {
        // Pairs with the Add in OnEnable, so uiPanels lists this panel only while it is enabled.
        DataManager.Instance.uiPanels.Remove(EnumUIType.WinPanel);
    }

    /// <summary>
    /// 2秒之内不能点击
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitForClick()
    {
        // WaitForSeconds uses scaled time, so this delay only passes while Time.timeScale is above
        // zero.
        yield return new WaitForSeconds(2);
        isclick = true;
    }

    /// <summary>
    /// 依次开启星
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="pos1"></param>
    /// <param name="scale"></param>
    /// <returns></returns>
    IEnumerator WaitShowStar(Transform obj,Vector3 pos1,Vector3 scale,float mtime)
    {
        // After mtime it plays UI clip 7 and moves and scales the star to full size in 0.1 s. It
        // then pulses the star to scale and back with a two-loop yoyo.
        yield return new WaitForSeconds(mtime);
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[7]);
        obj.DOLocalMove(pos1, 0.1f);
        obj.DOScale(Vector3.one, 0.1f);
        yield return new WaitForSeconds(0.1f);
        obj.DOScale(scale, 0.1f).SetLoops(2, LoopType.Yoyo); ;
    }

    /// <summary>
    /// 设置看视频翻倍奖励
    /// </summary>
    public void SetWatchVideo()
    {
        // The ad helper gets SuccedCallBack and Failue to call with the outcome for
        // DataManager.ADPos.
        DataManager.Instance.OnVideoGiftPackgeClick(DataManager.Instance.ADPos, SuccedCallBack, Failue);
    }
    //播放成功的回调
    public void SuccedCallBack()
    {
        textMess.text = "Congratulations! Double reward";
        textMess.gameObject.SetActive(true);
        // SetAward already granted the gold once, so adding twice the half grants it again, and
        // the label shows double. Example: 200 gold gives awardNumber 100, so 200 is added and 400
        // shown; with 201 gold the half rounds down to 100, so again 200 is added and 400 shown.
        DataManager.Instance.goldNum += 2 * awardNumber;
        DataManager.Instance.SetSaveData();
        DataManager.Instance.SetLoadData();
        goldAward.text = (awardNumber * 4) + string.Empty;
        time = DateTime.Now;
    }
    //失败的回调
    public void Failue()
    {
        // PLAY_UNACTIVATED shows the limit message, and any other result shows a load failure.
        // Either tip comes from UIPool, parented to this panel, and placed 160 units above its
        // centre.
        switch (DataManager.Instance.adResoutType)
        {
            case AdPlayResultCode.PLAY_UNACTIVATED:
                adtip = GameManager.instance.UIPool.SetSpawn(DataManager.Instance.tipObj, new Vector3(1, 1, 1), Quaternion.identity, this.transform, true);
                adtip.transform.localScale = new Vector3(1, 1, 1);
                adtip.transform.localPosition = new Vector3(0, 160, 0);
                adtip.GetComponent<TipText>().tip.text = "Video has reached its limit. Come back tomorrow!";
                break;
            default:
                adtip = GameManager.instance.UIPool.SetSpawn(DataManager.Instance.tipObj, new Vector3(1, 1, 1), Quaternion.identity, this.transform, true);
                adtip.transform.localScale = new Vector3(1, 1, 1);
                adtip.transform.localPosition = new Vector3(0, 160, 0);
                adtip.GetComponent<TipText>().tip.text = "Video failed to load!";
                break;
        }
    }
}
