/*
 * Each time the object is enabled, shows gun clip entry id as current count slash needed count,
 * for example "3/10".
 */
using UnityEngine;
using UnityEngine.UI;

public class GunClipsItem : MonoBehaviour
{
    public int id;
    public Text clipNum;

    private void OnEnable()
    {
        clipNum.text = DataManager.Instance.mGunsClips[id].curGunClip + "/" + DataManager.Instance.mGunsClips[id].needGunClip;
    }
}
