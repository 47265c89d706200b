/*
 * The countdown on the game panel (GamePanel.CutTimeShow). While the game runs it counts cutTime
 * down and shows the seconds left; at zero the level ends: won if isWin (金猪关卡, where the
 * prefab keeps isWin set), lost otherwise (狙击关卡: GamePanel sets isWin false and cutTime from
 * the chapter's LevelInfor).
 */
using UnityEngine;
using UnityEngine.UI;

public class CutTimeShow : MonoBehaviour
{
    public bool isWin;
    public float cutTime;
    public Text timeText;

    void Update()
    {
        if (GameManager.instance.gamestate != GameState.GameRun)
            return;
        cutTime -= Time.deltaTime;
        if (cutTime <= 0)
        {
            cutTime = 0;
            LevelManager.instance.SetLevelEnd(isWin);
        }
        timeText.text = Mathf.CeilToInt(cutTime).ToString();
    }
}
