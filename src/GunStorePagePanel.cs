/*
 * Runs the gun shop screen: SetInit loads one entry of the guns array into the panel's labels,
 * stars, prices, lock and skill description, and records its ID in
 * DataManager.Instance.selectGunid. Start picks the gun to show and sends every button click to
 * OnButtonClick, which dispatches to buying, upgrading, equipping, clip exchange, rewarded video
 * or going back. Upgrading charges the level and prices that SetInit cached in this panel's
 * fields; buying charges payDaimond, payGold or the real-money path chosen by isPayMoney. Both
 * update the saved haveGuns entry and the scene GunItem, save through DataManager and open the
 * award panel on the shared uiPanels stack. Update re-evaluates every frame which buttons show and
 * which sprites they carry, and OnButtonClick then treats those sprites as state before equipping
 * or exchanging; tutorial steps 4 to 6 also advance inside Update.
 */
using System.Collections.Generic;
using UnityEngine;
using  DG.Tweening;
using UnityEngine.UI;
[System.Serializable]
public class GunStorePagePanel : MonoBehaviour
{

    /// <summary>
    /// Static handle assigned in Awake so other scripts can reach the live panel; a second instance
    /// of this component would overwrite it.
    /// </summary>
    public static GunStorePagePanel instance;
    /// <summary>
    /// 返回按键
    /// </summary>
    public Button backBtn;

    /// <summary>
    /// 购买按键
    /// </summary>
    public Button BuyBtn;

    /// <summary>
    /// Clip exchange button: SetInit shows it only for guns that have an entry in
    /// DataManager.Instance.mGunsClips and gives it either the clip progress sprite or canExchange,
    /// and OnButtonClick exchanges only when the sprite is canExchange.
    /// </summary>
    public Button DuiHaunBtn;

    /// <summary>
    /// Label on DuiHaunBtn, set by SetInit either to "current/needed" at font size 26 or to
    /// "EXCHANGE" at font size 16.
    /// </summary>
    public Text clipsNumText;
    /// <summary>
    /// 升级按键
    /// </summary>
    public Button UpgradeBtn;

    /// <summary>
    /// 使用按键
    /// </summary>
    public Button UseBtn;

    /// <summary>
    /// 升级特效
    /// </summary>
    public GameObject efffect;
    /// <summary>
    /// Clicking this assigns the gun on display to the first equip slot, _savePlayers.selectGunIs,
    /// and closes the gunLan chooser.
    /// </summary>
    public Button gun1;
    /// <summary>
    /// Works like gun1 but writes the second equip slot, _savePlayers.selectGunIs2.
    /// </summary>
    public Button gun2;
    /// <summary>
    /// Starts a rewarded video through SetWatchVideoGetAward.
    /// </summary>
    public Button videoBtn;
    /// <summary>
    /// 枪支数组
    /// </summary>
    public GunItem[] guns;
    //买过前一把枪的ID
    public int lastGunId;
    /// <summary>
    /// //当前枪支实体ID
    /// </summary>
    public int curGunId;
    /// <summary>
    /// 当前枪支等级
    /// </summary>
    public int curGunLevelNum;

    /// <summary>
    /// 枪支最大等级
    /// </summary>
    public int gunMaskLevel;
    /// <summary>
    /// 当前枪支名称
    /// </summary>
    public Text curGunName;
    /// <summary>
    /// 当前枪支等级
    /// </summary>
    public Text curGunLevel;

    /// <summary>
    /// 当前枪支伤害
    /// </summary>
    public Text curGunDemager;

    /// <summary>
    /// 当前升级后枪支伤害
    /// </summary>
    public Text curupGunDemager;

    /// <summary>
    /// 当前弹头数量
    /// </summary>
    public Text curGunBolliterNum;

    /// <summary>
    /// 当前升级后弹头数量
    /// </summary>
    public Text curupGunBolliterNum;

    /// <summary>
    /// 当前爆头伤害
    /// </summary>
    public Text curheadShoot;

    /// <summary>
    /// 当前升级后爆头伤害
    /// </summary>
    public Text curupheadShoot;
    /// <summary>
    /// 当前枪支的详细描述
    /// </summary>
    public Text[] curGunMessages;

    /// <summary>
    /// 升级后的说明
    /// </summary>
    public GameObject upMessage;

    public GameObject gunGird;

    /// <summary>
    /// 当前枪支是否有
    /// </summary>
    public bool curGunisHave;
    /// <summary>
    /// 当前枪支支付价格 钻石
    /// </summary>
    public int payDaimond;

    /// <summary>
    /// 当前枪支支付价格 金币
    /// </summary>
    public int payGold;

    /// <summary>
    /// 是否是RMB购买
    /// </summary>
    public bool isPayMoney;

    /// <summary>
    /// 当前升级枪支支付价格 钻石
    /// </summary>
    public int upgradePayDiamond;

    /// <summary>
    /// 当前升级枪支支付价格 金币
    /// </summary>
    public int upgradePayGold;

    /// <summary>
    /// 可升级图片
    /// </summary>
    public Sprite canUpgrade;

    /// <summary>
    /// 不可升级图片
    /// </summary>
    public Sprite cantUpgrade;

    /// <summary>
    /// 可使用图片
    /// </summary>
    public Sprite canUse;

    /// <summary>
    /// 不可使用图片
    /// </summary>
    public Sprite cantUse;

    /// <summary>
    /// Sprite that marks DuiHaunBtn as ready. OnButtonClick compares the button's current sprite
    /// against this reference to choose between exchanging and showing gunClickTipText.
    /// </summary>
    public Sprite canExchange;
    /// <summary>
    /// 星级图片
    /// </summary>
    public Sprite[] starSp;

