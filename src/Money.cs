/*
 * On start, writes the two configured numbers into the price and amount labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class Money : MonoBehaviour
{
    public Text price;
    public Text getNum;
    public float priceText;
    public float getNumText;

    private void Start()
    {
        price.text = priceText.ToString();
        getNum.text = getNumText.ToString();
    }
}
