/*
 * Shows Go when a player-layer collider enters this trigger, but only while GetElectricTeach()
 * returns zero.
 */
using UnityEngine;

public class OpenTipOfelectricTower : MonoBehaviour {
    public GameObject Go;
    void OnTriggerEnter(Collider other) {
        if (DataManager.Instance.GetElectricTeach() != 0)
        {
            return;
        }
        if (other.gameObject.layer != ConstData.PlayerLayer)
            return;
        Go.SetActive(true);
    }
}