    /// <summary>
    /// 枪支的星级
    /// </summary>
    public Image[] stars;
    /// <summary>
    /// 枪支星级的个数
    /// </summary>
    private int starNum;
    /// <summary>
    /// Discount badge, shown by SetInit only for guns priced in diamonds or gold that have
    /// isDisCount set.
    /// </summary>
    public Image disCountImg; 
    /// <summary>
    /// 钻石标识
    /// </summary>
    public Image diamondImg;

    /// <summary>
    /// 金币标识
    /// </summary>
    public Image goldImg;
    /// <summary>
    /// 升级钻石标识
    /// </summary>
    public Image updiamondImg;

    /// <summary>
    /// 升级金币标识
    /// </summary>
    public Image upgoldImg;

    /// <summary>
    /// Displayed buy price: the full amount, half of it when discounted, "FREE", or "$ " followed
    /// by the real-money price.
    /// </summary>
    public Text price;

    /// <summary>
    /// Undiscounted price, visible only while a discount applies.
    /// </summary>
    public Text oldPrice;


    /// <summary>
    /// Refreshed every frame by DataManager.Instance.ShowResidueTime.
    /// </summary>
    public Text discountTime;
    /// <summary>
    /// 升级价格
    /// </summary>
    public Text upPrice;

    /// <summary>
    /// 购买价格
    /// </summary>
    public float buyPrice;
    /// <summary>
    /// Upgrade cost copied from the gun's diamond or gold upgrade price for display; it keeps its
    /// previous value when the gun has neither.
    /// </summary>
    private int upPriceNum;
    /// <summary>
    /// 当前枪支
    /// </summary>
    [System.NonSerialized]
    public GunItem curGunItem;

    /// <summary>
    /// Skill descriptions indexed by skill type: SetInit activates index 0 to 4 for
    /// AutoCollimation, ClockBoomSkell, ICESKILL, SnipeSkill and flashShill and hides the rest; any
    /// other skill type leaves them as they were.
    /// </summary>
    public GameObject[] skillMessage;

    /// <summary>
    /// Item type of the gun on display. SetBuy switches on it for real-money purchases, where
    /// GunFlashCat and GunManic are the cases handled.
    /// </summary>
    public ItemIdEnum curGunType;

    /// <summary>
    /// Hint shown when DuiHaunBtn is clicked before enough clips are collected.
    /// </summary>
    public GameObject gunClickTipText;

    /// <summary>
    /// Most recent tip spawned from the UI pool by Failue.
    /// </summary>
    private GameObject adtip;

    /// <summary>
    /// Shown by SetUse at local position (0, 362, 0) when the player's level is below the gun's
    /// roleLevelLimit.
    /// </summary>
    public GameObject tip;
    /// <summary>
    /// 武器锁
    /// </summary>
    public GameObject lockobj;
    /// <summary>
    /// 需要的等级
    /// </summary>
    public Text needLevel;
    /// <summary>
    /// Lock caption. SetInit shows it together with lockobj, and fills roleLeve, when the player
    /// level is too low for the gun.
    /// </summary>
    public GameObject roleText;
    /// <summary>
    /// 人物需要的等级
    /// </summary>
    public Text roleLeve;

    /// <summary>
    /// vip两把枪
    /// </summary>
    public GameObject gunLan;

    /// <summary>
    /// Texture of the gun in the first equip slot, set by SetGunLanInit.
    /// </summary>
    public RawImage gunLan1;

    /// <summary>
    /// Texture of the gun in the second equip slot, or wenHao when that slot holds a negative ID.
    /// </summary>
    public RawImage gunLan2;

    /// <summary>
    /// Placeholder texture for an empty second equip slot.
    /// </summary>
    public Texture wenHao;


    /// <summary>
    /// 升级页面
    /// </summary>
    public GameObject upgradePage;
    /// <summary>
    /// 升级页面背景
    /// </summary>
    public GameObject upgradePageBG;

    /// <summary>
    /// 枪支
    /// </summary>
    public RawImage gunImag;

    /// <summary>
    /// 等级
    /// </summary>
    public Text level;

    /// <summary>
    /// Click target on the upgrade result page. It calls SetUpgradeMessInit, which closes the page
    /// only once the upgrade animation has finished.
    /// </summary>
    public Button bgBack;

    /// <summary>
    /// Becomes true only at the end of the SetUpgradeMess animation chain and gates
    /// SetUpgradeMessInit, so taps during the animation are ignored.
    /// </summary>
    private bool isNextClick;




    /// <summary>
    /// Guide step opened from Update when the tutorial moves from step 4 to step 5.
    /// </summary>
    public TeachStep step4;
    /// <summary>
    /// Guide step opened from Update when the tutorial moves from step 5 to step 6.
    /// </summary>
    public TeachStep step5;

    // Use this for initialization
    private void Awake()
    {
        // Assigned in Awake rather than Start, so scripts already active in the scene can use
        // instance from their own Start.
        instance = this;
    }

