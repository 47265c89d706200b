/*
 * Runs the in-level HUD as a scene singleton. Awake reads saved player and level state from
 * DataManager and LevelManager, locks or unlocks the fight, reload and skill buttons for guided
 * chapters, and applies setup by chapter type: boss intro, timers, wave count and forced gun
 * choices. Update polls keyboard and held-button input, waits until the player's gun reports a
 * property before showing the HUD, and lets the grey trailing blood bars catch up with the red
 * ones. Other scripts call in to update blood, bullets, kill scores, aim points and guide steps,
 * and the three button clicks registered in Start all go through OnButtonClick. OnDisable writes
 * back the gun id captured in Awake and then saves, so the sniper and demo gun overrides are not
 * stored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class GamePanel : MonoBehaviour
{

    /// <summary>
    /// Assigned in ShowRoleInit, which Start calls, not in Awake. A script that reads it before
    /// this panel's Start gets null or an earlier panel.
    /// </summary>
    public static GamePanel instance;

    public GameObject gunClipObj;

    public GameObject FightBtn, PauseBtn, ChangeBullit, crossStart, miaozun;

    public Transform bulletNumTran;

    public float crossStarMoveSpeed;

    public GameObject gamePauseImg, notGamePauseImg, pausePanel;

    public Image[] aimPoint;

    public bool isClick = true;

    [System.Serializable]
    public class GunCrossType
    {
        public CrossType type;
        public Sprite[] aimPointImg; //此准心的图片
        public float scale;
    }

    public GunCrossType[] gunCrossTypes;
    /// <summary>
    /// Stays true until Update first sees a non-null gun property. Update then shows the HUD and
    /// skill icon once and clears the flag.
    /// </summary>
    bool isChack;

    //击杀图标
    public GameObject headKill, nomoreKill, headKillImg, roleHurt;
    GameObject beCreatObj;
    int headkillnumber, nomorenumber;

    public int RecoverHpNum;
    //技能按钮
    public GameObject skill;
    public Button skillBtn;
    public Sprite[] skillSprit;
    public Image skillImg;

    //血量slider
    public Transform RoleBloodTran, RoleBloodRed, RoleBloodGrey, bossBloodGrey;
    public Transform bossBlood;
    public float cutSpeed;
    /// <summary>
    /// Set whenever the red bar is resized. ShowRoleAndBossCutBlood keeps shrinking the grey bar
    /// while this is set and clears it once the grey bar is narrower than the red.
    /// </summary>
    bool bloodCut = false;
    bool bossbloodCut = false;

    public float shakeTime;

    //血量
    public float totalBlood;
    public GameObject CutTimeShow, endlessLevel, Bochi;
    public Text bochiNum;
    public int bociNum;
    public GameObject StoryPage;
    public GameObject awardLevelGoldShow;
    public NumberController ScorePanel;

    public Button changeGunBtn;
    /// <summary>
    /// The selected gun id as saved before this level changed it. OnDisable restores it.
    /// </summary>
    int specialGunId;

    public bool IsOpenElectricGunSkill;
    [CNName("电枪传导范围")]
    public float ElectricGunDamageRadius;
    [CNName("电枪传导僵尸个数")]
    public int ElectricGunInfectMaxNum;
    public List<Enemy> ElectricEnemys = new List<Enemy>();

    public Text curKillNum;

    public GameObject demoPanel;
    public Image demoGunImg;
    public Sprite demoGun1, demoGun2;
    public Button knowBtn;

    public GameObject snipeLevelTipe;
    public Text tipText;

    /// <summary>
    /// Captures the saved gun id before SetLevelSpecialSeting can overwrite selectGunIs. Also
    /// resets the per-level kill counters and reads full life from the same config entry that
    /// ShowRoleInit uses.
    /// </summary>
    void Awake()
    {
        isNeedGuide = DataManager.Instance.isNeedGuide;
        specialGunId = DataManager.Instance._savePlayers.selectGunIs;
        DataManager.Instance.HeadKillNum = 0;
        DataManager.Instance.nomoreKillNum = 0;
        isCanStop = true;
        bociNum = DataManager.Instance.boci;
        DataManager.Instance.isClick = true;
        totalBlood = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers.level].life;

        isChack = true;

        // The skill button stays hidden until ChangeSkillImage finds that the chapter allows it.
        skill.SetActive(false);
        //按类型设置关卡特殊设置
        SetLevelSpecialSeting();
    }

    #region 关卡设置数据恢复
    /// <summary>
    /// 设置关卡特殊设置
    /// </summary>
    public void SetLevelSpecialSeting()
    {
        // In chapter 0 every control is locked while guidance is needed, and the HUD is hidden
        // either way. Update shows the HUD again once the gun has a property.
        if (DataManager.Instance.curSelectChapterI == 0)
        {
            //第一关引导设置
            if (isNeedGuide)
            {
                isCanClickFight = false;
                isCanClickReSetBullte = false;
                isCanClickSkill = false;
            }
            else
            {
                isCanClickFight = true;
                isCanClickReSetBullte = true;
                isCanClickSkill = true;
            }
            ShowUIs(false);
        }

        //第二关引导设置
        if (DataManager.Instance.curSelectChapterI == 1)
        {
            // In chapter 1 with guidance, only the skill stays locked. The 放技能 step of ShowGuide
            // or a skill use opens it later.
            if (isNeedGuide)
            {
                isCanClickFight = true;
                isCanClickReSetBullte = true;
                isCanClickSkill = false;
            }
            else
            {
                isCanClickFight = true;
                isCanClickReSetBullte = true;
                isCanClickSkill = true;
            }
        }

        //第二关以外都是可以的
        if (DataManager.Instance.curSelectChapterI > 1)
        {
            isCanClickFight = true;
            isCanClickReSetBullte = true;
            isCanClickSkill = true;
        }

        // Chapters 3, 6 and 9 each open the story page. The chapter-type branches below can add to
        // this setup.
        if (DataManager.Instance.curSelectChapterI == 3)
        {
            StoryPage.SetActive(true);
        }
        if (DataManager.Instance.curSelectChapterI == 6)
        {
            StoryPage.SetActive(true);
        }
        if (DataManager.Instance.curSelectChapterI == 9)
        {
            StoryPage.SetActive(true);
        }
        //如果是boss关就进行boss特殊设置
        if (LevelManager.instance.curChapterType == ChapterType.Boss关卡)
        {
            // Shows the boss head and schedules the name intro, which pauses the game.
            IsShowBoss(true);
        }
        //如果是金猪关就进行金猪关特殊设置
        if (LevelManager.instance.curChapterType == ChapterType.金猪关卡)
        {
            // ChapterType.金猪关卡 shows the countdown and the gold display. ShowScoreAndHead also
            // feeds its score panel.
            CutTimeShow.SetActive(true);
            awardLevelGoldShow.SetActive(true);
        }
        else if (LevelManager.instance.curChapterType == ChapterType.无尽关卡)
        {
            Bochi.SetActive(true);
            // Shows the wave number copied from DataManager.boci in Awake.
            SetBatch();

        }
        else if (LevelManager.instance.curChapterType == ChapterType.狙击关卡)
        {
            #region 垃圾机相关
            if (DataManager.Instance.isGarbagePhone)
            {
                // On devices flagged isGarbagePhone, the camera's far clip plane comes from
                // CameraManager's configured value.
                CameraManager.instance.mainCameraTf.farClipPlane = CameraManager.instance.farClipPlaneValue;
            }
            #endregion
            DataManager.Instance.isShowNewSnipeLevelImg = false;
            // Starts the countdown and the task tip for this sniper chapter.
            SetShowSnipeLevelTask();
            //狙击关切枪
            for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
            {
                // Ends on the first owned gun of type GameGunType.步枪. Any owned gun of another
                // type before it sets 14 first, and the rifle then overwrites that. With only
                // other owned types the result is 14, and with no owned gun selectGunIs stays as
                // saved. Example: owned [other type, 步枪 with id 9] gives 14, then 9.
                if (DataManager.Instance._savePlayers.haveGuns[i].isHave)
                {
                    if (DataManager.Instance._savePlayers.haveGuns[i].mGunType == GameGunType.步枪)
                    {
                        DataManager.Instance._savePlayers.selectGunIs = DataManager.Instance._savePlayers.haveGuns[i].gunId;
                        break;
                    }
                    else
                    {
                        DataManager.Instance._savePlayers.selectGunIs = 14;
                    }
                }
            }
            // The clip object is shown only in sniper chapters.
            gunClipObj.SetActive(true);
        }
        else
        {
            // Reached for chapter types other than 金猪关卡, 无尽关卡 and 狙击关卡. The first two branches
            // leave gunClipObj as it is in the scene.
            gunClipObj.SetActive(false);
            CutTimeShow.SetActive(false);
        }

        //Demo枪逻辑
        if (DataManager.Instance.curSelectChapterI == DataManager.Instance.demoGunRecomd1 && DataManager.Instance.isShowGunRecomd1)
        {
            // A demo-gun chapter pauses for the demo panel, forces gun 16 and hides gun switching.
            // If both recommendations name the same chapter, the second block runs after this one
            // and leaves gun 17 selected.
            ShowDemoGun(demoGun1);
            DataManager.Instance._savePlayers.selectGunIs = 16;
            changeGunBtn.gameObject.SetActive(false);
        }
        if (DataManager.Instance.curSelectChapterI == DataManager.Instance.demoGunRecomd2 && DataManager.Instance.isShowGunRecomd2)
        {
            ShowDemoGun(demoGun2);
            DataManager.Instance._savePlayers.selectGunIs = 17;
            changeGunBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the change-gun button again on demo-gun chapters, because ShowUIs may have just shown
    /// it. The conditions match those in SetLevelSpecialSeting.
    /// </summary>
    public void SpcialGunPlay()
    {
        if (DataManager.Instance.curSelectChapterI == DataManager.Instance.demoGunRecomd1 && DataManager.Instance.isShowGunRecomd1)
        {
            changeGunBtn.gameObject.SetActive(false);
        }
        if (DataManager.Instance.curSelectChapterI == DataManager.Instance.demoGunRecomd2 && DataManager.Instance.isShowGunRecomd2)
        {
            changeGunBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Pauses through TimeScale before showing the panel. The know button's click runs
    /// SetDemoGunKnow, which undoes both.
    /// </summary>
    public void ShowDemoGun(Sprite sp)
    {
        TimeScale.SetPause(true);
        demoGunImg.sprite = sp;
        demoPanel.SetActive(true);
    }

    public void SetDemoGunKnow()
    {
        TimeScale.SetPause(false);
        demoPanel.SetActive(false);
    }

    public void SetShowSnipeLevelTask()
    {
        // Clears the countdown's win flag and loads this chapter's cutTime from levelInfors.
        CutTimeShow.GetComponent<CutTimeShow>().isWin = false;
        CutTimeShow.GetComponent<CutTimeShow>().cutTime = LevelManager.instance.levelInfors[DataManager.Instance.curSelectChapterI].cutTime;
        CutTimeShow.SetActive(true);

        snipeLevelTipe.SetActive(true);
        // Reads the task of the first enemy goal of the first level goal, so the chapter's entry
        // needs at least one of each.
        tipText.text = LevelManager.instance.levelInfors[DataManager.Instance.curSelectChapterI].levelGoals[0].enemyGoal[0].task;
    }

    /// <summary>
    /// 设置无尽关卡
    /// </summary>
    public void SetEndlessLevel(int count)
    {
        if (LevelManager.instance.curChapterType == ChapterType.无尽关卡)
        {
            endlessLevel.SetActive(true);

        }
    }

    public void SetBatch()
    {
        // Writes the wave number as plain text.
        bochiNum.text = bociNum + "";
    }
    #endregion 
    void Start()
    {
        // Resets the multi-kill count that ShowHeadkill reads.
        killnum = 0;
        ShowRoleInit();
        // Example: with no stored value the factor is 0.5, so a mouseMoveSpeed of 2 gives 1.0.
        // OnClickChangeViewS later replaces this with fixed values per zoom.
        crossStarMoveSpeed = PlayerPrefs.GetFloat("crossStarMoveSpeed", 0.5f) * GameManager.instance.mouseMoveSpeed;

        // All three buttons share OnButtonClick, which tells them apart by comparing the
        // GameObject.
        EventTriggerListener.Get(skillBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(changeGunBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(knowBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnDisable()
    {
        // Unpauses so that leaving the level while paused or during an intro does not keep time
        // frozen.
        TimeScale.SetPause(false);

        // The id is restored before SetSaveData, so the guns forced for sniper or demo chapters
        // are not saved as the player's choice.
        DataManager.Instance._savePlayers.selectGunIs = specialGunId;

        DataManager.Instance.SetSaveData();
        TaskManager.instence.SetSaveTaskDate();
    }

    void OnApplicationFocus(bool isFocus)
    {
    }

    void OnApplicationPause(bool isPause)
    {
    }

    #region 技能ui设置
    public void ChangeSkillImage()
    {
        // Does nothing until the gun reports a property. Update retries through isChack until it
        // does.
        if (CameraManager.instance.playerGun.curGunProperty == null)
        {
            return;
        }
        // Sprite index by gun type: 步枪 uses 3, 散弹枪 0, 机关枪 2, 冲锋枪 1 and 电枪 4. Any other type keeps
        // the previous sprite.
        if (CameraManager.instance.playerGun.curGunProperty.curGuntype == GameGunType.步枪)
        {
            skillImg.sprite = skillSprit[3];
        }
        else if (CameraManager.instance.playerGun.curGunProperty.curGuntype == GameGunType.散弹枪)
        {
            skillImg.sprite = skillSprit[0];
        }
        else if (CameraManager.instance.playerGun.curGunProperty.curGuntype == GameGunType.机关枪)
        {
            skillImg.sprite = skillSprit[2];
        }
        else if (CameraManager.instance.playerGun.curGunProperty.curGuntype == GameGunType.冲锋枪)
        {
            skillImg.sprite = skillSprit[1];
        }
        else if (CameraManager.instance.playerGun.curGunProperty.curGuntype == GameGunType.电枪)
        {
            skillImg.sprite = skillSprit[4];
        }

        // The skill button is shown only outside 飞机关卡 and 狙击关卡 and outside chapter 0. This method
        // never hides it.
        if (LevelManager.instance.curChapterType != ChapterType.飞机关卡 && DataManager.Instance.curSelectChapterI != 0 && LevelManager.instance.curChapterType != ChapterType.狙击关卡)
        {
            skill.SetActive(true);

        }
    }

    #endregion
    #region 血量设置和受伤减
    //更新血量显示
    public void ShowRoleBlood(float bloodCount, float curRoleBloodCount)
    {
        // The red bar width is the life fraction of 300 units, at height 7. Example: 60 of 120
        // life gives a width of 150. Setting bloodCut makes the grey bar trail down to it, and the
        // frame shakes vertically for shakeTime.
        RoleBloodRed.GetComponent<RectTransform>().sizeDelta = new Vector2(curRoleBloodCount / bloodCount * 300, 7);
        bloodCut = true;
        RoleBloodTran.DOShakePosition(shakeTime, new Vector3(0, 10, 0));
    }

    public void SetBossBlood(float Hp, float curHp)
    {
        // Same as the role bar, but 590 wide and 12 high. Example: 500 of 1000 hp gives 295. The
        // boss head image shakes instead of the bar.
        bossBlood.GetComponent<RectTransform>().sizeDelta = new Vector2(curHp / Hp * 590, 12);
        bossbloodCut = true;
        BossHeadImg.transform.DOShakePosition(shakeTime, new Vector3(0, 10, 0));
    }

    #endregion

    #region 界面Show
    public void ShowUIs(bool isshow)
    {
        RoleBloodTran.gameObject.SetActive(isshow);
        FightBtn.SetActive(isshow);
        PauseBtn.SetActive(isshow);
        ChangeBullit.SetActive(isshow);
        crossStart.SetActive(isshow);
        miaozun.SetActive(isshow);
        // Gun switching is offered only outside chapter 0 and sniper chapters, to VIP buyers, and
        // only when a second gun is selected (selectGunIs2 of 0 or more).
        if (DataManager.Instance.curSelectChapterI != 0 && DataManager.Instance.isBuyVip && DataManager.Instance._savePlayers.selectGunIs2 >= 0 && LevelManager.instance.curChapterType != ChapterType.狙击关卡)
        {
            changeGunBtn.gameObject.SetActive(true);
        }
        else
        {
            changeGunBtn.gameObject.SetActive(false);
        }

        // Runs last so that demo-gun chapters keep the button hidden even when the check above
        // shows it.
        SpcialGunPlay();
    }
    #endregion

    #region 角色数值初始化
    public void ShowRoleInit()
    {
        instance = this;
        isCanSwitchGun = true;
        // Both bars start full from the config life of the current player and level.
        RecoverHpNum = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers.level].life;
        ShowRoleBlood(RecoverHpNum, RecoverHpNum);

        //枪型初始化
        gunI = DataManager.Instance._savePlayers.selectGunIs;

        if (SkillSlider.instance != null)
        {
            SkillSlider.instance.SetInit(1);
        }
    }
    #endregion

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape only pauses. While the time scale is 0 it does nothing, so it never resumes
            // the game.
            if (Time.timeScale == 0)
            {

            }
            else
            {
                SetGamePause();
            }
        }
        if (Input.GetKey(KeyCode.Space))
        {
            // Holding Space fires on every frame and counts the combo. Releasing it resets the
            // count.
            CameraManager.instance.SetFireBullet();
            comboAttackCnt++;
        }
        if (Input.GetKeyUp(KeyCode.Space))
        {
            comboAttackCnt = 0;
        }
        if (Application.isEditor)
        {
            // Number and function keys switch guns only when running in the editor.
            TestSwitchGun();
        }
        // Repeats fire while the on-screen fight button is held. A mouse release clears
        // isEnterAttack and ends it.
        CheckAttack();

        if (Input.GetMouseButtonUp(0))
        {
            isEnterAttack = false;
        }
        ShowRoleAndBossCutBlood();
        // Defers showing the HUD until CameraManager's gun has loaded its property. The skill icon
        // and ShowUIs depend on that property.
        if (isChack)
        {
            if (CameraManager.instance.playerGun.curGunProperty != null)
            {
                isChack = false;
                ChangeSkillImage();
                ShowUIs(true);
            }
        }

        // While oldGunI is 15, the skill and change-gun buttons are hidden again on every frame.
        if (CameraManager.instance.playerGun.oldGunI == 15)
        {
            skill.SetActive(false);
            changeGunBtn.gameObject.SetActive(false);

        }

        if (LevelManager.instance.curChapterType == ChapterType.狙击关卡)
        {
            // Shows progress as killNum/curKillNum. The countdown hides on a win and shows again
            // while the game state is GameRun.
            curKillNum.text = LevelManager.instance.killNum + "/" + LevelManager.instance.curKillNum;
            if (GameManager.instance.gamestate == GameState.Win)
            {
                CutTimeShow.SetActive(false);
            }
            else if (GameManager.instance.gamestate == GameState.GameRun)
            {
                CutTimeShow.SetActive(true);
            }
        }
    }

    #region 血量减少
    public void ShowRoleAndBossCutBlood()
    {
        if (bloodCut)
        {
            // The grey bar loses Time.deltaTime times cutSpeed units per frame while it is at
            // least as wide as the red one. Example: a cutSpeed of 100 at 50 fps removes 2 units
            // per frame, so a 150-unit gap closes in about 75 frames. It can end up to one step
            // below the red width.
            if (RoleBloodGrey.GetComponent<RectTransform>().sizeDelta.x >= RoleBloodRed.GetComponent<RectTransform>().sizeDelta.x)
            {
                RoleBloodGrey.GetComponent<RectTransform>().sizeDelta = new Vector2(RoleBloodGrey.GetComponent<RectTransform>().sizeDelta.x - Time.deltaTime * cutSpeed, 7);
            }
            else
            {
                bloodCut = false;
            }
        }
        if (bossbloodCut)
        {
            if (bossBloodGrey.GetComponent<RectTransform>().sizeDelta.x >= bossBlood.GetComponent<RectTransform>().sizeDelta.x)
            {
                bossBloodGrey.GetComponent<RectTransform>().sizeDelta = new Vector2(bossBloodGrey.GetComponent<RectTransform>().sizeDelta.x - Time.deltaTime * cutSpeed, 12);
            }
            else
            {
                bossbloodCut = false;
            }
        }
    }
    #endregion

    #region 技能区
    public void SetfireBallSkill()
    {
        // Spawns the fire ball effect from ResourcePool at the camera transform's position and
        // rotation.
        ResourcePool.Instance.Spawn(GameManager.instance.fireBallEffect, CameraManager.instance.curTransform.position, CameraManager.instance.curTransform.rotation);
    }

    public void SetIceSkill()
    {
        // Shows the ice UI effect, then calls LevelManager.ForzenAllEnemy with 7.
        SetUIEffectShow(iceEffect);
        LevelManager.instance.ForzenAllEnemy(7);
    }

    public void SetLockHeadSkill()
    {
        // Shows the flash UI effect, then locks all enemies through LevelManager.
        SetUIEffectShow(flashEffect);
        LevelManager.instance.LockAllEnemy();
    }

	public bool roleIsHurt;
	public Vector3 roleHurtStartVet, roleHurtOverVet;
    public void ShowRoleHurt(bool ishurt)
    {
        if (ishurt)
        {
            roleIsHurt = true;
            // Deactivating first lets roleHurt run its enable logic again on every hit, even when
            // it is already showing. Passing false does nothing.
            if (roleHurt.gameObject.activeSelf)
            {
                roleHurt.gameObject.SetActive(false);
            }
            roleHurt.gameObject.SetActive(true);
        }
    }

    public GameObject HeadKillEffect;
    ShowHeadKillImg headKillThing;
    public Sprite[] headKillSprite;
    public int killnum;
    public void ShowScoreAndHead(bool isShootHead, bool oneShowHeadKill)
    {
        // A kill counts as a head kill only when both flags are true. Otherwise it counts as a
        // normal kill. Both totals are mirrored into DataManager.
        if (isShootHead && oneShowHeadKill)
        {
            headkillnumber++;
            oneShowHeadKill = false;
            DataManager.Instance.HeadKillNum = headkillnumber;

            #region 爆头任务
            TaskManager.instence.cerHeadKillNum++;
            #endregion

            ShowHeadkill();
        }
        else
        {
            nomorenumber++;
            DataManager.Instance.nomoreKillNum = nomorenumber;
        }

        if (SkillSlider.instance != null)
        {
            // Every kill adds to the skill slider's fury count when a slider exists.
            SkillSlider.instance.addKillEnemyFuryPath++;
        }
        if (LevelManager.instance.curChapterType == ChapterType.金猪关卡)
        {
            // The 金猪关卡 score is ten per kill of either kind. Example: 3 head kills and 4 normal
            // kills show 70.
            ScorePanel.SetTargetNumber((DataManager.Instance.HeadKillNum + DataManager.Instance.nomoreKillNum) * 10);
        }
    }

    public int comboAttackCnt;
    public float aimPointTime;
    public int gunI;
    public GameObject shadow;
    public void ShowHeadkill()
    {
        // Activates the head-kill effect and starts its display. Kill-count sprites are added only
        // when killnum exceeds 1.
        HeadKillEffect.SetActive(true);
        headKillThing = HeadKillEffect.GetComponent<ShowHeadKillImg>();
        headKillThing.ShowHeadKillMgDoThisng();

        if (killnum > 1)
        {
            headKillThing.SetShowKillNum(killnum, headKillSprite);
        }
    }

    public float gatlinSkilltime;
    bool isCanGatlinSkill = true;
    bool isCanSwitchGun;

    public void SetAttack()
    {
        // Ignored while a guide step locks firing.
        if (!isCanClickFight)
        {
            return;
        }
        isEnterAttack = true;
        // Unscaled time, so the repeat timing in CheckAttack keeps running while the time scale is
        // changed.
        time = Time.unscaledTime;
        CameraManager.instance.SetFireBullet();

        // Any shot closes the current guide step and resets the guide panel if it exists.
        DataManager.Instance.ClossGuide();
        if (GuidePanel.Instance != null)
        {
            GuidePanel.Instance.SetGuidePanelInit();
        }
    }

    public void ShowAimPoint(int index)
    {
        // Round reticles (CrossType.圆) never animate.
        if (CameraManager.instance.playerGun.curGunProperty.crossType == CrossType.圆)
        {
            return;
        }
        // Index 1 shows only aimPoint[2]. Index 2 runs the timed shrink and index 3 the short one.
        // Other values do nothing.
        switch (index)
        {
            case 1:
                aimPoint[0].gameObject.SetActive(false);
                aimPoint[1].gameObject.SetActive(false);
                aimPoint[2].gameObject.SetActive(true);
                break;

            case 2:
                StartCoroutine(ShowAimPoint2());
                break;
            case 3:
                StartCoroutine(ShowAimPoint3());
                break;
        }
      

    }

    IEnumerator ShowAimPoint2()
    {
        // First waits the current gun's aimTime, looked up through gunI in haveGuns. It then
        // lights aimPoint 2, 1 and 0 one at a time, aimPointTime apart, hiding the others each
        // step.
        yield return new WaitForSeconds(DataManager.Instance._savePlayers.haveGuns[instance.gunI].aimTime);

        for (int i = 2; i >= 0; i--)
        {
            aimPoint[i].gameObject.SetActive(true);
            for (int j = 0; j < aimPoint.Length; j++)
            {
                if (i != j)
                {
                    aimPoint[j].gameObject.SetActive(false);
                }
            }
            yield return new WaitForSeconds(aimPointTime);
        }
    }

    IEnumerator ShowAimPoint3()
    {
        // Lights aimPoint 1, then 2, with no initial wait. It touches only the first three images.
        for (int i = 1; i < 3; i++)
        {
            aimPoint[i].gameObject.SetActive(true);
            for (int j = 0; j < 3; j++)
            {
                if (i != j)
                {
                    aimPoint[j].gameObject.SetActive(false);
                }
            }
            yield return new WaitForSeconds(aimPointTime);
        }
    }

    public void ShwoCrossType()
    {
        // The cross type's integer value selects the gunCrossTypes entry. Every aim point takes
        // that entry's scale and the sprite at its own index.
        int type = (int)CameraManager.instance.playerGun.curGunProperty.crossType;
        for (int i = 0; i < aimPoint.Length; i++)
        {
            aimPoint[i].transform.localScale = Vector3.one * gunCrossTypes[type].scale;
            aimPoint[i].sprite = gunCrossTypes[type].aimPointImg[i];
        }
    }

    //刷新子弹
    public void RefreshBullet()
    {
        // Blocked by the guide lock, and also by DataManager.isClick, which the 冲锋枪 skill clears
        // until its scheduled callback. A successful reload closes the guide step and unlocks
        // firing.
        if (!isCanClickReSetBullte)
        {
            return;
        }
        if (DataManager.Instance.isClick)
        {
            DataManager.Instance.ClossGuide();
            CameraManager.instance.playerGun.RefreshBullet();
            if (GuidePanel.Instance != null)
            {
                GuidePanel.Instance.SetGuidePanelInit();
            }
            isCanClickFight = true;
        }
    }

    public void SetBulletNum(int num)
    {
        // Hides every existing digit before ShowBulletNum spawns new ones under the same parent.
        if (bulletNumTran.childCount > 0)
        {
            for (int i = 0; i < bulletNumTran.childCount; i++)
            {
                bulletNumTran.GetChild(i).gameObject.SetActive(false);
            }
        }
        ShowBulletNum(num, bulletSprite);
    }

    public Sprite[] bulletSprite;
    public GameObject bullteNum;
    public GameObject wujing;

    public void ShowBulletNum(int num, Sprite[] sprites)
    {
        // A count of 900 or more shows wujing and no digits.
        if (num >= 900)
        {
            wujing.SetActive(true);
        }
        else
        {
            wujing.SetActive(false);

            string numString = num.ToString();
            char[] values = numString.ToCharArray();
            for (int i = 0; i < values.Length; i++)
            {
                // Subtracting 48 turns the characters '0' to '9' into 0 to 9. So sprites needs ten
                // entries in digit order, and num must not be negative. Example: 27 shows
                // sprites[2], then sprites[7].
                int number = values[i] - 48;
                GameObject oo = GameManager.instance.UIPool.SetSpawn(bullteNum, bulletNumTran.position, Quaternion.identity);
                oo.transform.SetParent(bulletNumTran);
                oo.transform.localScale = new Vector3(1, 1, 1);
                oo.GetComponent<Image>().sprite = sprites[number];
            }
        }
    }

    private float time;
    public bool isEnterAttack;
    public void OnClickButtonUp()
    {
        // Called on release of the fight button. It stops the repeat in CheckAttack and resets the
        // combo.
        isEnterAttack = false;
        comboAttackCnt = 0;
    }

    void CheckAttack()
    {
        if (isEnterAttack)
        {
            // Fires again once more than 0.02 s of unscaled time has passed. SetAttack restamps
            // time, so held fire repeats at most about once per 0.02 s. If firing is locked, time
            // is not restamped and only the combo count grows each frame.
            if (Time.unscaledTime - time > 0.02f)
            {
                comboAttackCnt++;
                SetAttack();
            }
        }
    }
    #endregion


    public bool isCanStop;

    public void SetGamePause()
    {
        // isCanStop can block pausing. Awake sets it true, and a skill use during a guide sets it
        // true.
        if (!isCanStop)
        {
            return;
        }
        // Swaps the pause icons, opens the pause panel and freezes time through TimeScale.
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        gamePauseImg.SetActive(false);
        notGamePauseImg.SetActive(true);
        pausePanel.SetActive(true);

        TimeScale.SetPause(true);
    }

    public void SetGameNotPause()
    {
        // Does not check isCanStop, so resuming is always possible.
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        gamePauseImg.SetActive(true);
        notGamePauseImg.SetActive(false);
        pausePanel.SetActive(false);


        TimeScale.SetPause(false);
    }

    #region 结算面板特效
    public GameObject headKillObj;
    public bool resetTime;
    public GameObject numberObj;
	public Vector3 headKillStartVet;
	public Vector3 headKillImgStartVet;
	public Vector3 nomoreKillStartVet;

	public Vector3 headKillOverVet;
	public Vector3 headKillImgOvetVet;
	public Vector3 nomoreKillOverVet;
	public float DownVety, moveTime1, moveTime2, destroyTime;

	/// <summary>
	/// 人头击杀和普通击杀的显示
	/// </summary>
	/// <returns>The thing.</returns>
	/// <param name="obj">Object.</param>
	/// <param name="vet">Vet.</param>
	/// <param name="vet2">Vet2.</param>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	/// <param name="num">Number.</param>
	public GameObject CreatThing(GameObject obj, Vector3 vet, Vector3 vet2, bool flag, int num = 0)
    {
        // Spawns from UIPool, then sets localPosition and localScale explicitly from vet and vet2.
        beCreatObj = GameManager.instance.UIPool.SetSpawn(obj, vet, Quaternion.identity);

        beCreatObj.transform.localPosition = vet;
        beCreatObj.transform.localScale = vet2;

        if (flag)
        {
            // Score digits are added only for the head-kill and normal-kill prefabs. Head kills
            // start at x 180 with 2.5 times spacing, and normal kills start at x 70.
            if (obj == headKill)
            {
                ShowScoreNumber(num, beCreatObj.transform, headKillNums, 180, 2.5f);
            }
            else if (obj == nomoreKill)
            {
                ShowScoreNumber(num, beCreatObj.transform, scoreNums, 70);
            }
        }
        return beCreatObj;
    }

    /// <summary>
    /// 创建人头击杀特效
    /// </summary>
    /// <param name="score">Score.</param>
    public void CreatHeadKill(int score)
    {
        // Hides the previous score digits, then spawns the new ones at x 180 with 2.5 times
        // spacing.
        for (int i = 0; i < headKillObj.transform.childCount; i++)
        {
            headKillObj.transform.GetChild(i).gameObject.SetActive(false);
        }

        ShowScoreNumber(score, headKillObj.transform, headKillNums, 180, 2.5f);

        // When the display is already visible, it is left active and resetTime is set instead of
        // activating it again.
        if (headKillObj.activeSelf)
        {

            resetTime = true;
        }
        else
        {
            headKillObj.SetActive(true);
        }
    }

    public List<GameObject> scoreList = new List<GameObject>();
    public List<GameObject> scoreObj = new List<GameObject>();

    /// <summary>
    /// 创建普通击杀特效
    /// </summary>
    /// <param name="score">Score.</param>
    public void CreatNomoreKill(int score)
    {
        // Each normal-kill display is kept in scoreList after it is created.
        GameObject obj = CreatThing(nomoreKill, nomoreKillStartVet, new Vector3(1, 1, 1), true, score);
        scoreList.Add(obj);
    }

    IEnumerator WaitForDestroyBlood(GameObject obj)
    {
        // Hides the object after 0.5 s of scaled time.
        yield return new WaitForSeconds(0.5f);
        obj.SetActive(false);
    }

    public Sprite[] scoreNums;
    public Sprite[] headKillNums;
    public void ShowScoreNumber(int num, Transform tran, Sprite[] sprites, float posX, float dou = 1)
    {
        string numString = num.ToString();
        char[] values = numString.ToCharArray();
        for (int i = 0; i < values.Length; i++)
        {
            // Digit i is placed at x = posX + 15 * i * dou. Example: 250 with posX 180 and dou 2.5
            // puts the digits at 180, 217.5 and 255. The same digit rule as ShowBulletNum applies,
            // so num must not be negative.
            int number = values[i] - 48;
            GameObject oo = GameManager.instance.UIPool.SetSpawn(numberObj, new Vector3(0, 0, 0), Quaternion.identity, tran);
            oo.transform.localPosition = new Vector3(posX + 15 * i * dou, 0, 0);
            oo.transform.localScale = new Vector3(1, 1, 1);
            oo.GetComponent<Image>().sprite = sprites[number];
            // SetNativeSize makes each digit take its sprite's own size.
            oo.GetComponent<Image>().SetNativeSize();
        }
    }
    #endregion


    #region boss关卡的设置
    public Transform bossBg, bossnameJ, bossNameK, bossJmess, bossKmess;
    public GameObject BossHeadImg;
    public void IsShowBoss(bool flag)
    {
        if (flag)
        {
            BossHeadImg.SetActive(true);
            // Passes ShowBossName to MyTool.SetCoroutine with 1 as the last argument, instead of
            // calling it directly.
            MyTool.SetCoroutine(this, () =>
            {
                ShowBossName();
            }, 1);
        }
        else
        {
            BossHeadImg.SetActive(false);
        }
    }

    public void ShowBossName()
    {
        // Pauses the game. SetUpdate(true) keeps these DOTween tweens running while time is
        // paused. Nothing here unpauses.
        TimeScale.SetPause(true);
        bossBg.gameObject.SetActive(true);
        bossBg.DOLocalMove(new Vector3(0, 0, 0), 0.05f).SetUpdate(true).OnComplete(() =>
        {
            // Chapter 5 uses the J name set, and chapters 16 and 31 use the K set. After a 0.2 s
            // delay the name scales to 0.6 over 0.08 s, then back to 1 over 0.1 s. Other chapters
            // show only the background.
            if (DataManager.Instance.curSelectChapterI == 5)
            {
                bossnameJ.gameObject.SetActive(true);
                bossJmess.gameObject.SetActive(true);
                bossnameJ.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 0.08f).SetUpdate(true).OnComplete(() =>
                {
                    bossnameJ.DOScale(new Vector3(1f, 1f, 1f), 0.1f).SetUpdate(true);
                }).SetDelay(0.2f);
            }
            else if (DataManager.Instance.curSelectChapterI == 16 || DataManager.Instance.curSelectChapterI == 31)
            {
                bossNameK.gameObject.SetActive(true);
                bossKmess.gameObject.SetActive(true);
                bossNameK.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 0.08f).SetUpdate(true).OnComplete(() =>
                {
                    bossNameK.DOScale(new Vector3(1f, 1f, 1f), 0.1f).SetUpdate(true);
                }).SetDelay(0.2f);
            }
        });
    }

    #endregion

    #region 测试用换枪函数
    void TestSwitchGun()
    {
        // Keys 0 to 9 switch to guns 0 to 9, F1 to F7 to guns 10 to 16, and Q to gun 17. GetKeyUp
        // gives one switch per release.
        if (Input.GetKeyUp(KeyCode.Alpha0))
        {
            CameraManager.instance.playerGun.StartSwitch(0);
        }
        if (Input.GetKeyUp(KeyCode.Alpha1))
        {
            CameraManager.instance.playerGun.StartSwitch(1);
        }
        if (Input.GetKeyUp(KeyCode.Alpha2))
        {
            CameraManager.instance.playerGun.StartSwitch(2);
        }
        if (Input.GetKeyUp(KeyCode.Alpha3))
        {
            CameraManager.instance.playerGun.StartSwitch(3);
        }
        if (Input.GetKeyUp(KeyCode.Alpha4))
        {
            CameraManager.instance.playerGun.StartSwitch(4);
        }
        if (Input.GetKeyUp(KeyCode.Alpha5))
        {
            CameraManager.instance.playerGun.StartSwitch(5);
        }
        if (Input.GetKeyUp(KeyCode.Alpha6))
        {
            CameraManager.instance.playerGun.StartSwitch(6);
        }
        if (Input.GetKeyUp(KeyCode.Alpha7))
        {
            CameraManager.instance.playerGun.StartSwitch(7);
        }
        if (Input.GetKeyUp(KeyCode.Alpha8))
        {
            CameraManager.instance.playerGun.StartSwitch(8);
        }
        if (Input.GetKeyUp(KeyCode.Alpha9))
        {
            CameraManager.instance.playerGun.StartSwitch(9);
        }
        if (Input.GetKeyUp(KeyCode.F1))
        {
            CameraManager.instance.playerGun.StartSwitch(10);
        }
        if (Input.GetKeyUp(KeyCode.F2))
        {
            CameraManager.instance.playerGun.StartSwitch(11);
        }
        if (Input.GetKeyUp(KeyCode.F3))
        {
            CameraManager.instance.playerGun.StartSwitch(12);
        }
        if (Input.GetKeyUp(KeyCode.F4))
        {
            CameraManager.instance.playerGun.StartSwitch(13);
        }
        if (Input.GetKeyUp(KeyCode.F5))
        {
            CameraManager.instance.playerGun.StartSwitch(14);
        }
        if (Input.GetKeyUp(KeyCode.F6))
        {
            CameraManager.instance.playerGun.StartSwitch(15);
        }
        if (Input.GetKeyUp(KeyCode.F7))
        {
            CameraManager.instance.playerGun.StartSwitch(16);
        }
        if (Input.GetKeyUp(KeyCode.Q))
        {
            CameraManager.instance.playerGun.StartSwitch(17);
        }
    }
    #endregion


    #region 掉落创建信息实例化函数
    public GameObject dog, objCreat, hurtMess, getGoldNum, woodenCreatPre, hurtMessPar, getGoldNumPar;
    public GameObject golePig, HPInvrease;
    public void SetCreatHurtMess(Vector3 vPot, Transform tf)
    {
        // The new object is parented under hurtMessPar. Its local position is the target's
        // viewport point, whose values are mostly in the 0 to 1 range, and EnemyHurtMess receives
        // the target transform. It is destroyed after 1 s.
        GameObject oo = Instantiate(hurtMess);
        oo.transform.SetParent(hurtMessPar.transform);
        oo.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        oo.transform.localPosition = CameraManager.instance.mainCameraTf.WorldToViewportPoint(tf.position);
        oo.GetComponent<EnemyHurtMess>().SetPostion(tf);
        Destroy(oo, 1);
    }

    public void SetCreatGetDoldNum(Vector3 tfPos, Transform tf)
    {
        // Same as SetCreatHurtMess, but under getGoldNumPar at full scale, and destroyed after 1.5
        // s.
        GameObject oo = Instantiate(getGoldNum);
        oo.transform.SetParent(getGoldNumPar.transform);
        oo.transform.localScale = new Vector3(1, 1, 1);
        oo.transform.localPosition = CameraManager.instance.mainCameraTf.WorldToViewportPoint(tf.position);
        oo.GetComponent<EnemyHurtMess>().SetPostion(tf);
        Destroy(oo, 1.5f);
    }

    public void SetShootWoodenCreatThing(SceneItemType type)
    {
        // Dog, Hp and PigHead each choose a prefab. Any other type keeps whatever objCreat held
        // from an earlier call.
        switch (type)
        {
            case SceneItemType.Dog:
                objCreat = dog;
                break;
            case SceneItemType.Hp:
                objCreat = HPInvrease;
                break;
            case SceneItemType.PigHead:
                objCreat = golePig;
                break;
        }
        // The drop is placed under woodenCreatPre at twice the scale, copies that object's own
        // local position, and is destroyed after 2 s.
        GameObject oo = Instantiate(objCreat);
        oo.transform.SetParent(woodenCreatPre.transform);
        oo.transform.localScale = new Vector3(2, 2, 2);
        oo.transform.localPosition = woodenCreatPre.transform.localPosition;
        Destroy(oo, 2);
    }
    #endregion

    public GameObject crossPoint;
    public void SetCrossPointActive(bool isShow)
    {
        // With isShow true and the point already visible, it is turned off and on, which restarts
        // its enable logic. With isShow false it ends hidden.
        if (crossPoint.activeSelf)
        {
            crossPoint.SetActive(!isShow);
        }
        crossPoint.SetActive(isShow);
    }

    #region 特效的显示

    public GameObject fireEffect, flashEffect, iceEffect;
    public void SetUIEffectShow(GameObject effect)
    {
        // Only activates the given effect. Nothing here hides it again.
        effect.SetActive(true);
    }

    public void SetUIEffectShow()
    {
        // The parameterless overload always shows the fire effect.
        fireEffect.SetActive(true);
    }



    #endregion

    public Transform juJiImage;
    /// <summary>
    /// 显示剧集关卡的图标
    /// </summary>
    public void ShowJuJi(bool isShow)
    {
        // Shows or hides the episode-level icon.
        juJiImage.gameObject.SetActive(isShow);
    }

    #region Enemy位置指示箭头
    public RawImage leftEnemyTip, rightEnemyTip;
    Color enemyTipColor = new Color(1, 1, 1, 1);
    public void CheckEnemyleftOrRight(bool isLeft, bool isRight, float leftDis, float rightDis)
    {
        // Each arrow shows only when its side has an enemy. The two arrows share one Color value,
        // and each assignment to .color copies it.
        leftEnemyTip.gameObject.SetActive(isLeft);
        rightEnemyTip.gameObject.SetActive(isRight);

        if (isLeft)
        {
            // Alpha fades in over the last 40 units: distance 40 or more gives 0, distance 20
            // gives 0.5 and distance 0 gives 1.
            if (leftDis > 40)
            {
                enemyTipColor.a = 0;
            }
            else
            {
                enemyTipColor.a = (40 - leftDis) * 0.025f;
            }
            leftEnemyTip.color = enemyTipColor;
        }
        if (isRight)
        {

            if (rightDis > 40)
            {
                enemyTipColor.a = 0;
            }
            else
            {
                enemyTipColor.a = (40 - rightDis) * 0.025f;
            }
            rightEnemyTip.color = enemyTipColor;
        }
    }
    #endregion

    public void QuickCameraRotate(bool isleft)
    {
        // Passes the direction to CameraManager for a quick turn.
        CameraManager.instance.QuickChangeCamera(isleft);
    }

    #region 撒娇界面和切人质血量创建
    public GameObject talkPanel, hstageBlood;

    public void SetTalkPanelShow(TalkItem talkItem)
    {
        // Fills the talk panel and pauses the game. Nothing here unpauses.
        talkPanel.GetComponent<TalkMessage>().SetTalkString(talkItem);
        TimeScale.SetPause(true);
    }

    public void CreathHstageBlood(Transform tf)
    {
        // The hostage blood bar is parented under the gold-number parent, placed from the
        // hostage's viewport point and tied to the transform. It is not destroyed here.
        GameObject oo = Instantiate(hstageBlood);
        oo.transform.SetParent(getGoldNumPar.transform);
        oo.transform.localScale = new Vector3(1, 1, 1);
        oo.transform.localPosition = CameraManager.instance.mainCameraTf.WorldToViewportPoint(tf.position);
        oo.GetComponent<HostageBlood>().SetPostion(tf);
    }
    #endregion


    #region 引导设置
    public GuidePanel guidePanel;

    public Guidefiger[] guideFigers;

    public bool isNeedGuide;


    public bool isCanClickFight;
    public bool isCanClickReSetBullte;
    public bool isCanClickSkill;

    private void OnClickSetSkill()
    {
        // Guide lock first. Then the skill fires only when the slider is full.
        if (!isCanClickSkill)
        {
            return;
        }
        if (SkillSlider.instance.skillSliderImg.fillAmount >= 1)
        {
            TaskManager.instence.curUseSkillNum++;
            SoundManager.self.SetPlayPlayerSpeak(SoundManager.self.playerSkillAc[UnityEngine.Random.Range(0, SoundManager.self.playerSkillAc.Length)]);
            // Using a skill during a guide resets the guide panel and unlocks every control and
            // pausing.
            if (GuidePanel.Instance != null)
            {
                GuidePanel.Instance.SetGuidePanelInit();
                isCanClickFight = true;
                isCanClickReSetBullte = true;
                isCanClickSkill = true;
                isCanStop = true;
            }
            // Each gun type sets its own slider value through SetInit. 步枪 locks enemy heads, 散弹枪
            // and 榴弹枪 switch to gun 101, and 机关枪 plays the ice sound and switches to gun 100.
            if (CameraManager.instance.playerGun.curGunProperty.curGuntype == GameGunType.步枪)
            {
                SkillSlider.instance.SetInit(12);
                SetLockHeadSkill();
            }
            else if (CameraManager.instance.playerGun.curGunProperty.curGuntype == GameGunType.散弹枪 || CameraManager.instance.playerGun.curGunProperty.curGuntype == GameGunType.榴弹枪)
            {
                SkillSlider.instance.SetInit(12);
                CameraManager.instance.playerGun.StartSwitch(101, true, true);
            }
            else if (CameraManager.instance.playerGun.curGunProperty.curGuntype == GameGunType.机关枪)
            {
                SkillSlider.instance.SetInit(12);
                SoundManager.self.SetEffectAC(SoundManager.self.iceSkillAudioClip);
                CameraManager.instance.playerGun.StartSwitch(100, true, true);
            }
            else if (CameraManager.instance.playerGun.curGunProperty.curGuntype == GameGunType.冲锋枪)
            {
                SkillSlider.instance.SetInit(15);
                // 冲锋枪 clears DataManager.isClick, which blocks RefreshBullet. Gun slot 0 switches
                // to 102 and slot 1 to 103. The callback scheduled with 13 switches back to
                // oldGunI and sets isClick again.
                DataManager.Instance.isClick = false;
                int num = CameraManager.instance.playerGun.curBulletNum;
                if (CameraManager.instance.playerGun.curGunI == 0)
                {
                    CameraManager.instance.playerGun.StartSwitch(102, true, true);
                }
                else if (CameraManager.instance.playerGun.curGunI == 1)
                {
                    CameraManager.instance.playerGun.StartSwitch(103, true, true);
                }
                MyTool.SetCoroutine(this, () =>
                {
                    CameraManager.instance.playerGun.StartSwitch(CameraManager.instance.playerGun.oldGunI, true, false);
                    DataManager.Instance.isClick = true;
                }, 13);
            }
            else if (CameraManager.instance.playerGun.curGunProperty.curGuntype == GameGunType.电枪)
            {
                // 电枪 adds one to curBulletNum and sets IsOpenElectricGunSkill before calling
                // SetFireBullet.
                CameraManager.instance.playerGun.curBulletNum++;
                IsOpenElectricGunSkill = true;
                CameraManager.instance.SetFireBullet();
                SkillSlider.instance.SetInit(5);
            }
        }
    }

    public void ShowGuide(TeachEnum guidetype)
    {
        // Does nothing once guidance is off, and the 放技能 step turns it off.
        if (!isNeedGuide)
            return;

        guidePanel.gameObject.SetActive(true);

        // Kills any finger tween left from the previous step before starting the new loop.
        guidePanel.figer.DOKill();

        // The game stays paused during the step, so the finger tweens use SetUpdate(true) to keep
        // animating.
        TimeScale.SetPause(true);
        for (int i = 0; i < guideFigers.Length; i++)
        {
            // Every guideFigers entry whose type matches is applied. Each step re-parents the
            // finger beside its target control and opens only the matching button.
            if (guideFigers[i].guideType == guidetype)
            {
                switch (guidetype)
                {
                    case TeachEnum.滑动:
                        // The swipe step moves the finger to x 60 and then back to x -60, looping,
                        // and locks every control.
                        guidePanel.figer.transform.DOLocalMove(new Vector3(60, 0, 0), 0.75f).OnComplete(() =>
                        {
                            guidePanel.figer.transform.DOLocalMove(new Vector3(-60, 0, 0), 0.75f);
                        })
                            .SetLoops(-1, LoopType.Restart).SetUpdate(true);


                        guidePanel.talkMes.text = guideFigers[i].talk;
                        isCanClickFight = false;
                        isCanClickReSetBullte = false;
                        isCanClickSkill = false;
                        break;
                    case TeachEnum.开火:
                        guidePanel.figer.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);

                        guidePanel.talkMes.text = guideFigers[i].talk;
                        guidePanel.DragObj.gameObject.SetActive(false);

                        guidePanel.figer.SetParent(guideFigers[i].figerParentTf);
                        guidePanel.figer.SetSiblingIndex(guideFigers[i].figerTopTf.GetSiblingIndex() + 1);

                        guidePanel.figer.localPosition = guideFigers[i].FigerPos;
                        isCanClickFight = true;
                        isCanClickReSetBullte = false;
                        isCanClickSkill = false;
                        break;
                    case TeachEnum.换子弹:
                        guidePanel.DragObj.gameObject.SetActive(false);

                        guidePanel.figer.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);

                        guidePanel.talkMes.text = guideFigers[i].talk;

                        guidePanel.figer.SetParent(guideFigers[i].figerParentTf);
                        guidePanel.figer.SetSiblingIndex(guideFigers[i].figerTopTf.GetSiblingIndex() + 1);
                        guidePanel.figer.localPosition = guideFigers[i].FigerPos;

                        isCanClickFight = false;
                        isCanClickReSetBullte = true;
                        isCanClickSkill = false;
                        break;
                    case TeachEnum.放技能:
                        guidePanel.DragObj.gameObject.SetActive(false);
                        guidePanel.figer.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
                        // The skill step is the last one. It clears isNeedGuide and saves
                        // DataManager before the player presses the skill.
                        isNeedGuide = false;
                        DataManager.Instance.SetSaveData();
                        guidePanel.talkMes.text = guideFigers[i].talk;

                        guidePanel.figer.SetParent(guideFigers[i].figerParentTf);
                        guidePanel.figer.SetSiblingIndex(guideFigers[i].figerTopTf.GetSiblingIndex() + 1);
                        guidePanel.figer.localPosition = guideFigers[i].FigerPos;

                        isCanClickFight = false;
                        isCanClickReSetBullte = false;
                        isCanClickSkill = true;
                        break;
                }
            }
        }
    }
    #endregion




    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        int style = _params.Length == 0 ? 0 : (int)_params[0];
        // The skill and know buttons act at once. The change-gun button acts only while the gun
        // state is GunState.Idle.
        if (go == skillBtn.gameObject)
        {
            OnClickSetSkill();
        }
        if (go == knowBtn.gameObject)
        {
            SetDemoGunKnow();
        }
        if (go == changeGunBtn.gameObject)
        {
            if (CameraManager.instance.playerGun.curGunStateType == GunState.Idle)
            {
                ChangeGun();
            }
        }
    }
    int gunLan = 2;
    public void ChangeGun()
    {
        // gunLan starts at 2, so the first press switches to selectGunIs2 and the next press
        // returns to selectGunIs.
        switch (gunLan)
        {
            case 1:
                gunLan = 2;
                CameraManager.instance.playerGun.StartSwitch(DataManager.Instance._savePlayers.selectGunIs, false, true);
                break;
            case 2:
                gunLan = 1;
                CameraManager.instance.playerGun.StartSwitch(DataManager.Instance._savePlayers.selectGunIs2, false, true);
                break;
        }
    }

    public void OnClickChangeViewS(int num)
    {
        {
            // Ignored until the gun has a property. Zoom levels 2, 4 and 8 set the crosshair speed
            // to 4, 2 and 1. Other values change the view but leave the speed as it was.
            if (CameraManager.instance.playerGun.curGunProperty != null)
            {
                CameraManager.instance.SliderChangView(num);
                switch (num)
                {
                    case 2:
                        crossStarMoveSpeed = 4;
                        break;
                    case 4:
                        crossStarMoveSpeed = 2;
                        break;
                    case 8:
                        crossStarMoveSpeed = 1;
                        break;
                }
            }

        }
    }
    public void OnClickChangeView()
    {
        {
            // Ignored until the gun has a property. It then asks CameraManager for view 2.
            if (CameraManager.instance.playerGun.curGunProperty != null)
            {
                CameraManager.instance.ChangeView(2);
            }
        }
    }
}
