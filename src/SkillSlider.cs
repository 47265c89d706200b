/*
 * Fills an image with progress from two sources: a timer that adds addPath each time curLife runs
 * out, and the public addKillEnemyFuryPath. Update ticks the timer and refreshes the fill through
 * SetFurySlider until the image is full. SetInit zeroes progress at once and restarts the timer
 * after a delay.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkillSlider : MonoBehaviour
{
    public static SkillSlider instance;
    public Image skillSliderImg;
    public float totalFuryPath;//总进度
    public float addPath;//时间2分钟增加值
    public float curFuryPath;//当前累加进度
    public float addKillEnemyFuryPath;//杀敌增加进度
    public float addTimeFuryPath;//时间增加进度
    public float curLife;
    bool isStart = false;
    // Use this for initialization
    void Start()
    {
        isStart = true;
        curLife = 1f;
        instance = this;
        curFuryPath = 0;
        addKillEnemyFuryPath = 0;
        addTimeFuryPath = 0;
        skillSliderImg.fillAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            if (Time.timeScale == 1)
            {
                // curLife drops from 1 by scaled frame time, so with addPath 5 and totalFuryPath
                // 100 the fill reaches 0.2 after four wraps.
                curLife -= Time.deltaTime;
            }
            else
            {
                curLife -= Time.deltaTime;
            }
            if (curLife < 0)
            {
                curLife = 1;
                addTimeFuryPath += addPath;
            }
            SetFurySlider();
        }
        if (skillSliderImg.fillAmount >= 1)
        {
            if (DataManager.Instance.curSelectChapterI == 1 && GamePanel.instance.isNeedGuide)
            {
                GamePanel.instance.ShowGuide(TeachEnum.放技能);
            }
            isStart = false;
        }
    }

    public void SetFurySlider()
    {
        curFuryPath = addKillEnemyFuryPath + addTimeFuryPath;
        skillSliderImg.fillAmount = curFuryPath / totalFuryPath;
    }

    public void SetInit(float time = 1)
    {
        // Kill progress is cleared only when the delayed callback runs, so any kill progress added
        // during the delay is discarded.
        MyTool.SetCoroutine(this, () =>
        {
            isStart = true;
            addKillEnemyFuryPath = 0;
        }, time);
        curFuryPath = 0;
        addTimeFuryPath = 0;
        skillSliderImg.fillAmount = 0;
    }
}
