/*
 * Shows a number as a row of rolling digit strips. SetTargetNumber hides the digits, splits the
 * target into digits padded with zeros to at least four, and starts a coroutine that works through
 * them left to right. At the first nonzero digit, every strip from there on is shown and keeps
 * rolling. The strips are then stopped on their digits one by one, intervalTime apart, while the
 * panel pops in scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class NumberController: MonoBehaviour
{
    public int[] eachBitNums = new int[8]; //用数组存放每一位数字
    private int targetNumber; //目标数字
    public GameObject[] numberObjs;
    public Transform[] numberParents;
    public float intervalTime = 0.2f;
    private float originPosY;
    public GameObject numberPanel;
    private bool isFinalState;

    // Use this for initialization
    void Awake()
    {
        // All strips share this one rest height, taken from the first parent, and each digit sits
        // 50 units above the one before it.
        originPosY = numberParents[0].transform.localPosition.y;
    }

    private void SetInit()
    {
        for (int i = 0; i < numberObjs.Length; i++)
        {
            numberObjs[i].SetActive(false);
        }
    }

    private void OnDisable()
    {
        // Kills any rolling tweens on shown strips so they don't keep running while the object is
        // disabled.
        for (int i = 0; i < numberParents.Length; i++)
        {
            if (numberParents[i].gameObject.activeSelf)
            {
                numberParents[i].DOKill();
            }
        }
    }

    public void SetTargetNumber(int target)
    {
        // Stops an earlier reveal that is still running, so two coroutines never settle the same
        // strips.
        StopAllCoroutines();
        SetInit();
        targetNumber = target;
        SetAnalysisNumber(targetNumber);
    }

    /// <summary>
    /// 设置持续滚动数字
    /// </summary>
    /// <param name="numberparent"></param>
    public void SetAlwaysSlideNumber(Transform numberparent)
    {
        // A random start digit keeps the strips out of step. With tmpnum 3, the strip starts at
        // +150 and loops to +300, restarting every intervalTime. SetUpdate(true) runs the tween on
        // unscaled time.
        int tmpnum = Random.Range(0, 10);
        numberparent.transform.localPosition = new Vector3(numberparent.transform.localPosition.x, originPosY + tmpnum * 50, numberparent.transform.localPosition.z);
        numberparent.DOLocalMoveY(originPosY + 450 - tmpnum * 50, intervalTime).SetUpdate(true).SetLoops(-1, LoopType.Restart);
    }

    /// <summary>
    /// 设置数字滚动
    /// </summary>
    /// <param name="numberparent"></param>
    /// <param name="bitnumber"></param>
    public void SetSlideNumber(Transform numberparent, int bitnumber)
    {
        // Kills the endless roll first. One full 450-unit pass (ten digits at 50 each) then plays
        // before the strip resets and moves to its digit; for example, 7 ends at originPosY + 350.
        numberparent.DOKill();
        numberparent.transform.localPosition = new Vector3(numberparent.transform.localPosition.x, originPosY, numberparent.transform.localPosition.z);
        numberparent.DOLocalMoveY(originPosY + 450, intervalTime).SetUpdate(true).OnComplete(() => {
            numberparent.transform.localPosition = new Vector3(numberparent.transform.localPosition.x, originPosY, numberparent.transform.localPosition.z);
            numberparent.DOLocalMoveY(originPosY + bitnumber * 50, intervalTime).SetUpdate(true).OnComplete(() => {
                if (isFinalState)
                {
                    isFinalState = false;
                }
                numberparent.DOKill();
            });
        });
    }

    private void SetAnalysisNumber(int target)
    {
        // For 42 the string is "0042", which fills the first four slots with 0,0,4,2; entries past
        // the string's length are not rewritten.
        string tmpstr = target.ToString().PadLeft(4, '0');
        char[] eachChar = tmpstr.ToCharArray();
        for (int i = 0; i < eachChar.Length; i++)
        {
            eachBitNums[i] = int.Parse(eachChar[i].ToString());
        }
        StartCoroutine(SetDelaySlideNumber());
    }

    private IEnumerator SetDelaySlideNumber()
    {
        // Stays false while leading zeros are skipped, so an all-zero array leaves every digit
        // object hidden.
        bool judgefirstbitiszero = false;
        for (int i = 0; i < eachBitNums.Length; i++)
        {
            if (!judgefirstbitiszero)
            {
                if (eachBitNums[i] != 0)
                {
                    judgefirstbitiszero = true;
                    //持续滚动
                    for (int j = i; j < numberObjs.Length; j++)
                    {
                        numberObjs[j].SetActive(true);
                        SetAlwaysSlideNumber(numberParents[j]);
                    }
                    // When the first nonzero digit is also the last one, the shrink back to scale
                    // 1 is queued 0.3 s after the 2x pop below.
                    if (i == eachBitNums.Length -1)
                    {
                        isFinalState = true;
                        numberPanel.transform.DOScale(new Vector3(1, 1, 1), 0.1f).SetLoops(1, LoopType.Yoyo).SetUpdate(true).SetDelay(0.3f);
                    }
                    numberPanel.transform.DOScale(new Vector3(2, 2, 1), 0.1f).SetLoops(1, LoopType.Yoyo).SetUpdate(true);
                    SetSlideNumber(numberParents[i], eachBitNums[i]);
                    // WaitForSeconds uses scaled time, unlike the tweens, so this pacing follows
                    // Time.timeScale.
                    yield return new WaitForSeconds(intervalTime);
                }
            }
            else
            {
                //如果是最后一行就停止大小动画
                if (i == eachBitNums.Length - 1)
                {
                    isFinalState = true;
                    numberPanel.transform.DOScale(new Vector3(1, 1, 1), 0.1f).SetLoops(1, LoopType.Yoyo).SetUpdate(true).SetDelay(0.3f);
                }
                
                SetSlideNumber(numberParents[i], eachBitNums[i]);
                yield return new WaitForSeconds(intervalTime);
            }
        }
    }
}
