/*
 * At start, opens the loading panel and runs its coroutine that loads the "UI" scene, hosted on
 * this object.
 */
using UnityEngine;

public class LoadMain : MonoBehaviour
{
    private void Start()
    {
        StartLoading();
    }

    void StartLoading()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);
        StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("UI"));
    }
}
