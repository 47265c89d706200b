/*
 * A pickup of the level scene (tag SceneItem) that takes effect when shot (SetDead), and the
 * effects of SceneItemType that WoodenBox also releases (CreatThing): Gold credits value gold, Hp
 * heals the player by value, PigHead gives every enemy a pig head for value seconds, Dog sends the
 * loyal dog (GameManager.dogObj) from the player's position. Hp, PigHead and Dog also show their
 * pop-up on the game panel.
 */
using UnityEngine;

public class SceneItem : MonoBehaviour
{
    public SceneItemType itemType;
    /// <summary>
    /// Amount for the item: gold, health, or seconds of pig-head time.
    /// </summary>
    public float value;

    public void SetDead()
    {
        CreatThing(itemType, value);
        gameObject.SetActive(false);
    }

    public static void CreatThing(SceneItemType type, float value)
    {
        switch (type)
        {
            case SceneItemType.Gold:
                Payment.Instance.AddItem(ItemIdEnum.JinBi, (int)value);
                break;
            case SceneItemType.Hp:
                Player.instance.AddHp((int)value);
                break;
            case SceneItemType.PigHead:
                SoundManager.self.SetEffectAC(SoundManager.self.pigHeadHitAudioClip);
                LevelManager.instance.SetPigHeadTm(value);
                break;
            case SceneItemType.Dog:
                SoundManager.self.SetEffectAC(SoundManager.self.goodDogComeAudioClip);
                Instantiate(GameManager.instance.dogObj, Player.instance.curTransform.position, Player.instance.curTransform.rotation);
                break;
        }
        if (type == SceneItemType.Hp || type == SceneItemType.PigHead || type == SceneItemType.Dog)
        {
            Singleton<UIManager>.mInstance.panelGame.SetShootWoodenCreatThing(type);
        }
    }
}
