/*
 * Runs a seven-day sign-in each time the object is enabled. OnEnable asks
 * DataManager.JudgeTimeIsMoreOneDay about the stored lastSignTime, greys out the days already
 * claimed, and, when the check passes, calls SignIn with the current SignDate. It then advances
 * SignDate by one, up to 7, and stores the new time. SignIn grants that day's reward through the
 * shared DataManager award fields and AwardPagePanel, and tweens the reward strip sideways.
 */
using UnityEngine;
using System;
using DG.Tweening;




public class SignInEvent : MonoBehaviour {

	/// <summary>
	/// shadows and lights are indexed by day, so both need at least seven entries for SignDate
	/// values up to 7.
	/// </summary>
	public GameObject[] shadows;
    public GameObject[] lights;
    /// <summary>
    /// The strip that SignIn moves horizontally with DOTween.
    /// </summary>
    public GameObject SinginAwards;
    private int days;
    private string nowSignTime;
    private long nowSignTimeNum;
    private string lastSignTime;
    private long lastSignTimeNum;
    private long mistiming;

   
    void OnEnable()
    {
        // The reward path runs only when JudgeTimeIsMoreOneDay returns true for the stored time.
        // Otherwise only the claimed days are shown.
        if (DataManager.Instance.JudgeTimeIsMoreOneDay(DataManager.Instance.lastSignTime))
        {
            DateTime nowTime = DateTime.Now;
            // The time is captured as a DateTime.Now tick string and written to lastSignTime only
            // after the reward is granted.
            nowSignTime = nowTime.Ticks.ToString();
            // Marks days 0 through SignDate-1 as claimed by turning their shadow on and their
            // light off.
            for (int i = 0; i < DataManager.Instance.SignDate; i++)
            {
                shadows[i].SetActive(true);
                lights[i].SetActive(false);
            }
            // SignIn receives the value before the increment, so SignDate is both the index of
            // today's reward and the number of days already claimed. For example, with SignDate 3,
            // days 0 to 2 are greyed, day 3 pays 50, and SignDate becomes 4.
            SignIn(DataManager.Instance.SignDate);
            // SignDate stops at 7. Once every day is claimed, later qualifying enables call
            // SignIn(7), which reaches the default case and grants nothing.
            if (DataManager.Instance.SignDate < 7)
            {
                DataManager.Instance.SignDate = DataManager.Instance.SignDate + 1;
            }
            DataManager.Instance.lastSignTime = nowSignTime;
            DataManager.Instance.SetSaveData();
        }
        else
        {
            for (int i = 0; i < DataManager.Instance.SignDate; i++)
            {
                shadows[i].SetActive(true);
                lights[i].SetActive(false);
            }
        }

    }

    void OnDisable()
    {
        // Saves again whenever the object is disabled, whether or not a sign-in happened.
        DataManager.Instance.SetSaveData();
    }

    /// <summary>
    /// Each case greys its own day and sets awardtype, gunsp and awardNum before opening
    /// AwardPagePanel. Most cases then tween SinginAwards left from its current local position over
    /// 0.5 seconds, so each shift adds to where the strip already is.
    /// </summary>
    public void SignIn(int SignDate)
    {
        switch (SignDate)
        {
            // Day 0 gives 500 with gunsp 4 and does not move the strip.
            case 0:
                shadows[0].SetActive(true);
                lights[0].SetActive(false);
                DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                DataManager.Instance.gunsp = 4;
                DataManager.Instance.awardNum = 500;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                break;
            case 1:
                shadows[1].SetActive(true);
                lights[1].SetActive(false);
                DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                DataManager.Instance.gunsp = 1;
                DataManager.Instance.awardNum = 10;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                // Day 1 gives 10 with gunsp 1 and shifts the strip 100 left.
                SinginAwards.transform.DOLocalMove(new Vector3(SinginAwards.transform.localPosition.x - 100, SinginAwards.transform.localPosition.y, SinginAwards.transform.localPosition.z), 0.5f);
                break;
            case 4:
                shadows[4].SetActive(true);
                lights[4].SetActive(false);
                // Day 4 gives a gun instead of an amount: it marks every haveGuns entry with gunId
                // 1 as owned, uses gunsp 14 and sets no awardNum.
                DataManager.Instance.awardtype = AwardType.GetGun;
                for(int i=0;i< DataManager.Instance._savePlayers.haveGuns.Length; i++)
                {
                    if (DataManager.Instance._savePlayers.haveGuns[i].gunId == 1)
                    {
                        DataManager.Instance._savePlayers.haveGuns[i].isHave = true;
                    }
                }
                
                DataManager.Instance.gunsp = 14;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                SinginAwards.transform.DOLocalMove(new Vector3(SinginAwards.transform.localPosition.x - 500, SinginAwards.transform.localPosition.y, SinginAwards.transform.localPosition.z), 0.5f);
                break;
            case 2:
                shadows[2].SetActive(true);
                lights[2].SetActive(false);
                DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                DataManager.Instance.gunsp = 4;
                DataManager.Instance.awardNum = 200;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                // Day 2 gives 200 and shifts the strip 900 left; day 3 below gives 50 and shifts
                // it 1300 left.
                SinginAwards.transform.DOLocalMove(new Vector3(SinginAwards.transform.localPosition.x - 900, SinginAwards.transform.localPosition.y, SinginAwards.transform.localPosition.z), 0.5f);
                break;
            case 3:
                shadows[3].SetActive(true);
                lights[3].SetActive(false);
                DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                DataManager.Instance.gunsp = 1;
                DataManager.Instance.awardNum = 50;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                SinginAwards.transform.DOLocalMove(new Vector3(SinginAwards.transform.localPosition.x - 1300, SinginAwards.transform.localPosition.y, SinginAwards.transform.localPosition.z), 0.5f);
                break;
            case 5:
                shadows[5].SetActive(true);
                lights[5].SetActive(false);
                DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                DataManager.Instance.gunsp = 4;
                DataManager.Instance.awardNum = 300;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                // Day 5 gives 300 with gunsp 4 and shifts the strip 1700 left.
                SinginAwards.transform.DOLocalMove(new Vector3(SinginAwards.transform.localPosition.x - 1700, SinginAwards.transform.localPosition.y, SinginAwards.transform.localPosition.z), 0.5f);
                break;
            case 6:
                shadows[6].SetActive(true);
                lights[6].SetActive(false);
                DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                DataManager.Instance.gunsp = 1;
                DataManager.Instance.awardNum = 100;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                SinginAwards.transform.DOLocalMove(new Vector3(SinginAwards.transform.localPosition.x - 2100, SinginAwards.transform.localPosition.y, SinginAwards.transform.localPosition.z), 0.5f);
                // Day 6 gives 100, shifts the strip 2100 left and sets isShowSevenSign to 2.
                DataManager.Instance.isShowSevenSign = 2;
                break;
            default:
                // Handles 7 and any other unlisted value: it only shifts the strip 2500 left, with
                // no reward and no panel.
                SinginAwards.transform.DOLocalMove(new Vector3(SinginAwards.transform.localPosition.x - 2500, SinginAwards.transform.localPosition.y, SinginAwards.transform.localPosition.z), 0.5f);
                break;
        }
    }
}
