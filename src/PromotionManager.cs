/*
 * Asks the SDK for cross-promotion data ("more games"). LoadData requests it; when a non-empty
 * list comes back isLoadDate turns true, and the panels that poll it (UnderframePanel, WinPanel,
 * LostPanel) show their promotion button and clear the flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class PromotionManager : MonoBehaviour
{
    public static PromotionManager instance;
    //推广数据是否已加载
    public bool isLoadDate;

    void Awake()
    {
        instance = this;
    }

    //加载推广数据
    public void LoadData()
    {
        GMGSDK.GetGamePromotionData(false, 1, delegate (List<GameShowData> datas)
        {
            if (datas != null && datas.Count > 0)
            {
                isLoadDate = true;
            }
        });
    }
}
