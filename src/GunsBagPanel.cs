/*
 * Shows a purchase popup whose price and background come from the myPayPanel entry chosen by
 * DataManager.myPayType, and grants the matching item when the buy button is pressed. SetPayEvent
 * has two paths per type. When DataManager.isTest is set, the grant runs at once; otherwise
 * Payment.Instance.StartBuyItem runs, and the same grant runs in its callback only on a true
 * result. Each grant saves, sets DataManager.awardtype, closes this panel, removes it from
 * uiPanels, then opens the award panel and pushes it. SetBack closes the popup without buying and
 * is registered in UIManager.PanelAction while the panel is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GunsBagPanel : MonoBehaviour 
{
    public GameObject BagPanel;

    public Button ExitBtn,buyBtn;

    public Text payPrice; //  付款价格

    public RawImage BGImager;

    /// <summary>
    /// PanelInit reads index 0 for GUNBAG, 1 for FlashCatGun, 2 for Vip, 3 for ManicGun, 4 for
    /// Diamond0_99 and 5 for MouthCard, so at least six entries are needed, in that order.
    /// </summary>
    public PayPanel[] myPayPanel;

    [System.Serializable]
    public class PayPanel
    {
        public Texture texture;
        /// <summary>
        /// Shown after a dollar sign with default float formatting: 4.99 becomes "$ 4.99" and 5
        /// becomes "$ 5".
        /// </summary>
        public float price;
    }

    void Start()
    {
        EventTriggerListener.Get(ExitBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(buyBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnEnable()
    {
        // Re-activates the inner panel and refreshes price and art on every enable, since
        // myPayType can differ each time the popup opens.
        BagPanel.SetActive(true);
        PanelInit();
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }

    void OnDisable()
    {
        // Removes the SetBack registered in OnEnable; an empty list skips the call.
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
    }

    /// <summary>
    /// These are two independent ifs. A click object matches at most one of them unless both
    /// buttons share a GameObject.
    /// </summary>
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == ExitBtn.gameObject)
        {
            SetBack();
        }
        if (go == buyBtn.gameObject)
        {
            SetPayEvent();
        }
    }

    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
        // Sets openReliveCutTime before closing. Unlike GunUpgradePanel.SetBack, this only removes
        // GunsBag from uiPanels and reopens nothing.
        DataManager.Instance.openReliveCutTime = true;
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunsBag);
        DataManager.Instance.uiPanels.Remove(EnumUIType.GunsBag);
    }

    public void PanelInit()
    {
        // Pay types outside these six cases leave the price text and background from the previous
        // showing.
        switch (DataManager.Instance.myPayType)
        {
            case PayType.GUNBAG:
                payPrice.text = "$ " + myPayPanel[0].price;
                BGImager.texture = myPayPanel[0].texture;
                break;
            case PayType.FlashCatGun:
                payPrice.text = "$ " + myPayPanel[1].price;
                BGImager.texture = myPayPanel[1].texture;
                break;
            case PayType.ManicGun:
                // ManicGun and Vip read indices 3 and 2, swapped relative to their case order in
                // this switch.
                payPrice.text = "$ " + myPayPanel[3].price;
                BGImager.texture = myPayPanel[3].texture;
                break;
            case PayType.Vip:
                payPrice.text = "$ " + myPayPanel[2].price;
                BGImager.texture = myPayPanel[2].texture;
                break;
            case PayType.Diamond0_99:
                payPrice.text = "$ " + myPayPanel[4].price;
                BGImager.texture = myPayPanel[4].texture;
                break;
            case PayType.MouthCard:
                payPrice.text = "$ " + myPayPanel[5].price;
                BGImager.texture = myPayPanel[5].texture;
                break;
            default:
                break;
        }       
    }

    public void SetPayEvent()
    {
        // Dispatches on the same myPayType that PanelInit used to draw the popup, so the item
        // granted matches the price shown. Other types do nothing.
        switch (DataManager.Instance.myPayType)
        {
            case PayType.GUNBAG:
                if (DataManager.Instance.isTest)
                {
                    // gunsBagId values are used as positions in haveGuns rather than matched
                    // against gunId, and three of them are required.
                    DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[0]].isHave = true;
                    DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[1]].isHave = true;
                    DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[2]].isHave = true;
                    // The bundle adds 3000 diamonds on top of unlocking the three guns.
                    // SetSaveData follows so that both are saved before the award panel opens.
                    DataManager.Instance.diamondNum += 3000;
                    DataManager.Instance.isBuyGunsBag = true;
                    DataManager.Instance.SetSaveData();
                    // awardtype is set before AwardPagePanel is opened, so the value is in place
                    // when that panel enables.
                    DataManager.Instance.awardtype = AwardType.GunsBag;
                    // Close, remove, open, push: this keeps uiPanels in step with what is shown,
                    // with the award panel on top.
                    Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunsBag);
                    DataManager.Instance.uiPanels.Remove(EnumUIType.GunsBag);
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel, null);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                }
                else
                {
                    // The callback runs the same grant as the test branch; nothing changes until
                    // it reports true.
                    Payment.Instance.StartBuyItem(ItemIdEnum.GunsBag, ItemIdEnum.GunsBag, 17, payResult =>
                    {
                        // Cleared before the result is checked, so a false result also clears
                        // isPaying.
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[0]].isHave = true;
                            DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[1]].isHave = true;
                            DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[2]].isHave = true;
                            DataManager.Instance.diamondNum += 3000;
                            DataManager.Instance.isBuyGunsBag = true;
                            DataManager.Instance.SetSaveData();
                            DataManager.Instance.awardtype = AwardType.GunsBag;
                            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunsBag);
                            DataManager.Instance.uiPanels.Remove(EnumUIType.GunsBag);
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel, null);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        }
                    });
                }
                break;
            case PayType.FlashCatGun:
                if (DataManager.Instance.isTest)
                {
                    for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
                    {
                        // The grant, flags, save and switch to the award panel all sit inside this
                        // match. They run once for each haveGuns entry with gunId 16, and not at
                        // all if no entry has it, which leaves the popup open.
                        if (DataManager.Instance._savePlayers.haveGuns[i].gunId == 16)
                        {
                            DataManager.Instance._savePlayers.haveGuns[i].isHave = true;
                            DataManager.Instance.isShowGunRecomd1 = false;
                            DataManager.Instance.isBuyFlashGun = true;
                            DataManager.Instance.SetSaveData();
                            DataManager.Instance.awardtype = AwardType.FlashCat;
                            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunsBag);
                            DataManager.Instance.uiPanels.Remove(EnumUIType.GunsBag);
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel, null);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        }
                    }
                }
                else
                {
                    // Paid path for the same gunId 16 grant; the body runs only when payResult is
                    // true.
                    Payment.Instance.StartBuyItem(ItemIdEnum.GunFlashCat, ItemIdEnum.GunFlashCat, 12, payResult =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
                            {
                                if (DataManager.Instance._savePlayers.haveGuns[i].gunId == 16)
                                {
                                    DataManager.Instance._savePlayers.haveGuns[i].isHave = true;
                                    DataManager.Instance.isShowGunRecomd1 = false;
                                    DataManager.Instance.isBuyFlashGun = true;
                                    DataManager.Instance.SetSaveData();
                                    DataManager.Instance.awardtype = AwardType.FlashCat;
                                    Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunsBag);
                                    DataManager.Instance.uiPanels.Remove(EnumUIType.GunsBag);
                                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel, null);
                                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                                }
                            }
                        }
                    });
                }
                break;
            case PayType.Vip:
                if (DataManager.Instance.isTest)
                {
                    // The VIP purchase only sets isBuyVip and saves; no guns or diamonds are
                    // granted in this case.
                    DataManager.Instance.isBuyVip = true;
                    DataManager.Instance.SetSaveData();
                    DataManager.Instance.awardtype = AwardType.vip;
                    Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunsBag);
                    DataManager.Instance.uiPanels.Remove(EnumUIType.GunsBag);
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel, null);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    // VIP status is also passed to GMGSDK, after the switch to the award panel.
                    GMGSDK.SetIsVIP(true);
                }
                else
                {
                    Payment.Instance.StartBuyItem(ItemIdEnum.Vip, ItemIdEnum.Vip, 17, payResult =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            DataManager.Instance.isBuyVip = true;
                            DataManager.Instance.SetSaveData();
                            DataManager.Instance.awardtype = AwardType.vip;
                            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunsBag);
                            DataManager.Instance.uiPanels.Remove(EnumUIType.GunsBag);
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel, null);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                            GMGSDK.SetIsVIP(true);
                        }
                    });
                }
                break;
            case PayType.ManicGun:
                if (DataManager.Instance.isTest)
                {
                    for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
                    {
                        // Same pattern as the FlashCatGun case, with gunId 17, clearing
                        // isShowGunRecomd2 and setting isBuyManicGun instead.
                        if (DataManager.Instance._savePlayers.haveGuns[i].gunId == 17)
                        {
                            DataManager.Instance._savePlayers.haveGuns[i].isHave = true;
                            DataManager.Instance.isShowGunRecomd2 = false;
                            DataManager.Instance.isBuyManicGun = true;
                            DataManager.Instance.SetSaveData();
                            DataManager.Instance.awardtype = AwardType.ManicGun;
                            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunsBag);
                            DataManager.Instance.uiPanels.Remove(EnumUIType.GunsBag);
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel, null);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        }
                    }
                }
                else
                {
                    Payment.Instance.StartBuyItem(ItemIdEnum.GunManic, ItemIdEnum.GunManic, 30, payResult =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
                            {
                                if (DataManager.Instance._savePlayers.haveGuns[i].gunId == 17)
                                {
                                    DataManager.Instance._savePlayers.haveGuns[i].isHave = true;
                                    DataManager.Instance.isShowGunRecomd2 = false;
                                    DataManager.Instance.isBuyManicGun = true;
                                    DataManager.Instance.SetSaveData();
                                    DataManager.Instance.awardtype = AwardType.ManicGun;
                                    Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunsBag);
                                    DataManager.Instance.uiPanels.Remove(EnumUIType.GunsBag);
                                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel, null);
                                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                                }
                            }
                        }
                    });
                }
                break;
            case PayType.Diamond0_99:
                if (DataManager.Instance.isTest)
                {
                    // No diamonds are added here directly. The case records awardNum from
                    // ReturnGetShopNum, resets gunsp to 0, and saves only after the panel switch.
                    DataManager.Instance.isBuy_0_99_Diamond = true;
                    DataManager.Instance.awardtype = AwardType.BuyDiamond;
                    DataManager.Instance.gunsp = 0;
                    DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.Diamond0_99);
                    Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunsBag);
                    DataManager.Instance.uiPanels.Remove(EnumUIType.GunsBag);
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel, null);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    DataManager.Instance.SetSaveData();
                }
                else
                {
                    // Paid path for the diamond purchase, repeating the test branch on a true
                    // result, with the same save-last order.
                    Payment.Instance.StartBuyItem(ItemIdEnum.Diamond0_99, ItemIdEnum.Diamond0_99, 30, payResult =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            DataManager.Instance.isBuy_0_99_Diamond = true;
                            DataManager.Instance.awardtype = AwardType.BuyDiamond;
                            DataManager.Instance.gunsp = 0;
                            DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.Diamond0_99);
                            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunsBag);
                            DataManager.Instance.uiPanels.Remove(EnumUIType.GunsBag);
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel, null);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                            DataManager.Instance.SetSaveData();
                        }
                    });

                }
                break;
            case PayType.MouthCard:
                if (DataManager.Instance.isTest)
                {
                    Debug.Log("MonthCard");
                    // The month card adds 100 diamonds at once and logs the same amount through
                    // GMGSDK.SendConsumeLog.
                    DataManager.Instance.diamondNum += 100;
                    GMGSDK.SendConsumeLog(true, 100, 1, (int)DataManager.Instance.myItem, 2);
                    DataManager.Instance.isBuyMouthCard = true;
                    // Incremented once per successful month card purchase, next to setting
                    // isBuyMouthCard.
                    DataManager.Instance.getMouthCardCount++;
                    System.DateTime dateTime2 = System.DateTime.Now;
                    // Stores local time as DateTime ticks, which are 100-nanosecond units since
                    // the start of the DateTime range, written as a decimal string. It can be read
                    // back with long.Parse and new DateTime(ticks).
                    var lastTime = dateTime2.Ticks.ToString();
                    DataManager.Instance.lastGetMouthAwardtime = lastTime;
                    DataManager.Instance.SetSaveData();
                    DataManager.Instance.awardtype = AwardType.mouthCard;
                    Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunsBag);
                    DataManager.Instance.uiPanels.Remove(EnumUIType.GunsBag);
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel, null);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                }
                else
                {
                    // Paid path for the month card. On a true result it adds the diamonds, logs,
                    // counts, stamps the time and saves, as the test branch does.
                    Payment.Instance.StartBuyItem(ItemIdEnum.MonthCard, ItemIdEnum.MonthCard, 17, payResult =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            Debug.Log("MonthCard");
                            DataManager.Instance.diamondNum += 100;
                            // The counter is incremented before the log here, the reverse of the
                            // test branch; the log does not read the counter, so the result is the
                            // same.
                            DataManager.Instance.getMouthCardCount++;
                            GMGSDK.SendConsumeLog(true, 100, 1, (int)DataManager.Instance.myItem, 2);
                            DataManager.Instance.isBuyMouthCard = true;
                            System.DateTime dateTime = System.DateTime.Now;
                            var lastTime = dateTime.Ticks.ToString();
                            DataManager.Instance.lastGetMouthAwardtime = lastTime;
                            DataManager.Instance.SetSaveData();
                            DataManager.Instance.awardtype = AwardType.mouthCard;
                            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunsBag);
                            DataManager.Instance.uiPanels.Remove(EnumUIType.GunsBag);
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel, null);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        }
                    });

                }
                break;
            default:
                break;
        }
    }
}
