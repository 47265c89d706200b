/*
 * Level-up screen. On Start it shows the reward for the player's current level: it grants gold or
 * diamonds directly or preselects an unlocked gun, and offers a jump to the gun store. OnEnable
 * pushes this panel onto DataManager.uiPanels and registers SetBack with UIManager. SetGo and
 * SetBack pop it again before opening the next panel, and from level 4 onward back may open a gun
 * purchase offer.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UpgradePanel : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it stays null until Start has run.
    /// </summary>
    public static UpgradePanel instace;
    public Button backBtn;
    public Button goBtn;
    public Text tip;
    public Text Lv;


    public List<GameObject> gunImages;


    public Transform gride;

    private GameObject obj;
    private GameObject obj1;
    // Use this for initialization
    void Start()
    {
        instace = this;
        
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(goBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        ShowRoleLevelUnlockAwrd();
    }


    void OnButtonClick(GameObject go, System.Object _args, params object[] _params)
    {
        if (go == backBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
            SetBack();
        }

        if (go == goBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetGo();
        }
    }

    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
    }

    /// <summary>
    /// Pushes this panel so SetBack and SetGo can remove it. SetBack is also the UIManager back
    /// action until OnDisable.
    /// </summary>
    void OnEnable()
    {
        DataManager.Instance.uiPanels.Add(EnumUIType.UpdratePanel);
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }

    //跳转GunStore面板
    public void SetGo()
    {
        // Set before the store opens, so the flag is already true when GunStorePagePanel is shown.
        DataManager.Instance.UpgradeToGunStore = true;

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.UpdratePanel);
        DataManager.Instance.uiPanels.Remove(EnumUIType.UpdratePanel);

        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunStorePagePanel);

        DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);

        //IOS数据收集
        GMGSDK.SendPageLog(false, "UpdratePanel", "GunStorePagePanel", "next");
    }

    //返回
    public void SetBack()
    {
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.UpdratePanel);
        DataManager.Instance.uiPanels.Remove(EnumUIType.UpdratePanel);
        // After this panel's entry is removed, the panel now on top of uiPanels is reopened.
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);

        // From level 4, the flash gun offer opens while that gun is unbought. Once it is bought,
        // the manic gun offer opens if that gun is unbought; if both are owned nothing extra
        // opens. GunsBag is not pushed onto uiPanels here.
        if (DataManager.Instance._savePlayers.level >= 4)
        {
                if (!DataManager.Instance.isBuyFlashGun)
                {
                    DataManager.Instance.myPayType = PayType.FlashCatGun;
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunsBag);
                }
            else if (!DataManager.Instance.isBuyManicGun)
            {
                DataManager.Instance.myPayType = PayType.ManicGun;
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunsBag);
            }
        }


        //IOS数据收集
        GMGSDK.SendPageLog(false, "UpdratePanel", DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1] + "", "next");
    }

    //角色等级开放展示
    public void ShowRoleLevelUnlockAwrd()
    {
        // Images from an earlier call are destroyed first, so the grid shows only the current
        // level's reward.
        if (gunImages != null)
        {
            for (int i = 0; i < gunImages.Count; i++)
            {
                Destroy(gunImages[i]);
            }
            gunImages.Clear();
        }
        // The go button is shown by default and hidden again in the gold and diamond cases.
        goBtn.gameObject.SetActive(true);

        // Levels 2, 4 and 6 add 100 gold, 300 gold and 30 diamonds. The other listed levels set
        // selectGunid and show gun images whose gunsImg index differs from the id; for example,
        // level 3 selects gun 9 but shows gunsImg[10]. Levels 8 and 15 show two images. A level
        // not listed leaves tip and selectGunid unchanged and creates no new image.
        switch (DataManager.Instance._savePlayers.level)
        {
            case 3:
                tip.text = "You Can Use!";
                DataManager.Instance.selectGunid = 9;
                obj = TaskManager.instence.CrateGunImage(TaskManager.instence.gunsImg[10], gride);
                break;
            case 2:
                tip.text = "Congratulations on getting 100 Golds!";
                goBtn.gameObject.SetActive(false);
                obj = TaskManager.instence.CrateGunImage(TaskManager.instence.gold[0], gride);
                // Currency is added each time this method runs at this level, and SetSaveData
                // below stores it.
                DataManager.Instance.goldNum += 100;
                break;
            case 4:
                tip.text = "Congratulations on getting 300 Golds!";
                goBtn.gameObject.SetActive(false);
                obj = TaskManager.instence.CrateGunImage(TaskManager.instence.gold[1], gride);
                DataManager.Instance.goldNum += 300;
                break;
            case 5:
                tip.text = "You Can Use!";
                DataManager.Instance.selectGunid = 2;
                obj = TaskManager.instence.CrateGunImage(TaskManager.instence.gunsImg[3], gride);
                break;
            case 6:
                tip.text = "Congratulations on getting 30 Diamonds!";
                goBtn.gameObject.SetActive(false);
                obj = TaskManager.instence.CrateGunImage(TaskManager.instence.diamond[0], gride);
                DataManager.Instance.diamondNum += 30;
                break;
            case 7:
                tip.text = "You Can Use!";
                DataManager.Instance.selectGunid = 14;
                obj = TaskManager.instence.CrateGunImage(TaskManager.instence.gunsImg[2], gride);
                break;
            case 8:
                tip.text = "You Can Use!";
                DataManager.Instance.selectGunid = 6;
                obj = TaskManager.instence.CrateGunImage(TaskManager.instence.gunsImg[14], gride);
                obj1 = TaskManager.instence.CrateGunImage(TaskManager.instence.gunsImg[6], gride);
                break;
            case 9:
                tip.text = "You Can Use!";
                DataManager.Instance.selectGunid = 4;
                obj = TaskManager.instence.CrateGunImage(TaskManager.instence.gunsImg[8], gride);
                break;
            case 10:
                DataManager.Instance.selectGunid = 13;
                tip.text = "You Can Use!";
                obj = TaskManager.instence.CrateGunImage(TaskManager.instence.gunsImg[4], gride);
                break;
            case 11:
                DataManager.Instance.selectGunid = 11;
                tip.text = "You Can Use!";
                obj = TaskManager.instence.CrateGunImage(TaskManager.instence.gunsImg[13], gride);
                break;
            case 12:
                DataManager.Instance.selectGunid = 3;
                tip.text = "You Can Use!";
                obj = TaskManager.instence.CrateGunImage(TaskManager.instence.gunsImg[0], gride);
                break;
            case 13:
                DataManager.Instance.selectGunid = 5;
                tip.text = "You Can Use!";
                obj = TaskManager.instence.CrateGunImage(TaskManager.instence.gunsImg[9], gride);
                break;
            case 14:
                DataManager.Instance.selectGunid = 8;
                tip.text = "You Can Use!";
                obj = TaskManager.instence.CrateGunImage(TaskManager.instence.gunsImg[5], gride);
                break;

            case 15:
                DataManager.Instance.selectGunid = 12;
                tip.text = "You Can Use!";
                obj = TaskManager.instence.CrateGunImage(TaskManager.instence.gunsImg[1], gride);
                obj1 = TaskManager.instence.CrateGunImage(TaskManager.instence.gunsImg[11], gride);
                break;
        }
        Lv.text = "Lv." + DataManager.Instance._savePlayers.level;

        // Saving follows the switch so currency or gun selection changes are stored.
        DataManager.Instance.SetSaveData();

        // Only images that exist are tracked, so the next call can destroy them.
        if (obj != null)
        {
            gunImages.Add(obj);
        }
        if (obj1 != null)
        {
            gunImages.Add(obj1);
        }
    }
}
