/*
 * Each left mouse release breaks one blood pack, from index 7 down to 0: bloodList[i] is hidden
 * and boomBloodList[i] is shown. After eight releases nothing more happens, so both lists need at
 * least eight entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BloodManager : MonoBehaviour
{
    public static BloodManager instance;

    public List<GameObject> bloodList;
    public List<GameObject> boomBloodList;

    private int bloodCount = 0;

    private void Start()
    {
        bloodCount = 8;
    }

    private void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            DestroyBlood();
        }
    }

    /// <summary>
    /// 打碎血包
    /// </summary>
    public void DestroyBlood()
    {
        if (bloodCount <= 0)
        {
            return;
        }
        bloodList[bloodCount - 1].SetActive(false);
        boomBloodList[bloodCount - 1].SetActive(true);
        bloodCount--;
    }
}
