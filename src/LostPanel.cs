/*
 * Defeat screen. On enable it pushes itself onto uiPanels, shows an ad chosen by the passed-level
 * count, plays a sound, sends a game-over log and animates the lost graphic. Clicks are ignored
 * for two seconds. Start fills in the score texts and the discounted recommended gun. Every exit
 * button ends in OnClickExitSure: it unpauses, marks the game failed, loads the "Clear" scene
 * behind the loading panel, then opens the gun store or the level chooser depending on
 * isJumpRoleUpadte.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LostPanel : MonoBehaviour
{
    public Button returnBtn;
    public Button upgradeBtn;
    public Button gunsBtn;
    public Button gdBtn;
    public Text headKillnum;
    public Text nomoreKillnum;
    public Text totalScore;
    public int score;
    public Transform lost;
    public Vector3 posLost;
    /// <summary>
    /// Reset to false on enable and set true by WaitForClick after 2 seconds; OnButtonClick ignores
    /// every button until then.
    /// </summary>
    public bool isclick = false;
    public Image gun;
    public Text price;
    //判断是否跳转养成
    private bool isJumpRoleUpadte = false;
    //判断是否跳转养成商店
    private bool isJumpGunShop = false;

    private void Start()
    {
        //加载推广数据
        PromotionManager.instance.LoadData();
        // Start runs once per object, so these flags and the score texts below are not refreshed
        // on later enables.
        isJumpGunShop = false;
        isJumpRoleUpadte = false;
        EventTriggerListener.Get(returnBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(upgradeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunsBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // For example, HeadKillNum 3 with headKillScor 100, plus score 50 with nomoreKillNum 5,
        // gives 300 + 250 = 550.
        score = DataManager.Instance.HeadKillNum * DataManager.Instance.headKillScor +
            DataManager.Instance.score * DataManager.Instance.nomoreKillNum;
        nomoreKillnum.text = DataManager.Instance.nomoreKillNum + "";
        headKillnum.text = DataManager.Instance.HeadKillNum + "";
        totalScore.text = score + "";

        gun.sprite = DataManager.Instance.reconmendGun[DataManager.Instance.disCountGunIndex].gunImg;

        // The price shown is the gold price plus the diamond price of the gun at disCountGunIndex.
        price.text = (DataManager.Instance.reconmendGun[DataManager.Instance.disCountGunIndex].goldPrice+ DataManager.Instance.reconmendGun[DataManager.Instance.disCountGunIndex].daimendPrice).ToString();
        gun.SetNativeSize();
    }

    void Update()
    {
        // Clears PromotionManager's loaded flag after reading it, so gdBtn is turned on once per
        // load.
        if (PromotionManager.instance.isLoadDate)
        {
            PromotionManager.instance.isLoadDate = false;
            gdBtn.gameObject.SetActive(true);
        }

        //最高等级就关闭养成按钮
        if (DataManager.Instance._savePlayers.level >= 12)
        {
            upgradeBtn.gameObject.SetActive(false);
            returnBtn.gameObject.transform.localPosition = new Vector3(0, -136f, 0f);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == returnBtn.gameObject && isclick)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
            SetReturnBtn();
        }
        if (go == upgradeBtn.gameObject && isclick)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
            SetUpgrade();
        }
        if (go == gunsBtn.gameObject && isclick)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
            SetShop();
        }
        if (go == gdBtn.gameObject && isclick)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
        }
    }

    public void SetUpgrade()
    {
        isJumpRoleUpadte = true;
        SetReturnBtn();
    }

    public void SetShop()
    {
        // Uses the same flag as SetUpgrade, so this also leads to the gun store. Before leaving,
        // it also stores UpgradeToGunStore and the recommended gun's id in DataManager.
        isJumpRoleUpadte = true;
        DataManager.Instance.UpgradeToGunStore = true;
        DataManager.Instance.selectGunid = DataManager.Instance.reconmendGun[DataManager.Instance.disCountGunIndex].gunId;
        SetReturnBtn();
    }

    public void SetReturnBtn()
    {
        OnClickExitSure();
    }

    public void OnClickExitSure()
    {
        // Unpauses before loading, and marks both LevelManager and GameManager as over or failed.
        TimeScale.SetPause(false);
        LevelManager.instance.isGameOver = true;
        GameManager.instance.gamestate = GameState.Failed;
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);

        SoundManager.self.SetPlayBgAC(SoundManager.self.ef_UI);
        StartCoroutine(StartGoBackCapter());
    }

    IEnumerator StartGoBackCapter()
    {
        // Hides pooled objects first. It then waits for PanelLoading's "Clear" load, which closes
        // the loading panel itself, before swapping the game panels.
        ResourcePool.Instance.SetHideAll();
        GameManager.instance.UIPool.SetHideAll();
        Coroutine LoadCoroutine = StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear"));
        yield return LoadCoroutine;
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.LostPanel);
        if (isJumpRoleUpadte)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunStorePagePanel);
            // Only the gun-store branch pushes an entry onto uiPanels; the level chooser opens
            // without one.
            DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
            GMGSDK.SendPageLog(false, "LostPanel", "GunStorePagePanel", "next");
        }
        else
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.ChoiceLevelPanel);
            GMGSDK.SendPageLog(false, "LostPanel", "ChoiceLevelPanel", "next");
        }
    }

    private void OnDisable()
    {
        // Paired with the Add in OnEnable, so uiPanels holds LostPanel only while it is enabled.
        DataManager.Instance.uiPanels.Remove(EnumUIType.LostPanel);
    }

    void OnEnable()
    {
        DataManager.Instance.uiPanels.Add(EnumUIType.LostPanel);
        SetADPos();

        isclick = false;
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.WIN]);

        GMGSDK.SendGameOverLog(false, 1, 1000, 2999, 20, 100);

        // Starts at double size at a fixed spot; WaitShowStar then snaps it to posLost at normal
        // scale and pulses it.
        lost.localScale = new Vector3(2, 2, 2);
        lost.localPosition = new Vector3(-11, 451, 0);
        StartCoroutine(WaitShowStar());
        StartCoroutine(WaitForClick());
    }

    /// <summary>
    /// The ad slot is 11 plus the number of passed levels, capped at 21. Three passed levels give
    /// 14, and ten or more give 21.
    /// </summary>
    public void SetADPos()
    {
        switch (DataManager.Instance.GetPassLevelNum())
        {
            case 0: DataManager.Instance.OpenScreenAdvertisement(11); break;
            case 1: DataManager.Instance.OpenScreenAdvertisement(12); break;
            case 2: DataManager.Instance.OpenScreenAdvertisement(13); break;
            case 3: DataManager.Instance.OpenScreenAdvertisement(14); break;
            case 4: DataManager.Instance.OpenScreenAdvertisement(15); break;
            case 5: DataManager.Instance.OpenScreenAdvertisement(16); break;
            case 6: DataManager.Instance.OpenScreenAdvertisement(17); break;
            case 7: DataManager.Instance.OpenScreenAdvertisement(18); break;
            case 8: DataManager.Instance.OpenScreenAdvertisement(19); break;
            case 9: DataManager.Instance.OpenScreenAdvertisement(20); break;
            default: DataManager.Instance.OpenScreenAdvertisement(21); break;
        }
    }
    IEnumerator WaitForClick()
    {
        yield return new WaitForSeconds(2);
        isclick = true;
    }

    IEnumerator WaitShowStar()
    {
        yield return new WaitForSeconds(0.5f);
        lost.DOLocalMove(posLost, 0.05f);
        lost.DOScale(Vector3.one, 0.05f);
        yield return new WaitForSeconds(0.06f);
        // Two Yoyo loops take the scale to 1.2 and back to 1, 0.03 s each way.
        lost.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.03f).SetLoops(2, LoopType.Yoyo);
    }

}
