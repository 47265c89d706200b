/*
 * Daily watch-a-video rewards for diamonds (WatchVideo(1)) and gold (WatchVideo(2)), each allowed
 * five claims. Each reward keeps a claim count, a last-click time in ticks and a shadow flag in
 * PlayerPrefs. Update resets a reward once 24 hours pass since its last click, and shows its
 * shadow over the button after the fifth claim. Rewards are paid through DataManager's video
 * callback, and Failue shows a tip when the video does not finish.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class WatchVideoGetGift : MonoBehaviour
{
    /// <summary>
    /// 看钻石今天是否被遮挡住
    /// </summary>
    public GameObject shadow1;
    /// <summary>
    /// 看金币今天是否被遮挡住
    /// </summary>
    public GameObject shadow2;
    //当年年月日时分秒
    private DateTime time;
    //计算今天的钻石领取次数
    private int diamondNum;
    //计算今天免费金币领取次数
    private int goldNum;
    /// <summary>
    /// 获取钱，记录下钱
    /// </summary>
    public Text textMess;

    private GameObject adtip;

    void Start()
    {
        if (PlayerPrefs.GetString("DiamondTime") == string.Empty) ClearData();
        //设置首次领取时为不被遮挡的状态
        if (PlayerPrefs.GetInt("DiamondShadow") == 1)
        {
            shadow1.SetActive(true);
        }
        if (PlayerPrefs.GetInt("GoleShadow") == 1)
        {
            shadow2.SetActive(true);
        }

    }

    void Update()
    {
        // The 24-hour reset runs before the limit checks, so a stale count is zeroed in the same
        // frame it would otherwise raise the shadow.
        JudgeTimeSurpassOneDay();

        if (diamondNum > 4)
        {
            shadow1.SetActive(true);
            PlayerPrefs.SetInt("DiamondShadow", 1);
        }
        if (goldNum > 4)
        {
            shadow2.SetActive(true);
            PlayerPrefs.SetInt("GoleShadow", 1);
        }
    }
    /// <summary>
    /// The tick stamp is saved on every click, even at the limit, so the 24-hour window counts from
    /// the latest click. The count is raised and saved before the video runs, so a failed or closed
    /// video still uses a claim; only the success callback opens the award panel.
    /// </summary>
    public void WatchVideo(int index)
    {
        switch (index)
        {
            case 1:
                diamondNum = PlayerPrefs.GetInt("WatchVideoAwardDiamond");
                //获取当前时间;
                time = DateTime.Now;
                long diamondTime = time.Ticks;
                string diamondTimeStr = diamondTime.ToString();

                PlayerPrefs.SetString("DiamondTime", diamondTimeStr);
                // After five claims the count is 5, so > 4 holds and a click only refreshes the
                // stamp.
                if (diamondNum > 4)
                {
                }
                else
                {
                    diamondNum += 1;

                    PlayerPrefs.SetInt("WatchVideoAwardDiamond", diamondNum);
                    //领取
                    DataManager.Instance.OnVideoGiftPackgeClick(-9, () =>
                    {
                        DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                        DataManager.Instance.gunsp = 0;
                        DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ShopVideoZuanShi);
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    }, Failue);
                }
                break;
            case 2:
                goldNum = PlayerPrefs.GetInt("WatchVideoAwardGold");
                time = DateTime.Now;
                long goldTime = time.Ticks;
                string goldTimeStr = goldTime.ToString();
                PlayerPrefs.SetString("GoldTime", goldTimeStr);

                if (goldNum > 4)
                {
                }
                else
                {
                    goldNum += 1;
                    PlayerPrefs.SetInt("WatchVideoAwardGold", goldNum);
                    //领取
                    DataManager.Instance.OnVideoGiftPackgeClick(-9, () =>
                    {
                        DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                        DataManager.Instance.gunsp = 3;
                        DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ShopVideoJinBi);
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    }, Failue);
                }
                break;
            case 3:
                break;
        }
    }
    
    /// <summary>
    /// Chooses the tip by DataManager.Instance.adResoutType: PROHIBIT_EXIST_MAXCOUNT_DAILY gets the
    /// daily-limit text and any other code the load-failure text. Both spawn the tip from the UI
    /// pool under this object at local position (0, 160, 0).
    /// </summary>
    public void Failue()
    {
        switch (DataManager.Instance.adResoutType)
        {
            case AdPlayResultCode.PROHIBIT_EXIST_MAXCOUNT_DAILY:
                adtip = GameManager.instance.UIPool.SetSpawn(DataManager.Instance.tipObj, new Vector3(1, 1, 1), Quaternion.identity, transform, true);
                adtip.transform.localScale = new Vector3(1, 1, 1);
                adtip.transform.localPosition = new Vector3(0, 160, 0);
                adtip.GetComponent<TipText>().tip.text = "Video has reached its limit. Come back tomorrow!";
                break;
            default:
                adtip = GameManager.instance.UIPool.SetSpawn(DataManager.Instance.tipObj, new Vector3(1, 1, 1), Quaternion.identity, transform, true);
                adtip.transform.localScale = new Vector3(1, 1, 1);
                adtip.transform.localPosition = new Vector3(0, 160, 0);
                adtip.GetComponent<TipText>().tip.text = "Video failed to load!";
                break;
        }
    }
    //判断时间是否超过24小时
    public void JudgeTimeSurpassOneDay()
    {
        DateTime now = DateTime.Now;
        long esc = now.Ticks;

        //如果是钻石
        if (esc - long.Parse(PlayerPrefs.GetString("DiamondTime")) > 864000000000)
        {
            PlayerPrefs.SetInt("WatchVideoAwardDiamond", 0);
            diamondNum = 0;
            shadow1.SetActive(false);
            PlayerPrefs.SetInt("DiamondShadow", 0);
        }
        //如果是金币
        if (esc - long.Parse(PlayerPrefs.GetString("GoldTime")) > 864000000000)
        {
            PlayerPrefs.SetInt("WatchVideoAwardGold", 0);
            goldNum = 0;
            shadow2.SetActive(false);
            PlayerPrefs.SetInt("GoleShadow", 0);
        }
    }

    //调试
    public void ClearData()
    {
        PlayerPrefs.SetString("DiamondTime", "0");
        PlayerPrefs.SetString("GoldTime", "0");
        PlayerPrefs.SetInt("WatchVideoAwardDiamond", 0);
        shadow1.SetActive(false);
        PlayerPrefs.SetInt("DiamondShadow", 0);

        PlayerPrefs.SetInt("WatchVideoAwardGold", 0);
        shadow2.SetActive(false);
        PlayerPrefs.SetInt("GoleShadow", 0);
    }
}
