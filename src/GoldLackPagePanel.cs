/*
 * Shows an offer to buy either gold or diamonds, chosen by DataManager.Instance.isGoldLack. On
 * buy, it either grants the pack at once in test mode or goes through
 * Payment.Instance.StartBuyItem, and on success it replaces this panel with the award panel. While
 * enabled it registers SetBack in UIManager.mInstance.PanelAction and takes it out again on
 * disable, so the owner of that list can close the panel. Every close and open is paired with a
 * matching change to DataManager.Instance.uiPanels, so that list keeps matching what UIManager
 * shows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GoldLackPagePanel : MonoBehaviour {
    public Button backBtn;
    public Button buyBtn;
    public GameObject goldImg;
    public GameObject diamondImg;
    public Text price;

    private void Start() {
        // Both buttons share one handler, which tells them apart by comparing the clicked
        // GameObject.
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(buyBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }
    private void OnButtonClick(GameObject go, object _args, params object[] _params) {
        if (go == backBtn.gameObject) {
            SetBack();
        }
        if (go == buyBtn.gameObject) {
            SetBuy();
        }
    }

    private void OnEnable() {
        // Init runs on every enable rather than once, so the icons follow the current isGoldLack
        // value each time the panel reopens.
        Init();
        UIManager.mInstance.PanelAction.Add(SetBack);
    }

    private void Init() {
        if (DataManager.Instance.isGoldLack) {
            goldImg.SetActive(true);
            diamondImg.SetActive(false);
            // Both branches set the same price text; only the gold and diamond icons differ.
            price.text = "$ 11.99";
        } else {
            goldImg.SetActive(false);
            diamondImg.SetActive(true);
            price.text = "$ 11.99";
        }
    }

    private void OnDisable() {
        // The Count check skips the Remove call when the action list is already empty.
        if (UIManager.mInstance.PanelAction.Count > 0) {
            UIManager.mInstance.PanelAction.Remove(SetBack);
        }
    }
    public void SetBack() {
        // The game is unpaused before closing, and the uiPanels entry is removed so the panel list
        // matches the screen.
        TimeScale.SetPause(false);
        UIManager.mInstance.CloseUI(EnumUIType.GoldLackPagePanel);
        DataManager.Instance.uiPanels.Remove(EnumUIType.GoldLackPagePanel);
    }
    public void SetBuy() {

        // isGoldLack chooses the pack: gold gives item JinBi150000, award BuyGold and gunsp 5;
        // diamonds give Zuanshi1500, BuyDiamond and gunsp 2. In both cases isTest runs the success
        // steps directly without payment.
        if (DataManager.Instance.isGoldLack) {
            if (DataManager.Instance.isTest) {
                UIManager.mInstance.CloseUI(EnumUIType.GoldLackPagePanel);
                DataManager.Instance.uiPanels.Remove(EnumUIType.GoldLackPagePanel);
                DataManager.Instance.awardtype = AwardType.BuyGold;
                DataManager.Instance.gunsp = 5;
                // The award type, gunsp and awardNum are all set before OpenUI, so they are
                // already in place when the award panel is opened.
                DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.JinBi150000);
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
            } else {
                // The callback clears isPaying whatever the result. On failure nothing is granted
                // and this panel stays open.
                Payment.Instance.StartBuyItem(ItemIdEnum.JinBi150000, ItemIdEnum.JinBi, 17, (bool payResult) => {
                    DataManager.Instance.isPaying = false;

                    if (payResult) {
                        UIManager.mInstance.CloseUI(EnumUIType.GoldLackPagePanel);
                        DataManager.Instance.uiPanels.Remove(EnumUIType.GoldLackPagePanel);
                        DataManager.Instance.awardtype = AwardType.BuyGold;
                        DataManager.Instance.gunsp = 5;
                        DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.JinBi150000);
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    }
                });
            }
        } else {
            if (DataManager.Instance.isTest)
            {
                UIManager.mInstance.CloseUI(EnumUIType.GoldLackPagePanel);
                DataManager.Instance.uiPanels.Remove(EnumUIType.GoldLackPagePanel);
                DataManager.Instance.awardtype = AwardType.BuyDiamond;
                DataManager.Instance.gunsp = 2;
                DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.Zuanshi1500);
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                // Only diamond purchases add to TaskManager.instence.curGetDiamondNum; the gold
                // path leaves it unchanged.
                TaskManager.instence.curGetDiamondNum++;
            }
            else
            {
                Payment.Instance.StartBuyItem(ItemIdEnum.Zuanshi1500, ItemIdEnum.ZuanShi, 17, (bool payResult) => {
                    DataManager.Instance.isPaying = false;

                    if (payResult)
                    {
                        UIManager.mInstance.CloseUI(EnumUIType.GoldLackPagePanel);
                        DataManager.Instance.uiPanels.Remove(EnumUIType.GoldLackPagePanel);
                        DataManager.Instance.awardtype = AwardType.BuyDiamond;
                        DataManager.Instance.gunsp = 2;
                        DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.Zuanshi1500);
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        // Same counter step as the test path, done only after a successful
                        // payment.
                        TaskManager.instence.curGetDiamondNum++;
                    }
                });
            }
        }
    }
}
