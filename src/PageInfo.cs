/*
 * Chapter page button in the level chooser. Start shows the lock image from isUnclock, and Update
 * shows the highlight from isTrue every frame. Clicking an unlocked page clears isTrue on all of
 * ChoiceLevelPanel's page, endless, award and snipe buttons, then selects this one. If the panel's
 * isClick allows it, the click also loads this page's starting level, or the saved unlocked level
 * when that is lower.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageInfo : MonoBehaviour
{
    public int pageID = 0;
    public int starId = 0;
    //关卡
    public Button nomoreLevelBtn;
    public bool isUnclock = false;
    public bool isTrue = false;
    public int maskLevelNum = 0;
    public LevelMove[] levelBtns;
    public GameObject lockImage;
    public GameObject trueImage;
    // Use this for initialization
    void Start()
    {
        SetShowPage();
        EventTriggerListener.Get(nomoreLevelBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void Update()
    {
        // Because the highlight is polled here, buttons cleared in SetClickPageBtn turn off their
        // highlight the next frame.
        SetTrueImg();
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        int tmp = _params.Length == 0 ? 0 : (int)_params[0];
        if (go == nomoreLevelBtn.gameObject)
        {
            SetClickPageBtn();
        }
    }

    public void SetClickPageBtn()
    {
        if (isUnclock)
        {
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
            ChoiceLevelPanel.instance.SetNomoreLevelTitle();
            // isClick is consumed here. It stays false until ChoiceLevelPanel sets it again, so
            // later page clicks only move the highlight.
            if (ChoiceLevelPanel.instance.isClick)
            {
                ChoiceLevelPanel.instance.isClick = false;
                // Clamps to the unlocked range. With starId 10 and saved index 6, level 6 opens;
                // with saved index 12, level 10 opens.
                if (DataManager.Instance.saveUnclockChapterI < starId)
                {
                    ChoiceLevelPanel.instance.curLevelID = DataManager.Instance.saveUnclockChapterI;
                    ChoiceLevelPanel.instance.SetBaseInfo();
                    ChoiceLevelPanel.instance.SetPanelInit(DataManager.Instance.saveUnclockChapterI);
                }
                else
                {
                    ChoiceLevelPanel.instance.curLevelID = starId;
                    ChoiceLevelPanel.instance.SetBaseInfo();
                    ChoiceLevelPanel.instance.SetPanelInit(starId);
                }
            }
        }
    }

    /// <summary>
    /// Called only from Start, so a later change to isUnclock is not shown until this runs again.
    /// </summary>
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
