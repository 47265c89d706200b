/*
 * Keeps the player's goods in a dictionary keyed by item id. Init must run before any other call,
 * since it creates the dictionary. The first good added under a key wins and later adds with that
 * key are ignored. Get returns null both for a missing id and for a good that is not of type T.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 物品管理器
/// </summary>
public class GoodManager : Singleton<GoodManager>
{
    public Dictionary<int, BaseGood> dicGoods;
	
	public override void Init()
	{
		dicGoods = new Dictionary<int, BaseGood>();
	}

    public T Get<T>(int itemId) where T : BaseGood
    {
        if (dicGoods.ContainsKey(itemId))
        {
            return dicGoods[itemId] as T;
        }
        return null;
    }

    public void AddGood(BaseGood baseGood)
    {
        AddGood(baseGood.mItemId, baseGood);
    }

    public void AddGood(int key, BaseGood baseGood)
    {
        if (!dicGoods.ContainsKey(key))
        {
            dicGoods.Add(key, baseGood);
        }
    }

    public void RemoveGood(BaseGood baseGood)
    {
        RemoveGood(baseGood.mItemId);
    }

    public void RemoveGood(int key)
    {
        if (dicGoods.ContainsKey(key))
        {
            dicGoods.Remove(key);
        }
    }

    public void UseGood(int key, int count)
    {
        if (dicGoods.ContainsKey(key))
        {
            BaseGood temp = dicGoods[key];
            // Spending is left to the good's own UseGood; the manager keeps the entry even if the
            // count reaches zero.
            temp.UseGood(count);
        }
        else
        {
            DebugUtil.Debug("There is no the good ,key:" + key, true);
        }
    }
}
