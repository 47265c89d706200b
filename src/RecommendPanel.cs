/*
 * The page of the hourly discount gun in the level chooser. ChoiceLevelPanel fills gunID, isGold,
 * starNum, gunName, gunSp and gunPrice and activates the page from its recommend button; OnEnable
 * shows them (sprite, name, price with a gold or diamond icon, stars).
 */
using UnityEngine;
using UnityEngine.UI;

public class RecommendPanel : MonoBehaviour
{
    public int gunID;
    public bool isGold;
    public int starNum;
    public string gunName;
    public Sprite gunSp;
    public int gunPrice;

    public Image gunImg;
    public Text gunNameText;
    public Text gunPriceText;
    public GameObject goldImg;
    public GameObject diamondImg;
    public Image[] stars;

    void OnEnable()
    {
        gunImg.sprite = gunSp;
        gunNameText.text = gunName;
        gunPriceText.text = gunPrice.ToString();
        goldImg.SetActive(isGold);
        diamondImg.SetActive(!isGold);
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(i < starNum);
        }
    }
}
