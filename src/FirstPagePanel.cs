/*
 * Serves as the menu hub: each button plays a click sound and opens another panel, and the opened
 * panel type is pushed onto DataManager.uiPanels as a back stack. While the panel is enabled,
 * SetBack is registered in UIManager.PanelAction, and the online-time text is refreshed every
 * frame. The online reward can be claimed only after onLineTime has counted down to zero or below.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FirstPagePanel : MonoBehaviour{
    public static FirstPagePanel instance;
    public Button backBtn;
    public Button onLineReward;
    public Button sevensDayBtn;
    public Button turntableBtn;
    public Button taskBtn;
    public Button gunsBtn;
    public Button playBtn;
    public Text onLineTimeText;

    void Start(){
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(onLineReward.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(sevensDayBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(turntableBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(taskBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunsBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(playBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void Update(){
        onLineTimeText.text = DataManager.Instance.onLineTimeStr;
    }

    void OnEnable()
    {
        // Registration is paired with removal in OnDisable, so SetBack stays in PanelAction only
        // while this panel is enabled.
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
        DataManager.Instance.ADPos = -5;
    }
    void OnDisable()
    {
        // The count check means Remove is not called on an empty list.
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
    }

    void OnButtonClick(GameObject go, System.Object _args, params System.Object[] _params)
    {
        int n = _params.Length > 0 ? (int)_params[0] : 0;
        if(go == backBtn.gameObject){
            SetBack();
        }
        if(go == sevensDayBtn.gameObject){
            SetSevenDaySign();
        }
        if(go == turntableBtn.gameObject){
            SetTurntable();
        }
        if(go == taskBtn.gameObject){
            SetTask();
        }
        if(go == gunsBtn.gameObject){
            ChoiceGun();
        }
        // Clicks on the online reward button are ignored while the countdown is still above zero.
        if(go == onLineReward.gameObject && DataManager.Instance.onLineTime <= 0){
            OnlineRewardEvent();
        }
        if(go == playBtn.gameObject){
            SetPlay();
        }
    }

    public void SetPlay(){
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[0]);
        // Play is the only action that closes this panel itself. The other navigation methods
        // close ChoiceLevelPanel and leave this one open.
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.FirstPagePanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.ChoiceLevelPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.ChoiceLevelPanel);
    }

    /// <summary>
    /// Pops the top of the back stack by closing that panel, removing its entry, and reopening
    /// PanelMain. uiPanels must not be empty. List.Remove deletes the first matching value, so with
    /// duplicate types an earlier copy is removed.
    /// </summary>
    public void SetBack(){
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelMain);
    }
    public void SetSevenDaySign(){
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // The sign-in panel opens on top of this one without closing anything first.
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.SevenDaySignInPagePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.SevenDaySignInPagePanel);
    }
    public void SetTurntable(){
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.ChoiceLevelPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TurntablePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.TurntablePanel);
    }
    public void ChoiceGun(){
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.ChoiceLevelPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunStorePagePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
    }
    public void SetTask(){
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.ChoiceLevelPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TaskPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.TaskPanel);
    }

    /// <summary>
    /// Claiming restarts the countdown at 180, sets isStartCut, and counts the claim in
    /// TaskManager.
    /// </summary>
    public void OnlineRewardEvent(){
        DataManager.Instance.isStartCut = true;
        DataManager.Instance.onLineTime = 180;
        TaskManager.instence.curGetOnlineAwardNum++;
    }
}
