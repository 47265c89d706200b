/*
 * Runs the gold, diamond and free-gift shop tabs, two diamond-priced experience bags and a
 * limited-sale subpanel with one rotating special offer and one limited offer. Start routes every
 * button to OnButtonClick, which tells them apart by sender. OnEnable resets the purchase gate,
 * shows the gold tab, adds SetBack to UIManager.PanelAction and builds the sale offers when
 * DataManager asks for it; OnDisable reverses the flags and removes SetBack. Update reads
 * DataManager flags every frame to hide owned items and refresh sale and free-gift state.
 * Purchases pay out directly in test mode or through a Payment callback, then push AwardPagePanel
 * onto DataManager.uiPanels and save.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class GoldAndDiamondShopPanel : MonoBehaviour
{
    public Button backBtn;
    public Button goldBtn;
    public Button diamondBtn;
    public Button freegiftBtn;
    public Button expBagBtn;
    public Button expBagDoubleBtn;
    public Button expVipBtn;
    /// <summary>
    /// Index 0 is the sprite for the selected tab and index 1 for the unselected ones, so the array
    /// needs at least two entries.
    /// </summary>
    public Sprite[] trueBtnImg;
    public GameObject goldPage;
    public GameObject diamondPage;
    public GameObject freePage;
    public GameObject freeBtnRedPoint;

    /// <summary>
    /// Diamond prices checked against DataManager.diamondNum by GetExpBag and GetDoubleExpBag.
    /// </summary>
    public int payExpDiamnd = 15;
    public int payDoubleExpDiamnd = 50;
    public int payVipDiamnd = 100;
    public GameObject expBagObj;
    public GameObject expBagDoubleObj;
    public GameObject VipObj;

    public GameObject gunsbag;
    public GameObject moneyBag;
    public GameObject flashGunBag;
    public GameObject manicGunBag;
    public GameObject mouthCrad;
    public Button buySuperSale;
    public Button buyLimitItem;
    public GameObject LimitSalePanel;
    public Button exitLimitSale;
    public Text tip;
    public Text freeText;
    /// <summary>
    /// Purchase gate: each buy method clears it before starting, and every payment callback branch
    /// sets it back. While it is false, OnButtonClick ignores both sale buy buttons, so a second
    /// tap during a pending payment does nothing.
    /// </summary>
    public bool isCanBuy;

    /// <summary>
    /// 1 selects the guns bag, 2 the gold and diamond bag, 3 the diamond bag; the same value
    /// chooses what SetBuySuperSale sells.
    /// </summary>
    private int superSaleIndex;
    /// <summary>
    /// 1 selects the diamond limited offer and 2 the gold one; SetBuyLimitItem reads it the same
    /// way.
    /// </summary>
    private int limitPayIndex;

    public GameObject gunsBag;
    public GameObject goldDiaBag;
    public GameObject diamondBag;

    public GameObject diamondLimit;
    public GameObject goldLimit;

    public GameObject SuperPriceCantBuy;
    public GameObject LimitCantBuy;

    public Text cutTime;

    /// <summary>
    /// Tick count of the moment the offers were rolled, stored as a string in
    /// lastOpenSuperSaleTime.
    /// </summary>
    private string nowSignTime;
    private long nowSignTimeNum;

    /// <summary>
    /// All ten buttons share one handler; the expVipBtn field gets no handler here.
    /// </summary>
    private void Start()
    {
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(goldBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(diamondBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(freegiftBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(expBagBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(expBagDoubleBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(expVipBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(exitLimitSale.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(buySuperSale.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(buyLimitItem.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

    }

    void OnEnable()
    {
        // Reopening the panel re-arms the gate, so buying is possible again after any purchase
        // left unfinished when the panel closed.
        isCanBuy = true;
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunStorePagePanel);
        // Stays false while the panel is shown; OnDisable sets it back to true.
        DataManager.Instance.isShopClick = false;
        SetShowInit();
        // OnDisable removes this same delegate, so each showing adds one entry and removes one.
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
        if (DataManager.Instance.isOpenLimitSale)
        {
            SetLimitSalePanelInit();
        }
    }

    /// <summary>
    /// Rolls new offers once lastOpenSuperSaleTime is more than a day old by JudgeTimeIsMoreOneDay;
    /// otherwise it reloads the saved picks, so the same offers return on every opening within that
    /// span.
    /// </summary>
    void SetLimitSalePanelInit()
    {
        LimitSalePanel.SetActive(true);
        if (DataManager.Instance.JudgeTimeIsMoreOneDay(DataManager.Instance.lastOpenSuperSaleTime))
        {
            // A new roll clears both bought flags, making both offers buyable again.
            DataManager.Instance.isBuySuperSale = false;
            DataManager.Instance.isBuyLimitSale = false;
            DateTime dt = System.DateTime.Now;
            // Ticks count 100-nanosecond steps, which is the unit of the time windows passed to
            // JudgeTimeIsMoreMinit.
            nowSignTimeNum = dt.Ticks;//用Ticks方法
            nowSignTime = dt.Ticks.ToString();
            DataManager.Instance.lastOpenSuperSaleTime = nowSignTime;
            // Random.Range with int arguments excludes its upper bound: (2, 4) gives 2 or 3, so
            // the guns bag offer is never rolled once it is owned; (1, 4) gives 1, 2 or 3.
            if (DataManager.Instance.isBuyGunsBag)
            {
                superSaleIndex = UnityEngine.Random.Range(2, 4);
                DataManager.Instance.SuperSaleNum = superSaleIndex;
            }
            else
            {
                superSaleIndex = UnityEngine.Random.Range(1, 4);
                DataManager.Instance.SuperSaleNum = superSaleIndex;
            }
            // (1, 3) gives 1 or 2, matching the two cases below.
            limitPayIndex = UnityEngine.Random.Range(1, 3);
            DataManager.Instance.LimitSaleNum = limitPayIndex;
        }
        else
        {
            superSaleIndex = DataManager.Instance.SuperSaleNum;
            limitPayIndex = DataManager.Instance.LimitSaleNum;
        }
        Debug.Log(superSaleIndex);
        switch (superSaleIndex)
        {
            case 1:
                gunsBag.SetActive(true);
                goldDiaBag.SetActive(false);
                diamondBag.SetActive(false);
                break;
            case 2:
                gunsBag.SetActive(false);
                goldDiaBag.SetActive(true);
                diamondBag.SetActive(false);
                break;
            case 3:
                gunsBag.SetActive(false);
                goldDiaBag.SetActive(false);
                diamondBag.SetActive(true);
                break;
        }
        Debug.Log(limitPayIndex);
        switch (limitPayIndex)
        {
            case 1:
                diamondLimit.SetActive(true);
                goldLimit.SetActive(false);
                break;
            case 2:
                diamondLimit.SetActive(false);
                goldLimit.SetActive(true);
                break;
        }
        // 180000000000 ticks is 18,000 seconds, five hours at 10,000,000 ticks per second. When
        // the call reports that window has passed since the offers were rolled, the special offer
        // is marked bought, which Update turns into its sold-out state.
        if (DataManager.Instance.JudgeTimeIsMoreMinit(DataManager.Instance.lastOpenSuperSaleTime, 180000000000L, cutTime, true))
        {
            DataManager.Instance.isBuySuperSale = true;
        }

        // Saves the new picks, timestamp and flags so a later opening reloads them.
        DataManager.Instance.SetSaveData();
    }

    void OnDisable()
    {
        DataManager.Instance.isShopClick = true;
        // The sale subpanel opens again only if the flag is set once more before the next
        // OnEnable.
        DataManager.Instance.isOpenLimitSale = false;
        // List.Remove returns false when the delegate is absent; the count check skips the call
        // only when the list is empty.
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
    }

    /// <summary>
    /// Runs every frame and only hides owned one-time items; nothing here shows them again.
    /// </summary>
    void Update()
    {
        if (DataManager.Instance.isBuyMouthCard)
        {
            mouthCrad.SetActive(false);
        }
        if (DataManager.Instance.isBuyGunsBag)
        {
            gunsbag.SetActive(false);
        }
        if (DataManager.Instance.isBuyVip)
        {
            VipObj.SetActive(false);
        }
        if (DataManager.Instance.isBuyFlashGun)
        {
            flashGunBag.SetActive(false);
        }
        if (DataManager.Instance.isBuyManicGun)
        {
            manicGunBag.SetActive(false);
        }
        //限时折扣下计时+按钮显隐性
        DataManager.Instance.JudgeTimeIsMoreMinit(DataManager.Instance.lastOpenSuperSaleTime, 180000000000L, cutTime, true);
        // With both sale flags set, both buy buttons give way to their sold-out placeholders; with
        // one flag, only that offer changes; with neither, only the placeholders are hidden.
        if (DataManager.Instance.isBuySuperSale && DataManager.Instance.isBuyLimitSale)
        {
            buySuperSale.gameObject.SetActive(false);
            SuperPriceCantBuy.SetActive(true);
            buyLimitItem.gameObject.SetActive(false);
            LimitCantBuy.SetActive(true);
        }
        else if (DataManager.Instance.isBuySuperSale)
        {
            buySuperSale.gameObject.SetActive(false);
            SuperPriceCantBuy.SetActive(true);
        }
        else if (DataManager.Instance.isBuyLimitSale)
        {
            buyLimitItem.gameObject.SetActive(false);
            LimitCantBuy.SetActive(true);
        }
        else
        {
            SuperPriceCantBuy.SetActive(false);
            LimitCantBuy.SetActive(false);
        }

        //免费钻石
        if (DataManager.Instance.JudgeTimeIsMoreMinit(DataManager.Instance.lastGetFreeGiftTime, 864000000000L, freeText, false))
        {
            DataManager.Instance.getDaliyFreeDiamond = false;
        }
        else
        {
            DataManager.Instance.getDaliyFreeDiamond = true;
        }
        if (DataManager.Instance.getDaliyFreeDiamond)
        {

            freeBtnRedPoint.SetActive(false);
        }
        else
        {
            freeBtnRedPoint.SetActive(true);
            freeText.text = "Free";
        }
    }

    /// <summary>
    /// Resets to the gold tab without a button sound. Unlike SetGold, it also keeps the double
    /// experience bag hidden once bought, and when goldAndDiamond is 2 it switches to the diamond
    /// tab, which plays the tab sound.
    /// </summary>
    public void SetShowInit()
    {
        goldBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[0];
        diamondBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
        freegiftBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
        goldPage.SetActive(true);
        diamondPage.SetActive(false);
        freePage.SetActive(false);
        if (DataManager.Instance.isBuyExpDoubleBag)
        {
            expBagDoubleObj.SetActive(false);
        }
        if (DataManager.Instance.goldAndDiamond == 2)
        {
            SetDiamond();
        }
    }

    /// <summary>
    /// Compares the sender with each button in turn; a sender that matches none falls through with
    /// no effect.
    /// </summary>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == backBtn.gameObject)
        {
            SetBack();
        }
        else if (go == goldBtn.gameObject)
        {
            SetGold();
        }
        else if (go == diamondBtn.gameObject)
        {
            SetDiamond();
        }
        else if (go == freegiftBtn.gameObject)
        {
            SetFreeGift();
        }
        else if (go == expBagBtn.gameObject)
        {
            GetExpBag();
        }
        else if (go == expBagDoubleBtn.gameObject)
        {
            GetDoubleExpBag();
        }
        else if (go == exitLimitSale.gameObject)
        {
            LimitSalePanel.SetActive(false);
        }
        else if (go == buySuperSale.gameObject && isCanBuy)
        {
            SetBuySuperSale();
        }
        else if (go == buyLimitItem.gameObject && isCanBuy)
        {
            SetBuyLimitItem();
        }
    }
    /// <summary>
    /// 特价优惠
    /// </summary>
    public void SetBuySuperSale()
    {
        isCanBuy = false;
        switch (superSaleIndex)
        {
            case 1:
                if (DataManager.Instance.isTest)
                {
                    isCanBuy = true;
                    // Marks the three guns listed in gunsBagId[0..2] as owned and adds 3000
                    // diamonds.
                    DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[0]].isHave = true;
                    DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[1]].isHave = true;
                    DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[2]].isHave = true;
                    buySuperSale.gameObject.SetActive(false);
                    SuperPriceCantBuy.SetActive(true);
                    DataManager.Instance.diamondNum += 3000;
                    // Setting isBuyGunsBag hides the guns bag in Update and keeps offer 1 out of
                    // later rolls in SetLimitSalePanelInit.
                    DataManager.Instance.isBuyGunsBag = true;
                    DataManager.Instance.isBuySuperSale = true;
                    DataManager.Instance.awardtype = AwardType.GunsBag;
                    // Opening the award panel and pushing it onto uiPanels lets SetBack later
                    // close it by popping the top entry.
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    DataManager.Instance.SetSaveData();
                }
                else
                {
                    Payment.Instance.StartBuyItem(ItemIdEnum.SuperGunbag, ItemIdEnum.SuperGunbag, AdShowMod.Shop, (payResult) =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            isCanBuy = true;
                            DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[0]].isHave = true;
                            DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[1]].isHave = true;
                            DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[2]].isHave = true;
                            buySuperSale.gameObject.SetActive(false);
                            SuperPriceCantBuy.SetActive(true);
                            DataManager.Instance.diamondNum += 3000;
                            DataManager.Instance.isBuyGunsBag = true;
                            DataManager.Instance.isBuySuperSale = true;
                            DataManager.Instance.awardtype = AwardType.GunsBag;
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                            DataManager.Instance.SetSaveData();
                        }
                        else
                        {
                            isCanBuy = true;
                        }
                    });
                }
                break;
            case 2:
                if (DataManager.Instance.isTest)
                {
                    isCanBuy = true;
                    // Adds 8500 diamonds and 70000 gold straight to the player's totals.
                    DataManager.Instance.diamondNum += 8500;
                    DataManager.Instance.goldNum += 70000;
                    buySuperSale.gameObject.SetActive(false);
                    SuperPriceCantBuy.SetActive(true);
                    DataManager.Instance.isBuySuperSale = true;
                    DataManager.Instance.awardtype = AwardType.MoneyBag;
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    DataManager.Instance.SetSaveData();
                }
                else
                {
                    Payment.Instance.StartBuyItem(ItemIdEnum.SuperMoneybag, ItemIdEnum.SuperMoneybag, AdShowMod.Shop, (payResult) =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            isCanBuy = true;
                            DataManager.Instance.diamondNum += 8500;
                            DataManager.Instance.goldNum += 70000;
                            buySuperSale.gameObject.SetActive(false);
                            SuperPriceCantBuy.SetActive(true);
                            DataManager.Instance.isBuySuperSale = true;
                            DataManager.Instance.awardtype = AwardType.MoneyBag;
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                            DataManager.Instance.SetSaveData();
                        }
                        else
                        {
                            isCanBuy = true;
                        }
                    });
                }
                break;
            case 3:
                if (DataManager.Instance.isTest)
                {
                    isCanBuy = true;
                    // This offer does not change diamondNum here; it sets awardtype, gunsp and
                    // awardNum from ReturnGetShopNum(Zuanshi1500) for the award panel.
                    DataManager.Instance.awardtype = AwardType.BuyDiamond;
                    DataManager.Instance.gunsp = 2;
                    buySuperSale.gameObject.SetActive(false);
                    SuperPriceCantBuy.SetActive(true);
                    DataManager.Instance.isBuySuperSale = true;
                    DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.Zuanshi1500);
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    // Adds one to TaskManager's count of diamond purchases.
                    TaskManager.instence.curGetDiamondNum++;
                    DataManager.Instance.SetSaveData();
                }
                else
                {
                    Payment.Instance.StartBuyItem(ItemIdEnum.superDiamond, ItemIdEnum.superDiamond, AdShowMod.Shop, (payResult) =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            isCanBuy = true;
                            DataManager.Instance.awardtype = AwardType.BuyDiamond;
                            DataManager.Instance.gunsp = 2;
                            buySuperSale.gameObject.SetActive(false);
                            SuperPriceCantBuy.SetActive(true);
                            DataManager.Instance.isBuySuperSale = true;
                            DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.Zuanshi1500);
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                            TaskManager.instence.curGetDiamondNum++;
                            DataManager.Instance.SetSaveData();
                        }
                        else
                        {
                            isCanBuy = true;
                        }
                    });
                }
                break;
        }
    }

    /// <summary>
    /// Works like SetBuySuperSale but keys on limitPayIndex and sets isBuyLimitSale: case 1
    /// prepares a diamond award sized by ReturnGetShopNum(ZuanShi715) with gunsp 1, and case 2 a
    /// gold award sized by ReturnGetShopNum(JinBi150000) with gunsp 5. Neither case changes the
    /// currency totals here.
    /// </summary>
    public void SetBuyLimitItem()
    {
        isCanBuy = false;
        switch (limitPayIndex)
        {
            case 1:
                if (DataManager.Instance.isTest)
                {
                    isCanBuy = true;
                    DataManager.Instance.awardtype = AwardType.BuyDiamond;
                    DataManager.Instance.gunsp = 1;
                    buyLimitItem.gameObject.SetActive(false);
                    LimitCantBuy.SetActive(true);
                    DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ZuanShi715);
                    DataManager.Instance.isBuyLimitSale = true;
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    TaskManager.instence.curGetDiamondNum++;
                    DataManager.Instance.SetSaveData();
                }
                else
                {
                    Payment.Instance.StartBuyItem(ItemIdEnum.LimitDiamond, ItemIdEnum.LimitDiamond, AdShowMod.Shop, (payResult) =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            isCanBuy = true;
                            DataManager.Instance.awardtype = AwardType.BuyDiamond;
                            DataManager.Instance.gunsp = 1;
                            buyLimitItem.gameObject.SetActive(false);
                            LimitCantBuy.SetActive(true);
                            DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ZuanShi715);
                            DataManager.Instance.isBuyLimitSale = true;
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                            TaskManager.instence.curGetDiamondNum++;
                            DataManager.Instance.SetSaveData();
                        }
                        else
                        {
                            isCanBuy = true;
                        }
                    });
                }
                break;
            case 2:
                if (DataManager.Instance.isTest)
                {
                    isCanBuy = true;
                    DataManager.Instance.awardtype = AwardType.BuyGold;
                    buyLimitItem.gameObject.SetActive(false);
                    LimitCantBuy.SetActive(true);
                    DataManager.Instance.isBuyLimitSale = true;
                    DataManager.Instance.gunsp = 5;
                    DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.JinBi150000);
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    DataManager.Instance.SetSaveData();
                }
                else
                {
                    Payment.Instance.StartBuyItem(ItemIdEnum.LimitGold, ItemIdEnum.LimitGold, AdShowMod.Shop, (payResult) =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            isCanBuy = true;
                            DataManager.Instance.awardtype = AwardType.BuyGold;
                            buyLimitItem.gameObject.SetActive(false);
                            LimitCantBuy.SetActive(true);
                            DataManager.Instance.isBuyLimitSale = true;
                            DataManager.Instance.gunsp = 5;
                            DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.JinBi150000);
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                            DataManager.Instance.SetSaveData();
                        }
                        else
                        {
                            isCanBuy = true;
                        }
                    });
                }
                break;
        }
    }

    /// <summary>
    /// Treats uiPanels as a stack: it closes the top panel, removes it and reopens the new top.
    /// With [Main, Shop], Shop is closed and removed, then Main opens. The list needs at least two
    /// entries, or the last index lookup fails.
    /// </summary>
    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        // List.Remove deletes the first equal entry, so if the same panel type also sits lower in
        // the list, that earlier entry goes and the top one stays.
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        // A timeScale of 0 means the game was paused, and going back resumes it.
        if (Time.timeScale == 0)
        {
            TimeScale.SetPause(false);
        }

        // Logs the panel that is now on top as the destination page.
        GMGSDK.SendPageLog(false, "GoldAndDiamond", DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1] + string.Empty, "next");
    }

    /// <summary>
    /// SetGold, SetDiamond and SetFreeGift each give sprite 0 to their own tab and sprite 1 to the
    /// other two, and show only their own page.
    /// </summary>
    public void SetGold()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        goldBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[0];
        diamondBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
        freegiftBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
        goldPage.SetActive(true);
        diamondPage.SetActive(false);
        freePage.SetActive(false);
    }

    public void SetDiamond()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        goldBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
        diamondBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[0];
        freegiftBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
        goldPage.SetActive(false);
        diamondPage.SetActive(true);
        freePage.SetActive(false);
    }

    void SetFreeGift()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        goldBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
        diamondBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
        freegiftBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[0];
        goldPage.SetActive(false);
        diamondPage.SetActive(false);
        freePage.SetActive(true);
    }


    /// <summary>
    /// Checks whether the balance stays at zero or above after paying: with 20 diamonds and a price
    /// of 15, 5 remain and the bag is granted; with 10, the result is -5 and the lack panel opens.
    /// </summary>
    public void GetExpBag()
    {
        if (DataManager.Instance.diamondNum - payExpDiamnd >= 0)
        {
            DataManager.Instance.diamondNum -= payExpDiamnd;
            // Saving happens right after the charge, before the award fields are set.
            DataManager.Instance.SetSaveData();
            DataManager.Instance.awardtype = AwardType.AwardEXP;
            // Fixed 1500 experience with gunsp 0 for the award panel; isShowExpup is cleared.
            DataManager.Instance.awardNum = 1500;
            DataManager.Instance.gunsp = 0;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
            DataManager.Instance.isShowExpup = false;
            DataManager.Instance.myItem = ItemIdEnum.Exp;
            GMGSDK.SendConsumeLog(true, 100, DataManager.Instance.awardNum, (int)DataManager.Instance.myItem, 2);
        }
        else
        {
            DataManager.Instance.isGoldLack = false;
            ShowMoneyLack();
        }
    }

    /// <summary>
    /// One-time purchase: it sets awardExpDouble to 2, hides the bag and sets isBuyExpDoubleBag,
    /// which SetShowInit checks to keep the bag hidden on later openings.
    /// </summary>
    public void GetDoubleExpBag()
    {
        if (DataManager.Instance.diamondNum - payDoubleExpDiamnd >= 0)
        {
            DataManager.Instance.diamondNum -= payDoubleExpDiamnd;
            DataManager.Instance.awardExpDouble = 2;
            expBagDoubleObj.SetActive(false);
            DataManager.Instance.isBuyExpDoubleBag = true;
            DataManager.Instance.awardtype = AwardType.DoubleExp;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
            DataManager.Instance.SetSaveData();
            DataManager.Instance.myItem = ItemIdEnum.DoubleExpBag;
            GMGSDK.SendConsumeLog(true, 100, DataManager.Instance.awardNum, (int)DataManager.Instance.myItem, 2);
        }
        else
        {
            DataManager.Instance.isGoldLack = false;
            ShowMoneyLack();
        }
    }

    /// <summary>
    /// Pushes the lack panel onto uiPanels after opening it, so SetBack can close it and reopen the
    /// panel beneath.
    /// </summary>
    public void ShowMoneyLack()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
        GMGSDK.SendPageLog(false, "GunStorePagePanel", "GoldLackPagePanel", "next");
    }
}
