/*
 * Mode-selection panel. Its back button pops the top entry of DataManager's uiPanels list and
 * reopens the entry beneath it. SetBack is added to UIManager.PanelAction while the panel is
 * enabled and removed on disable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelModelPanel : MonoBehaviour
{

    public Button backBtn;
    public Button mkvBtn;
    public Button specialBtn;

    private void Start()
    {
        // All three buttons share one handler, which tells them apart by the clicked GameObject.
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(mkvBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(specialBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }


    private void OnEnable()
    {
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }

    private void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
    }
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == backBtn.gameObject)
        {
            SetBack();
        }
        else if (go == mkvBtn.gameObject)
        {
            SetMKV();
        }
        else if (go == specialBtn.gameObject)
        {
            SetSpecial();
        }
    }

    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
        // Closes the last panel in uiPanels, removes it, then opens the new last entry. For
        // example, [Main, Choice, Mode] closes Mode and opens Choice. The list needs at least two
        // entries, or the final index goes out of range.
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }

    public void SetMKV()
    {

    }

    public void SetSpecial()
    {

    }
}
