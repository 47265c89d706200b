/*
 * Kill-counter panel. On enable it slides left by leftMoveValue and counts kills from zero. Each
 * SetShowSkillNum call adds a kill, capped at 999, resets the idle timer and pulses the digits.
 * After lastTime seconds with no new kill it slides back to originPos and deactivates.
 * skillNumImgs holds the hundreds, tens and ones images at indices 0, 1 and 2. resetKillPanel
 * links the two paths: a kill that arrives during the slide-out cancels it and restarts the panel
 * with a fresh count.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LastKillPanel : MonoBehaviour
{
    public float moveTime = 0.5f;
    public float endScaleValue = 3f;
    public float doScaleTime = 0.5f;
    public float leftMoveValue = 250f;
    public float endFadeValue = 0.5f;
    /// <summary>
    /// Set when the slide-out starts, so the next kill knows to kill that tween, slide back in and
    /// restart the count.
    /// </summary>
    public bool resetKillPanel = false;
    public float lastTime = 10f;
    Vector3 originPos;

    public int skillNum = 0;
    public Image[] skillNumImgs;

    float lastTimer = 0f;
    private void Awake()
    {
        originPos = transform.localPosition;
    }

    private void OnEnable()
    {
        lastTimer = 0f;
        resetKillPanel = false;
        skillNum = 0;
        transform.localPosition = originPos;
        transform.DOLocalMoveX(originPos.x - leftMoveValue, moveTime).SetEase(Ease.OutBack);
    }

    private void Update()
    {
        lastTimer += Time.deltaTime;
        // Once the limit is reached, SetDisappearKillPanel is called every frame until the panel
        // deactivates.
        if (lastTimer >= lastTime)
        {
            SetDisappearKillPanel();
        }
    }

    private void SetInitAction()
    {
        skillNum = 0;
        transform.DOLocalMoveX(originPos.x - leftMoveValue, moveTime).SetEase(Ease.OutBack);
    }

    public void SetShowSkillNum()
    {
        lastTimer = 0f;
        if (resetKillPanel)
        {
            transform.DOKill();
            resetKillPanel = false;
            SetInitAction();
        }

        // Stops running digit tweens, so a quick follow-up kill restarts the pulse from the
        // current scale.
        for (int i = 0; i < skillNumImgs.Length; i++)
        {
            skillNumImgs[i].transform.DOKill();
        }

        skillNum++;
        if (skillNum >999)
        {
            skillNum = 999;
        }
        SetJudgeSkillNum();
        // Only the ones digit pulses: it grows to endScaleValue, then eases back to scale 1.
        skillNumImgs[2].transform.DOScale(endScaleValue, doScaleTime).SetEase(Ease.OutBack).OnComplete(() =>
        {
            skillNumImgs[2].transform.DOScale(1f, doScaleTime).SetEase(Ease.OutBack);
        });

        for (int i = 0; i < skillNumImgs.Length; i++)
        {
            Image img = skillNumImgs[i];
            if (img.gameObject.activeSelf)
            {
                // Each visible digit fades to endFadeValue and back to full alpha over two
                // doScaleTime spans.
                img.DOFade(endFadeValue, doScaleTime).OnComplete(() =>
                {
                    img.DOFade(1f, doScaleTime);
                });
            }
        }
    }

    /// <summary>
    /// Sets only which images are visible. Hundreds shows from 100 up, tens from 10 up, ones
    /// always. For 105 the hundreds digit is 1, so tens shows even though it is 0. For 7 only the
    /// ones image shows.
    /// </summary>
    private void SetJudgeSkillNum()
    {
        int skillNum1 = skillNum / 100;

        if (skillNum1 == 0)
        {
            skillNumImgs[0].gameObject.SetActive(false);
        }
        else
        {
            skillNumImgs[0].gameObject.SetActive(true);
        }


        int skillNum10 = skillNum % 100 / 10;

        if (skillNum10 == 0 && skillNum1 == 0)
        {
            skillNumImgs[1].gameObject.SetActive(false);
        }
        else
        {
            skillNumImgs[1].gameObject.SetActive(true);
        }

        int skillNum100 = skillNum % 100 % 10;

        skillNumImgs[2].gameObject.SetActive(true);
    }

    public void SetDisappearKillPanel()
    {
        resetKillPanel = true;
        // The OnComplete deactivation lets the next OnEnable put the position, timer and count
        // back.
        transform.DOLocalMoveX(originPos.x, moveTime).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
