/*
 * Opens and closes the screens named by EnumUIType. Each screen is the prefab at
 * UIPathDefines.GetPrefabPathByType, instantiated under one UI root (a Canvas kept across scene
 * loads) and remembered by type until CloseUI destroys it. PanelAction holds the back actions of
 * the open panels (UIStart invokes the last one on Escape); panelGame is the open GamePanel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : Singleton<UIManager>
{
    //面板返回事件，面板在OnEnable里添加，OnDisable里移除
    public List<Action> PanelAction = new List<Action>();
    //当前游戏界面
    public GamePanel panelGame;

    private Dictionary<EnumUIType, GameObject> dicOpenUIs = new Dictionary<EnumUIType, GameObject>();
    private Transform uiRoot;

    public override void Init()
    {
        GameObject root = new GameObject("UIRoot");
        root.AddComponent<Canvas>();
        root.AddComponent<GraphicRaycaster>();
        UnityEngine.Object.DontDestroyOnLoad(root);
        uiRoot = root.transform;
    }

    //打开界面，已打开的界面重新显示并放到最前
    public void OpenUI(EnumUIType uiType, params object[] uiParams)
    {
        GameObject uiObject;
        if (dicOpenUIs.TryGetValue(uiType, out uiObject))
        {
            uiObject.SetActive(true);
            uiObject.transform.SetAsLastSibling();
            return;
        }

        GameObject prefab = Resources.Load<GameObject>(UIPathDefines.GetPrefabPathByType(uiType));
        uiObject = UnityEngine.Object.Instantiate(prefab, uiRoot);
        dicOpenUIs.Add(uiType, uiObject);
        if (uiType == EnumUIType.GamePanel)
        {
            panelGame = uiObject.GetComponent<GamePanel>();
        }
    }

    //关闭界面，立即隐藏，销毁并移除记录
    public void CloseUI(EnumUIType uiType)
    {
        GameObject uiObject;
        if (dicOpenUIs.TryGetValue(uiType, out uiObject))
        {
            dicOpenUIs.Remove(uiType);
            uiObject.SetActive(false);
            UnityEngine.Object.Destroy(uiObject);
        }
    }

    //获取已打开的界面，未打开返回null
    public GameObject GetUIObject(EnumUIType uiType)
    {
        GameObject uiObject;
        dicOpenUIs.TryGetValue(uiType, out uiObject);
        return uiObject;
    }
}
