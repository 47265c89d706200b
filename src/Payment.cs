/*
 * Real-money purchases and item credits. StartBuyItem marks a payment in progress and charges the
 * item's charge id from DataManager.PayConfigItems through GMGSDK.DoCharge; the caller's callback
 * gets the SDK's answer and grants the goods itself, so nothing is credited here on a purchase.
 * AddItem credits a free item (monster drops) to DataManager and saves.
 */
using System;
using UnityEngine;

public class Payment : MonoBehaviour
{
    public static Payment Instance;

    void Awake()
    {
        Instance = this;
    }

    //发起计费，结果交给回调（回调里发放物品并把isPaying设回false）
    public virtual void StartBuyItem(ItemIdEnum itemId, ItemIdEnum itemIdFor, int consumePath, Action<bool> callback)
    {
        int chargeId = 0;
        for (int i = 0; i < DataManager.Instance.PayConfigItems.Length; i++)
        {
            if (DataManager.Instance.PayConfigItems[i].itemType == itemId)
            {
                chargeId = DataManager.Instance.PayConfigItems[i].chargId;
                break;
            }
        }
        DataManager.Instance.isPaying = true;
        GMGSDK.DoCharge(chargeId, true, (int)itemIdFor, consumePath, callback);
    }

    //增加物品：金币、钻石、经验
    public void AddItem(ItemIdEnum itemId, int count)
    {
        switch (itemId)
        {
            case ItemIdEnum.JinBi:
                DataManager.Instance.goldNum += count;
                break;
            case ItemIdEnum.ZuanShi:
                DataManager.Instance.diamondNum += count;
                break;
            case ItemIdEnum.Exp:
                DataManager.Instance._savePlayers.curEp += count;
                break;
        }
        DataManager.Instance.SetSaveData();
    }
}
