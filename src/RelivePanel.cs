/*
 * Runs the revive offer shown after the player dies: the player can watch a rewarded video, spend
 * diamonds, or give up, and a digit countdown gives up automatically when it runs out. OnEnable
 * records the panel in DataManager.uiPanels and either opens the GunsBag offer first or arms the
 * countdown through the shared openReliveCutTime flag, which Update consumes once. Both revive
 * paths end the same way: Player.SetPlayerRevive, close this panel, drop it from uiPanels and
 * reset GamePanel. Giving up, by button or by countdown, closes the panel and opens LostPanel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RelivePanel : MonoBehaviour
{
    /// <summary>
    /// 观看视频
    /// </summary>
    public Button watchVideo;
    /// <summary>
    /// 消耗钻石
    /// </summary>
    public Button payDiamond;
    /// <summary>
    /// 返回
    /// </summary>
    public Button back;
    /// <summary>
    /// Image whose sprite the countdown coroutine swaps once per second.
    /// </summary>
    public Transform cuntDown;
    /// <summary>
    /// Digit sprites indexed by seconds left; the countdown started from Update reads indexes 9
    /// down to 0, so this needs at least ten entries.
    /// </summary>
    public Sprite[] cuntDownNums;

    void Start()
    {


        // All three buttons share one handler, which tells them apart by comparing the clicked
        // GameObject.
        EventTriggerListener.Get(watchVideo.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(payDiamond.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(back.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == watchVideo.gameObject)
        {
            SetWatchVideo();
        }
        if (go == payDiamond.gameObject)
        {
            SetPayDiamond();
        }
        if (go == back.gameObject)
        {
            SetBack();
        }
    }

    void OnEnable()
    {
        // Each path in this class that closes the panel also removes this entry from uiPanels.
        DataManager.Instance.uiPanels.Add(EnumUIType.RelivePanel);
        // The ad position SetWatchVideo passes with its video request; SetPayDiamond sets the same
        // value before opening the shortage panel.
        DataManager.Instance.ADPos = -3;
        // If the gun bag is not yet bought, its purchase panel opens on top and the countdown
        // stays off. Otherwise the flag is raised for Update to start the countdown.
        if (!DataManager.Instance.isBuyGunsBag)
        {
            DataManager.Instance.myPayType = PayType.GUNBAG;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunsBag);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunsBag);
            DataManager.Instance.openReliveCutTime = false;
        }
        else
        {
            DataManager.Instance.openReliveCutTime = true;
        }
    }
    void Update()
    {
        // While the player holds at least 5 diamonds, islive is cleared on every frame this panel
        // is active.
        if ((DataManager.Instance.diamondNum - 5) >= 0)
        {
            if (DataManager.Instance.islive)
            {
                DataManager.Instance.islive = false;
            }

        }
        // Clearing the flag before starting the coroutine keeps later frames from starting a
        // second countdown. ShowcCuntDown(9) shows digits 9 through 0, about ten seconds.
        if(DataManager.Instance.openReliveCutTime)
        {
            DataManager.Instance.openReliveCutTime = false;

            ShowcCuntDown(9);
        }

    }
    public void SetBack()
    {
        // Giving up closes this panel, removes it from uiPanels and opens LostPanel, then logs
        // that page change.
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.RelivePanel);
        DataManager.Instance.uiPanels.Remove(EnumUIType.RelivePanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.LostPanel);

        GMGSDK.SendPageLog(false, "RelivePanel", "LostPanel", "next");
    }
    public void SetADPos()
    {
        // Picks a screen-ad slot from the passed level count. Counts 0 to 9 map to 22 + count, so
        // 4 gives 26. Any other value, including negatives or counts above 9, falls to 32.
        switch (DataManager.Instance.GetPassLevelNum())
        {
            case 0:
                DataManager.Instance.OpenScreenAdvertisement(22);
                break;
            case 1:
                DataManager.Instance.OpenScreenAdvertisement(23);
                break;
            case 2:
                DataManager.Instance.OpenScreenAdvertisement(24);
                break;
            case 3:
                DataManager.Instance.OpenScreenAdvertisement(25);
                break;
            case 4:
                DataManager.Instance.OpenScreenAdvertisement(26);
                break;
            case 5:
                DataManager.Instance.OpenScreenAdvertisement(27);
                break;
            case 6:
                DataManager.Instance.OpenScreenAdvertisement(28);
                break;
            case 7:
                DataManager.Instance.OpenScreenAdvertisement(29);
                break;
            case 8:
                DataManager.Instance.OpenScreenAdvertisement(30);
                break;
            case 9:
                DataManager.Instance.OpenScreenAdvertisement(31);
                break;

            default:
                DataManager.Instance.OpenScreenAdvertisement(32);
                break;
        }

    }

    void OnDisable()
    {

    }
    /// <summary>
    /// 观看视频
    /// </summary>
    public void SetWatchVideo()
    {
        // The daily video count resets once JudgeTimeIsMoreOneDay reports that more than a day has
        // passed since the stored watch time.
        if(DataManager.Instance.JudgeTimeIsMoreOneDay(DataManager.Instance.lastWatchVideoTime))
        {
            DataManager.Instance.lastWatchVideocount = 0;

        }
        // After three watched videos the click does nothing, not even a sound, until the reset
        // above applies.
        if (DataManager.Instance.lastWatchVideocount >= 3)
        {
            return;
        }
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // The request gets the success and failure callbacks below. The count only rises in
        // SuccedCallBack, so a failed video does not use up the limit.
        DataManager.Instance.OnVideoGiftPackgeClick(DataManager.Instance.ADPos, SuccedCallBack, Failue);
    }
    public void SuccedCallBack()
    {
        // Same revive sequence as the diamond path in SetPayDiamond, followed by recording the
        // watch.
        Player.instance.SetPlayerRevive();
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.RelivePanel);
        DataManager.Instance.uiPanels.Remove(EnumUIType.RelivePanel);
        GamePanel.instance.ShowRoleInit();

        GamePanel.instance.isCanStop = true;

        DataManager.Instance.lastWatchVideocount++;
        // The watch time is stored as a tick-count string, which is what the daily check above is
        // given, and SetLastWatchVideoTime persists it.
        DataManager.Instance.lastWatchVideoTime = System.DateTime.Now.Ticks.ToString();
        DataManager.Instance.SetLastWatchVideoTime();
    }


    /// <summary>
    /// Holds the most recently spawned tip; each failure spawns a new one from the UI pool.
    /// </summary>
    GameObject adtip;
    public void Failue()
    {
        // NOT_AVAILABLE gets the daily-limit message and every other result code gets the
        // load-failure message. Both tips are parented to this panel and placed 160 units above
        // its centre.
        AdPlayResultCode adFailueType = DataManager.Instance.adResoutType;
        switch (adFailueType)
        {
            case AdPlayResultCode.NOT_AVAILABLE:
                {
                    adtip = GameManager.instance.UIPool.SetSpawn(DataManager.Instance.tipObj, new Vector3(1, 1, 1), Quaternion.identity, transform);
                    adtip.transform.localScale = new Vector3(1f, 1f, 1f);
                    adtip.transform.localPosition = new Vector3(0, 160f);
                    adtip.GetComponent<TipText>().tip.text = "Video has reached its limit. Come back tomorrow!";
                }
                break;
            default:
                {
                    adtip = GameManager.instance.UIPool.SetSpawn(DataManager.Instance.tipObj, new Vector3(1, 1, 1), Quaternion.identity, transform);
                    adtip.transform.localScale = new Vector3(1f, 1f, 1f);
                    adtip.transform.localPosition = new Vector3(0, 160f);
                    adtip.GetComponent<TipText>().tip.text = "Video failed to load!";
                }
                break;
        }

    }
    /// <summary>
    ///消耗钻石
    /// </summary>
    public int payDaimondNum;
    public void SetPayDiamond()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // Revives only if the balance stays non-negative. With 12 diamonds and payDaimondNum 10, 2
        // remain; with 8, the shortage branch runs instead.
        if ((DataManager.Instance.diamondNum - payDaimondNum) >= 0)
        {
            DataManager.Instance.diamondNum = DataManager.Instance.diamondNum - payDaimondNum;
            // Saves the reduced balance, then reloads saved data before reviving.
            DataManager.Instance.SetSaveData();
            DataManager.Instance.SetLoadData();
            Player.instance.SetPlayerRevive();
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.RelivePanel);
            DataManager.Instance.uiPanels.Remove(EnumUIType.RelivePanel);
            GamePanel.instance.isCanStop = true;
            GamePanel.instance.ShowRoleInit();


        }
        else
        {
            // Not enough diamonds: pauses the game and opens the shortage panel on top, adding it
            // to uiPanels. This panel is not closed in this branch.
            DataManager.Instance.goldAndDiamond = 1;
            TimeScale.SetPause(true);
            DataManager.Instance.ADPos = -3;
            DataManager.Instance.isGoldLack = false;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);

            GMGSDK.SendPageLog(false, "RelivePanel", "GoldLackPagePanel", "next");
        }

    }


    public void ShowcCuntDown(int mtime)
    {
        StartCoroutine(WaitShowcCuntDown(mtime));
    }

    /// <summary>
    /// Shows the digit for mtime, waits one second of scaled time, then counts down. After index 0
    /// has shown, mtime is -1 and the panel closes to LostPanel. Starting at 9 takes about ten
    /// seconds.
    /// </summary>
    IEnumerator WaitShowcCuntDown(int mtime)
    {
        while (mtime >= 0)
        {
            cuntDown.GetComponent<Image>().sprite = cuntDownNums[mtime];
            yield return new WaitForSeconds(1f);
            mtime--;
        }
       if(mtime<0)
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.RelivePanel);
            DataManager.Instance.uiPanels.Remove(EnumUIType.RelivePanel);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.LostPanel);
        }




    }
}
