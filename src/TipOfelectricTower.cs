/*
 * Half a second after it starts updating, it passes its single hint line to the talk panel's
 * TalkMessage once, and Isstart then stays false so this never repeats.
 */
using UnityEngine;

public class TipOfelectricTower : MonoBehaviour
{
    private float waitTImes = 0.5f;
    private string[] str = new string[] { "Hit Green Switch" };
    private bool Isstart = true;

    void Update() {
        waitShowTip();
    }
    void waitShowTip() {
        if (Isstart)
        {
            waitTImes -= Time.deltaTime;
            if (waitTImes <= 0) {
                Isstart = false;
                waitTImes = 0.5f;
                GamePanel.instance.talkPanel.GetComponent<TalkMessage>().SetelectricTips(str);
            }
        }
    }

}
