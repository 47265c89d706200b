/*
 * Bottom menu bar. The play button moves to level selection, the video button plays a rewarded ad
 * for diamonds, and another button appears once promotion data has loaded. OnEnable starts that
 * load on PromotionManager, and Update polls its isLoadDate flag. Ad results come back through
 * SuccedCallBack or Failue, which are passed to OnVideoGiftPackgeClick.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class UnderframePanel : MonoBehaviour
{
    public Button playBtn;
    public Button videoBtn;
    public Button gdBtn;

    public Text textMess;
    private GameObject underframePanel;

    public TeachStep teachStep;

    private DateTime time;

    private GameObject adtip;

    // Use this for initialization
    void Start()
    {
        EventTriggerListener.Get(playBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(videoBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnEnable()
    {
        PromotionManager.instance.LoadData();
    }

    void Update()
    {
        // The flag is consumed here, so the button is shown once per load and a later load must
        // set it again.
        if (PromotionManager.instance.isLoadDate)
        {
            PromotionManager.instance.isLoadDate = false;
            gdBtn.gameObject.SetActive(true);
        }
    }

    void OnButtonClick(GameObject go, System.Object _args, params object[] _params)
    {
        if (go == playBtn.gameObject)
        {
            //进入ChoiceLevel界面
            SetStartGame();
        }

        if (go == videoBtn.gameObject)
        {
            SetVideo();
        }
    }

    //进入ChoiceLevel界面
    public void SetStartGame()
    {
        DataManager.Instance.ClossGuide();

        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[0]);

        // The panel being left is the gun upgrade panel when it is on the uiPanels stack,
        // otherwise the gun selection panel. Level selection is then opened and pushed.
        if (DataManager.Instance.uiPanels.Contains(EnumUIType.GunUpgradePanel))
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunUpgradePanel);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.ChoiceLevelPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.ChoiceLevelPanel);
        }
        else
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.ChoiceLevelPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.ChoiceLevelPanel);
        }
    }

    //观看视频
    public void SetVideo()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        
        // The ad placement is whatever ADPos holds at the time; this panel does not set it.
        DataManager.Instance.OnVideoGiftPackgeClick(DataManager.Instance.ADPos, SuccedCallBack, Failue);
    }

    public void SuccedCallBack()
    {
        // The award fields are written before AwardPagePanel opens. The diamond amount comes from
        // the shop entry for video diamonds.
        DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
        DataManager.Instance.gunsp = 0;
        DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ShopVideoZuanShi);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);

        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);

        //记录看视频的时间
        time = DateTime.Now;
    }

    public void Failue()
    {
        // The daily ad cap and any other failure differ only in the tip text. The tip is placed
        // 160 units above this panel's origin.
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

    //结束鉴文
    IEnumerator WaitForTimeClossTextPanel()
    {
        // Closes the text panel two seconds after the coroutine starts.
        yield return new WaitForSeconds(2);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.TextPanel);
    }

}
