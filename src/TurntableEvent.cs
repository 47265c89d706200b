/*
 * Runs the lucky prize wheel. A free spin, a paid 3-diamond spin or a video spin picks a prize
 * slot by weighted odds, then raises flags that Update reads on the next frame to start the
 * pointer shake and the SpinTheWheel coroutine. When the wheel stops, SetAward fills DataManager's
 * award fields and opens the award panel. Free spins are limited by a tick timestamp saved under
 * the PlayerPrefs key lastAwardTime: five minutes between spins while any remain, and a 24-hour
 * wait to refill three once they run out. ShowResidueTime redraws that countdown every frame, and
 * isCanExit and isShopClick lock the page and side panels from spin start to stop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class TurntableEvent : MonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    public static TurntableEvent self;

    /// <summary>
    /// 转盘幸运时段光影
    /// </summary>
    public GameObject[] luckyhourShadow;

    /// <summary>
    /// 转动速度
    /// </summary>
    public float speed;

    /// <summary>
    /// 转盘
    /// </summary>
    public GameObject turntable;

    /// <summary>
    /// 是否开始转动
    /// </summary>
    private bool isStart = false;

    /// <summary>
    /// 是否在幸运时段
    /// </summary>
    private bool isLuckyHour = false;

    /// <summary>
    /// 转盘奖品
    /// </summary>
    public List<int> prize;

    /// <summary>
    /// 概率正弦化
    /// </summary>
    public List<AnimationCurve> animationCurves;

    /// <summary>
    /// 幸运时段转盘
    /// </summary>
    public GameObject luckHour;

    /// <summary>
    /// 是否正在转动
    /// </summary>
    public bool spinning = false;

    /// <summary>
    /// Degrees per slot, set once in Start from prize.Count and used to turn a slot index into a
    /// stop angle.
    /// </summary>
    private float anglePerItem;

    /// <summary>
    /// Whole turns added before landing, 1 to 3, picked per spin; the spin and the pointer shake
    /// both last 3 times this many seconds.
    /// </summary>
    private int randomTime;

    /// <summary>
    /// Slot the next spin lands on, chosen by GetNumber before isStart is raised; Update turns it
    /// into an angle and SpinTheWheel passes it to SetAward when the wheel stops.
    /// </summary>
    private int itemNumber;

    /// <summary>
    /// Step count at which WaitTime and ShowLight stop cycling; WaitTime also uses it to pick its
    /// award, and 25 to 29 are the values its switch handles.
    /// </summary>
    private int randNum;

    /// <summary>
    /// 领取次数
    /// </summary>
    public Text awardCount;

    /// <summary>
    /// 倒计时
    /// </summary>
    public Text residueTime;

    /// <summary>
    /// 是否开始计时
    /// </summary>
    private bool isclock = false;

    private int isCanDaily;

    public int payDiamondNum;

    /// <summary>
    /// 当前转盘的位置
    /// </summary>
    public Vector3 luckhourVet;

    /// <summary>
    /// 隐藏转盘
    /// </summary>
    public Vector3 newLuckhourVet;

    /// <summary>
    /// 判断转盘是否可以向下
    /// </summary>
    public bool isRote = false;

    /// <summary>
    /// 转盘幸运时段光影始端
    /// </summary>
    public GameObject luckhourLight1;

    /// <summary>
    /// 转盘幸运时段光影末端
    /// </summary>
    public GameObject luckhourLight2;

    /// <summary>
    /// 转盘彩灯闪烁组1
    /// </summary>
    public GameObject[] lights1;

    /// <summary>
    /// 转盘彩灯闪烁组2
    /// </summary>
    public GameObject[] lights2;

    /// <summary>
    /// 转盘指针
    /// </summary>
    public GameObject pointer;

    /// <summary>
    /// 判断领取按钮链接是否可以继续点击
    /// </summary>
    public bool isCanExit;

    /// <summary>
    /// 当前时间
    /// </summary>
    private long signTimeNum;

    /// <summary>
    ///上一次领取转盘时间
    /// </summary>
    private long lastAwardTimeNum;

    /// <summary>
    /// 上一次领取转盘与当前时间的差
    /// </summary>
    private long mistiming;

    /// <summary>
    /// Scratch values rewritten by ShowResidueTime every frame; hour, minute and second hold the
    /// countdown pieces it prints.
    /// </summary>
    private DateTime signTime;

    private long hour;

    private long minute;

    private long second;

    /// <summary>
    /// Texture placed in DataManager.Instance.gunSkin when WaitTime grants award 27.
    /// </summary>
    public Texture jiguanqiang;

    /// <summary>
    /// Texture placed in DataManager.Instance.gunSkin when award 29 grants gun slot 10 for the
    /// first time.
    /// </summary>
    public Texture gunSkin1;

    /// <summary>
    /// Last roll from GetNumber or GetNumberInPaoMaLight, 0 to 9999 inclusive.
    /// </summary>
    private int randNumber;
    //转盘类
    [Serializable]
    public class Probability
    {
        /// <summary>
        /// Percentage weights, one per band in GetNumber; each is scaled by 100 against a 0–9999
        /// roll, so six values summing to 100 cover every roll.
        /// </summary>
        public float[] num;
    }

    //转盘转动概率
    public List<Probability> proNum = new List<Probability>();

    void Start()
    {

        // 当前还没有转动
        isCanExit = true;
        //转盘有没有下降
        isRote = false;
        self = this;
        isclock = false;
        isStart = false;
        spinning = false;
        isLuckyHour = false;
        // 360 / prize.Count is integer division: 6 prizes give 60, a count that does not divide
        // 360 loses the remainder, and an empty list throws. self is assigned here in Start, so it
        // stays unset until this component's first Start.
        anglePerItem = 360 / prize.Count;
    }

    void OnEnable()
    {
        // A missing key parses as 0, so the tick difference is huge and the first free spin is
        // available at once.
        lastAwardTimeNum = long.Parse(PlayerPrefs.GetString("lastAwardTime", "0"));
    }

    void Update()
    {
        // StartCoroutine runs SpinTheWheel up to its first yield immediately, which sets spinning,
        // so this block fires once per request even though isStart stays true until the wheel
        // stops.
        if (isStart && !spinning)
        {
            //转盘指针抖动
            pointer.transform.DOShakeRotation(3 * randomTime, new Vector3(0f, 0f, 15), 80, 80);

            // 随机获得转动角度
            float maxAngle = 360 * randomTime + (itemNumber * anglePerItem);

            //数字转盘转动
            StartCoroutine(SpinTheWheel(3 * randomTime, maxAngle));
        }
        //显示转盘的剩余领取时间和领取次数

        ShowResidueTime();
    }


    /// <summary>
    /// Called every frame. Compares now against lastAwardTimeNum in DateTime ticks (10,000,000 per
    /// second), writes either PLAY or a countdown plus the remaining spin count, and sets the
    /// turntable red-point flag to match.
    /// </summary>
    public void ShowResidueTime()
    {
        //有次数时的显示方式
        if (DataManager.Instance.getAawardCount >= 1)
        {
            signTime = DateTime.Now;
            signTimeNum = signTime.Ticks;
            mistiming = signTimeNum - lastAwardTimeNum;
            //判断时间是否大于5分钟
            if (mistiming > 3000000000)
            {
                residueTime.text = "PLAY";
                awardCount.text = "X" + DataManager.Instance.getAawardCount;
                DataManager.Instance.isShowTurnTableRedPoint = true;
            }
            //未满5分钟时的显示方式
            else
            {
                // Remaining ticks are split into minutes (600,000,000 each) and seconds: 115 s
                // since the last spin leaves 185 s, shown as 3:5 because neither part is
                // zero-padded.
                minute = ((3000000000 - mistiming) / 600000000);
                second = ((3000000000 - mistiming) % 600000000) / 10000000;
                residueTime.text = minute + ":" + second;
                awardCount.text = "X" + DataManager.Instance.getAawardCount;
                DataManager.Instance.isShowTurnTableRedPoint = false;
            }
        }
        //次数为0时的显示方式
        else
        {
            signTime = DateTime.Now;
            signTimeNum = signTime.Ticks;
            mistiming = signTimeNum - lastAwardTimeNum;
            // 864,000,000,000 ticks is 24 hours; past it the free spins refill to 3, the refill is
            // saved, and the video-spin allowance resets to 5.
            if (mistiming > 864000000000)
            {
                DataManager.Instance.getAawardCount = 3;
                DataManager.Instance.SetSaveData();
                residueTime.text = "PLAY";
                awardCount.text = "X" + DataManager.Instance.getAawardCount;
                DataManager.Instance.isShowTurnTableRedPoint = true;
                DataManager.Instance.watchVideoTurnTableNum = 5;
            }
            else
            {

                // Example: 5,000 s elapsed leaves 81,400 s, split as 22 h, 36 min and 40 s and
                // shown as 22:36:40.
                hour = ((864000000000 - mistiming) / 36000000000);
                minute = ((864000000000 - mistiming) % 36000000000) / 600000000;
                second = (((864000000000 - mistiming) % 36000000000) % 600000000) / 10000000;
                residueTime.text = "" + hour + ":" + minute + ":" + second;
                awardCount.text = "X" + DataManager.Instance.getAawardCount;
                DataManager.Instance.isShowTurnTableRedPoint = false;
            }

        }
    }
    /// <summary>
    /// Lights one luckyhourShadow entry at a time in a cycle, varying the wait per step. After
    /// randNum steps it grants the award keyed by randNum and sets isRote. An empty array ends the
    /// coroutine at once.
    /// </summary>
    private IEnumerator WaitTime()
    {
        isLuckyHour = false;
        float timer = 0f;
        // The loop has no increment clause; i is advanced and wrapped by hand, so the cycle only
        // ends through the break below.
        for (int i = 0; i < luckyhourShadow.Length;)
        {
            {
                timer++;
                luckyhourShadow[i].SetActive(true);
                for (int c = 0; c < luckyhourShadow.Length; c++)
                {
                    if (luckyhourShadow[c] != luckyhourShadow[i])
                    {
                        luckyhourShadow[c].SetActive(false);
                    }
                }
                i++;
                if (i >= luckyhourShadow.Length)
                {
                    i = 0;
                }
                float time;

                // Step delays are 0.42 s at step 1 falling to 0.18 s at step 4, 0.1 s for steps
                // 5–20, then rising to 0.19 s at step 21 and 0.55 s at step 25, so the lights
                // speed up, hold, then slow to a stop.
                if (timer < 5f)
                {
                    time = -0.08f * timer + 0.5f;
                }
                else if (timer >= 5f && timer <= 20f)
                {
                    time = 0.1f;
                }
                else
                {
                    time = 0.09f * timer - 1.7f;
                }
                yield return new WaitForSeconds(time);

                // The check follows the wait, so the last light stays on for one delay before the
                // award opens; a randNum outside 25–29 still ends the loop and sets isRote but
                // opens nothing.
                if (timer >= randNum)
                {

                    spinning = false;
                    switch (randNum)
                    {
                        case 26:
                            DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                            DataManager.Instance.gunsp = 2;
                            DataManager.Instance.awardNum = 500;
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                            break;
                        case 27:
                            DataManager.Instance.gunSkin = jiguanqiang;
                            DataManager.Instance.awardtype = AwardType.AwardInTurntable;
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                            // Gun slot 11 is marked owned by array position and saved right away,
                            // without first checking ownership.
                            DataManager.Instance._savePlayers.haveGuns[11].isHave = true;
                            DataManager.Instance.SetSaveData();
                            break;
                        case 28:
                            DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                            DataManager.Instance.gunsp = 5;
                            DataManager.Instance.awardNum = 10000;
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                            break;
                        case 29:
                            // Gun slot 10 is granted once and also sets the two
                            // gunmaterials…ishave PlayerPrefs keys for gun 10 to 1; if it is
                            // already owned, the same step pays 500 diamonds instead.
                            if (DataManager.Instance._savePlayers.haveGuns[10].isHave)
                            {
                                DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                                DataManager.Instance.gunsp = 2;
                                DataManager.Instance.awardNum = 500;
                            }
                            else
                            {
                                DataManager.Instance.awardtype = AwardType.AwardInTurntable;
                                DataManager.Instance._savePlayers.haveGuns[10].isHave = true;
                                PlayerPrefs.SetInt("gunmaterials" + 10 + "guns" + 1 + "ishave", 1);
                                PlayerPrefs.SetInt("gunmaterials" + 10 + "guns" + 2 + "ishave", 1);
                                DataManager.Instance.gunSkin = gunSkin1;
                            }
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                            break;
                        case 25:
                            DataManager.Instance.awardtype = AwardType.GoldAndDiam;
                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                            break;
                    }
                    //转盘转动结束
                    isRote = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Turns the wheel for time seconds along a curve picked at random from animationCurves, then
    /// snaps to the target, releases the locks and hands itemNumber to SetAward.
    /// </summary>
    private IEnumerator SpinTheWheel(float time, float maxAngle)
    {
        spinning = true;

        //表盘旋转定时器
        float timer = 0.0f;
        //开始的时候的表盘角度
        float startAngle = turntable.transform.eulerAngles.z;
        // Subtracting the start angle here and adding it back each frame makes the final angle
        // equal the original maxAngle, so the stop slot does not depend on where the previous spin
        // left the wheel.
        maxAngle = maxAngle - startAngle;

        int animationCurveNumber = UnityEngine.Random.Range(0, animationCurves.Count);
        while (timer < time)
        {
            // The extra 5 × 360° adds five turns to the animation; since that is a whole number of
            // turns, the snap after the loop lands on the same visible angle if the curve ends at
            // 1.
            float angle = (maxAngle + 360 * 5) * animationCurves[animationCurveNumber].Evaluate(timer / time);
            turntable.transform.eulerAngles = new Vector3(0.0f, 0.0f, angle + startAngle);
            timer += Time.deltaTime;
            // Yielding 0 resumes on the next frame, so timer advances by one frame's time per
            // step.
            yield return 0;
        }

        turntable.transform.eulerAngles = new Vector3(0.0f, 0.0f, maxAngle + startAngle);
        spinning = false;
        // 此时结束，回合奖励开始领取
        isStart = false;
        //领取结束后可以退出幸运转盘
        isCanExit = true;
        //领取结束后左右面板点击权回归
        DataManager.Instance.isShopClick = true;
        DataManager.Instance.isShowTurnTableRedPoint = false;
        //领取结束后根据随机出的物品列表显示奖励
        SetAward(itemNumber);

    }
    //转盘领取奖励
    private void SetAward(int index)
    {
        //根据转盘停止的角度不同而显示不同的所获物品
        switch (index)
        {
            // Slot to reward: 0 is 200 gold, 1 is 200 EXP, 2 is 777 gold, 3 is 30 diamonds, 4 is
            // the gun with gunId 11, and 5 is 10 diamonds; any other index opens no panel.
            case 0:
                DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                DataManager.Instance.awardNum = 200;
                DataManager.Instance.gunsp = 4;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                break;
            case 1:
                DataManager.Instance.awardtype = AwardType.AwardEXP;
                DataManager.Instance.awardNum = 200;
                DataManager.Instance.gunsp = 0;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                break;
            case 2:
                DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                DataManager.Instance.gunsp = 4;
                DataManager.Instance.awardNum = 777;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                break;
            case 3:
                DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                DataManager.Instance.gunsp = 1;
                DataManager.Instance.awardNum = 30;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                break;
            case 4:
                DataManager.Instance.awardtype = AwardType.GetGun;
                // Finds the gun by gunId rather than by array position; if it is already owned,
                // the GetGun panel still opens with nothing newly marked.
                for (int k = 0; k < DataManager.Instance._savePlayers.haveGuns.Length; k++)
                {
                    if (DataManager.Instance._savePlayers.haveGuns[k].gunId == 11 && !DataManager.Instance._savePlayers.haveGuns[k].isHave)
                    {
                        DataManager.Instance._savePlayers.haveGuns[k].isHave = true;
                    }
                }
                DataManager.Instance.gunsp = 9;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                break;
            case 5:
                DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                DataManager.Instance.gunsp = 1;
                DataManager.Instance.awardNum = 10;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                break;
        }
    }

    //普通方式开始转盘
    public void ClickStartTurntable()
    {
        //判断是否可以点击普通领取转盘奖励的按钮
        if (DataManager.Instance.getAawardCount >= 1)
        {

            DateTime signTime = DateTime.Now;
            long signTimeNum = signTime.Ticks;
            string signTimestr = signTimeNum.ToString();
            lastAwardTimeNum = long.Parse(PlayerPrefs.GetString("lastAwardTime", "0"));
            //当前时间距上一次领取时间距离
            mistiming = signTimeNum - lastAwardTimeNum;
            // Five-minute gap (3,000,000,000 ticks). A press during a spin changes nothing.
            if (mistiming > 3000000000)
            {
                // 如果此时转盘还没有开始转动
                if (spinning == false)
                {
                    TaskManager.instence.curFinishLuckAwardNum++;
                    PlayerPrefs.SetString("lastAwardTime", signTimestr);
                    // Reloading the field from PlayerPrefs makes ShowResidueTime start the new
                    // five-minute countdown on the next frame.
                    lastAwardTimeNum = long.Parse(PlayerPrefs.GetString("lastAwardTime"));
                    // With int bounds, Range excludes the maximum, so randomTime is 1, 2 or 3.
                    // randomTime and itemNumber must be set before isStart, because Update reads
                    // all three on the next frame.
                    randomTime = UnityEngine.Random.Range(1, 4);
                    itemNumber = GetNumber(proNum[0].num);
                    isStart = true;
                    isclock = true;
                    //计数面板显示
                    DataManager.Instance.getAawardCount -= 1;
                    DataManager.Instance.SetSaveData();

                    isCanExit = false;
                    DataManager.Instance.isShopClick = false;

                }
            }
            else
            {
                //无法领取奖励，还是可以退出转盘
                isCanExit = true;
                //左右面板可以被点击
                DataManager.Instance.isShopClick = true;
            }
        }
        //第二轮结束后看完广告的免费领取
        else if (DataManager.Instance.getAawardCount == 1)
        {
            //判断是否可以退出转盘界面
            isCanExit = false;
            //左右面板不可以点击
            DataManager.Instance.isShopClick = false;

            DateTime signTime = DateTime.Now;
            long signTimeNum = signTime.Ticks;
            string signTimestr = signTimeNum.ToString();
            lastAwardTimeNum = long.Parse(PlayerPrefs.GetString("lastAwardTime", "0"));
            mistiming = signTimeNum - lastAwardTimeNum;
            if (mistiming > 864000000000)
            {
                TaskManager.instence.curFinishLuckAwardNum++;
                PlayerPrefs.SetString("lastAwardTime", signTimestr);
                lastAwardTimeNum = long.Parse(PlayerPrefs.GetString("lastAwardTime"));
                if (spinning == false)
                {
                    randomTime = UnityEngine.Random.Range(1, 4);
                    itemNumber = GetNumber(proNum[0].num);
                    isStart = true;
                    isclock = true;
                    //计数面板显示
                    DataManager.Instance.getAawardCount -= 1;
                    DataManager.Instance.SetSaveData();

                    isCanExit = false;
                    DataManager.Instance.isShopClick = false;


                }
            }
            else
            {
                //无法领取奖励，还是可以退出转盘
                isCanExit = true;
                //左右面板可以被点击
                DataManager.Instance.isShopClick = true;
            }
        }
        else
        {
            //无法点击开始按钮
            isStart = false;
            //无法领取奖励，还是可以退出转盘
            isCanExit = true;
            //左右面板可以被点击
            DataManager.Instance.isShopClick = true;

        }

    }

    //花钱方式开始转盘
    public void PayDiamondStartTurntable()
    {
        // Charges 3 diamonds per spin; with fewer than 3, it opens the gold-and-diamond shop with
        // goldAndDiamond set to 1 and returns before taking any lock.
        if (DataManager.Instance.diamondNum - 3 < 0)
        {

            DataManager.Instance.goldAndDiamond = 1;
            UIManager.mInstance.OpenUI(EnumUIType.GoldAndDiamondShopPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GoldAndDiamondShopPanel);

            return;
        }
        //当前不可以退出转盘
        isCanExit = false;
        //左右面板不可以点击
        DataManager.Instance.isShopClick = false;
        // If a spin is already running, nothing is charged, and the locks set above are released
        // when that spin ends.
        if (spinning == false)
        {

            randomTime = UnityEngine.Random.Range(1, 4);
            itemNumber = GetNumber(proNum[0].num);
            // Paid spins leave the free-spin count and the cooldown stamp untouched.
            DataManager.Instance.diamondNum = DataManager.Instance.diamondNum - 3;
            DataManager.Instance.SetSaveData();
            DataManager.Instance.SetLoadData();
            isStart = true;
        }
    }

    //看视频开始转盘
    public void WatchVideoStartTurntable()
    {

        // Uses the daily video allowance, which ShowResidueTime refills to 5; diamonds, the
        // free-spin count and the cooldown stamp do not change.
        if (DataManager.Instance.watchVideoTurnTableNum > 0 && spinning == false)
        {
            DataManager.Instance.watchVideoTurnTableNum -= 1;
            //当前不可以退出转盘
            isCanExit = false;

            //左右面板不可以点击
            DataManager.Instance.isShopClick = false;
            randomTime = UnityEngine.Random.Range(1, 4);
            itemNumber = GetNumber(proNum[0].num);
            isStart = true;
        }

    }
    //退出转盘界面
    public void ClickExitAwardPage()
    {
        //转盘结束后可以退出幸运转盘
        isCanExit = true;
        //转盘结束后左右边界可以点击
        DataManager.Instance.isShopClick = true;
        //转盘下降的时候要展示隐藏的光影
        luckhourLight1.SetActive(true);
        luckhourLight2.SetActive(false);
        // Tweens the lucky-hour wheel back to luckhourVet over 0.5 s with DOTween; the call
        // returns at once and the move plays over later frames.
        luckHour.transform.DOLocalMove(luckhourVet, 0.5f);
    }
    /// <summary>
    /// Cycles one active light through lights with the same speed-up, hold and slow-down delays as
    /// WaitTime, stopping once the step count passes randNum; an empty array ends at once.
    /// </summary>
    private IEnumerator ShowLight(GameObject[] lights)
    {
        int timer = 0;
        for (int i = 0; i < lights.Length;)
        {
            lights[i].SetActive(true);
            for (int c = 0; c < lights.Length; c++)
            {
                if (lights[c] != lights[i])
                {
                    lights[c].SetActive(false);
                }
            }
            i++;
            if (i >= lights.Length)
            {
                i = 0;
            }
            if (timer > randNum)
            {
                lights[i].SetActive(false);
                break;
            }
            timer++;
            float time;

            if (timer <= 5)
            {
                time = -0.08f * timer + 0.5f;
            }
            else if (timer > 5 && timer <= 20)
            {
                time = 0.1f;
            }
            else
            {
                time = 0.09f * timer - 1.7f;
            }
            yield return new WaitForSeconds(time);
        }

    }
    //正常转盘随机奖励
    public int GetNumber(float[] pro)
    {
        // Weighted pick: Range(0, 10000) gives 0–9999, and each pro value is a percentage scaled
        // by 100. With pro = {40, 20, 10, 15, 10, 5}, the cut points are 4000, 6000, 7000, 8500,
        // 9500 and 10000, so a roll of 6500 falls in the third band and returns slot 3.
        randNumber = UnityEngine.Random.Range(0, 10000);

        // Bands map to slots out of order: pro[0]→0, pro[1]→2, pro[2]→3, pro[3]→1, pro[4]→4,
        // pro[5]→5. If the weights sum to under 100 and the roll lands past the last band,
        // itemNumber keeps its previous value.
        if (randNumber < pro[0] * 100)
        {
            itemNumber = 0;
        }
        else if (randNumber >= pro[0] * 100 && randNumber < (pro[1] + pro[0]) * 100)
        {
            itemNumber = 2;
        }
        else if (randNumber >= (pro[1] + pro[0]) * 100 && randNumber < (pro[1] + pro[0] + pro[2]) * 100)
        {
            itemNumber = 3;
        }
        else if (randNumber >= (pro[1] + pro[0] + pro[2]) * 100 && randNumber < (pro[1] + pro[0] + pro[2] + pro[3]) * 100)
        {
            itemNumber = 1;
        }
        else if (randNumber >= (pro[1] + pro[0] + pro[2] + pro[3]) * 100 && randNumber < (pro[1] + pro[0] + pro[2] + pro[3] + pro[4]) * 100)
        {
            itemNumber = 4;
        }
        else if (randNumber >= (pro[1] + pro[0] + pro[2] + pro[3] + pro[4]) * 100 && randNumber < (pro[1] + pro[0] + pro[2] + pro[3] + pro[4] + pro[5]) * 100)
        {
            itemNumber = 5;
        }
        return itemNumber;
    }
    //跑马灯随机奖励
    public int GetNumberInPaoMaLight(float[] pro)
    {
        // Same weighted roll as GetNumber, but the bands map in order to 0, 25, 26, 27, 28 and 29,
        // the values WaitTime's award switch recognises besides 0. It also overwrites itemNumber.
        randNumber = UnityEngine.Random.Range(0, 10000);

        if (randNumber < pro[0] * 100)
        {
            itemNumber = 0;
        }
        else if (randNumber >= pro[0] * 100 && randNumber < (pro[1] + pro[0]) * 100)
        {
            itemNumber = 25;
        }
        else if (randNumber >= (pro[1] + pro[0]) * 100 && randNumber < (pro[1] + pro[0] + pro[2]) * 100)
        {
            itemNumber = 26;
        }
        else if (randNumber >= (pro[1] + pro[0] + pro[2]) * 100 && randNumber < (pro[1] + pro[0] + pro[2] + pro[3]) * 100)
        {
            itemNumber = 27;
        }
        else if (randNumber >= (pro[1] + pro[0] + pro[2] + pro[3]) * 100 && randNumber < (pro[1] + pro[0] + pro[2] + pro[3] + pro[4]) * 100)
        {
            itemNumber = 28;
        }
        else if (randNumber >= (pro[1] + pro[0] + pro[2] + pro[3] + pro[4]) * 100 && randNumber < (pro[1] + pro[0] + pro[2] + pro[3] + pro[4] + pro[5]) * 100)
        {
            itemNumber = 29;
        }
        return itemNumber;
    }
}
