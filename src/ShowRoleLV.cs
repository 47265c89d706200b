/*
 * Shows the player's level and experience. Start reads the TotalExp and NowExp integers from
 * PlayerPrefs, writes them to the text fields and sizes the experience bar once. Update rewrites
 * the level text every frame from DataManager.
 */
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
        totalExpNum = PlayerPrefs.GetInt("TotalExp");
        nowExpNum = PlayerPrefs.GetInt("NowExp");
        totalExp.text = string.Empty + totalExpNum;
        nowExp.text = string.Empty + nowExpNum;
        // The bar is at most 260 wide. For example, now 30 and total 120 give 65. A total of 0, or
        // missing keys, gives width 0 with no division.
        ExpLength = totalExpNum > 0 ? 260*nowExpNum / totalExpNum : 0;
        SetExpStripLenght();
    }
	
	// Update is called once per frame
	void Update () {
        lv.text = string.Empty + DataManager.Instance._savePlayers.level + string.Empty;

    }

    public void SetExpStripLenght()
    {
        // Keeps the bar height at 8 and sets only its width.
        ExpStrip.GetComponent<RectTransform>().sizeDelta = new Vector2(ExpLength, 8);
    }
}
