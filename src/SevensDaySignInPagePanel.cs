/*
 * Handles the seven-day sign-in panel. Each gift button is registered with its array index as an
 * extra handler parameter, and the back button closes the panel. While the panel is enabled,
 * SetBack is registered in UIManager.PanelAction. On disable, the data is saved and PlayerPrefs is
 * flushed before SetBack is unregistered.
 */
using UnityEngine;
using UnityEngine.UI;

public class SevensDaySignInPagePanel : MonoBehaviour
{

    public Button backBtn;
    public Button[] getGiftBtns;




    // Use this for initialization
    void Start()
    {
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        for (int i = 0; i < getGiftBtns.Length; i++)
        {
            EventTriggerListener.Get(getGiftBtns[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);

        }
    }

    void OnEnable()
    {
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);

    }
    void OnDisable()
    {
        DataManager.Instance.SetSaveData();
        PlayerPrefs.Save();
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {

            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);

        }
    }

    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {

        // Gift buttons pass their index at registration and the back button passes none, so i
        // defaults to 0 and the back check runs first.
        int i = _params.Length == 0 ? 0 : (int)_params[0];

        if (go == backBtn.gameObject)
        {
            SetBack();
        }

        else if (go == getGiftBtns[i].gameObject)
        {
        }
    }
   
    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SevenDaySignInPagePanel);
        DataManager.Instance.uiPanels.Remove(EnumUIType.SevenDaySignInPagePanel);
        // isNext is raised only after the panel has closed and left uiPanels.
        DataManager.Instance.isNext = true;
    }

}
