/*
 * Scene component, reachable through self once Awake has run. It can wipe PlayerPrefs on start,
 * and it marks low-end devices and drops them to quality level 0.
 */
using UnityEngine;

/// <summary>初始化数据</summary>
public class InitData : MonoBehaviour {

    public static InitData self;

    public bool isClearData = false;

    public bool isUnclockEveryLeve = false;

    public bool isNeedGuide = false;

    public bool isVip = false;
    public bool isTest = false;

    [System.NonSerialized]
    public bool isGarbagePhone;

    void Awake()
    {
        self = this;

        if (isClearData)
        {
            PlayerPrefs.DeleteAll();
        }

        // 内存不大于2G 或者 图形内存不大于512 性能就低一点
        if (SystemInfo.systemMemorySize <= 2048 || SystemInfo.graphicsMemorySize <= 512)
        {
            // Either limit is enough on its own, e.g. 4096 MB of RAM with 512 MB of video memory
            // still lands here.
            QualitySettings.SetQualityLevel(0, true);
            isGarbagePhone = true;
        }
        else
        {
            isGarbagePhone = false;
        }
    }
}
