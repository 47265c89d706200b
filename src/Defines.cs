/*
 * Declares PayConfig, a serializable purchase entry: item, charge id, price, amount.
 */
using UnityEngine;

[System.Serializable]
public class PayConfig
{
    public ItemIdEnum itemType;
    public int chargId;
    public float price;
    public int numGet;
}

public class Defines {
	 
}
