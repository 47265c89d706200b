/*
 * Builds the resource path of each screen by appending the screen's name to the "UI/" prefix, e.g.
 * PanelMain gives "UI/PanelMain". It also holds folder prefixes for controls, sub-UI and icons. An
 * enum value with no case logs a message through DebugUtil and yields an empty string instead of
 * throwing. GetUIScriptByType returns null for every screen.
 */
using UnityEngine;

public static class UIPathDefines
{
    /// <summary>
    /// Shared prefix of every path built in GetPrefabPathByType, so changing it moves all panels at
    /// once.
    /// </summary>
    public const string UI_PREFAB = "UI/";//UI面板路径
    public const string UI_CONTROLS_PREFAB = "UIPrefab/Control/";//控件路径
    public const string UI_SUBUI_PREFAB = "UIPrefab/SubUI/";//子UI路径
     /// <summary>
     /// The icon folder sits under the same "UI/" root as the panels.
     /// </summary>
     public const string UI_IOCN_PATH = "UI/Icon/";



    //通过枚举获取预设件路径
    public static string GetPrefabPathByType(EnumUIType _uiType)
    {
        // Starting from string.Empty means an unmatched type returns "" rather than null, so
        // callers must treat an empty path as not found.
        string _uiPrefabPath = string.Empty;
        // Each case only appends a name, so adding a screen takes both an enum value and a case
        // here, or it falls to the default branch.
        switch (_uiType)
        {
            case EnumUIType.PanelMain:
                _uiPrefabPath = UI_PREFAB + "PanelMain";
                break;
            case EnumUIType.PanelLoading:
                _uiPrefabPath = UI_PREFAB + "PanelLoading";
                break;
            case EnumUIType.GamePanel:
                _uiPrefabPath = UI_PREFAB + "GamePanel";
                break;
            case EnumUIType.Top:
                _uiPrefabPath = UI_PREFAB + "Top";
                break;
            case EnumUIType.ChoiceLevelPanel:
                _uiPrefabPath = UI_PREFAB + "ChoiceLevelPanel";
                break;
            case EnumUIType.GoldLackPagePanel:
                _uiPrefabPath = UI_PREFAB + "GoldLackPagePanel";
                break;
            case EnumUIType.GunSkinPanel:
                _uiPrefabPath = UI_PREFAB + "GunSkinPanel";
                break;
            case EnumUIType.GunStorePagePanel:
                _uiPrefabPath = UI_PREFAB + "GunStorePagePanel";
                break;
            case EnumUIType.GunUpgradePanel:
                _uiPrefabPath = UI_PREFAB + "GunUpgradePanel";
                break;
            case EnumUIType.RoleupgradePanel:
                _uiPrefabPath = UI_PREFAB + "RoleupgradePanel";
                break;
            case EnumUIType.SelectGunPanel:
                _uiPrefabPath = UI_PREFAB + "SelectGunPanel";
                break;
            case EnumUIType.SevenDaySignInPagePanel:
                _uiPrefabPath = UI_PREFAB + "SevenDaySignInPagePanel";
                break;
            case EnumUIType.TaskPanel:
                _uiPrefabPath = UI_PREFAB + "TaskPanel";
                break;
            case EnumUIType.TrueGunColumnPagePanel:
                _uiPrefabPath = UI_PREFAB + "TrueGunColumnPagePanel";
                break;
            case EnumUIType.TurntablePanel:
                _uiPrefabPath = UI_PREFAB + "TurntablePanel";
                break;
            case EnumUIType.Underframe:
                _uiPrefabPath = UI_PREFAB + "Underframe";
                break;
            case EnumUIType.GoldAndDiamondShopPanel:
                _uiPrefabPath = UI_PREFAB + "GoldAndDiamondShopPanel";
                break;
            case EnumUIType.AwardPagePanel:
                _uiPrefabPath = UI_PREFAB + "AwardPagePanel";
                break;
            case EnumUIType.LostPanel:
                _uiPrefabPath = UI_PREFAB + "LostPanel";
                break;
            case EnumUIType.WinPanel:
                _uiPrefabPath = UI_PREFAB + "WinPanel";
                break;
            case EnumUIType.RelivePanel:
                _uiPrefabPath = UI_PREFAB + "RelivePanel";
                break;
            case EnumUIType.PanelTutorial:
                _uiPrefabPath = UI_PREFAB + "PanelTutorial";
                break;
            case EnumUIType.TextPanel:
                _uiPrefabPath = UI_PREFAB + "TextPanel";
                break;
            case EnumUIType.FirstPagePanel:
                _uiPrefabPath = UI_PREFAB + "FirstPagePanel";
                break;
            case EnumUIType.GuidePanel:
                _uiPrefabPath = UI_PREFAB + "GuidePanel";
                break;
            // The appended text must match the prefab's file name exactly, spelling included,
            // because the path is built from this literal and not from the enum's name.
            case EnumUIType.UpdratePanel:
                _uiPrefabPath = UI_PREFAB + "UpdratePanel";
                break;
            case EnumUIType.BoxPanel:
                _uiPrefabPath = UI_PREFAB + "BoxPanel";
                break;
            case EnumUIType.UIGridePanel:
                _uiPrefabPath = UI_PREFAB + "UIGridePanel";
                break;
            case EnumUIType.GunsBag:
                _uiPrefabPath = UI_PREFAB + "GunsBag";
                break;
            default:
                // After logging, execution continues to the return with the empty path, so no
                // exception reaches the caller.
                DebugUtil.Debug("Not Find EnumUIType! type: " + _uiType.ToString(), true);
                break;
        }

        return _uiPrefabPath;
    }
    //通过枚举获取预设件脚本类型 
    public static System.Type GetUIScriptByType(EnumUIType _uiType)
    {
        // Nothing assigns _type, so the method gives null for every input.
        System.Type _type = null;

        return _type;
    }
}
