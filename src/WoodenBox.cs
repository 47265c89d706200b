/*
 * A breakable wooden box (tag Barrel) of the level scene. Breaking it (SetDead) hides it and
 * releases what it holds, creatThing, through SceneItem.CreatThing. A wave award box of an endless
 * level (isAwardBox, set by PlayerManager.CreatWaveAwardBox) holds a random thing instead.
 */
using UnityEngine;

public class WoodenBox : MonoBehaviour
{
    public bool isAwardBox;
    public SceneItemType creatThing;
    /// <summary>
    /// Amount for the thing: gold, health, or seconds of pig-head time.
    /// </summary>
    public float value;

    public void SetDead()
    {
        SceneItemType type = creatThing;
        if (isAwardBox)
        {
            isAwardBox = false;
            type = (SceneItemType)Random.Range((int)SceneItemType.Gold, (int)SceneItemType.Dog + 1);
        }
        SceneItem.CreatThing(type, value);
        gameObject.SetActive(false);
    }
}
