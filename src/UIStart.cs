/*
 * Keeps one persistent object that maps the Escape key, Android's back button, to the last action
 * in UIManager's PanelAction list. It does nothing while the loading panel exists or a payment is
 * in progress.
 */
using UnityEngine;

public class UIStart : MonoBehaviour
{
    public static UIStart instance;
    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (UIManager.mInstance.GetUIObject(EnumUIType.PanelLoading) != null || DataManager.Instance.isPaying) return;
        if (Input.GetKeyDown(KeyCode.Escape)&& UIManager.mInstance.PanelAction.Count>0) 
        {
            UIManager.mInstance.PanelAction[UIManager.mInstance.PanelAction.Count-1].Invoke(); 
        }
    }
}
