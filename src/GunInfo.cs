/*
 * Drives one gun entry in a shop list. Each frame SetInit reads the saved have and use flags for
 * gunId and shows exactly one state: the equipped marker, the use button, the gold unlock button,
 * or the gold and diamond buy buttons together. The buy methods check the balance, deduct the
 * price, mark the gun as owned in save data, save, and open the award panel with awardtype GetGun
 * and gunsp set to this gunId. When funds are short they only set
 * DataManager.Instance.goldAndDiamond.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GunInfo : MonoBehaviour {
    public GunType mGunState;
    /// <summary>
    /// 枪的ID
    /// </summary>
    public int gunId;

    public Button gunUse;
    public Button gunGoldBuy;
    public Button gunDiamondBuy;
    public Button gunGoldBuyClock;

    public int goldPrice;
    public int diamondPrice;

    public GameObject equipped;

    /// <summary>
    /// For a gun not yet owned, false shows the unlock button and true shows both buy buttons.
    /// </summary>
    public bool isUnClockGoldBuy;

    public bool isAlreadyBuy;

    public bool isUse;

    private void Start() {

        EventTriggerListener.Get(gunGoldBuyClock.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunDiamondBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunGoldBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunUse.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    private void Update() {
        // Polling every frame means the buttons follow save-data changes made anywhere, and a
        // purchase made here shows up on the next frame.
        SetInit();
    }

    public void SetInit() {
        // gunId indexes haveGuns directly, so it must be in range for that collection.
        isAlreadyBuy = DataManager.Instance._savePlayers.haveGuns[gunId].isHave;

        isUse = DataManager.Instance._savePlayers.haveGuns[gunId].isUse;

        // isUse is tested before isAlreadyBuy, so an equipped gun shows the equipped marker
        // instead of the use button.
        if (isUse) {
            gunGoldBuyClock.gameObject.SetActive(false);
            gunDiamondBuy.gameObject.SetActive(false);
            gunUse.gameObject.SetActive(false);
            gunGoldBuy.gameObject.SetActive(false);
            equipped.SetActive(true);
        } else if (isAlreadyBuy) {
            gunGoldBuyClock.gameObject.SetActive(false);
            gunDiamondBuy.gameObject.SetActive(false);
            gunUse.gameObject.SetActive(true);
            gunGoldBuy.gameObject.SetActive(false);
            equipped.SetActive(false);
        } else if (!isUnClockGoldBuy) {
            gunGoldBuyClock.gameObject.SetActive(true);
            gunDiamondBuy.gameObject.SetActive(false);
            gunUse.gameObject.SetActive(false);
            gunGoldBuy.gameObject.SetActive(false);
            equipped.SetActive(false);
        } else {
            gunGoldBuyClock.gameObject.SetActive(false);
            gunDiamondBuy.gameObject.SetActive(true);
            gunUse.gameObject.SetActive(false);
            gunGoldBuy.gameObject.SetActive(true);
            equipped.SetActive(false);
        }
    }

    private void OnButtonClick(GameObject go, object _args, params object[] _params) {
        //为金币解锁
        if (go == gunGoldBuyClock.gameObject) {
            SetUnclock();

        }
        //用金币购买枪
        if (go == gunGoldBuy.gameObject) {
            // Buy buttons play clip 3 and the use button plays clip 1; gold buy and use also call
            // ClossGuide first.
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
            DataManager.Instance.ClossGuide();
            SetGoldBuy();
        }
        //用钻石购买枪
        if (go == gunDiamondBuy.gameObject) {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
            SetDiamondBuy();
        }
        if (go == gunUse.gameObject) {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            DataManager.Instance.ClossGuide();
            SetUse();
        }
    }

    /// <summary>
    /// 金币购买枪
    /// </summary>
    public void SetGoldBuy() {
        // A purchase goes through when the balance minus the price is not negative. For example,
        // 500 gold against a price of 500 buys and leaves 0, while a price of 600 goes to the else
        // branch.
        if ((DataManager.Instance.goldNum - goldPrice) >= 0) {

            //已拥有枪
            isAlreadyBuy = true;
            //玩家的金币减去一定数目
            DataManager.Instance.goldNum -= goldPrice;
            //保存数据
            DataManager.Instance._savePlayers.haveGuns[gunId].isHave = true;
            // isHave is set before SetSaveData so that the saved data records the new gun.
            DataManager.Instance.SetSaveData();
            DataManager.Instance.awardtype = AwardType.GetGun;
            DataManager.Instance.gunsp = gunId;
            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
        } else {
            //打开金币不足面板
            DataManager.Instance.goldAndDiamond = 1;

        }
    }
    /// <summary>
    /// 钻石购买枪
    /// </summary>
    public void SetDiamondBuy() {
        // Same affordability rule as SetGoldBuy, applied to the diamond balance and diamondPrice.
        if ((DataManager.Instance.diamondNum - diamondPrice) >= 0) {
            //已拥有枪
            isAlreadyBuy = true;
            //玩家的钻石数减去一定数目
            DataManager.Instance.diamondNum -= diamondPrice;
            //保存数据
            DataManager.Instance._savePlayers.haveGuns[gunId].isHave = true;
            // Saved only after the diamonds are deducted and isHave is set, so both changes are
            // written together.
            DataManager.Instance.SetSaveData();
            DataManager.Instance.awardtype = AwardType.GetGun;
            DataManager.Instance.gunsp=gunId;
            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);

        } else {
            //打开钻石不足面板
            DataManager.Instance.goldAndDiamond = 2;
        }

    }

    public void SetUnclock() {

    }

    public void SetUse() {

    }
}
