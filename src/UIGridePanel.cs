/*
 * Holds guide data, plus a panel that moves a guided button under its own parent and puts the
 * pointer at the same local position.
 */
using UnityEngine;

[System.Serializable]
public class UIGuide
{
    public int guideId;

    public Transform btnParent;

    public Vector3 btnPos;
}

public class UIGridePanel : MonoBehaviour
{
    public static UIGridePanel instance;

    public Transform figer;

    public Transform buttenParent;


    // Use this for initialization
    void Start()
    {
        instance = this;


    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetButtenPos(Transform btn, Vector3 pos)
    {
        btn.SetParent(buttenParent);
        btn.localPosition = pos;
        figer.localPosition = pos;
    }
}
