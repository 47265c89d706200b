/*
 * Shows the reward screen and grants the reward. When enabled, it reads DataManager.awardtype and
 * sets the title, text and image for that type. For some types it adds the amount to gold,
 * diamonds, experience or gun clip counts, then saves, reloads and registers SetBack as a back
 * action. SetBack, reached from the done button or that action list, unpauses the game, closes the
 * panel, reopens the previous panel from DataManager's history and sends a page log.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardPagePanel : MonoBehaviour
{
    public static AwardPagePanel instance;

    public Text titleText;                                 //  标题Text
    public Text awardText;                                 //  奖励Text
    public RawImage awardImg;                              //  奖励图片
    public GameObject goldAndDiamond;                     //  金币钻石
    public GameObject sorry;                               //  对不起提示
    public Button doneBtn;                                 //  完成按钮
    public GameObject light1;
    public GameObject light2;


    /// <summary>
    /// Indexed by DataManager.gunsp in the purchase, video and material cases; the month card daily
    /// reward uses awardsp[1].
    /// </summary>
    public Texture[] awardsp;
    public Texture[] gunsprite;
    public Texture exp;
    public Texture DoubleExpImg;
    public Texture VipImg;
    public Texture gunsBagImg;
    public Texture flashCatImg;
    public Texture ManicGumImg;
    public Texture MouthCard;

    private void Start()
    {
        EventTriggerListener.Get(doneBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // Plays UI sound clip 8 when the panel first starts.
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[8]);
    }

    private void Update()
    {
        // Unscaled time keeps both lights turning at 100 degrees per second in opposite
        // directions, even while the game is paused.
        light1.transform.Rotate(new Vector3(0, 0, 10) * Time.unscaledDeltaTime * 10);
        light2.transform.Rotate(new Vector3(0, 0, -10) * Time.unscaledDeltaTime * 10);
    }

    private void OnEnable()
    {
        // awardNum, gunsp and gunSkin must be set in DataManager before the panel is enabled,
        // because the cases below read them here.
        switch (DataManager.Instance.awardtype)
        {
            // The four currency cases share one pattern: show +awardNum with awardsp[gunsp], and
            // add awardNum to diamondNum or goldNum.
            case AwardType.BuyDiamond:
                titleText.text = "Congratulations!";
                awardText.text = "+" + DataManager.Instance.awardNum;
                awardImg.texture = awardsp[DataManager.Instance.gunsp];
                awardImg.SetNativeSize();
                DataManager.Instance.diamondNum += DataManager.Instance.awardNum;
                break;
            case AwardType.BuyGold:
                titleText.text = "Congratulations!";
                awardText.text = "+" + DataManager.Instance.awardNum;
                awardImg.texture = awardsp[DataManager.Instance.gunsp];
                awardImg.SetNativeSize();
                DataManager.Instance.goldNum += DataManager.Instance.awardNum;
                break;
            case AwardType.WatchVideoGetGold:
                titleText.text = "Congratulations!";
                awardText.text = "+" + DataManager.Instance.awardNum;
                awardImg.texture = awardsp[DataManager.Instance.gunsp];
                DataManager.Instance.goldNum += DataManager.Instance.awardNum;
                awardImg.SetNativeSize();
                break;
            case AwardType.WatchVideoGetDiamond:
                titleText.text = "Congratulations!";
                awardText.text = "+" + DataManager.Instance.awardNum;
                awardImg.texture = awardsp[DataManager.Instance.gunsp];
                DataManager.Instance.diamondNum += DataManager.Instance.awardNum;
                awardImg.SetNativeSize();
                break;
            // The turntable, gun and skin cases only display DataManager.gunSkin or a gun sprite;
            // nothing is credited here.
            case AwardType.AwardInTurntable:
                titleText.text = "Congratulations!";
                awardText.text = string.Empty;
                awardImg.texture = DataManager.Instance.gunSkin;
                awardImg.SetNativeSize();
                break;
            case AwardType.GetGun:
                titleText.text = "Purchase Succeeds";
                awardImg.texture = gunsprite[DataManager.Instance.gunsp];
                awardImg.SetNativeSize();
                // Moves the image down to local y = -182 for gun and skin art.
                awardImg.transform.localPosition = new Vector3(0, -182, 0);
                break;
            case AwardType.buyGun:
                titleText.text = "Congratulations!";   
                awardImg.texture = DataManager.Instance.gunSkin;
                awardImg.SetNativeSize();
                awardImg.transform.localPosition = new Vector3(0, -182, 0);
                break;
            case AwardType.GetSkin:
                titleText.text = "Congratulations!";
                awardImg.texture = DataManager.Instance.gunSkin;
                awardImg.SetNativeSize();
                awardImg.transform.localPosition = new Vector3(0, -182, 0);
                break;
            case AwardType.GoldAndDiam:
                titleText.text = "Congratulations!";
                awardImg.gameObject.SetActive(false);
                goldAndDiamond.SetActive(true);
                sorry.SetActive(false);
                // Grants a fixed 5000 gold and 250 diamonds, regardless of awardNum, and swaps the
                // image for the gold-and-diamond display.
                DataManager.Instance.goldNum = DataManager.Instance.goldNum + 5000;
                DataManager.Instance.diamondNum += 250;
                break;
            // Shows the same display as GoldAndDiam but credits nothing.
            case AwardType.MoneyBag:
                titleText.text = "Congratulations!";
                awardImg.gameObject.SetActive(false);
                goldAndDiamond.SetActive(true);
                sorry.SetActive(false);
                break;
            case AwardType.AwardEXP:
                titleText.text = "Congratulations!";
                awardText.text = "+" + DataManager.Instance.awardNum;
                awardImg.texture = exp;
                // Adds awardNum to the saved experience value curEp.
                DataManager.Instance._savePlayers.curEp = DataManager.Instance._savePlayers.curEp + DataManager.Instance.awardNum;
                awardImg.SetNativeSize();
                break;
            // DoubleExp and vip only set the text and the image.
            case AwardType.DoubleExp:
                titleText.text = "Congratulations!";
                awardText.text = "DoubleExp!";
                awardImg.texture = DoubleExpImg;
                awardImg.SetNativeSize();
                break;
            case AwardType.vip:
                titleText.text = "Congratulations!";
                awardText.text = "VipBag!";
                awardImg.texture = VipImg;
                awardImg.SetNativeSize();
                break;
            // Hides the image and the gold-and-diamond display, and shows the sorry notice.
            case AwardType.None:
                titleText.text = "Congratulations!";
                awardImg.gameObject.SetActive(false);
                goldAndDiamond.SetActive(false);
                sorry.SetActive(true);
                break;
            case AwardType.GunsBag:
                titleText.text = "Congratulations!";
                awardText.text = "Powerful Arms!";
                awardImg.texture = gunsBagImg;
                awardImg.SetNativeSize();
                // Rescales to a height of 300 while keeping the native aspect ratio: a 600 by 200
                // texture becomes 900 by 300.
                awardImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(awardImg.gameObject.GetComponent<RectTransform>().sizeDelta.x / awardImg.gameObject.GetComponent<RectTransform>().sizeDelta.y * 300, 300);
                break;
            case AwardType.FlashCat:
                titleText.text = "Congratulations!";
                awardText.text = "FlashCat!";
                awardImg.texture = flashCatImg;
                awardImg.SetNativeSize();
                awardImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(awardImg.gameObject.GetComponent<RectTransform>().sizeDelta.x / awardImg.gameObject.GetComponent<RectTransform>().sizeDelta.y * 300, 300); ;
                break;
            case AwardType.ManicGun:
                titleText.text = "Congratulations!";
                awardText.text = "Manic!";
                awardImg.texture = ManicGumImg;
                awardImg.SetNativeSize();
                awardImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(awardImg.gameObject.GetComponent<RectTransform>().sizeDelta.x / awardImg.gameObject.GetComponent<RectTransform>().sizeDelta.y * 300, 300); ;
                break;
            // Each material case adds awardNum to one gun clip entry: AK-47 to index 0, M249 to
            // index 1 and Striker to index 2.
            case AwardType.AKGunClips:
                titleText.text = "Congratulations!";
                awardText.text = "AK-47 Material!";
                awardImg.texture = awardsp[DataManager.Instance.gunsp];
                awardImg.SetNativeSize();
                DataManager.Instance.mGunsClips[0].curGunClip += DataManager.Instance.awardNum;
                break;
            case AwardType.M249GunClips:
                titleText.text = "Congratulations!";
                awardText.text = "M249 Material!";
                awardImg.texture = awardsp[DataManager.Instance.gunsp];
                awardImg.SetNativeSize();
                DataManager.Instance.mGunsClips[1].curGunClip += DataManager.Instance.awardNum;
                break;
            case AwardType.StrakeGunClips:
                titleText.text = "Congratulations!";
                awardText.text = "Striker Material!";
                awardImg.texture = awardsp[DataManager.Instance.gunsp];
                awardImg.SetNativeSize();
                DataManager.Instance.mGunsClips[2].curGunClip += DataManager.Instance.awardNum;
                break;
            case AwardType.mouthCard:
                titleText.text = "Congratulations!";
                awardText.text = "MouthCard!";
                awardImg.texture = MouthCard;
                awardImg.SetNativeSize();
                awardImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(awardImg.gameObject.GetComponent<RectTransform>().sizeDelta.x / awardImg.gameObject.GetComponent<RectTransform>().sizeDelta.y * 300, 300); ;
                // Adds awardNum to gun clip entry 2, the same entry the Striker case uses.
                DataManager.Instance.mGunsClips[2].curGunClip += DataManager.Instance.awardNum;
                break;
            case AwardType.MouthDaliyAward:
                // Shows a fixed +100 label with awardsp[1] while crediting awardNum diamonds.
                titleText.text = "Month card rewards!";
                awardText.text = "+" + 100;
                awardImg.texture = awardsp[1];
                awardImg.SetNativeSize();
                DataManager.Instance.diamondNum += DataManager.Instance.awardNum;
                break;
        }
        // Runs after the switch, so the save includes the amounts credited above; the reload
        // follows the save.
        DataManager.Instance.SetSaveData();
        DataManager.Instance.SetLoadData();
        // Every other type ends at a height of 138 with the same aspect ratio. This also runs for
        // types that hid the image.
        if (DataManager.Instance.awardtype != AwardType.GunsBag && DataManager.Instance.awardtype != AwardType.mouthCard
            && DataManager.Instance.awardtype != AwardType.FlashCat && DataManager.Instance.awardtype != AwardType.ManicGun)
        {
            awardImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(awardImg.gameObject.GetComponent<RectTransform>().sizeDelta.x / awardImg.gameObject.GetComponent<RectTransform>().sizeDelta.y * 138, 138);
        }
        // 设置点击返回的事件        
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }

    private void OnDisable()
    {
        // Removal is skipped when the back action list is empty. Otherwise List.Remove drops the
        // first delegate equal to this object's SetBack.
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
    }

    /// <summary>
    /// 事件处理
    /// </summary>
    /// <param name="go"></param>
    /// <param name="_args"></param>
    /// <param name="_params"></param>
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Only the done button reacts; it plays UI sound clip 2 before closing.
        if (go == doneBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
            SetBack();
        }
    }

    /// <summary>
    /// Removes the first AwardPagePanel entry from the panel history and reopens the entry that is
    /// now last. For example, a history of Main, Shop, AwardPagePanel reopens Shop. When
    /// isNotBackLastPanel is set, it is reset to false and nothing is reopened. The history must
    /// still hold a panel after the removal, because the page log indexes its last element.
    /// </summary>
    public void SetBack()
    {
        TimeScale.SetPause(false);
        // 如果领取了转盘免费礼包，将标记置为非
        if (DataManager.Instance.lucky == true)
        {
            DataManager.Instance.lucky = false;
        }
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.AwardPagePanel);
        DataManager.Instance.uiPanels.Remove(EnumUIType.AwardPagePanel);
        // 判断是否需要回到闯关界面
        if (DataManager.Instance.isNotBackLastPanel == false)     // 如果不是特殊情况
        {
            Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        }
        else
        {
            DataManager.Instance.isNotBackLastPanel = false;
        }
        // At guide step 5, while the guide is needed, closing this panel sets isNext.
        if (DataManager.Instance.guireStep == 5 && DataManager.Instance.isNeedGuide)
        {
            DataManager.Instance.isNext = true;
        }
        DataManager.Instance.isShowExpup = true;
        // Logs this page as left, naming the panel that is now last in the history.
        GMGSDK.SendPageLog(false, "AwardPagePanel", DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1] + string.Empty, "next");
    }
}