    void Start()
    {
        // Both branches load the same selectGunid. The flag is cleared here so it does not carry
        // over into the next time the panel opens.
        if (DataManager.Instance.UpgradeToGunStore)
        {
            DataManager.Instance.UpgradeToGunStore = false;
            curGunId = DataManager.Instance.selectGunid;
        }
        else
        {
            curGunId = DataManager.Instance.selectGunid;
        }
       
        //返回按键
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        //购买按键
        EventTriggerListener.Get(BuyBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        //升级按键
        EventTriggerListener.Get(UpgradeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        //使用按键
        EventTriggerListener.Get(UseBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        // Every button shares OnButtonClick, which tells them apart by the GameObject it receives.
        EventTriggerListener.Get(bgBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        EventTriggerListener.Get(gun1.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        EventTriggerListener.Get(gun2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        EventTriggerListener.Get(DuiHaunBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);


        EventTriggerListener.Get(videoBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        // During guide step 4 the panel opens on guns[9] and ID 7 instead of the saved selection.
        // SetInit still replaces curGunItem with whichever guns entry has gunID 7.
        if (DataManager.Instance.isNeedGuide && DataManager.Instance.guireStep == 4)
        {
            curGunItem = guns[9];
            SetInit(7);
        }
        else
        {
            SetInit(curGunId);
        }
     

    }

    /// <summary>
    /// Update is called once
    /// per frame
    /// </summary>
    void Update()
    {
        // Runs every frame, so the countdown label stays current while the panel is open.
        DataManager.Instance.ShowResidueTime(discountTime);

        // Ownership decides which action buttons appear. DuiHaunBtn is hidden once the gun is
        // owned; otherwise its visibility stays as SetInit left it.
        if (curGunisHave)
        {
            BuyBtn.gameObject.SetActive(false);
            DuiHaunBtn.gameObject.SetActive(false);
            UpgradeBtn.gameObject.SetActive(true);
            UseBtn.gameObject.SetActive(true);
        }
        else
        {
            BuyBtn.gameObject.SetActive(true);
            UpgradeBtn.gameObject.SetActive(false);
            UseBtn.gameObject.SetActive(false);
        }

        // The upgrade sprite switches to cantUpgrade only when the level equals the maximum
        // exactly. SetUpgrade makes its own check with curGunLevelNum < gunMaskLevel.
        if (curGunLevelNum == gunMaskLevel)
        {
            UpgradeBtn.GetComponent<Image>().sprite = cantUpgrade;
        }
        else
        {
            UpgradeBtn.GetComponent<Image>().sprite = canUpgrade;
        }

        // The Use sprite doubles as state: it is cantUse when the gun already sits in either equip
        // slot, and OnButtonClick calls SetUse only while it is canUse.
        if (DataManager.Instance._savePlayers.selectGunIs ==  curGunId || DataManager.Instance._savePlayers.selectGunIs2 == curGunId)
            {
            UseBtn.GetComponent<Image>().sprite = cantUse;
           }
           else
           {
            UseBtn.GetComponent<Image>().sprite = canUse;
           }

        // Each guide step advances only when isNext is set and that step's button is visible. It
        // then clears isNext, opens the next TeachStep and saves, so one isNext moves the guide
        // forward by exactly one step.
        if (DataManager.Instance.isNeedGuide)
        {
            if (DataManager.Instance.guireStep == 4)
            {
                if (DataManager.Instance.isNext && BuyBtn.gameObject.activeSelf)
                {
                    DataManager.Instance.guireStep = 5;
                    DataManager.Instance.isNext = false;
                    DataManager.Instance.OpenGuide(step4);
                    DataManager.Instance.SetSaveData();
                }
             
            }
            // After step 4 sets guireStep to 5, this check runs in the same frame, but isNext has
            // just been cleared, so the move to step 6 waits for a later frame with isNext set and
            // UseBtn active.
            if (DataManager.Instance.guireStep == 5)
            {
                if (DataManager.Instance.isNext && UseBtn.gameObject.activeSelf)
                {
                    DataManager.Instance.guireStep = 6;
                    DataManager.Instance.isNext = false;
                    DataManager.Instance.OpenGuide(step5);
                    DataManager.Instance.SetSaveData();
                }
            }
        }
    }


    /// <summary>
    /// Loads gun gunid into the panel and records it in DataManager.Instance.selectGunid. Start
    /// calls it, and so does SetUpgrade after each level gain. If no guns entry has that ID, only
    /// the shared header state changes and every gun model is hidden.
    /// </summary>
    public void SetInit(int gunid)
    {
        DataManager.Instance.selectGunid = gunid;
        curGunId = gunid;
        gunLan.SetActive(false);
        // Hidden by default; the clip loop below shows it again only for guns that have a clip
        // entry.
        DuiHaunBtn.gameObject.SetActive(false);

        for (int i = 0; i < DataManager.Instance.mGunsClips.Length; i++)
        {
            if (curGunId == DataManager.Instance.mGunsClips[i].gunId)
            {
                DuiHaunBtn.gameObject.SetActive(true);
                // For example, curGunClip 3 and needGunClip 10 show "3/10" over the clip sprite.
                // The button switches to canExchange and reads "EXCHANGE" only when the two counts
                // are equal.
                if (DataManager.Instance.mGunsClips[i].curGunClip != DataManager.Instance.mGunsClips[i].needGunClip)
                {
                    DuiHaunBtn.GetComponent<Image>().sprite = DataManager.Instance.mGunsClips[i].curGunClipImg;
                    clipsNumText.text = DataManager.Instance.mGunsClips[i].curGunClip + "/" + DataManager.Instance.mGunsClips[i].needGunClip;
                    clipsNumText.fontSize = 26;
                }
                else
                {
                    DuiHaunBtn.GetComponent<Image>().sprite = canExchange;
                    clipsNumText.text = "EXCHANGE";
                    clipsNumText.fontSize = 16;
                }
            }
        }
        // A single pass: the matching entry fills the panel while every other gun model is
        // deactivated, so only the selected model stays visible.
        for (int i = 0; i < guns.Length; i++)
        {
            if (guns[i].gunID == gunid)
            {
                curGunItem = guns[i];
                curGunType = guns[i].itemType;
                // myItem is shared through DataManager and later sent as the item code in the
                // SendConsumeLog calls for buys and upgrades.
                DataManager.Instance.myItem = guns[i].itemType;

                if (curGunItem != null)
                {
                    // The lock and its level caption appear only when the saved player level is
                    // below roleLevelLimit. Both labels then show that limit, the second with an
                    // "Lv." prefix.
                    if (DataManager.Instance._savePlayers.level >= curGunItem.roleLevelLimit)
                    {
                        lockobj.SetActive(false);
                        roleText.SetActive(false);
                    }
                    else
                    {
                        lockobj.SetActive(true);
                        roleText.SetActive(true);
                        roleLeve.text = curGunItem.roleLevelLimit + string.Empty;
                        needLevel.text = "Lv." + curGunItem.roleLevelLimit;
                    }
                }
                guns[i].choiceGunImg.SetActive(true);






                // Picks the one description panel that matches the gun's skill type. The index
                // order in skillMessage must follow the case order here.
                switch (guns[i].myGunSkillType)
                {
                    case GunSkillType.AutoCollimation:

                        for (int j = 0; j < skillMessage.Length; j++)
                        {
                            if (j == 0)
                            {
                                skillMessage[j].SetActive(true);
                            }
                            else
                            {
                                skillMessage[j].SetActive(false);
                            }
                        }
                        break;
                    case GunSkillType.ClockBoomSkell:

                        for (int j = 0; j < skillMessage.Length; j++)
                        {
                            if (j == 1)
                            {
                                skillMessage[j].SetActive(true);
                            }
                            else
                            {
                                skillMessage[j].SetActive(false);
                            }
                        }
                        break;
                    case GunSkillType.ICESKILL:
                        for (int j = 0; j < skillMessage.Length; j++)
                        {
                            if (j == 2)
                            {
                                skillMessage[j].SetActive(true);
                            }
                            else
                            {
                                skillMessage[j].SetActive(false);
                            }
                        }
                        break;
                    case GunSkillType.SnipeSkill:
                        for (int j = 0; j < skillMessage.Length; j++)
                        {
                            if (j == 3)
                            {
                                skillMessage[j].SetActive(true);
                            }
                            else
                            {
                                skillMessage[j].SetActive(false);
                            }
                        }
                        break;
                    case GunSkillType.flashShill:
                        for (int j = 0; j < skillMessage.Length; j++)
                        {
                            if (j == 4)
                            {
                                skillMessage[j].SetActive(true);
                            }
                            else
                            {
                                skillMessage[j].SetActive(false);
                            }
                        }
                        break;
                }
                guns[i].gunModel.SetActive(true);
               guns[i].GunInit();
                // Stars beyond starNum are hidden. Guns under 4 stars use starSp[0] and guns with
                // 4 or more use starSp[1] for every star, so starNum 5 shows five starSp[1]
                // images.
                starNum = guns[i].gunStarNum;
                //星级初始化
                for (int j = 0; j < stars.Length; j++)
                {
                    if (j < starNum)
                    {
                        stars[j].gameObject.SetActive(true);
                        if (starNum < 4)
                        {
                            stars[j].sprite = starSp[0];
                        }
                        else
                        {
                            stars[j].sprite = starSp[1];
                        }
                    }
                    else
                    {
                        stars[j].gameObject.SetActive(false);
                    }
                }


                // Diamond price wins over gold price. If both are 0, buyPrice is 0 and the label
                // reads "FREE". Real-money guns skip the currency icons and show "$ " plus
                // payMoneyPaice.
                if (!guns[i].isPayManey)
                {
                    //金钱相关初始化
                    if (guns[i].payDiamond > 0)
                    {
                        diamondImg.gameObject.SetActive(true);
                        goldImg.gameObject.SetActive(false);
                        buyPrice = guns[i].payDiamond;
                    }
                    else if (guns[i].payGold > 0)
                    {
                        goldImg.gameObject.SetActive(true);
                        diamondImg.gameObject.SetActive(false);
                        buyPrice = guns[i].payGold;
                    }
                    else
                    {
                        diamondImg.gameObject.SetActive(false);
                        goldImg.gameObject.SetActive(false);
                        buyPrice = 0;
                        price.text = "FREE";
                    }

                    // The discount changes only what is displayed: buyPrice 300 gives oldPrice
                    // "300" and price "150", while buyPrice itself stays 300.
                    if (guns[i].isDisCount)
                    {
                        oldPrice.gameObject.SetActive(true);
                        oldPrice.text = buyPrice + string.Empty;
                        disCountImg.gameObject.SetActive(true);
                        price.text  =  buyPrice * 0.5f + string.Empty;

                    }
                    else
                    {
                        oldPrice.gameObject.SetActive(false);
                        // The buyPrice > 0 guard keeps the "FREE" label set above for zero-priced
                        // guns.
                        if (buyPrice > 0) price.text = buyPrice + string.Empty;
                        disCountImg.gameObject.SetActive(false);
                    }
                }
                else
                {
                    oldPrice.gameObject.SetActive(false);
                    diamondImg.gameObject.SetActive(false);
                    goldImg.gameObject.SetActive(false);
                    buyPrice = guns[i].payMoneyPaice;
                    price.text = "$ " + buyPrice + string.Empty;
                    disCountImg.gameObject.SetActive(false);
                }



                // The upgrade cost follows the same diamond-before-gold order as the buy price;
                // when neither is set, the label is blank.
                if (guns[i].upgradePayDiamond > 0)
                {
                    updiamondImg.gameObject.SetActive(true);
                    upgoldImg.gameObject.SetActive(false);
                    upPriceNum = guns[i].upgradePayDiamond;
                    upPrice.text = upPriceNum + string.Empty;
                }
                else if (guns[i].upgradePayGold > 0)
                {
                    updiamondImg.gameObject.SetActive(false);
                    upgoldImg.gameObject.SetActive(true);
                    upPriceNum = guns[i].upgradePayGold;
                    upPrice.text = upPriceNum + string.Empty;
                }
                else
                {
                    updiamondImg.gameObject.SetActive(false);
                    upgoldImg.gameObject.SetActive(false);
                    upPrice.text = string.Empty;
                }


                curGunName.text = guns[i].gunName;
                curGunLevel.text = guns[i].gunLevel.ToString();
                gunMaskLevel =  guns[i].gunMaskLevel;
                curGunDemager.text = guns[i].gunDemager.ToString();
                curGunBolliterNum.text = guns[i].gunBolliterNum.ToString();
                curheadShoot.text = guns[i].headShot.ToString();
                // The upgraded stats are shown only while the gun is below its maximum level; at
                // the maximum the upMessage block is hidden.
                if (guns[i].gunLevel < guns[i].gunMaskLevel)
                {
                    upMessage.SetActive(true);
                    curupGunDemager.text = guns[i].upgunDemager.ToString();
                    curupGunBolliterNum.text = guns[i].upgunBolliterNum.ToString();
                    curupheadShoot.text = guns[i].upheadShot.ToString();
                }
                else
                {
                    upMessage.SetActive(false);
                }
                
                // Update and SetUpgrade compare against and charge these cached values, so they
                // have to be refreshed each time the gun's level changes.
                curGunLevelNum = guns[i].gunLevel;
                upgradePayDiamond = guns[i].upgradePayDiamond;
                upgradePayGold = guns[i].upgradePayGold;
              
                // Copies the descriptions by index, so curGunMessages needs at least as many Text
                // entries as the gun has messages.
                for (int j = 0; j < guns[i].gunMessage.Length; j++)
                {
                    curGunMessages[j].text = guns[i].gunMessage[j];
                }

            }
            else
            {
                guns[i].gunModel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// When the panel is shown, it closes the gold/diamond shop and task panels and sets the ad
    /// position that SetWatchVideoGetAward passes on. It also registers SetBack in
    /// UIManager.PanelAction so the UI manager can trigger going back.
    /// </summary>
    private void OnEnable()
    {
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GoldAndDiamondShopPanel);

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.TaskPanel);
        DataManager.Instance.ADPos = -6;
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }

    private void OnDisable()
    {
        // Undoes the registration made in OnEnable; the removal is attempted only when the list is
        // not empty.
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }


    }






    /// <summary>
    /// 看视频领取奖励
    /// </summary>
    public void SetWatchVideoGetAward()
    {

        // Uses the ad position set in OnEnable; the video result goes to SuccedCallBack or Failue.
        DataManager.Instance.OnVideoGiftPackgeClick(DataManager.Instance.ADPos, SuccedCallBack, Failue);

    }
    /// <summary>
    /// Rewards a finished video: it marks the award as WatchVideoGetDiamond with amount 10, opens
    /// AwardPagePanel, pushes it onto uiPanels so SetBack can pop it later, and counts the view for
    /// tasks.
    /// </summary>
    public void SuccedCallBack()
    {

        DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;

        DataManager.Instance.gunsp = 1;

        DataManager.Instance.awardNum = 10;

        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);

        TaskManager.instence.curWatchVideoNum++;
    }
    /// <summary>
    /// Both cases spawn the same pooled tip as a child of this panel at local (0, 160, 0) with unit
    /// scale. Only the text differs: a limit message for ExceptionCapping and a load failure
    /// message for any other result code.
    /// </summary>
    public void Failue()
    {
        //错误提示弹框.
        switch (DataManager.Instance.adResoutType)
        {
            case AdPlayResultCode.ExceptionCapping:
                {
                    adtip = GameManager.instance.UIPool.SetSpawn(DataManager.Instance.tipObj, new Vector3(1, 1, 1), Quaternion.identity, transform, true);
                    adtip.transform.localScale = new Vector3(1, 1, 1);
                    adtip.transform.localPosition = new Vector3(0, 160, 0);
                    adtip.GetComponent<TipText>().tip.text = "Video has reached its limit. Come back tomorrow!";
                }
                break;

            default:
                {
                    adtip = GameManager.instance.UIPool.SetSpawn(DataManager.Instance.tipObj, new Vector3(1, 1, 1), Quaternion.identity, transform, true);
                    adtip.transform.localScale = new Vector3(1, 1, 1);
                    adtip.transform.localPosition = new Vector3(0, 160, 0);
                    adtip.GetComponent<TipText>().tip.text = "Video failed to load!";
                }
                break;
        }
    }


    /// <summary>
    /// 按钮点击事件监听
    /// </summary>
    /// <param name="go">按钮实体</param>
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // The buttons are checked one after another with separate ifs, each comparing against one
        // button's GameObject.
        if (go == videoBtn.gameObject)
        {
            SetWatchVideoGetAward();
        }
        //返回按键
        if (go == backBtn.gameObject)
        {
            SetBack();
        }
        //购买按键
        if (go == BuyBtn.gameObject)
        {
            SetBuy();
        }
        //升级按键
        if (go == UpgradeBtn.gameObject)
        {

            SetUpgrade();
        }
        //使用按键
        if (go == UseBtn.gameObject)
        {
            // Equipping is gated by the sprite that Update assigns, not by a separate flag.
            if (UseBtn.GetComponent<Image>().sprite == canUse)
            {
                SetUse();
            }
        }

        if (go == bgBack.gameObject)
        {
            SetUpgradeMessInit();
        }

        // Slot buttons of the VIP chooser write the slot, mark Use as cantUse at once without
        // waiting for Update, save and close the chooser.
        if (go == gun1.gameObject)
        {
            DataManager.Instance._savePlayers.selectGunIs = curGunId;
            UseBtn.GetComponent<Image>().sprite = cantUse;
            DataManager.Instance.SetSaveData();
            gunLan.SetActive(false);
        }
        if (go == gun2.gameObject)
        {
            DataManager.Instance._savePlayers.selectGunIs2 = curGunId;
            UseBtn.GetComponent<Image>().sprite = cantUse;
            DataManager.Instance.SetSaveData();
            gunLan.SetActive(false);
        }


        if (go == DuiHaunBtn.gameObject)
        {
            // The exchange runs only when SetInit found the clip count complete and set the
            // canExchange sprite; otherwise a hint is shown.
            if (DuiHaunBtn.GetComponent<Image>().sprite == canExchange)
            {
                SetUseClipsGetGun();
            }
            else
            {
                gunClickTipText.SetActive(true);
            }
         
        }
    }
    /// <summary>
    /// 使用弹片
    /// </summary>
    public void SetUseClipsGetGun()
    {
        // Marks the gun as owned both in the save data and in the scene GunItem, sets curGunisHave
        // so Update swaps the buttons, and opens the award page. The same index i reads haveGuns
        // and guns, so guns needs at least as many entries as haveGuns.
        for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
        {
            if (DataManager.Instance._savePlayers.haveGuns[i].gunId == curGunId)
            {
                DataManager.Instance._savePlayers.haveGuns[i].isHave = true;
            }

            if (guns[i].gunID == curGunId)
            {
                guns[i].isHave = true;
                curGunisHave = true;
                ShowBuySucced(guns[i].gunImg);
                GMGSDK.SendConsumeLog(true, 100, 1, (int)DataManager.Instance.myItem, 2);
            }
        }
    }
    /// <summary>
    /// 返回按键
    /// </summary>
    public void SetBack()
    {
        // Treats uiPanels as a stack: it closes the top panel, removes it and reopens the panel
        // now on top. At least two entries are needed, and the log names the panel returned to.
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
        DataManager.Instance.ClossGuide();
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);

        GMGSDK.SendPageLog(false, "GunStorePagePanel", DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1] + string.Empty, "next");


    }

    /// <summary>
    /// 购买按键
    /// </summary>
    public void SetBuy()
    {
        // Currency path. The diamond check and the gold check are separate, and each charges only
        // if the balance covers its price.
        if (!isPayMoney)
        {
            if (payDaimond > 0)
            {
                // For example, diamondNum 120 with payDaimond 150 gives -30, so nothing is charged
                // and the lack panel opens with isGoldLack false.
                if (DataManager.Instance.diamondNum - payDaimond >= 0)
                {
                    DataManager.Instance.diamondNum = DataManager.Instance.diamondNum - payDaimond;

                    for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
                    {
                        if (DataManager.Instance._savePlayers.haveGuns[i].gunId == curGunId)
                        {
                            DataManager.Instance._savePlayers.haveGuns[i].isHave = true;
                        }
                        if (guns[i].gunID == curGunId)
                        {
                            guns[i].isHave = true;
                            curGunisHave = true;
                            ShowBuySucced(guns[i].gunImg);
                            GMGSDK.SendConsumeLog(true, 100, 1, (int)DataManager.Instance.myItem, 2);
                            Debug.Log("(int)DataManager.Instance.myItem" + (int)DataManager.Instance.myItem);
                        }
                    }
                }
                else
                {
                    DataManager.Instance.isGoldLack = false;

                    ShowMoneyLack();
                }
            }
            // Gold path. isGoldLack true tells the lack panel that gold, not diamonds, ran short.
            if (payGold > 0)
            {
                if (DataManager.Instance.goldNum - payGold >= 0)
                {
                    DataManager.Instance.goldNum = DataManager.Instance.goldNum - payGold;


                    //消费日志打点
                    for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
                    {
                        if (DataManager.Instance._savePlayers.haveGuns[i].gunId == curGunId)
                        {
                            DataManager.Instance._savePlayers.haveGuns[i].isHave = true;
                        }

                        if (guns[i].gunID == curGunId)
                        {
                            guns[i].isHave = true;
                            curGunisHave = true;
                            ShowBuySucced(guns[i].gunImg);
                            GMGSDK.SendConsumeLog(true, 100, 1, (int)DataManager.Instance.myItem, 2);
                            Debug.Log("(int)DataManager.Instance.myItem" + (int)DataManager.Instance.myItem);
                        }
                    }
                }
                else
                {
                    DataManager.Instance.isGoldLack = true;

                    ShowMoneyLack();

                }
            }
        }
        else
        {
            // Real-money path for the two gun types handled here. Ownership is granted either
            // directly in test mode or from the payment callback.
            switch (curGunType)
            {
                case ItemIdEnum.GunFlashCat:
                    {
                        // With isTest set, ownership is granted at once without calling Payment;
                        // this also clears the matching recommendation flag and records the
                        // purchase.
                        if (DataManager.Instance.isTest)
                        {
                            //消费日志打点

                            for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
                            {
                                if (DataManager.Instance._savePlayers.haveGuns[i].gunId == curGunId)
                                {
                                    DataManager.Instance._savePlayers.haveGuns[i].isHave = true;
                                    DataManager.Instance.isShowGunRecomd1 = false;
                                    DataManager.Instance.isBuyFlashGun = true;
                                }
                                if (guns[i].gunID == curGunId)
                                {
                                    guns[i].isHave = true;
                                    curGunisHave = true;
                                    ShowBuySucced(guns[i].gunImg);
                                    GMGSDK.SendConsumeLog(true, 100, 1, (int)DataManager.Instance.myItem, 2);
                                }
                            }
                        }
                        else
                        {
                            //RMB购买 金额12
                            Payment.Instance.StartBuyItem(ItemIdEnum.GunFlashCat, ItemIdEnum.GunFlashCat, 12, (bool payResult) =>
                            {
                                // The callback always clears isPaying but grants the gun, sets the
                                // recommendation flags and opens the award page only when
                                // payResult is true.
                                DataManager.Instance.isPaying = false;
                                if (payResult)
                                {
                                    for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
                                    {
                                        if (DataManager.Instance._savePlayers.haveGuns[i].gunId == curGunId)
                                        {
                                            DataManager.Instance._savePlayers.haveGuns[i].isHave = true;
                                            DataManager.Instance.isShowGunRecomd1 = false;
                                            DataManager.Instance.isBuyFlashGun = true;
                                        }
                                        if (guns[i].gunID == curGunId)
                                        {
                                            guns[i].isHave = true;
                                            curGunisHave = true;
                                            ShowBuySucced(guns[i].gunImg);
                                            GMGSDK.SendConsumeLog(true, 100, 1, (int)DataManager.Instance.myItem, 2);
                                        }
                                    }
                                }
                            });
                        }
                    }

                    break;
                case ItemIdEnum.GunManic:
                    {

                        if (DataManager.Instance.isTest)
                        {

                            for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
                            {
                                if (DataManager.Instance._savePlayers.haveGuns[i].gunId == curGunId)
                                {
                                    DataManager.Instance._savePlayers.haveGuns[i].isHave = true;
                                    DataManager.Instance.isShowGunRecomd2 = false;
                                    DataManager.Instance.isBuyManicGun = true;
                                }
                                if (guns[i].gunID == curGunId)
                                {
                                    guns[i].isHave = true;
                                    curGunisHave = true;
                                    ShowBuySucced(guns[i].gunImg);
                                    GMGSDK.SendConsumeLog(true, 100, 1, (int)DataManager.Instance.myItem, 2);
                                }
                            }
                        }
                        else
                        {

                            //RMB购买
                            Payment.Instance.StartBuyItem(ItemIdEnum.GunManic, ItemIdEnum.GunManic, 12, (bool payResult) =>
                            {
                                DataManager.Instance.isPaying = false;
                                if (payResult)
                                {
                                    for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
                                    {
                                        if (DataManager.Instance._savePlayers.haveGuns[i].gunId == curGunId)
                                        {
                                            DataManager.Instance._savePlayers.haveGuns[i].isHave = true;
                                            DataManager.Instance.isShowGunRecomd2 = false;
                                            DataManager.Instance.isBuyManicGun = true;
                                        }
                                        if (guns[i].gunID == curGunId)
                                        {
                                            guns[i].isHave = true;
                                            curGunisHave = true;
                                            ShowBuySucced(guns[i].gunImg);
                                            GMGSDK.SendConsumeLog(true, 100, 1, (int)DataManager.Instance.myItem, 2);
                                        }

                                    }
                                }
                            });
                        }
                    }
                    break;



            }

        }


      
        // These steps run after every buy attempt, including one that lacked funds or is still
        // waiting on payment: the guide is closed, a sound plays, then data is saved and loaded
        // again.
        if (DataManager.Instance.isNeedGuide)
        {
            DataManager.Instance.ClossGuide();
        }
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        DataManager.Instance.SetSaveData();
        DataManager.Instance.SetLoadData();
    }

    /// <summary>
    /// 钻石金币不足
    /// </summary>
    public void ShowMoneyLack()
    {
        // Opens the lack panel, pushes it onto uiPanels so SetBack can pop it, and logs the page
        // change. The caller sets isGoldLack first.
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
        GMGSDK.SendPageLog(false, "GunStorePagePanel", "GoldLackPagePanel", "next");
    }

    /// <summary>
    /// 购买成功
    /// </summary>
    public void ShowBuySucced(Texture img)
    {
        // Hands the gun texture and the buyGun award type to the award page through DataManager,
        // then opens that page on the uiPanels stack.
        DataManager.Instance.awardtype = AwardType.buyGun;
        DataManager.Instance.gunSkin = img;
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);

        GMGSDK.SendPageLog(false, "GunStorePagePanel", "AwardPagePanel", "next");
    }



    /// <summary>
    /// 升级按键
    /// </summary>
    public void SetUpgrade()
    {
        // The gold upgrade price takes precedence. The diamond branch tests >= 0, so it also
        // covers upgrades priced at zero.
        if (upgradePayGold > 0)
        {
            if (DataManager.Instance.goldNum - upgradePayGold >= 0)
            {
                // The sound plays once the balance suffices, even when the gun is already at its
                // maximum level and nothing is charged.
                SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[4]);
                if (curGunLevelNum < gunMaskLevel )
                {
                    TaskManager.instence.curUpgradeGunNum++;
                    DataManager.Instance.goldNum = DataManager.Instance.goldNum - upgradePayGold;
                    for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
                    {
                        if (DataManager.Instance._savePlayers.haveGuns[i].gunId == curGunId)
                        {
                            DataManager.Instance._savePlayers.haveGuns[i].gunLevel = DataManager.Instance._savePlayers.haveGuns[i].gunLevel + 1;

                            // The log code combines the new level and the item: with the level now
                            // 3 and myItem cast to 12, it sends 3 * 1000 + 12 = 3012.
                            GMGSDK.SendConsumeLog(true, 100, 1, DataManager.Instance._savePlayers.haveGuns[i].gunLevel * 1000 + (int)DataManager.Instance.myItem, 2);
                        }
                    }
                    for (int i = 0; i < guns.Length; i++)
                    {
                        if (guns[i].gunID == curGunId)
                        {
                            // GunInit runs on the matching entry, then SetInit reloads the panel,
                            // refreshing curGunLevelNum and the prices for the next upgrade, and
                            // SetUpgradeMess plays the animation for index i.
                            guns[i].GunInit();
                            SetInit(curGunId);
                            SetUpgradeMess(i);

                        }

                    }
                    // Saves first and then loads, so DataManager's in-memory state is reloaded
                    // from what was just saved.
                    DataManager.Instance.SetSaveData();
                    DataManager.Instance.SetLoadData();
                }
            }
            else
            {
                // isGoldLack true tells the lack panel that gold ran short.
                DataManager.Instance.isGoldLack = true;

                ShowMoneyLack();

            }
        }
        else if (upgradePayDiamond >= 0)
        {
            if (DataManager.Instance.diamondNum - upgradePayDiamond >= 0)
            {
                SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[4]);
                if (curGunLevelNum < gunMaskLevel  )
                {
                    TaskManager.instence.curUpgradeGunNum++;
                    DataManager.Instance.diamondNum = DataManager.Instance.diamondNum - upgradePayDiamond;
                    for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
                    {
                        if (DataManager.Instance._savePlayers.haveGuns[i].gunId == curGunId)
                        {
                            DataManager.Instance._savePlayers.haveGuns[i].gunLevel = DataManager.Instance._savePlayers.haveGuns[i].gunLevel + 1;
                            GMGSDK.SendConsumeLog(true, 100, 1, DataManager.Instance._savePlayers.haveGuns[i].gunLevel * 1000 + (int)DataManager.Instance.myItem, 2);
                        }
                    }
                    for (int i = 0; i < guns.Length; i++)
                    {
                        if (guns[i].gunID == curGunId)
                        {
                            guns[i].GunInit();
                            SetInit(curGunId);
                            SetUpgradeMess(i);
                        }

                    }
                    DataManager.Instance.SetSaveData();
                    DataManager.Instance.SetLoadData();
                }
            }
            else
            {
                // isGoldLack false tells the lack panel that diamonds ran short.
                DataManager.Instance.isGoldLack = false;

                ShowMoneyLack();

            }
        }
    }
    /// <summary>
    /// Fills the VIP chooser's two slot images from the saved equip IDs by searching guns for each
    /// ID.
    /// </summary>
    public void SetGunLanInit()
    {
        for (int i = 0; i < guns.Length; i++)
        {
            if (DataManager.Instance._savePlayers.selectGunIs == guns[i].gunID)
            {
                gunLan1.texture = guns[i].gunImg;
            }
            // A negative second slot ID shows the wenHao placeholder.
            if (DataManager.Instance._savePlayers.selectGunIs2 >= 0)
            {
                if (DataManager.Instance._savePlayers.selectGunIs2 == guns[i].gunID)
                {
                    gunLan2.texture = guns[i].gunImg;
                }
            }
            else
            {
                gunLan2.texture = wenHao;
            }
        }

    }
    /// <summary>
    /// Equips the gun on display if the player's level meets the gun's limit. VIP players choose a
    /// slot in the gunLan chooser; everyone else replaces slot one directly.
    /// </summary>
    public void SetUse()
    {
        if (DataManager.Instance._savePlayers.level >= curGunItem.roleLevelLimit)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            // With VIP the slot is written later by the gun1 or gun2 click; without it, the first
            // slot is overwritten right here.
            if (DataManager.Instance.isBuyVip)
            {
                gunLan.SetActive(true);
                SetGunLanInit();
            }
            else
            {
                DataManager.Instance._savePlayers.selectGunIs = curGunId;
                UseBtn.GetComponent<Image>().sprite = cantUse;
                DataManager.Instance.SetSaveData();
            }
        }
        else
        {
            // The player's level is too low, so the level tip is shown instead of equipping.
            tip.transform.localPosition = new Vector3(0,362f, 0);
            tip.SetActive(true);
        }

