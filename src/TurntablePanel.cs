/*
 * Runs a prize wheel that is paid for by a daily free count, by diamonds or by a rewarded video. A
 * coroutine then steps a highlight around the reward slots and opens the award page on the chosen
 * slot. isStartSnip gates every entry point, so clicks and back navigation are ignored during a
 * spin or a pending video. SetPro picks the reward id before the animation starts, and the
 * coroutine stops only when it reaches that id on its last lap.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class TurntablePanel : MonoBehaviour
{
    public Button backBtn;
    public Button freeGetBtn;
    public Button videoGetBtn;

    public Text textModel;
    public Text freeNum;

    public GameObject freeObj;
    public GameObject diamondObj;
    public Transform truePoint;

    public int getRewardId;

    /// <summary>
    /// One wheel slot. id is matched against getRewardId, probability is read by SetPro as a
    /// percentage, and trueReward is the object the highlight is parented to.
    /// </summary>
    [System.Serializable]
    public class SipnReward
    {
        public int id;
        public int probability;
        public AwardType rType;
        public int RewardNum;
        public GameObject trueReward;
        public int awardImgId;
        public Text awardNum;
        public string awardName;
    }

    public SipnReward[] rewards;

    /// <summary>
    /// True when the wheel is idle; cleared for the length of a spin or a pending video.
    /// </summary>
    public bool isStartSnip;

    public int payDiamond;

    private DateTime time;

    private GameObject adtip;

    /// <summary>
    /// Copies each slot's name into its label. It restores three free spins if more than a day has
    /// passed since lastSinptime, and saves at once so the reset persists.
    /// </summary>
    public void InitPanel()
    {
        for (int i = 0; i < rewards.Length; i++)
        {
            rewards[i].awardNum.text = rewards[i].awardName;
        }

        //时间判断
        if (DataManager.Instance.JudgeTimeIsMoreOneDay(DataManager.Instance.lastSinptime))
        {
            DataManager.Instance.snipFreeDaliyCount = 3;
            DataManager.Instance.SetSaveData();
        }
    }

	void Start ()
    {
        InitPanel();
        isStartSnip = true;

        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(freeGetBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(videoGetBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void Update()
    {
        if(DataManager.Instance.snipFreeDaliyCount > 0)
        {
            textModel.text = "Free Daily Spin! ";
            freeNum.text = DataManager.Instance.snipFreeDaliyCount + "";
            freeObj.SetActive(true);
            diamondObj.SetActive(false);
        }
        else
        {
            textModel.text = "Pay 5 Diamond! ";
            freeNum.gameObject.SetActive(false);
            freeObj.SetActive(false);
            diamondObj.SetActive(true);
        }
    }

    void OnEnable()
    {
        // Sets the ad placement that SetVideoGet passes to OnVideoGiftPackgeClick.
        DataManager.Instance.ADPos = -4;

        // SetBack is registered with UIManager while the panel is enabled and removed in
        // OnDisable.
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }

    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
    }

    void OnButtonClick(GameObject go, System.Object _args, params object[] _params)
    {
        //返回
        if (go == backBtn.gameObject && isStartSnip)
        {
            SetBack();
        }
        //看视频获得奖励
        if (go == videoGetBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            DataManager.Instance.isShopClick = false;
            // The flag is cleared before the ad plays, so repeated taps cannot start a second
            // video. Failue sets it back; on success SetSinp keeps it cleared until the spin ends.
            if (isStartSnip)
            {
                isStartSnip = false;
                SetVideoGet();
            }
        }
        //自由获得奖励
        if (go == freeGetBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            DataManager.Instance.isShopClick = false;
            if (isStartSnip)
            {
                SetFreeGet();
            }
        }
    }

    //返回
    public void SetBack()
    {
        // Back is refused mid-spin. uiPanels works as a stack: the top entry is closed and
        // removed, then the new top is reopened.
        if (!isStartSnip) return;
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }

    //开始转盘
    public void SetSinp()
    {
        isStartSnip = false;
        SetPro();
        // Random.Range with int bounds excludes the upper bound, so count is 2 or 3 and the wheel
        // runs count + 1 laps.
        int count = UnityEngine.Random.Range(2, 4);
        StartCoroutine(SetStartSipn(count));
    }

    //自由获得
    public void SetFreeGet()
    {
        if (DataManager.Instance.snipFreeDaliyCount > 0)
        {
            DataManager.Instance.snipFreeDaliyCount--;
            // The tick count stored here is what InitPanel compares against for the daily reset.
            DateTime time = DateTime.Now;
            string sec = time.Ticks.ToString();
            DataManager.Instance.lastSinptime = sec;
            SetSinp();
            DataManager.Instance.SetSaveData();
        }
        else//付费2条件
        {
            if (DataManager.Instance.diamondNum - payDiamond >= 0)
            {
                DataManager.Instance.diamondNum -= payDiamond;
                SetSinp();
                DataManager.Instance.SetSaveData();
            }
            else
            {
                DataManager.Instance.isGoldLack = false;
                ShowMoneyLack();
            }
        }
    }

    //钱不够
    public void ShowMoneyLack()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);

        DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);

        //IOS数据收集
        GMGSDK.SendPageLog(false, "GunStorePagePanel", "GoldLackPagePanel", "next");
    }

    //观看视频获得
    public void SetVideoGet()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        DataManager.Instance.OnVideoGiftPackgeClick(DataManager.Instance.ADPos, SetSinp, Failue);
    }

    public void Failue()
    {
        switch (DataManager.Instance.adResoutType)
        {
            case AdPlayResultCode.PROHIBIT_EXIST_MAXCOUNT_DAILY:
                {
                    //达到广告最大上限
                    adtip = GameManager.instance.UIPool.SetSpawn(DataManager.Instance.tipObj, new Vector3(1f, 1f, 1f), Quaternion.identity, this.transform, true);
                    adtip.transform.localScale = new Vector3(1f, 1f, 1f);
                    adtip.transform.localPosition = new Vector3(0, 160, 0);
                    adtip.GetComponent<TipText>().tip.text = "Video has reached its limit. Come back tomorrow!";
                }
                break;
            default:
                {
                    //视频加载失败
                    adtip = GameManager.instance.UIPool.SetSpawn(DataManager.Instance.tipObj, new Vector3(1f, 1f, 1f), Quaternion.identity, this.transform, true);
                    adtip.transform.localScale = new Vector3(1f, 1f, 1f);
                    adtip.transform.localPosition = new Vector3(0, 160, 0);
                    adtip.GetComponent<TipText>().tip.text = "Video failed to load!";
                }
                break;
        }
        // Whatever the failure, the wheel is released again so the player can retry.
        isStartSnip = true;
    }

    //计时开始转盘
    IEnumerator SetStartSipn(int count)
    {
        int snipStep = 0;
        int distence = 0;
       
        float time = 0.3f;

        while (snipStep <= count)
        {
            for (int i = 0; i < rewards.Length; i++)
            {
                truePoint.SetParent(rewards[i].trueReward.transform);
                truePoint.localPosition = new Vector3(0, 0, 0);

                distence++;

                // The first 8 steps shorten the delay from 0.3 s by 0.03 each, reaching 0.06 s at
                // step 8. The delay holds at 0.06 s until step 14 * count + getRewardId - 8, then
                // grows by 0.03 per step. With count 2 and getRewardId 5 the hold lasts to step
                // 25. If there are 14 slots with ids 1 to 14 in array order, the winner is step
                // 33, so the slowdown covers exactly its last 8 steps.
                if (distence <= 8)
                {
                    time -= 0.03f;
                }
                else if (distence <= 14 * count + getRewardId - 8)
                {
                    time = 0.06f;
                }
                else
                {
                    time += 0.03f;
                }

                // A matching slot is accepted only on the final lap. The highlight pulses for 6
                // yoyo loops of 0.2 s, and the award is opened from the callback, which reads slot
                // i before the break ends the loop.
                if (getRewardId == rewards[i].id && snipStep == count)
                {
                    truePoint.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f).SetLoops(6, LoopType.Yoyo);

                    MyTool.SetCoroutine(this, () =>
                    {
                        isStartSnip = true;
                        DataManager.Instance.isShopClick = true;
                        // snipCount advances only here, so SetPro's fixed first five results line
                        // up with completed spins.
                        DataManager.Instance.snipCount++;


                        TaskManager.instence.curFinishLuckAwardNum++;

                        DataManager.Instance.awardtype = rewards[i].rType;
                        DataManager.Instance.gunsp = rewards[i].awardImgId;
                        DataManager.Instance.awardNum = rewards[i].RewardNum;

                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);

                    }, 1.5f, false);

                    // Leaving the for loop skips the wait; snipStep then exceeds count and the
                    // coroutine ends.
                    break;
                }
                yield return new WaitForSeconds(time);

            }
            snipStep++;
        }
    }

    //概率性转盘获得
    public void SetPro()
    {

        // The first five spins return fixed ids chosen by snipCount; after that a weighted draw is
        // used.
        if (DataManager.Instance.snipCount == 0)
        {
            getRewardId = 12;
        }
        else if (DataManager.Instance.snipCount == 1)
        {
            getRewardId = 10;
        }
        else if (DataManager.Instance.snipCount == 2)
        {
            getRewardId = 1;
        }
        else if (DataManager.Instance.snipCount == 3)
        {
            getRewardId = 13;
        }
        else if (DataManager.Instance.snipCount == 4)
        {
            getRewardId = 6;
        }
        else
        {
            // rnd runs from 0 to 9999, and each slot adds probability * 100 to a running total.
            // The first slot whose total reaches rnd wins, and its array index + 1 becomes the id.
            // With probabilities 50, 30 and 20, a roll of 6000 passes 5000 and stops at 8000,
            // giving id 2.
            int rnd = UnityEngine.Random.Range(0, 10000);
            
            int t = 0;
            for (int i = 0; i < rewards.Length; i++)
            {
                t += rewards[i].probability * 100;
                if (rnd <= t)
                {
                    getRewardId = i + 1;
                    break;
                }
            }
        }
    }
}
