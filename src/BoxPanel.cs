/*
 * Runs a three-box reward screen: at start it rolls which reward the first two boxes hold, shows
 * the third box's stored diamond total, slides the boxes and buttons in, and only then accepts
 * taps. The first box pays out directly. The second pays only after a rewarded video succeeds
 * through DataManager. The third pays its stored diamonds to VIP buyers and sends everyone else to
 * the VIP purchase panel. Each payout writes awardtype, awardNum and gunsp into DataManager and
 * opens AwardPagePanel half a second later, and BoxPanelWatchVideoDiaNum in DataManager is both
 * grown and emptied here.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class BoxPanel : MonoBehaviour
{
    public Button woodBut;

    public Button cuprumBut;

    public Button goldBut;

    public Button backBtn;

    public Image butten1img;

    public Image butten2img;

    public Image butten3img;

    public Sprite woodBoximg;

    public Sprite cuprumBoximg;

    public Sprite goldBoximg;

    public Sprite woodBoximg1;

    public Sprite cuprumBoximg2;

    public Sprite goldBoximg3;

    public GameObject woodBox;

    public GameObject cuprumBox;

    public GameObject goldBox3;

    public GameObject Btns;

    public Sprite cantClickBtnImg;

    public Sprite canClickBtnImg;

    public Image award1;

    public Image award2;

    public Image award3;

    public Text award1Num;

    public Text award2Num;

    public Text award3Num;

    public Sprite gold;

    public Sprite diamond;

    public Sprite exp;

    /// <summary>
    /// Source of the 0–99 rolls in GetProbabilitynum.
    /// </summary>
    private System.Random ran = new System.Random();

    /// <summary>
    /// Reward kinds rolled for the first two boxes: 0 gold, 1 diamonds, 2 experience, as mapped in
    /// ShowAward and the payout switches.
    /// </summary>
    private int woodBooxNum;

    private int cuprumNum;

    private int goldNum;

    private int addDiamond;

    /// <summary>
    /// Number shown on the third box; the DOTween counter in ShowInit animates it from its old
    /// value toward the stored total.
    /// </summary>
    private int getDiaNum;

    /// <summary>
    /// Stays false until the slide-in chain in ShowInit finishes, so OnButtonClick ignores taps
    /// during the animation.
    /// </summary>
    private bool isCanClick;

    /// <summary>
    /// One-shot flags, one per box: each is cleared when that box pays out, so later taps on it do
    /// nothing.
    /// </summary>
    private bool isWoodBoxClick;

    private bool iscuprumBoxClick;

    private bool isGoldBoxClick;

    private GameObject tip;

    /// <summary>
    /// Last result of GetProbabilitynum; it is kept between calls, so a roll that matches no
    /// threshold returns the previous value.
    /// </summary>
    public int index;

    /// <summary>
    /// Runs before Start, so getDiaNum captures the diamond total as it was before ShowInit adds
    /// this visit's bonus; the counter later starts from this value.
    /// </summary>
    private void Awake()
    {
        isCanClick = false;
        backBtn.gameObject.SetActive(false);
        getDiaNum = DataManager.Instance.BoxPanelWatchVideoDiaNum;
        // Bonus added to the third box when isCanOpenVipBox is set: chapters 0–2 give 100, 3–5
        // give 80, 6–9 give 60, and any other value gives 10.
        switch (DataManager.Instance.savePassChapterI)
        {
            case 0:
                addDiamond = 100;
                break;
            case 1:
                addDiamond = 100;
                break;
            case 2:
                addDiamond = 100;
                break;
            case 3:
                addDiamond = 80;
                break;
            case 4:
                addDiamond = 80;
                break;
            case 5:
                addDiamond = 80;
                break;
            case 6:
                addDiamond = 60;
                break;
            case 7:
                addDiamond = 60;
                break;
            case 8:
                addDiamond = 60;
                break;
            case 9:
                addDiamond = 60;
                break;
            default:
                addDiamond = 10;
                break;
        }
    }

    private void Start()
    {
        // ShowInit runs first, so the BoxPanelWatchVideoDiaNum check below sees the total after
        // this visit's bonus was stored; a zero total disables the third box.
        ShowInit();

        EventTriggerListener.Get(this.woodBut.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(this.cuprumBut.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(this.goldBut.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(this.backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);


        isWoodBoxClick = true;
        iscuprumBoxClick = true;
        isGoldBoxClick = true;
        // The third button looks active only for VIP buyers, but non-buyers can still tap it to
        // reach the purchase panel through SetGoleBox.
        if (DataManager.Instance.isBuyVip)
        {
            butten3img.sprite = canClickBtnImg;
        }
        else
        {
            butten3img.sprite = cantClickBtnImg;
        }

        if (DataManager.Instance.BoxPanelWatchVideoDiaNum == 0)
        {
            isGoldBoxClick = false;
        }
        else
        {
            isGoldBoxClick = true;
        }
    }

    /// <summary>
    /// Polled every frame, so buying VIP while this panel is open (through the GunsBag screen
    /// opened by SetGoleBox) lights the third button, unless its diamonds were already claimed.
    /// </summary>
    private void Update()
    {
        if (DataManager.Instance.isBuyVip)
        {
            if (isGoldBoxClick)
            {
                butten3img.sprite = canClickBtnImg;
            }
        }
    }

    public void ShowInit()
    {
        // Thresholds 60, 75 and 100 against a roll of 0–99 give gold for 0–59, diamonds for 60–74
        // and experience for 75–99, that is 60%, 15% and 25%; a roll of 70 gives index 1.
        woodBooxNum = GetProbabilitynum(60,75,100,0,0);
        cuprumNum = GetProbabilitynum(60, 75, 100, 0, 0);
        // With the first threshold at 0, index 0 cannot come up: rolls 0–74 give 1 and 75–99 give
        // 2.
        goldNum = GetProbabilitynum(0, 75, 100, 0, 0);
        // These amounts match the payouts in SetWoodBox (30 gold, 3 diamonds, 20 experience) and
        // SuccedCallBack (120, 10, 100), so change both together.
        ShowAward(1, woodBooxNum, 30, 3, 20);
        ShowAward(2, cuprumNum, 120, 10, 100);
        // Slot 3 always shows diamonds, and ShowAward writes the passed total back into
        // BoxPanelWatchVideoDiaNum. With 40 stored and a bonus of 100, the stored value becomes
        // 140 while the label still reads +40.
        if (DataManager.Instance.isCanOpenVipBox)
        {
            ShowAward(3, 1, 0, getDiaNum + addDiamond, 266);
        }
        else
        {
            ShowAward(3, 1, 0, getDiaNum, 266);
        }

        // Slides the three boxes in one after another at 0.2 s each, then the buttons at 0.1 s;
        // the innermost callback sets the box images and enables taps.
        woodBox.transform.DOLocalMove(new Vector3(-275, -46, 0), 0.2f).SetEase(Ease.InQuart).OnComplete(()=> 
        {
            cuprumBox.transform.DOLocalMove(new Vector3(0, -46, 0), 0.2f).SetEase(Ease.InQuart).OnComplete(()=>
                {
                    goldBox3.transform.DOLocalMove(new Vector3(275, -46, 0), 0.2f).SetEase(Ease.InQuart).OnComplete(()=>
                    {

                        Btns.transform.DOLocalMove(new Vector3(0, -50, 0), 0.1f).OnComplete(()=>
                        {
                            woodBox.GetComponent<Image>().sprite = woodBoximg;
                            cuprumBox.GetComponent<Image>().sprite = cuprumBoximg;
                            award1.transform.parent.gameObject.SetActive(true);
                            award2.transform.parent.gameObject.SetActive(true);
                            // An empty diamond total hides the third award label and enables taps
                            // at once. Otherwise the label grows to 2.5×, counts getDiaNum up to
                            // the stored total over 1 s, shrinks back, and only then enables taps.
                            if (DataManager.Instance.BoxPanelWatchVideoDiaNum==0)
                            {
                                award3.transform.parent.gameObject.SetActive(false);
                                goldBox3.GetComponent<Image>().sprite = goldBoximg3;
                                isCanClick = true;
                            }
                            else
                            {
                                award3.transform.parent.gameObject.SetActive(true);
                                award3Num.transform.DOScale(new Vector3(2.5f, 2.5f, 2.5f), 0.1f).OnComplete(() =>
                                {
                                    // Tweens the getDiaNum field itself, for example from 40 to
                                    // 140, while UpdateTween rewrites the label on each step.
                                    Tween tween = DOTween.To(() => getDiaNum, x => getDiaNum = x, 
                                        DataManager.Instance.BoxPanelWatchVideoDiaNum, 1.0f);
                                    tween.OnUpdate(()=>
                                    {
                                        UpdateTween(getDiaNum);
                                    });
                                    tween.OnComplete(()=>
                                    {
                                        award3Num.transform.DOScale(new Vector3(1f,1f, 1f), 0.1f);
                                        isCanClick= true;
                                    });
                                });
                                goldBox3.GetComponent<Image>().sprite = goldBoximg;
                            }
                            
                        });
                    });
                });
        }
        
        );
        // Saves the new diamond total right away, before any of the animations queued above have
        // run.
        DataManager.Instance.SetSaveData();
        
    }

    /// <summary>
    /// Builds the label from the getDiaNum field rather than from its argument; the tween callback
    /// passes that same value.
    /// </summary>
    void UpdateTween(int num)
    {
        award3Num.text = "+" + getDiaNum.ToString();
    }

    /// <summary>
    /// Sets the icon and text of award slot indexAward (1–3) from the kind in index: 0 shows
    /// goldNum (the parameter, not the field), 1 shows diamondNum and 2 shows expNum. Other values
    /// leave the slot unchanged.
    /// </summary>
    void ShowAward(int indexAward,int index,int goldNum,int diamondNum,int expNum)
    {
        switch (indexAward)
        {
            case 1:
                switch (index)
                {
                    case 0:
                        award1.sprite = gold;
                        award1Num.text = "+" + goldNum.ToString();
                        break;
                    case 1:
                        award1.sprite = diamond;
                        award1Num.text = "+"+diamondNum.ToString();
                        break;
                    case 2:
                        award1.sprite = exp;
                        award1Num.text = "+" + expNum.ToString();
                        break;
                }
                break;
            case 2:
                switch (index)
                {
                    case 0:
                        award2.sprite = gold;
                        award2Num.text = "+" + goldNum.ToString();
                        break;
                    case 1:
                        award2.sprite = diamond;
                        award2Num.text = "+" + diamondNum.ToString();
                        break;
                    case 2:
                        award2.sprite = exp;
                        award2Num.text = "+" + expNum.ToString();
                        break;
                }
                break;
            case 3:
                switch (index)
                {
                    case 0:
                        award3.sprite = gold;
                        award3Num.text = "+" + goldNum.ToString();
                        break;
                    case 1:
                        award3.sprite = diamond;
                        // Slot 3 with diamonds is the only branch with a side effect: it stores
                        // diamondNum as the new total but shows the old getDiaNum, which the
                        // ShowInit counter then raises.
                        DataManager.Instance.BoxPanelWatchVideoDiaNum = diamondNum;
                        award3Num.text = "+" + getDiaNum.ToString();
                        break;
                    case 2:
                        award3.sprite = exp;
                        award3Num.text = "+" + expNum.ToString();
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Shared tap handler for all four buttons; box taps are ignored until isCanClick is set, and
    /// for each box after its flag is cleared.
    /// </summary>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        int type = _params.Length == 0 ? 0 : (int)_params[0];

        if (!isCanClick)
        {
            return;
        }
        if (go == this.woodBut.gameObject)
        {
            if (isWoodBoxClick)
            {
                isWoodBoxClick = false;
                SetWoodBox();
            }
        }
        // The copper flag is cleared only in SuccedCallBack, so tapping again after a failed video
        // starts the ad request again.
        if (go == this.cuprumBut.gameObject)
        {
            if (iscuprumBoxClick)
            {
                SetCuprumBox();
            }
        }
        if (go == this.goldBut.gameObject)
        {
            if (isGoldBoxClick)
            {
                SetGoleBox();
            }
        }
        if (go == this.backBtn.gameObject)
        {
            SetBack();
        }
    }

    /// <summary>
    /// Pays the first box without an ad: the kind rolled in ShowInit picks award type, amount and
    /// gunsp. AwardPagePanel opens after 0.5 s, while the box image, label and back button change
    /// at once.
    /// </summary>
    public void SetWoodBox()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        MyTool.SetCoroutine(this, () =>
        {
            switch (woodBooxNum)
            {
                case 0:
                    DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                    DataManager.Instance.awardNum = 30;
                    DataManager.Instance.gunsp = 4;
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    break;
                case 1:
                    DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                    DataManager.Instance.gunsp = 1;
                    DataManager.Instance.awardNum = 3;
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    break;
                case 2:
                    DataManager.Instance.awardtype = AwardType.AwardEXP;
                    DataManager.Instance.awardNum = 20;
                    DataManager.Instance.gunsp = 0;
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    break;
                case 3:
                    break;
                case 4:
                    break;
            }
        }, 0.5f);
        woodBox.GetComponent<Image>().sprite = woodBoximg1;
        award1.transform.parent.gameObject.SetActive(false);
        backBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Asks DataManager to play a rewarded video at the placement chosen by SetADPos in OnEnable;
    /// SuccedCallBack or Failue runs with the result.
    /// </summary>
    public void SetCuprumBox()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        DataManager.Instance.OnVideoGiftPackgeClick(DataManager.Instance.ADPos, SuccedCallBack, Failue);
    }

    /// <summary>
    /// Success path of the video for the second box: locks the box, greys its button and pays its
    /// rolled reward after 0.5 s, using the larger amounts that ShowInit displayed.
    /// </summary>
    public void SuccedCallBack()
    {
        iscuprumBoxClick = false;
        butten2img.sprite = cantClickBtnImg;
        MyTool.SetCoroutine(this, () =>
        {

            switch (cuprumNum)
            {
                case 0:
                    DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                    DataManager.Instance.awardNum = 120;
                    DataManager.Instance.gunsp = 4;
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    break;
                case 1:
                    DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                    DataManager.Instance.gunsp = 1;
                    DataManager.Instance.awardNum = 10;
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    break;
                case 2:
                    DataManager.Instance.awardtype = AwardType.AwardEXP;
                    DataManager.Instance.awardNum = 100;
                    DataManager.Instance.gunsp = 0;
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    break;
                case 3:
                    break;
                case 4:
                    break;
            }
        }, 0.5f);
        cuprumBox.GetComponent<Image>().sprite = cuprumBoximg2;
        award2.transform.parent.gameObject.SetActive(false);
        backBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Spawns a tip from the UI pool under this panel, 160 units above centre. The text depends on
    /// adResoutType: one message when the video cap is reached, and a load-failure message for
    /// every other code.
    /// </summary>
    public void Failue()
    {
        switch (DataManager.Instance.adResoutType)
        {
            case AdPlayResultCode.ADPlayOverCap:
                tip=GameManager.instance.UIPool.SetSpawn(DataManager.Instance.tipObj, new Vector3(1, 1, 1), Quaternion.identity,transform, true);
                tip.transform.localScale = new Vector3(1, 1, 1);
                tip.transform.localPosition = new Vector3(0f, 160f, 0);
                tip.GetComponent<TipText>().tip.text = "Video has reached its limit. Come back tomorrow!";
                break;
            default:
                tip=GameManager.instance.UIPool.SetSpawn(DataManager.Instance.tipObj, new Vector3(1, 1, 1), Quaternion.identity,transform, true);
                tip.transform.localScale = new Vector3(1, 1, 1);
                tip.transform.localPosition = new Vector3(0f, 160f, 0);
                tip.GetComponent<TipText>().tip.text = "Video failed to load!";
                break;

        }
    }

    /// <summary>
    /// VIP buyers receive the whole stored diamond total, which is then reset to 0, so the next
    /// visit starts from only the new bonus. Others go to GunsBag with PayType.Vip, and the box
    /// stays claimable.
    /// </summary>
    public void SetGoleBox()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        if (DataManager.Instance.isBuyVip)
        {
            isGoldBoxClick = false;
            butten3img.sprite = cantClickBtnImg;
            MyTool.SetCoroutine(this, () =>
            {
                    DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                    DataManager.Instance.gunsp = 1;
                    // Copies the total before zeroing it, so the award page receives the full
                    // amount.
                    DataManager.Instance.awardNum = DataManager.Instance.BoxPanelWatchVideoDiaNum;
                    DataManager.Instance.BoxPanelWatchVideoDiaNum = 0;
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                   
                
            }, 0.5f);
            goldBox3.GetComponent<Image>().sprite = goldBoximg3;
            award3.transform.parent.gameObject.SetActive(false);
            backBtn.gameObject.SetActive(true);
        }
        else if(!DataManager.Instance.isBuyVip)
        {
            DataManager.Instance.myPayType = PayType.Vip;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunsBag);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunsBag);
            GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunsBag", "next");
        }
        
    }

    /// <summary>
    /// While visible, registers SetBack in UIManager's PanelAction list and picks the ad placement
    /// before any tap on the copper box.
    /// </summary>
    void OnEnable()
    {
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
        SetADPos();
    }

    void OnDisable()
    {
        // Removal is skipped when the list is empty.
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
    }

    /// <summary>
    /// Maps the count of passed levels to an ad placement: 0 gives -10 and each further level one
    /// less, down to -19 for 9 and above.
    /// </summary>
    public void SetADPos()
    {
        switch (DataManager.Instance.GetPassLevelNum())
        {
            case 0:
                DataManager.Instance.ADPos = -10;
                break;
            case 1:
                DataManager.Instance.ADPos = -11;
                break;
            case 2:
                DataManager.Instance.ADPos = -12;
                break;
            case 3:
                DataManager.Instance.ADPos = -13;
                break;
            case 4:
                DataManager.Instance.ADPos = -14;
                break;
            case 5:
                DataManager.Instance.ADPos = -15;
                break;
            case 6:
                DataManager.Instance.ADPos = -16;
                break;
            case 7:
                DataManager.Instance.ADPos = -17;
                break;
            case 8:
                DataManager.Instance.ADPos = -18;
                break;
            case 9:
                DataManager.Instance.ADPos = -19;
                break;
            default:
                DataManager.Instance.ADPos = -19;
                break;
        }
    }

    /// <summary>
    /// Returns to TaskPanel, keeping DataManager.uiPanels in step with the panels UIManager closes
    /// and opens, then logs the page change.
    /// </summary>
    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.BoxPanel);
        DataManager.Instance.uiPanels.Remove(EnumUIType.BoxPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TaskPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.TaskPanel);
        GMGSDK.SendPageLog(false, "BoxPanel", "TaskPanel", "next");
    }

    /// <summary>
    /// Rolls 0–99 and returns the first slot whose threshold exceeds the roll, so thresholds must
    /// rise. With (60, 75, 100) a roll of 80 passes 60 and 75 but is below 100, giving 2. If no
    /// threshold exceeds the roll, index keeps its last value.
    /// </summary>
    public int GetProbabilitynum(int pro1 = 0, int pro2 = 0, int pro3 = 0, int pro4 = 0, int pro5 = 0)
    {
        int num = ran.Next(0, 100);

        if (num < pro1)
        {
            index = 0;
        }
        else if (num < pro2)
        {
            index = 1;
        }
        else if (num < pro3)
        {
            index = 2;
        }
        else if (num < pro4)
        {
            index = 3;
        }
        else if (num < pro5)
        {
            index = 4;
        }
        return index;
    }
}
