/*
 * Plays a rewarded video for a diamond award and reports the outcome. SetWatchVideoGetAward hands
 * both callbacks to DataManager.OnVideoGiftPackgeClick with the current ADPos. On success the
 * award data is set, AwardPagePanel opens and is pushed onto uiPanels, and the watched-video task
 * counter grows. On failure a tip explains why.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VideoAwardPage : MonoBehaviour {

    public Transform thisPage;

    public Vector3 movePos;

    public float moveTime;

    public Ease moveEase;

    private GameObject adtip;

    //观看视频
    public void SetWatchVideoGetAward()
    {
        //获得视频信息
        DataManager.Instance.OnVideoGiftPackgeClick(DataManager.Instance.ADPos, SuccedCallBack, Failue);
    }

    public void SuccedCallBack()
    {
        DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
        DataManager.Instance.gunsp = 1;
        // Unlike UnderframePanel, the amount here is a fixed 10 with image id 1 rather than a shop
        // value.
        DataManager.Instance.awardNum = 10;
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);

        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);

        TaskManager.instence.curWatchVideoNum++;
    }

    public void Failue()
    {
        // Only the daily cap is told apart; every other result code shows the load-failure tip.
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
    }
}
