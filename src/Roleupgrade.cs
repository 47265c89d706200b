/*
 * Drives the character upgrade screen. It shows the current level's life, gun skill and recovery
 * skill next to the values for the next level, all read from roleConfigData[0] indexed by
 * curRoleLV, and lets the player turn the character model by dragging. Update refreshes the price
 * label every frame and runs the one-second click cooldown that SetRoleUpgrade checks. SetBack,
 * which is also registered in UIManager.PanelAction while the panel is enabled, treats
 * DataManager.uiPanels as a stack: it closes the top panel and reopens the one below.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Roleupgrade : MonoBehaviour
{

    public Button upgradeBtn;
    public Button backBtn;
    public GameObject[] bloods;
    /// <summary>
    /// Row index into roleConfigData[0]. Reads of curRoleLV + 1 are limited to curRoleLV at most
    /// 11, so rows up to index 12 must exist.
    /// </summary>
    public int curRoleLV;
    public int life;
    /// <summary>
    /// As SetRoleInit reads them, 0 means the first skill is locked and 1 means it is unlocked.
    /// </summary>
    public int isUnclock1;
    public int isUnclock2;
    public int curGunLV;

    public GameObject bloodBG;
    public GameObject skill1;
    public GameObject skill2;
    public GameObject upInfo;

    public SlideEventTrigger slideEventTrigger;
    public Text beforLife;
    public Text beforM134;
    public Text beforRecover;
    public Text upLife;
    public Text upM134;
    public Text upRecover;

    public GameObject efectGameobj;
    public Transform role;
    public Text PayNum;
    public Image PayImg;
    public Sprite[] PaySp;
    /// <summary>
    /// False during the cooldown after an accepted upgrade press; WaitForTimeDOClick sets it from
    /// disappearTime every frame.
    /// </summary>
    public bool isClick;
    /// <summary>
    /// Seconds of cooldown left. SetRoleUpgrade sets it to 1 and WaitForTimeDOClick counts it down.
    /// </summary>
    public float disappearTime;


    void Start()
    {
        SetRoleInit();

        // A horizontal drag turns the model; a vertical drag goes to OnClickMoveY.
        slideEventTrigger.setMoveAction(OnClickMoveX, OnClickMoveY);
        EventTriggerListener.Get(upgradeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void Update()
    {
        // The cooldown must tick every frame, so it runs here before the price label is refreshed.
        WaitForTimeDOClick();
        // Coin cost takes precedence over diamond cost. A row with costCoin 0 and costDaimond 50
        // shows 50 with the second sprite; a row with both costs zero shows Free.
        if (ConfigData.Instance().roleConfigData[0][curRoleLV].costCoin > 0)
        {
            PayNum.text = "" + ConfigData.Instance().roleConfigData[0][curRoleLV].costCoin;
            PayImg.sprite = PaySp[0];
        }
        else if (ConfigData.Instance().roleConfigData[0][curRoleLV].costDaimond > 0)
        {
            PayNum.text = "" + ConfigData.Instance().roleConfigData[0][curRoleLV].costDaimond;
            PayImg.sprite = PaySp[1];
        }
        else if (ConfigData.Instance().roleConfigData[0][curRoleLV].costCoin == 0 && ConfigData.Instance().roleConfigData[0][curRoleLV].costDaimond == 0)
        {
            PayNum.text = "Free";
            PayImg.sprite = PaySp[0];
        }
        else
        {
            PayNum.text = "Full";
            PayImg.sprite = PaySp[0];
        }
    }
    public void OnClickMoveX(float coefficient)
    {
        Vector2 mouseDelta = Vector2.zero;
        mouseDelta.x = coefficient;

        // Turns the model about its Y axis by half the drag amount, opposite to the drag, so a
        // drag of 10 turns it by -5 degrees.
        role.Rotate(new Vector3(0, -mouseDelta.x, 0) * 0.5f);

    }
    public void OnClickMoveY(float coefficient)
    {
        Vector2 mouseDelta = Vector2.zero;
        mouseDelta.y = coefficient;

        role.Rotate(new Vector3(0, 0, 0) * 0.5f);
    }
    public void SetRoleInit()
    {
        // At the level limit, read from row 1 of the table, the next-level info panel is hidden.
        if (curRoleLV == ConfigData.Instance().roleConfigData[0][1].levelLimit)
        {
            upInfo.SetActive(false);
        }

        // Current-level values come from row curRoleLV. Next-level values come from row curRoleLV
        // + 1 and are read only while curRoleLV is at most 11.
        life = ConfigData.Instance().roleConfigData[0][curRoleLV].life;
        isUnclock1 = ConfigData.Instance().roleConfigData[0][curRoleLV].Skill0UnLock;
        isUnclock2 = ConfigData.Instance().roleConfigData[0][curRoleLV].Skill1UnLock;
        // First skill locked: show the lock and, if the next level unlocks it, preview the gun
        // damage for that level.
        if (isUnclock1 == 0)
        {
            skill1.SetActive(true);
            beforM134.text = "UnClock";
            if (curRoleLV <= 11)
            {
                if (ConfigData.Instance().roleConfigData[0][curRoleLV + 1].Skill0UnLock == 1)
                {
                    // Gun stats come from the gunConfigData table for the last haveGuns entry,
                    // with rows indexed by role level.
                    upM134.text = "" + ConfigData.Instance().gunConfigData[DataManager.Instance._savePlayers.haveGuns.Length - 1][curRoleLV + 1].damage;
                }
                else
                {
                    upM134.text = "UnClock";
                }

            }

        }
        else
        {
            skill1.SetActive(false);

            beforM134.text = "" + ConfigData.Instance().gunConfigData[DataManager.Instance._savePlayers.haveGuns.Length - 1][curRoleLV].damage;
            // With the skill unlocked, the last owned gun's level is set to the role level and
            // saved, so that gun follows the role's level.
            DataManager.Instance._savePlayers.haveGuns[DataManager.Instance._savePlayers.haveGuns.Length - 1].gunLevel = curRoleLV;
            DataManager.Instance.SetSaveData();
            if (curRoleLV <= 11)
            {

                upM134.text = "" + ConfigData.Instance().gunConfigData[DataManager.Instance._savePlayers.haveGuns.Length - 1][curRoleLV + 1].damage;
            }
        }
        // The second skill follows the same pattern with HpAdd values, but its next-level preview
        // is guarded by levelLimit.
        if (isUnclock2 == 0)
        {
            skill2.SetActive(true);
            beforRecover.text = "UnClock";
            if (curRoleLV <= ConfigData.Instance().roleConfigData[0][1].levelLimit)
            {
                if (ConfigData.Instance().roleConfigData[0][curRoleLV + 1].Skill1UnLock == 1)
                {
                    upRecover.text = "" + ConfigData.Instance().roleConfigData[0][curRoleLV + 1].HpAdd;
                }
                else
                {
                    upRecover.text = "UnClock";
                }

            }
        }
        else
        {
            skill2.SetActive(false);
            beforRecover.text = "" + ConfigData.Instance().roleConfigData[0][curRoleLV].HpAdd;
            if (curRoleLV <= 11)
            {
                upRecover.text = "" + ConfigData.Instance().roleConfigData[0][curRoleLV + 1].HpAdd;

            }

        }

        // The extra blood background is turned on only when life is above 3.
        if (life > 3)
        {
            bloodBG.SetActive(true);
        }
        beforLife.text = life + "";
        if (curRoleLV <= 11)
        {
            upLife.text = ConfigData.Instance().roleConfigData[0][curRoleLV + 1].life + "";

        }


    }

    void OnEnable()
    {
        efectGameobj.SetActive(false);
        // SetBack is registered with UIManager while the panel is enabled and removed again in
        // OnDisable, so UIManager can invoke the same back action.
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }
     void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {

            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);

        }
    }
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == upgradeBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetRoleUpgrade();
        }
        if (go == backBtn.gameObject)
        {
           
            SetBack();
        }
    }
    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);

        // Stack-style back: closes the last panel in uiPanels, removes it, then opens the new last
        // entry. This needs at least two entries.
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }
    public void WaitForTimeDOClick()
    {
        if (disappearTime > 0)
        {
            // Counts down by frame time. Any frame with time left keeps clicks blocked, and the
            // first frame at or below zero re-enables them.
            disappearTime -= Time.deltaTime;
            isClick = false;
        }
        else
        {
            disappearTime = 0;
            isClick = true;
        }
    }
    public void SetRoleUpgrade()
    {
        if (isClick)
        {
            // The one-second cooldown starts even when the level is at 12 or funds are short, so
            // repeated presses are ignored for a second.
            disappearTime = 1f;
            if (curRoleLV < 12)
            {
                int costCoin = ConfigData.Instance().roleConfigData[0][curRoleLV].costCoin;
                int costDaimond = ConfigData.Instance().roleConfigData[0][curRoleLV].costDaimond;
                // Both balances must cover this row's costs. For example, 300 gold against
                // costCoin 200 with costDaimond 0 passes.
                if ((DataManager.Instance.goldNum - costCoin) >= 0 && (DataManager.Instance.diamondNum - costDaimond) >= 0)
                {
                    SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[4]);
                    efectGameobj.SetActive(true);
                    SetRoleInit();

                    StartCoroutine(WaitForTiem());
                }
                else
                {
                    // Short of gold or diamonds: opens the shop on top and pushes it onto
                    // uiPanels, so the stack-style back can close it.
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldAndDiamondShopPanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.GoldAndDiamondShopPanel);

                }
            }
        }
    }
    /// <summary>
    /// Hides the upgrade effect one second after it was shown.
    /// </summary>
    IEnumerator WaitForTiem()
    {
        yield return new WaitForSeconds(1f);
        efectGameobj.SetActive(false);
    }
}
