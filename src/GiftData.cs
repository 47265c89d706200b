/*
 * Plain data holders: a gift record with its awards string, and ItemList, the entry produced by
 * ConfigData.GetItemList.
 */
using UnityEngine;
   
public class GiftData
{
    public int id;
    public string name;
    public string awards;
}

public class ItemList
{	
	public int id;
	public string name;
	public int minNum;
	public int maxNum;
	public float achiveRate;
}
