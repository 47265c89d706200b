/*
 * Starts a dialogue once, when an object on the player layer enters its trigger, by handing its
 * lines to GamePanel and then destroying itself.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 发生对话
/// </summary>
public class TalkItem : MonoBehaviour
{
    public string[] tasks;
    bool isOntrigger;
    float wiattimes = 0.5f;

    private void OnTriggerEnter(Collider other)
    {

        if (!isOntrigger)
        {
            if (other.gameObject.layer == ConstData.PlayerLayer)
            {
                isOntrigger = true;
                GamePanel.instance.SetTalkPanelShow(this);
                Destroy(gameObject);
            }
        }
    }
}
