/*
 * Shows the upgrade screen for the gun whose id is in DataManager.selectGunid. Start reads that id
 * and its saved level, and every Update redraws the price, level, stats and per-level text from
 * ConfigData and the inspector-set guns array, then ticks a one-second click cooldown. The back,
 * change, upgrade and skin buttons all go through OnButtonClick. Navigation treats
 * DataManager.uiPanels as a stack of open panels: SetChange and SetSKin push the panel they open,
 * and SetBack pops the top and reopens the one beneath it. While the panel is enabled, SetBack is
 * also registered in UIManager.PanelAction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GunUpgradePanel : MonoBehaviour
{
    public Button backBtn, changeBtn, upgradeBtn, skinBtn;

    public int curGunLV;

    /// <summary>
    /// Inspector-authored entries, one per displayable gun. SetShowGunInfo picks the entry whose
    /// gunId equals the selected id and hides the models of all the others.
    /// </summary>
    public gunInfo[] guns = new gunInfo[12];

    public GameObject effectgame;

    [System.Serializable]
    public class gunInfo
    {
        public int gunId;
        public Sprite gunName;
        public string jieshao;
        /// <summary>
        /// Per-level text rows. SetShowGunInfo copies the four strings from the row whose gunLV
        /// equals the current level.
        /// </summary>
        public gunMess[] gunmess;
        public GameObject gun;
        public GameObject[] gunMaterial;
    }

    [System.Serializable]
    public class gunMess
    {
        public int gunLV;
        public string guninfo1;
        public string guninfo2;
        public string guninfo3;
        public string guninfo4;
    }

    public Image gunNameImg;

    public Text gunLV, gunDemage, gunBulletNum, jieshao, gunInfos1, gunInfos2, gunInfos3, gunInfos4;

    public TeachStep teachStep;
        
    private int gunId;

    private int index;

    public Text payNum;

    public Image payImg;

    public Sprite[] paySp;

    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.5f);
    }

    void Start()
    {
        StartCoroutine(WaitTime());
        index = DataManager.Instance._savePlayers.gunLan;
        gunId = DataManager.Instance.selectGunid;
        // Here haveGuns is indexed by gunId as a position, whereas SetShowGunInfo also scans it by
        // the stored gunId field.
        curGunLV = DataManager.Instance._savePlayers.haveGuns[gunId].gunLevel;
        // These costs are captured once, for the level at Start time; SetShowGunInfo reads
        // ConfigData afresh each frame instead.
        payGold = ConfigData.Instance().gunConfigData[gunId][curGunLV].costCoin;
        payDiamond = ConfigData.Instance().gunConfigData[gunId][curGunLV].costDiamond;

        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(changeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(upgradeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(skinBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

    }

    void Update()
    {
        // Because this redraws every frame, a level change made elsewhere appears without an
        // explicit refresh call.
        SetShowGunInfo();
        WaitForTimeDOClick();
    }

    void OnEnable()
    {
        effectgame.SetActive(false);
        // Registers SetBack so UIManager can trigger it while this panel is shown; OnDisable
        // removes it again.
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
        DataManager.Instance.ADPos = -2;
    }

    void OnDisable()
    {
        // The count check only skips Remove on an empty list. Remove on a list that lacks SetBack
        // simply does nothing.
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        
    }


    public void SetShowGunInfo()
    {
        // A positive coin cost wins and uses paySp[0]. Otherwise a positive diamond cost uses
        // paySp[1], and both costs at zero shows Free. Full is reached only when a cost is
        // negative. This block reads curGunLV before the refresh below, so a new level shows in
        // the price one frame later.
        if (ConfigData.Instance().gunConfigData[gunId][curGunLV].costCoin > 0)
        {
            payNum.text = string.Empty + ConfigData.Instance().gunConfigData[gunId][curGunLV].costCoin;
            payImg.sprite = paySp[0];
        } else if (ConfigData.Instance().gunConfigData[gunId][curGunLV].costDiamond > 0)
        {
            payNum.text = string.Empty + ConfigData.Instance().gunConfigData[gunId][curGunLV].costDiamond;
            payImg.sprite = paySp[1];
        } else if (ConfigData.Instance().gunConfigData[gunId][curGunLV].costCoin == 0 && ConfigData.Instance().gunConfigData[gunId][curGunLV].costDiamond == 0)
        {
            payNum.text = "Free";
            payImg.sprite = paySp[0];
        } else
        {
            payNum.text = "Full";
            payImg.sprite = paySp[0];
        }


        if (gunId >= 0)
        {
            curGunLV = DataManager.Instance._savePlayers.haveGuns[gunId].gunLevel;

            int curlv = curGunLV;
            // Matches entries on their gunId field rather than on position. If several entries
            // match, the last one sets the label and curlv.
            for (int j = 0; j < DataManager.Instance._savePlayers.haveGuns.Length; j++)
            { 
                if (DataManager.Instance._savePlayers.haveGuns[j].gunId == gunId)
                {
                    curlv = DataManager.Instance._savePlayers.haveGuns[j].gunLevel;
                    gunLV.text = curlv + string.Empty;
                }
            }
         
            for (int i = 0; i < guns.Length; i++)
            {
                if (gunId == guns[i].gunId)
                {
                    gunNameImg.sprite = guns[i].gunName;
                    // For ids 4, 5 and 9, damage is shown as damage*bulletMaxNum text. For
                    // example, damage 20 with 6 bullets displays "20*6"; other guns show the
                    // damage alone.
                    if (gunId == 4 || gunId == 5 || gunId == 9)
                    {
                        gunDemage.text = ConfigData.Instance().gunConfigData[gunId][curlv].damage + "*" + ConfigData.Instance().gunConfigData[gunId][curlv].bulletMaxNum;
                    } else
                    {
                        gunDemage.text = ConfigData.Instance().gunConfigData[gunId][curlv].damage + string.Empty;
                    }
                    gunBulletNum.text = ConfigData.Instance().gunConfigData[gunId][curlv].bulletMaxNum + string.Empty;
                    jieshao.text = guns[i].jieshao;
                    // If no row has a gunLV equal to curlv, the four info texts keep whatever they
                    // showed before.
                    for (int j = 0; j < guns[i].gunmess.Length; j++)
                    {
                        if (curlv == guns[i].gunmess[j].gunLV)
                        {
                            gunInfos1.text = guns[i].gunmess[j].guninfo1;
                            gunInfos2.text = guns[i].gunmess[j].guninfo2;
                            gunInfos3.text = guns[i].gunmess[j].guninfo3;
                            gunInfos4.text = guns[i].gunmess[j].guninfo4;
                        }
                    }
                    guns[i].gun.SetActive(true);
                }
                else
                {
                    guns[i].gun.SetActive(false);
                }
            }
        }
    }

    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Back plays no sound here because SetBack plays the menu clip itself.
        if (go == backBtn.gameObject)
        {
            SetBack();
        } else if (go == changeBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetChange();
        } else if (go == upgradeBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetUpgrade();
        } else if (go == skinBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetSKin();
        }
    }

    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
        // Closes the top entry of uiPanels, pops it, then reopens the new top. The list therefore
        // needs at least two entries; with only one, the index after removal is -1 and the list
        // indexer throws.
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1], null);

    }
    // 每次点击的间隔时间为1秒
    public bool isClick;

    public float disappearTime;

    private int payGold, payDiamond;

    public void WaitForTimeDOClick()
    {
        // This countdown drives the click gate. While time remains it drops by the frame time and
        // isClick stays false; at zero or below it clamps to 0 and sets isClick true. For example,
        // after SetUpgrade sets 1, about 60 frames pass at 60 frames per second before isClick is
        // true again.
        if (disappearTime > 0)
        {
            disappearTime -= Time.deltaTime;
            isClick = false;
        }
        else
        {
            disappearTime = 0;
            isClick = true;
        }
    }

    public void SetUpgrade()
    {
        if (isClick)
        {
            // Starts the one-second lockout first, so repeated taps within that second are
            // ignored.
            disappearTime = 1;
            if (curGunLV < 8)
            {
            }
        }
    }

    IEnumerator WaitForTiem()
    {
        // Hides the effect object one second after the coroutine starts; OnEnable also hides it
        // whenever the panel opens.
        yield return new WaitForSeconds(1);
        effectgame.SetActive(false);

    }

    public void SetChange()
    {
        // Closes this panel by type rather than by stack top, then pushes the store panel so that
        // its back action can pop it.
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunUpgradePanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunStorePagePanel, null);
        DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
    }

    public void SetSKin()
    {
        // Same pattern as SetChange, with the skin panel pushed onto uiPanels.
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunUpgradePanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunSkinPanel, null);
        DataManager.Instance.uiPanels.Add(EnumUIType.GunSkinPanel); 
    }

}
