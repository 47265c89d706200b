/*
 * Holds one snipe entry's id, level id and four reward amounts.
 */
using UnityEngine;

public class SnipeItem : MonoBehaviour
{
    public int id;
    public int levelId;
    public int awardGoldNum;
    public int awardDiamondNum;
    public int awardExpNum;
    public int awardClipNum;
}
