/*
 * Makes one copy of the assigned prefab under this object, places it at local x = -700 and slides
 * it to x = -310 with DOTween; the static instance lets other scripts trigger it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GetScorePanel : MonoBehaviour
{

    public static GetScorePanel instance;

    public GameObject getScorePanelPer;
    public GameObject headKill;
    public GameObject score;
    public Text headKillNum;
    public Text scoreText;

    private GameObject getScorePanel;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CreatKillScore()
    {
        // Only one copy exists at a time, so repeated calls replace the popup instead of stacking
        // it.
        if (getScorePanel != null)
        {
            Destroy(getScorePanel);
        }
        getScorePanel = Instantiate(getScorePanelPer, transform);
        getScorePanel.SetActive(false);
        // The copy starts 390 units left of where the 0.1-second tween ends.
        getScorePanel.transform.localPosition = new Vector3(-700f, 138f, 0);
        getScorePanel.transform.localScale = new Vector3(1, 1, 1);
        getScorePanel.SetActive(true);
        getScorePanel.transform.DOLocalMoveX(-310f, 0.1f);
    }
}
