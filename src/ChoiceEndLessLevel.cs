/*
 * Gives an endless-mode level button the same behaviour as the reward-level button: lock and new
 * badge at start, single selection across ChoiceLevelPanel's four groups on tap, and the unlock
 * hint when locked. Unlike the reward button, it sets no page number and does not advance the
 * guide. Its new-tip timeout only hides the tip panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChoiceEndLessLevel : MonoBehaviour
{
    public Button endlessBtn;

    public bool isUnlock;

    public bool isTrue;

    public GameObject lockImg;

    public GameObject trueImg;

    public GameObject newImg;

    /// <summary>
    /// Level at which this button unlocks; it must also equal the selected chapter for the new
    /// badge to show, and it is the number shown in the unlock hint.
    /// </summary>
    public int limitLevelNewImg;

    public int LevelId;

    void Start()
    {
        EventTriggerListener.Get(this.endlessBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        SetInit();
    }

    void Update()
    {
        SetTrueImage();
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        int type = _params.Length == 0 ? 0 : (int)_params[0];

        if (go == this.endlessBtn.gameObject)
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

        // Clearing the flag on the first match lets only one endless button show the badge and the
        // sliding tip; the tip panel hides 3 s after the slide ends.
        if (DataManager.Instance.isShowNewEndlessLevelImg && DataManager.Instance.curSelectChapterI == limitLevelNewImg)
        {
            DataManager.Instance.isShowNewEndlessLevelImg = false;
            newImg.SetActive(true);
            ChoiceLevelPanel.instance.newLevelModelTipPanel.SetActive(true);
            ChoiceLevelPanel.instance.newLevelModelTip.transform.DOLocalMoveY(14, 0.3f).SetEase(Ease.InQuart).SetUpdate(true).OnComplete(()=>
            {
                MyTool.SetCoroutine(this,()=>
                {
                    ChoiceLevelPanel.instance.newLevelModelTipPanel.SetActive(false);
                },3);
            });
            ChoiceLevelPanel.instance.AwardLevelModelTip.SetActive(false);
            ChoiceLevelPanel.instance.EndlessLevelModelTip.SetActive(true);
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
            // Clears every selection in all four groups before marking this one, so exactly one
            // button ends up selected.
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
            ChoiceLevelPanel.instance.SetEndlessTitle();
            // Hands this level to ChoiceLevelPanel and sets its isClick flag.
            ChoiceLevelPanel.instance.curLevelID = LevelId;
            ChoiceLevelPanel.instance.isClick = true;
        }
        else
        {
            // Resets the hint to y 500 and toggles it off and on, so each tap on a locked button
            // replays the slide to y 136.
            ChoiceLevelPanel.instance.unlockTip.transform.localPosition = new Vector3(0, 500, 0);
            if (ChoiceLevelPanel.instance.unlockTip.activeSelf == true)
            {
                ChoiceLevelPanel.instance.unlockTip.SetActive(false);
            }
            ChoiceLevelPanel.instance.unlockTip.SetActive(true);
            ChoiceLevelPanel.instance.unlockTip.transform.DOLocalMoveY(136, 0.5f);
            ChoiceLevelPanel.instance.unlockLevel.text = limitLevelNewImg.ToString() + "Level Get Into!";
        }
    }
}
