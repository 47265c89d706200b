/*
 * Holds the data for one level button and marks it unlocked when its levelID is no greater than
 * the saved unlocked-chapter index.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelMove : MonoBehaviour
{
    public int levelID = 0;
    public int pageID = 0;
    //本章节的第几关
    public int levelIndex = 0;
    public string levelMessage;
    public string levelDifficute;
    public int goldCount = 0;
    public int diamondCount = 0;
    public int expCount = 0;
    public int clipCount = 0;
    public bool isUnClock = false;
    public bool isPass = false;
    public Sprite recomendGun;
    public int gunNeedLv = 0;

    private void Start()
    {
        SetLevelShow();
    }

    public void SetLevelShow()
    {
        // With saveUnclockChapterI at 3, levels 0 to 3 unlock. This runs only from Start, so call
        // SetLevelShow again after the saved value changes.
        if (levelID <= DataManager.Instance.saveUnclockChapterI)
        {
            isUnClock = true;
        }
        else
        {
            isUnClock = false;
        }
    }
}