        // The guide is closed on both the success and the too-low-level branch.
        if (DataManager.Instance.isNeedGuide)
        {
            DataManager.Instance.ClossGuide();
            DataManager.Instance.SetSaveData();
        }
   
    }


    /// <summary>
    /// Plays the upgrade result animation for guns[id]. The effect is hidden and clicks are blocked
    /// while the background slides in, and the gun image and level label stay hidden until their
    /// step.
    /// </summary>
    public void SetUpgradeMess(int id)
    {
        if (efffect.activeSelf)
        {
            efffect.SetActive(false);
        }
        isNextClick = false;
        upgradePage.SetActive(true);
        gunImag.gameObject.SetActive(false);
        level.transform.parent.gameObject.SetActive(false);
        // The background moves to the origin in 0.2 s. Its completion passes the next step to
        // MyTool.SetCoroutine with 0.7f, so the gun image appears only after that.
        upgradePageBG.transform.DOLocalMove(new Vector3(0, 0, 0), 0.2f).OnComplete(() =>
        {        
            MyTool.SetCoroutine(this, () =>
            {
                gunImag.transform.localScale = new Vector3(3, 3, 3);
                gunImag.texture = guns[id].gunImg;
                gunImag.gameObject.SetActive(true);
                gunImag.SetNativeSize();
                // The gun image starts at its native size scaled by 3 and shrinks to 1.2 in 0.075
                // s; after that the level and effect appear.
                gunImag.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.075f).OnComplete(() =>
                {
                    level.transform.parent.gameObject.SetActive(true);
                    level.text = guns[id].gunLevel.ToString();
                    efffect.SetActive(true);
                    // The last step hides the effect and sets isNextClick, which is what lets
                    // bgBack close the page.
                    MyTool.SetCoroutine(this, () =>
                    {
                        efffect.SetActive(false);
                        isNextClick = true;
                    }, 0.5f);
                });

            }, 0.7f);
        });
    }

    /// <summary>
    /// Closes the upgrade result page, but only once the animation has set isNextClick; earlier
    /// taps do nothing.
    /// </summary>
    public void SetUpgradeMessInit()
    {
        if (isNextClick)
        {
            isNextClick = false;
            // Moves the background back to x = 969, so the next SetUpgradeMess slides it from
            // there to the origin again.
            upgradePageBG.transform.localPosition = new Vector3(969, 0, 0);
            upgradePage.SetActive(false);
        }
        
    }
}
