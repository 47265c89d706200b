/*
 * Drives one reward-mode level button in the level-select panel. It shows a lock or a selection
 * mark, announces itself once as new, and on tap either becomes the only selected button across
 * ChoiceLevelPanel's four button groups or shows the unlock hint. Selection lives in isTrue, which
 * Update copies into trueImg every frame, so clearing another button's isTrue hides that button's
 * mark on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChoiceAwardLevel : MonoBehaviour
{
    public Button awardBtn;

    //章节序号
    public int pageId;

    /// <summary>
    /// Decides the lock image and whether a tap selects this level or shows the unlock hint.
    /// </summary>
    public bool isUnlock;

    //是否被选中为true，否则为false
    public bool isTrue;

    public GameObject lockImg;

    public GameObject trueImg;

    public GameObject newImg;

    //关卡解锁限制，掉出来第几关之后解锁，也是显示新的标志的限制
    public int limitLevelNewImg;

    public int levelId;

    void Start()
    {
        EventTriggerListener.Get(this.awardBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        SetInit();
    }

    void Update()
    {
        SetTrueImage();
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        int type = _params.Length == 0 ? 0 : (int)_params[0];
        if (go == this.awardBtn.gameObject)
        {
            ClickBtnEvent();
        }
    }

    public void SetInit()
    {
        if (isUnlock)
        {
            lockImg.SetActive(false);
        }
        else
        {
            lockImg.SetActive(true);
        }

        // The flag is cleared on the first match, so only one button shows the new badge and tip
        // each time the flag is raised. The tip slides in on unscaled time through
        // SetUpdate(true); 3 s after it arrives, the tip panel hides and isShowAwardlevelGuird is
        // set.
        if (DataManager.Instance.isShowNewAwardLevelImg && DataManager.Instance.curSelectChapterI == limitLevelNewImg)
        {
            DataManager.Instance.isShowNewAwardLevelImg = false;
            newImg.SetActive(true);
            ChoiceLevelPanel.instance.newLevelModelTipPanel.SetActive(true);
            ChoiceLevelPanel.instance.newLevelModelTip.transform.DOLocalMoveY(14, 0.3f).SetEase(Ease.InQuart).SetUpdate(true).OnComplete(()=>
            {
                MyTool.SetCoroutine(this, () =>
                {
                    DataManager.Instance.isShowAwardlevelGuird = true;
                    ChoiceLevelPanel.instance.newLevelModelTipPanel.SetActive(false);
                },3);
            });
            ChoiceLevelPanel.instance.AwardLevelModelTip.SetActive(true);
            ChoiceLevelPanel.instance.EndlessLevelModelTip.SetActive(false);
            ChoiceLevelPanel.instance.snipeLevelModelTip.SetActive(false);
        }
        else
        {
            newImg.SetActive(false);
        }
    }

    public void SetTrueImage()
    {
        if (isTrue)
        {
            trueImg.SetActive(true);
        }
        else
        {
            trueImg.SetActive(false);
        }
    }

    public void ClickBtnEvent()
    {
        if (isUnlock)
        {
            // pageId goes to DataManager before the selection is reset and handed over to
            // ChoiceLevelPanel.
            DataManager.Instance.curPageNum = pageId;

            // Clears the selection in all four groups, so at most one button of any kind stays
            // selected.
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
            ChoiceLevelPanel.instance.SetAwardTitle();
            ChoiceLevelPanel.instance.curLevelID = levelId;
            ChoiceLevelPanel.instance.isClick = true;
            
            // During the guide, choosing this level moves the guide on.
            if (DataManager.Instance.isNeedGuide)
            {
                DataManager.Instance.isNext = true;
                DataManager.Instance.ClossGuide();
            }
        }
        else
        {
            // Puts the hint back at y 500 and toggles it off and on, so the slide to y 136
            // restarts on every tap on a locked button.
            ChoiceLevelPanel.instance.unlockTip.transform.localPosition = new Vector3(0, 500, 0);
            if (ChoiceLevelPanel.instance.unlockTip.activeSelf == true)
            {
                ChoiceLevelPanel.instance.unlockTip.SetActive(false);
            }
            ChoiceLevelPanel.instance.unlockTip.SetActive(true);
            ChoiceLevelPanel.instance.unlockTip.transform.DOLocalMoveY(136, 0.5f);
            ChoiceLevelPanel.instance.unlockLevel.text = limitLevelNewImg.ToString()+"Level Get Into!";
        }
    }
}
