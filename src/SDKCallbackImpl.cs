/*
 * Callback object passed to SDK Init by SDKManager and Testing. JumpPage, ShowTips and the
 * server-data, UI-mode and mail callbacks only log their arguments at error level. GetUserData and
 * GetMaxScore return fixed values, and GetGameLevel reports a chapter number from DataManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class SDKCallbackImpl : SDKCallback {

    public void OnGotServerData(string data, List<GRewardItem> items)
    {
        Debug.LogError("OnGotServerData:" + data);
    }

    public void UseUIMode(int modeId)
    {
       Debug.LogError("UseUIMode:" + modeId);
    }

    public string GetUserData()
    {
        // Returned as-is on every call; nothing in this class builds or parses it.
        string debugData = "100_1_5,101_1_3,102_1_1,103_0_0,104_0_0";

        return debugData;
    }

    public void OnMailCountChanged(int count)
    {
        Debug.LogError("onMailCountChanged:" + count);
    }

    public int GetGameLevel(bool isMax)
    {
        // Returns -1 when DataManager.Instance is null. isMax selects ChapterMaxNum instead of
        // curSelectChapterI.
        if (DataManager.Instance != null)
        {
            if (isMax)
            {
                return DataManager.Instance.ChapterMaxNum;

            }
            else
            {
                return DataManager.Instance.curSelectChapterI;
            }
        }
        return -1;
    }

    public int GetMaxScore()
    {
        return 111;
    }

  
    /// <summary>
    /// 跳转页面
    /// </summary>
    /// <param name="data"></param>
    public void JumpPage(string data)
    {
        Debug.LogError("JumpPage(有需求的时候才需要实现该接口):" + data);
    }
    
    /// <summary>
    /// 展示提示
    /// </summary>
    /// <param name="tip"></param>
    public void ShowTips(string tip)
    {
        Debug.LogError("ShowTips:" + tip);
    }

}
