/*
 * Shows the player's gold and diamond totals on a top bar and opens the currency shop when either
 * icon is tapped. Update copies both counts from DataManager every frame and toggles a red dot
 * from the daily free diamond flag. Both icons feed one click handler, which records the chosen
 * currency in DataManager.goldAndDiamond before calling SetGoldAndDiamendShop.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class TopPanel : MonoBehaviour
{
    public Button goldBtn;
    public Button DiamondBtn;
    public Text gold;
    public Text diamond;
    public EnumUIType UItype;
    public GameObject redPoint;

    // Use this for initialization
    void Start()
    {
        EventTriggerListener.Get(goldBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(DiamondBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    // Update is called once per frame
    void Update()
    {
        gold.text = System.Convert.ToString(DataManager.Instance.goldNum);
        diamond.text = System.Convert.ToString(DataManager.Instance.diamondNum);

        // The red dot stays visible until the daily free diamond has been claimed.
        if (DataManager.Instance.getDaliyFreeDiamond)
        {
            redPoint.SetActive(false);
        }
        else
        {
            redPoint.SetActive(true);
        }
    }

    void OnButtonClick(GameObject go, System.Object _args, params object[] _params)
    {
        // goldAndDiamond is set to 1 for the gold icon and 2 for the diamond icon, before the shop
        // opens.
        if (go == goldBtn.gameObject)
        {
            //点击Icon图标，进入金币或钻石商店界面

            DataManager.Instance.goldAndDiamond = 1;

            SetGoldAndDiamendShop();
        }

        if (go == DiamondBtn.gameObject)
        {
            //点击Icon图标，进入金币或钻石商店界面

            DataManager.Instance.goldAndDiamond = 2;

            SetGoldAndDiamendShop();


        }
    }

    //进入金币和钻石商店
    public void SetGoldAndDiamendShop()
    {
        // Nothing happens while isShopClick is false, which TurntablePanel keeps during a spin.
        // The shop is pushed onto uiPanels after this bar's panel (UItype) closes. If the
        // first-purchase diamond offer is unbought, GunsBag opens on top with Diamond0_99 as the
        // pay type.
        if (DataManager.Instance.isShopClick)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
            Singleton<UIManager>.mInstance.CloseUI(UItype);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldAndDiamondShopPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GoldAndDiamondShopPanel);

            //进入首充额外赠送
            if (!DataManager.Instance.isBuy_0_99_Diamond)
            {
                DataManager.Instance.myPayType = PayType.Diamond0_99;
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunsBag);
                DataManager.Instance.uiPanels.Add(EnumUIType.GunsBag);

                //IOS数据收集
                GMGSDK.SendPageLog(false, "GoldAndDiamondShopPanel", "GunsBag", "next");
            }

        }
    }
}
