/*
 * When a collider on the player layer enters this trigger, it shows its GuideType on GamePanel
 * once, then destroys its own object.
 */
using UnityEngine;

public class GuideIten : MonoBehaviour {
    public TeachEnum GuideType;

    private bool isOntrigger;
    private void OnTriggerEnter(Collider other) {
        if (!isOntrigger && other.gameObject.layer == ConstData.PlayerLayer) {
            isOntrigger = true;
            GamePanel.instance.ShowGuide(GuideType);
            Destroy(this.gameObject);
        }   
    }
}
