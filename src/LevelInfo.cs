/*
 * Holds display data for one level entry and picks its background from levelSprites every frame,
 * based on its lock and pass state.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInfo : MonoBehaviour
{
    //解锁状态
    public bool isUnclock = false;
    //通关状态
    public bool isPassLevel = false;
    //章节
    public int part = 0;
    //level背景图
    public Sprite[] levelSprites;
    //简介
    public string levelInfo;
    //推荐武器
    public Sprite gunSprite;
    //推荐武器名称
    public Sprite gunNameSprite;
    //分割线
    public GameObject line;
    //推荐武器 等级
    public int gunLv2 = 0;
    public int gunLv1 = 0;
    void Update()
    {
        // Locked uses index 1, unlocked but not passed uses 0, and passed uses 2. isPassLevel only
        // counts when the level is unlocked, and levelSprites needs at least three entries.
        if (isUnclock)
        {
            if (isPassLevel)
            {
                GetComponent<Image>().sprite = levelSprites[2];
            }
            else
            {
                GetComponent<Image>().sprite = levelSprites[0];
            }
        }
        else
        {
            GetComponent<Image>().sprite = levelSprites[1];
        }
    }
}
