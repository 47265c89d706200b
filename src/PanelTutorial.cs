/*
 * Runs one tutorial step at a time over the game UI. SetStartTeach, or ShowTip, which also hides
 * the bird, finds the stage configured for a step. SetShowCurTeach then moves the step's target
 * under this panel just above the dim background, places the hand, shows hint text and may pause
 * time. SetEndTeach undoes this through SetHideTeach and closes the panel. The restore data lives
 * in curTeachStage, so an end only does anything after a successful start.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class PanelTutorial : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance that woke last, giving other code one access point; it stays
    /// null until the panel has woken.
    /// </summary>
    public static PanelTutorial self;
    public RectTransform bgRTF;//整体引导页面

    public RectTransform handParentRTF;//手指父物体
    public Text explainText;//提示文字
    public Transform explainTF;
    /// <summary>
    /// Local positions for the hint box, indexed by ExplainEnum: Top 0, Middle 1, Bottom 2, so at
    /// least three entries are needed.
    /// </summary>
    public Vector3[] explainPos = new Vector3[3];

    public GameObject birdObj;

    private Transform thisTF;
    public Transform upfinger;
    public Transform downfinger;

    [NonSerialized]
    public bool isTeaching;
    private TeachStage curTeachStage;
    public TeachStage[] teachStages;//需要做引导的物体
    /// <summary>
    /// Read once in Awake from the Canvas on this object; lifted targets get this value plus one so
    /// their renderers draw above the panel.
    /// </summary>
    private int sortingOrder;
    void Awake()
    {
        self = this;
        thisTF = transform;
        sortingOrder = GetComponent<Canvas>().sortingOrder;
    }
    void OnEnable()
    {
        // The hand stays hidden until SetShowCurTeach has placed it.
        handParentRTF.gameObject.SetActive(false);
    }
    void Ondisable()
    {
    }

    public void FigerMove()
    {
        // Endless yoyo: the hand slides 100 units right of its current spot over 0.5 s, then back;
        // SetUpdate(true) runs it on unscaled time so it keeps moving while a stage pauses the
        // game.
        handParentRTF.transform.DOLocalMove(new Vector3(handParentRTF.localPosition.x + 100, handParentRTF.localPosition.y, handParentRTF.localPosition.z), .5f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
    }
    public void FigerClick()
    {
        // Pulses the hand between its current scale and 1.3 over 0.5 s each way, also on unscaled
        // time.
        handParentRTF.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), .5f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
    }
    public void SetStartTeach(TeachStep teachMove)
    {
        // Cleared first so a failed lookup leaves no stale stage; the first stage with a matching
        // teachEnum wins, so later duplicates are never used.
        curTeachStage = null;
        for (int i = 0; i < teachStages.Length; i++)
        {
            if (teachStages[i].teachEnum == teachMove.teachEnum)
            {
                curTeachStage = teachStages[i];
                break;
            }
        }
        if (curTeachStage == null)
        {
            Debug.Log("not found teachStage,teachEnum is " + teachMove.teachEnum);
            // An unknown step only logs, leaving isTeaching and the UI unchanged.
            return;
        }
        isTeaching = true;
        // Stored on the shared stage object, which SetHideTeach later reads to restore the target.
        curTeachStage._teachStep = teachMove;

        if (curTeachStage.isRoteFiger)
        {
            handParentRTF.transform.localRotation = Quaternion.identity;
        }
        SetShowCurTeach(teachMove);
    }
    public void ShowTip(TeachStep teachMove)
    {
        birdObj.SetActive(false);
        SetStartTeach(teachMove);
    }
    public void SetEndTeach()
    {
        // Makes a second end call, or an end with no active step, do nothing.
        if (curTeachStage == null)
        {
            return;
        }

        SetHideTeach();
        birdObj.SetActive(true);
        isTeaching = false;
        curTeachStage = null;

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelTutorial);
    }

    private void SetHideTeach()
    {
        // Restores in the same order SetShowCurTeach changed things: parent, sorting order from
        // the saved value, scale, then sibling position.
        curTeachStage._teachStep.TeachTF.SetParent(curTeachStage._teachStep.OriginalParentTF);
        if (curTeachStage._teachStep.setSortingOrder)
        {
            SetSortingOrder(curTeachStage._teachStep.TeachTF, curTeachStage._teachStep.oriSortingOrder);
        }

        curTeachStage._teachStep.TeachTF.localScale = Vector3.one;
        // With no OriginalTopTF the target goes first among its siblings; otherwise right after
        // it, e.g. OriginalTopTF at index 2 puts the target at 3.
        if (curTeachStage._teachStep.OriginalTopTF == null)
        {
            curTeachStage._teachStep.TeachTF.SetSiblingIndex(0);
        }
        else
        {
            curTeachStage._teachStep.TeachTF.SetSiblingIndex(curTeachStage._teachStep.OriginalTopTF.GetSiblingIndex() + 1);
        }
        // Only resumes time if this stage was the one that paused it.
        if (curTeachStage.isPause)
        {
            TimeScale.SetPause(false);
        }
    }

    private void SetShowCurTeach(TeachStep teachMove)
    {
        curTeachStage._teachStep.TeachTF.SetParent(thisTF);
        if (curTeachStage._teachStep.setSortingOrder)
        {
            // Saved before being overwritten so SetHideTeach can put it back; it is -1 if the
            // target has no renderers.
            curTeachStage._teachStep.oriSortingOrder = GetSortingOrder(curTeachStage._teachStep.TeachTF);
            SetSortingOrder(curTeachStage._teachStep.TeachTF, sortingOrder + 1);
        }


        Vector3 vector = Vector3.zero;
        if (curTeachStage.isNeedSetPos)
        {
            vector = curTeachStage.pos;
        }
        else
        {
            // Without a fixed pos, the target's world position is copied into the hand's local
            // position, and z is taken from the hand's own world position.
            vector = curTeachStage._teachStep.TeachTF.position;
        }
        vector.z = handParentRTF.position.z;
        handParentRTF.localPosition = vector;

        handParentRTF.gameObject.SetActive(true);
        //注意放在需要引导的物体的上一层
        curTeachStage._teachStep.TeachTF.SetSiblingIndex(bgRTF.GetSiblingIndex() + 1);

        if (!curTeachStage.isHideexplainTF)
        {
            explainTF.gameObject.SetActive(true);
            explainText.text = curTeachStage.explainString;
            // The enum value is cast straight to an index into explainPos.
            explainTF.localPosition = explainPos[(int)curTeachStage._explainEnum];
        }
        else
        {
            explainTF.gameObject.SetActive(false);
        }
        if (curTeachStage.isPause)
        {
            TimeScale.SetPause(true);
        }
        if (curTeachStage.isBgTransparent)
        {
            // Only alpha changes, so the background keeps its colour but stops dimming.
            Color color = bgRTF.GetComponent<Image>().color;
            color.a = 0;
            bgRTF.GetComponent<Image>().color = color;
        }
    }
  
    private void SetSortingOrder(Transform targetTF, int sortingOrder)
    {
        // Passing true includes inactive children, so hidden parts also get the new order.
        Renderer[] renders = targetTF.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].sortingOrder = sortingOrder;
        }
    }
    private int GetSortingOrder(Transform targetTF)
    {
        Renderer[] renders = targetTF.GetComponentsInChildren<Renderer>(true);
        if (renders.Length <= 0)
        {
            Debug.LogError("引导教程不需要设置sortingorder,你设置了也没用");
            return -1;
        }
        // Only the first renderer's order is saved, and every renderer is later restored to that
        // one value.
        return renders[0].sortingOrder;
    }

    [Serializable]
    public class TeachStage
    {
        public TeachEnum teachEnum;
        [NonSerialized]
        public TeachStep _teachStep;
        public string explainString;//提示文字

        public ExplainEnum _explainEnum;
        public bool isPause;
        public bool isHideexplainTF;
        public bool isNeedSetPos;
        [VisibilityWithBool("isNeedSetPos", true)]
        public Vector3 pos;//手指的位置
        public AudioClip audioClip;
        public bool isBgTransparent;
        public bool isRoteFiger;
    }

    public enum HandEnum
    {
        Click,
        Drag
    }
    public enum ExplainEnum
    {
        Top,
        Middle,
        Bottom
    }


}
