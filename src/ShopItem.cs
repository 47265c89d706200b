/*
 * Runs the purchase flow for one shop entry. Start hooks the buy button to OnButtonClick, which
 * calls OnClickBuy; OnClickBuy plays a click sound and then switches on itemId. Most items follow
 * one of two paths: with DataManager.isTest set, the grant runs at once, and otherwise
 * Payment.StartBuyItem is started and the same grant runs in its callback only on success. A grant
 * writes to shared DataManager state (currency, owned guns, purchase flags, awardtype, gunsp,
 * awardNum), saves where the branch calls SetSaveData, opens AwardPagePanel and appends it to
 * DataManager.uiPanels.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Each instance serves one item, chosen by itemId in the Inspector, so one prefab can be reused
/// for every shop slot.
/// </summary>
public class ShopItem : MonoBehaviour {

    /// <summary>
    /// Selects the switch branch in OnClickBuy. A value with no matching case only plays the click
    /// sound.
    /// </summary>
    public ItemIdEnum itemId;
    /// <summary>
    /// Must be assigned before Start runs, because Start reads btnBuy.gameObject to register the
    /// click handler.
    /// </summary>
    public Button btnBuy;

    // Use this for initialization
    void Start () 
    {
        // Registers OnButtonClick for the OnClick event on the button's own GameObject; this is
        // the only place the handler is attached.
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick,OnButtonClick);
    }

    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // The handler can receive any GameObject, so it acts only when the sender is this item's
        // buy button.
        if(go == btnBuy.gameObject)
        {
            OnClickBuy();
        }
    }
	
	/// <summary>
	/// Public, so it can also be called directly and skip the button check. Every call first plays
	/// the sound and then runs the branch for itemId; the method returns no result.
	/// </summary>
	public void OnClickBuy()
    {
        // Uses clip index 3 of uiBtnAudioClip, so that array needs at least four entries. The
        // sound plays before the switch, so it also plays for unmatched items and for repeated
        // free-diamond clicks that grant nothing.
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
        // No default case: itemId values not listed here only produce the sound.
        switch (itemId)
        {
            

            //金币1
            case ItemIdEnum.JinBi20000:
                // The test path grants synchronously with no payment. The paid path below repeats
                // the same grant inside the callback, so any change to a grant has to be made in
                // both places.
                if (DataManager.Instance.isTest)
                {
                    DataManager.Instance.awardtype = AwardType.BuyGold;
                    // gunsp differs per pack and goes with awardtype BuyGold: 3, 4 and 5 for the
                    // three gold packs.
                    DataManager.Instance.gunsp = 3;
                    // The granted amount comes from DataManager.ReturnGetShopNum for this item id,
                    // not from a constant in this class.
                    DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.JinBi20000);
                    // awardtype, gunsp and awardNum are all written before OpenUI. Every branch
                    // keeps this order, so the panel opens with this purchase's values in place.
                    UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    // Each opened AwardPagePanel is also appended to DataManager.uiPanels, so a
                    // repeated purchase appends it again.
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                }
                else
                {
                    //购买
                    Payment.Instance.StartBuyItem(ItemIdEnum.JinBi20000, ItemIdEnum.JinBi, 17, (payResult) =>
                    {
                        // The callback clears isPaying on both success and failure, so a failed or
                        // cancelled payment still ends the paying state.
                        DataManager.Instance.isPaying = false;
                        // Only a successful payment grants anything. On failure the item, the
                        // panel and the save state are left untouched.
                        if (payResult)
                        {
                            DataManager.Instance.awardtype = AwardType.BuyGold;
                            DataManager.Instance.gunsp = 3;
                            DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.JinBi20000);
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        }
                    });
                }
                // The gold branches do not call SetSaveData themselves.
                break;



            //金币2
            case ItemIdEnum.JinBi65000:
                // Same flow as the first gold pack, with gunsp 4 and the amount looked up for
                // JinBi65000.
                if( DataManager.Instance.isTest)
                {
                        DataManager.Instance.awardtype = AwardType.BuyGold;
                        DataManager.Instance.gunsp = 4;
                        DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.JinBi65000);
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                }
                else
                {
                    //购买
                    Payment.Instance.StartBuyItem(ItemIdEnum.JinBi65000, ItemIdEnum.JinBi, 17, (payResult) =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            DataManager.Instance.awardtype = AwardType.BuyGold;
                            DataManager.Instance.gunsp = 4;
                            DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.JinBi65000);
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        }
                    });
                }
                break;


            //金币3
            case ItemIdEnum.JinBi150000:
                // Same flow again, with gunsp 5 and the amount for JinBi150000.
                if (DataManager.Instance.isTest)
                {
                        DataManager.Instance.awardtype = AwardType.BuyGold;
                        DataManager.Instance.gunsp = 5;
                        DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.JinBi150000);
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                }
                else
                {
                    //购买
                    Payment.Instance.StartBuyItem(ItemIdEnum.JinBi150000, ItemIdEnum.JinBi, 17, (payResult) =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            DataManager.Instance.awardtype = AwardType.BuyGold;
                            DataManager.Instance.gunsp = 5;
                            DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.JinBi150000);
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        }
                    });
                }

                break;

            //钻石1
            case ItemIdEnum.ZuanShi165:
                // The diamond packs use awardtype BuyDiamond and gunsp 0, 1 and 2 in pack order.
                if (DataManager.Instance.isTest)
                {
                    DataManager.Instance.awardtype = AwardType.BuyDiamond;
                    DataManager.Instance.gunsp = 0;
                    DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ZuanShi165);
                    UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    // curGetDiamondNum goes up by one per purchase, not by the number of diamonds
                    // bought. For example, two purchases of any diamond pack add 2.
                    TaskManager.instence.curGetDiamondNum +=1;

                }
                else
                {
                    //购买
                    Payment.Instance.StartBuyItem(ItemIdEnum.ZuanShi165, ItemIdEnum.ZuanShi, 17, (payResult) =>
                    {
                        // The isPaying reset and the success check work as in the gold branches.
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            DataManager.Instance.awardtype = AwardType.BuyDiamond;
                            DataManager.Instance.gunsp = 0;
                            DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ZuanShi165);
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                            // Same per-purchase counter step as the test path, written as ++.
                            TaskManager.instence.curGetDiamondNum++;
                        }
                    });
                }

                break;


            //钻石2
            case ItemIdEnum.ZuanShi715:
                // Second diamond pack: gunsp 1, amount from ReturnGetShopNum(ZuanShi715), and the
                // diamond counter goes up by one.
                if (DataManager.Instance.isTest)
                {
                    DataManager.Instance.awardtype = AwardType.BuyDiamond;
                    DataManager.Instance.gunsp = 1;
                    DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ZuanShi715);
                    UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    TaskManager.instence.curGetDiamondNum += 1;

                }
                else
                {
                    //购买
                    Payment.Instance.StartBuyItem(ItemIdEnum.ZuanShi715, ItemIdEnum.ZuanShi, 17, (payResult) =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            DataManager.Instance.awardtype = AwardType.BuyDiamond;
                            DataManager.Instance.gunsp = 1;
                            DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ZuanShi715);
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                            TaskManager.instence.curGetDiamondNum++;
                        }
                    });
                }

                break;


            //钻石3
            case ItemIdEnum.Zuanshi1500:
                // Third diamond pack: gunsp 2, amount from ReturnGetShopNum(Zuanshi1500), and the
                // diamond counter goes up by one.
                if (DataManager.Instance.isTest)
                {
                    DataManager.Instance.awardtype = AwardType.BuyDiamond;
                    DataManager.Instance.gunsp = 2;
                    DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.Zuanshi1500);
                    UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    TaskManager.instence.curGetDiamondNum += 1;
                }
                else
                {
                    //购买
                    Payment.Instance.StartBuyItem(ItemIdEnum.Zuanshi1500, ItemIdEnum.ZuanShi, 17, (payResult) =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            DataManager.Instance.awardtype = AwardType.BuyDiamond;
                            DataManager.Instance.gunsp = 2;
                            DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.Zuanshi1500);
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                            TaskManager.instence.curGetDiamondNum++;
                        }
                    });
                }

                break;

            //VIP
            case ItemIdEnum.Vip:
            
                // VIP sets no awardNum or gunsp. It sets only awardtype vip, so the award page
                // gets no amount from this branch.
                if (DataManager.Instance.isTest)
                {
                    // Deactivates the parent of this item's GameObject, hiding the VIP entry after
                    // purchase.
                    this.transform.parent.gameObject.SetActive(false);
                    DataManager.Instance.isBuyVip = true;
                    // isBuyVip is saved before the award page opens, so the flag is stored even if
                    // the panel step fails.
                    DataManager.Instance.SetSaveData();
                    DataManager.Instance.awardtype = AwardType.vip;
                    UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    // Reports VIP status to GMGSDK after the local state is saved.
                    GMGSDK.SetIsVIP(true);
                }
                else
                {
                    //购买
                    Payment.Instance.StartBuyItem(ItemIdEnum.Vip, ItemIdEnum.Vip, 17, (payResult) =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            // The paid path repeats the same steps inside the success branch: hide
                            // the parent, set and save the flag, open the panel, then notify
                            // GMGSDK.
                            this.transform.parent.gameObject.SetActive(false);
                            DataManager.Instance.isBuyVip = true;
                            DataManager.Instance.SetSaveData();
                            DataManager.Instance.awardtype = AwardType.vip;
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                            GMGSDK.SetIsVIP(true);
                        }
                    });
                }

                break;
            
            //枪组合包
            case ItemIdEnum.GunsBag:
              

                // The gun bundle unlocks three guns, adds diamonds, sets isBuyGunsBag and saves.
                // It sets no awardNum.
                if (DataManager.Instance.isTest)
                {
                    // gunsBagId holds positions in haveGuns, not gun ids. For example, gunsBagId
                    // {2,5,9} marks haveGuns[2], [5] and [9] as owned, so gunsBagId needs at least
                    // three entries and each must be inside the haveGuns length.
                    DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[0]].isHave = true;
                    DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[1]].isHave = true;
                    DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[2]].isHave = true;
                    // The bundle adds a fixed 3000 to diamondNum; for example, 1200 becomes 4200.
                    DataManager.Instance.diamondNum += 3000;
                    DataManager.Instance.isBuyGunsBag = true;
                    DataManager.Instance.SetSaveData();
                    DataManager.Instance.awardtype = AwardType.GunsBag;
                    UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                }
                else
                {
                    //购买
                    Payment.Instance.StartBuyItem(ItemIdEnum.GunsBag, ItemIdEnum.GunsBag, 17, (payResult) =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            // The same three positions from gunsBagId are unlocked as in the test
                            // path.
                            DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[0]].isHave = true;
                            DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[1]].isHave = true;
                            DataManager.Instance._savePlayers.haveGuns[DataManager.Instance.gunsBagId[2]].isHave = true;
                            DataManager.Instance.diamondNum += 3000;
                            DataManager.Instance.isBuyGunsBag = true;
                            DataManager.Instance.SetSaveData();
                            DataManager.Instance.awardtype = AwardType.GunsBag;
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        }
                    });
                }



                break;

            //财富包
            case ItemIdEnum.Moneybag:
             

                // The money bag adds fixed amounts to both currencies and saves. For example,
                // diamondNum 200 and goldNum 1000 become 8700 and 71000.
                if (DataManager.Instance.isTest)
                {
                    DataManager.Instance.diamondNum += 8500;
                    DataManager.Instance.goldNum += 70000;
                    DataManager.Instance.SetSaveData();
                    DataManager.Instance.awardtype = AwardType.MoneyBag;
                    UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                }
                else
                {
                    //购买
                    Payment.Instance.StartBuyItem(ItemIdEnum.Moneybag, ItemIdEnum.Moneybag, 17, (payResult) =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            // Same fixed 8500 diamonds and 70000 gold as the test path, applied
                            // only after a successful payment.
                            DataManager.Instance.diamondNum += 8500;
                            DataManager.Instance.goldNum += 70000;
                            DataManager.Instance.SetSaveData();
                            DataManager.Instance.awardtype = AwardType.MoneyBag;
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        }
                    });
                }


                break;

            //闪光猫咪
            case ItemIdEnum.GunFlashCat:
               

                // Unlike the bundle, this branch finds the gun by searching haveGuns for gunId 16
                // instead of indexing by position.
                if( DataManager.Instance.isTest)
                {
                    Debug.Log("flashGun");
                    // The whole grant runs inside the loop, once for each entry whose gunId is 16.
                    // If no entry has that id, nothing is hidden, saved or shown.
                    for(int i =0;i<DataManager.Instance._savePlayers.haveGuns.Length;i++)
                    {
                        if (DataManager.Instance._savePlayers.haveGuns[i].gunId == 16)
                        {
                            // Hides the parent entry, marks the gun owned, clears
                            // isShowGunRecomd1, sets isBuyFlashGun, saves, and then opens the
                            // award page with awardtype FlashCat.
                            this.transform.parent.gameObject.SetActive(false);
                            DataManager.Instance._savePlayers.haveGuns[i].isHave = true;
                            DataManager.Instance.isShowGunRecomd1 = false;
                            DataManager.Instance.isBuyFlashGun = true;
                            DataManager.Instance.SetSaveData();
                            DataManager.Instance.awardtype = AwardType.FlashCat;
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        }

                    }
                }
                else
                {
                    //购买
                    Payment.Instance.StartBuyItem(ItemIdEnum.GunFlashCat, ItemIdEnum.GunFlashCat, 17, (payResult) =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            // Same search for gunId 16 inside the success callback. With no match,
                            // a successful payment grants nothing here, though isPaying has
                            // already been cleared.
                            for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
                            {
                                if (DataManager.Instance._savePlayers.haveGuns[i].gunId == 16)
                                {
                                    this.transform.parent.gameObject.SetActive(false);
                                    DataManager.Instance._savePlayers.haveGuns[i].isHave = true;
                                    DataManager.Instance.isShowGunRecomd1 = false;
                                    DataManager.Instance.isBuyFlashGun = true;
                                    DataManager.Instance.SetSaveData();
                                    DataManager.Instance.awardtype = AwardType.FlashCat;
                                    UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                                }

                            }
                        }
                    });
                }


                break;

            //火爆喵
            case ItemIdEnum.GunManic:
                

                // Same search pattern as the previous gun, for gunId 17. It clears
                // isShowGunRecomd2 and sets isBuyManicGun instead.
                if (DataManager.Instance.isTest)
                {
                    Debug.Log("GunManic");
                    for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
                    {
                        if (DataManager.Instance._savePlayers.haveGuns[i].gunId == 17)
                        {
                            this.transform.parent.gameObject.SetActive(false);
                            DataManager.Instance._savePlayers.haveGuns[i].isHave = true;
                            DataManager.Instance.isShowGunRecomd2 = false;
                            DataManager.Instance.isBuyManicGun = true;
                            // Sends a consume log through GMGSDK, passing DataManager.myItem cast
                            // to int, before the save and the award page.
                            GMGSDK.SendConsumeLog(true, 100, 1, (int)DataManager.Instance.myItem, 2);
                            DataManager.Instance.SetSaveData();
                            DataManager.Instance.awardtype = AwardType.ManicGun;
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        }

                    }
                }
                else
                {
                    //购买
                    Payment.Instance.StartBuyItem(ItemIdEnum.GunManic, ItemIdEnum.GunManic, 17, (payResult) =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
                            {
                                if (DataManager.Instance._savePlayers.haveGuns[i].gunId == 17)
                                {
                                    this.transform.parent.gameObject.SetActive(false);
                                    DataManager.Instance._savePlayers.haveGuns[i].isHave = true;
                                    DataManager.Instance.isShowGunRecomd2 = false;
                                    DataManager.Instance.isBuyManicGun = true;
                                    // The paid path sends the same consume log call as the test
                                    // path, once per matching entry.
                                    GMGSDK.SendConsumeLog(true, 100, 1, (int)DataManager.Instance.myItem, 2);
                                    DataManager.Instance.SetSaveData();
                                    DataManager.Instance.awardtype = AwardType.ManicGun;
                                    UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                                }

                            }
                        }
                    });
                }

                break;
            // The free daily diamonds skip both isTest and Payment. The grant runs only while
            // getDaliyFreeDiamond is false, and a later click does nothing here while the flag
            // stays true.
            case ItemIdEnum.FreeDismond3:
                if (!DataManager.Instance.getDaliyFreeDiamond)
                {
                    // Stores the current local time as a DateTime tick-count string in
                    // lastGetFreeGiftTime, the same string format used for the other stored times.
                    DateTime nowTime = DateTime.Now;
                    string nowTimes = nowTime.Ticks.ToString();
                    DataManager.Instance.lastGetFreeGiftTime = nowTimes;
                    // Reuses awardtype BuyGold with gunsp 4 and a fixed awardNum of 1800, instead
                    // of a ReturnGetShopNum lookup.
                    DataManager.Instance.awardtype = AwardType.BuyGold;
                    DataManager.Instance.gunsp = 4;
                    DataManager.Instance.awardNum = 1800;
                    UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    // The flag is set before SetSaveData, so the saved state already shows today's
                    // claim.
                    DataManager.Instance.getDaliyFreeDiamond = true;
                    DataManager.Instance.SetSaveData();
                }
                break;

            case ItemIdEnum.MonthCard:
                // The month card hides its entry, adds 100 diamonds, sends a consume log, sets
                // isBuyMouthCard, increments getMouthCardCount, records the purchase time as a
                // tick string, saves, and opens the mouthCard award page.
                if (DataManager.Instance.isTest)
                {
                    Debug.Log("MonthCard");
                   transform.parent.gameObject.SetActive(false);
                    DataManager.Instance.diamondNum += 100;
                    GMGSDK.SendConsumeLog(true, 100, 1, (int)DataManager.Instance.myItem, 2);
                    DataManager.Instance.isBuyMouthCard = true;
                    DateTime nowTime = DateTime.Now;
                    // getMouthCardCount goes up on every purchase, so buying twice leaves it 2
                    // higher.
                    DataManager.Instance.getMouthCardCount++;
                    
                    string nowTimes = nowTime.Ticks.ToString();
                    // lastGetMouthAwardtime takes the tick string of DateTime.Now, captured just
                    // above.
                    DataManager.Instance.lastGetMouthAwardtime = nowTimes;
                    DataManager.Instance.SetSaveData();
                    DataManager.Instance.awardtype = AwardType.mouthCard;
                    UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                }
                else
                {
                    //购买
                    Payment.Instance.StartBuyItem(ItemIdEnum.MonthCard, ItemIdEnum.MonthCard, 17, (payResult) =>
                    {
                        DataManager.Instance.isPaying = false;
                        if (payResult)
                        {
                            Debug.Log("MonthCard");
                            transform.parent.gameObject.SetActive(false);
                            // The paid path adds the same 100 diamonds only after a successful
                            // payment.
                            DataManager.Instance.diamondNum += 100;
                            GMGSDK.SendConsumeLog(true, 100, 1, (int)DataManager.Instance.myItem, 2);
                            DataManager.Instance.isBuyMouthCard = true;
                            // The counter and tick time are updated before SetSaveData, so both
                            // are stored in the same save.
                            DataManager.Instance.getMouthCardCount ++ ;
                            DateTime nowTime = DateTime.Now;
                            string nowTimes = nowTime.Ticks.ToString();
                            DataManager.Instance.lastGetMouthAwardtime = nowTimes;
                            DataManager.Instance.SetSaveData();
                            DataManager.Instance.awardtype = AwardType.mouthCard;
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        }
                    });
                }
                break;
        }
    }
}
