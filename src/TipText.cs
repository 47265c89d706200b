using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class TipText : MonoBehaviour
{
    public Text tip;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
