using UnityEngine;
using UnityEngine.UI;

public class ShowRoleLV : MonoBehaviour {

    public GameObject ExpStrip;
    public Text lv;
    public Text totalExp;
    public float totalExpNum;
    public Text nowExp;
    public float nowExpNum;

    private float ExpLength;

    // Use this for initialization
    void Start ()
    {
        totalExp.text = string.Empty + PlayerPrefs.GetInt("TotalExp");
        nowExp.text = string.Empty + PlayerPrefs.GetInt("NowExp");
        ExpLength = 260*nowExpNum / totalExpNum;
        SetExpStripLenght();
    }
	
	// Update is called once per frame
	void Update () {
        lv.text = string.Empty + DataManager.Instance._savePlayers.level + string.Empty;

    }

    public void SetExpStripLenght()
    {
        ExpStrip.GetComponent<RectTransform>().sizeDelta = new Vector2(ExpLength, 8);
    }
}
