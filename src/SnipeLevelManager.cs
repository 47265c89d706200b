/*
 * Controls one level-select button that opens a snipe panel, switching between locked, cooldown
 * and playable states. Start sets the cooldown label and click permission from VIP status and from
 * how snipeLevelId compares with maxSnipeLevelNum, then draws the lock and new-mode hints. Update
 * syncs the selection mark with isTrue and either lifts the cooldown or rewrites its text. A click
 * reaches SetClickPageBtn, which opens the panel with the matching SnipeItem's data, or slides in
 * an unlock tip.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class SnipeLevelManager : MonoBehaviour
{

    public Button snipeBtn;

    public bool isUnclock = false;
    public bool isTrue = false;

    public GameObject lockImage;
    public GameObject trueImage;
    public GameObject newTipImg;

    public SnipeItem[] mSnipeItem;

    public Text cutTime;

    /// <summary>
    /// When isClick is false, only a non-VIP click gets through, after an overflowed snipeLevelId
    /// is reset to 1.
    /// </summary>
    bool isClick = false;
    // Use this for initialization
    void Start()
    {
        EventTriggerListener.Get(snipeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        if (DataManager.Instance.isBuyVip)
        {
			if(DataManager.Instance.snipeLevelId>DataManager.Instance.maxSnipeLevelNum){
				DataManager.Instance.snipeLevelId = 1;
				cutTime.gameObject.SetActive(false);
				isClick = true;
			}else{
				cutTime.gameObject.SetActive(false);
				isClick = true;
			}
        }
        else
        {
            // For a non-VIP player, an id past the maximum means cooldown: the label is shown and
            // ChoiceLevelPanel is told snipe play is not allowed.
            if (DataManager.Instance.snipeLevelId > DataManager.Instance.maxSnipeLevelNum)
            {
                cutTime.gameObject.SetActive(true);
                ChoiceLevelPanel.instance.isCanPlaySnipe = false;
                isClick = false;
            }
            else
            {
                cutTime.gameObject.SetActive(false);
                isClick = true;
                ChoiceLevelPanel.instance.isCanPlaySnipe = true;
            }
        }
        SetShowPage();
    }

    // Update is called once per frame
    void Update()
    {
        SetTrueImg();
        // While JudgeTimeIsMoreOneHour returns true for lastPlaySnipelevel, every frame hides the
        // label, sets the id back to 1 and allows play again.
        if (DataManager.Instance.JudgeTimeIsMoreOneHour(DataManager.Instance.lastPlaySnipelevel,1))
        {
            cutTime.gameObject.SetActive(false);
            DataManager.Instance.snipeLevelId = 1;
            isClick = true;
            ChoiceLevelPanel.instance.isCanPlaySnipe = true;
        }
        else
        {
            // The label shows three integers taken from 36000000000 minus timeMissing by integer
            // division and remainders, joined with colons; it is rewritten each frame even while
            // the label is hidden.
            cutTime.text = ((int)((36000000000 - DataManager.Instance.timeMissing) / 36000000000)).ToString() + ":"
           + ((int)((36000000000 - DataManager.Instance.timeMissing) % 36000000000 / 600000000)).ToString() + ":"
           + ((int)((36000000000 - DataManager.Instance.timeMissing) % 36000000000 % 600000000 / 10000000)).ToString();
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        int userTag = (_params.Length == 0) ? 0 : (int)_params[0];
        if (go == snipeBtn.gameObject)
        {
            if (isClick)
            {
                SetClickPageBtn();
            }
            else
            {
                if (!DataManager.Instance.isBuyVip)
                {
                    if (DataManager.Instance.snipeLevelId > DataManager.Instance.maxSnipeLevelNum)
                    {
                        DataManager.Instance.snipeLevelId = 1;
                    }
                    SetClickPageBtn();
                }
            }
        }
    }

    void ShowBeChoice()
    {
        // Clearing isTrue on every page, endless, award and snipe button before setting this one's
        // leaves it as the only selected button, which SetTrueImg shows on the next Update.
        for (int i = 0; i < ChoiceLevelPanel.instance.PageBtns.Length; i++)
        {
            ChoiceLevelPanel.instance.PageBtns[i].isTrue = false;
        }
        for (int i = 0; i < ChoiceLevelPanel.instance.endlessBtns.Length; i++)
        {
            ChoiceLevelPanel.instance.endlessBtns[i].isTrue = false;
        }
        for (int i = 0; i < ChoiceLevelPanel.instance.awardBtns.Length; i++)
        {
            ChoiceLevelPanel.instance.awardBtns[i].isTrue = false;
        }
        for (int i = 0; i < ChoiceLevelPanel.instance.snipeBtns.Length; i++)
        {
            ChoiceLevelPanel.instance.snipeBtns[i].isTrue = false;
        }
        isTrue = true;
        ChoiceLevelPanel.instance.SetSnipeLevelTitle();
        ChoiceLevelPanel.instance.SetSnipePageInit();
    }

    public void SetClickPageBtn()
    {
        if (isUnclock)
        {
            ShowBeChoice();
            // Each item whose id equals snipeLevelId writes its level and rewards. If none match,
            // the previous values stay, and if several match, the last one wins.
            for (int i = 0; i < mSnipeItem.Length; i++)
            {
                if (mSnipeItem[i].id == DataManager.Instance.snipeLevelId)
                {
                    ChoiceLevelPanel.instance.curLevelID = mSnipeItem[i].levelId;
                    DataManager.Instance.awardgoldNum = mSnipeItem[i].awardGoldNum;
                    DataManager.Instance.awarddiamondNum = mSnipeItem[i].awardDiamondNum;
                    DataManager.Instance.awardExp = mSnipeItem[i].awardExpNum;
                    DataManager.Instance.awardClips = mSnipeItem[i].awardClipNum;
                }
            }
            ChoiceLevelPanel.instance.SnipePanel.SetActive(true);
        }
        else
        {
            ChoiceLevelPanel.instance.unlockTip.transform.localPosition = new Vector3(0,500,0);
            // Turning the tip off before on makes it re-enable even if it was already showing; it
            // then slides from y 500 to 136 in half a second.
            if (ChoiceLevelPanel.instance.unlockTip.activeSelf)
            {
                ChoiceLevelPanel.instance.unlockTip.SetActive(false);
            }
            ChoiceLevelPanel.instance.unlockTip.SetActive(true);
            ChoiceLevelPanel.instance.unlockTip.transform.DOLocalMoveY(136, 0.5f);
			ChoiceLevelPanel.instance.unlockLevel.text = 10 + " Level Get Into!";
        }
    }

    public void SetShowPage()
    {
        if (isUnclock)
        {
            lockImage.SetActive(false);
        }
        else
        {
            lockImage.SetActive(true);
        }

        if (DataManager.Instance.isShowNewSnipeLevelImg && DataManager.Instance.saveUnclockChapterI == 6)
        {
            newTipImg.SetActive(true);
            DataManager.Instance.SetSaveData();
            ChoiceLevelPanel.instance.newLevelModelTipPanel.SetActive(true);
            // The tween ignores timeScale through SetUpdate(true), and the panel is hidden by
            // MyTool.SetCoroutine after a delay of 3 once the tween completes.
            ChoiceLevelPanel.instance.newLevelModelTip.transform.DOLocalMoveY(14, 0.3f).SetEase(Ease.InQuart).SetUpdate(true).OnComplete(() =>
            {
                MyTool.SetCoroutine(this, () =>
                {
                    ChoiceLevelPanel.instance.newLevelModelTipPanel.SetActive(false);
                }, 3);
            });
            ChoiceLevelPanel.instance.AwardLevelModelTip.SetActive(false);
            ChoiceLevelPanel.instance.EndlessLevelModelTip.SetActive(false);
            ChoiceLevelPanel.instance.snipeLevelModelTip.SetActive(true);
        }
        else
        {
            newTipImg.SetActive(false);
        }
    }

    public void SetTrueImg()
    {
        if (isTrue)
        {
            trueImage.SetActive(true);
        }
        else
        {
            trueImage.SetActive(false);
        }
    }
}
