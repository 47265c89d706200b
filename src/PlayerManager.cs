/*
 * Sets up the player when a level starts and places reward crates for each wave. Start closes the
 * loading screen, opens the game panel and spawns the player prefab at the spawn point of the
 * selected chapter. Finding that point also turns on only that chapter's path and stores its crate
 * points. CreatWaveAwardBox relies on those stored points, so it must run after InitPlayer.
 */
using UnityEngine;
using System;

public class PlayerManager : MonoBehaviour
{
    public GameObject playerPre;

    public PlayerCreat[] playerCreats;
    public static PlayerManager Instance;

    GameObject[] awardBoxCreatPoints;
    GameObject CurAwardBox;

    public GameObject curAwardObj;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        InitPlayer();
    }
    public void InitPlayer()
    {
        UIManager.mInstance.CloseUI(EnumUIType.PanelLoading);
        UIManager.mInstance.OpenUI(EnumUIType.GamePanel);
        Instantiate(playerPre, getCreatPos().position, getCreatPos().rotation);
    }


    Transform getCreatPos()
    {
        // If no entry matches the selected chapter, the camera transform is used, and
        // awardBoxCreatPoints is not set.
        Transform creatPoint = CameraManager.instance.curTransform;
        for (int i = 0; i < playerCreats.Length; i++)
        {
            if (playerCreats[i].chapterI == DataManager.Instance.curSelectChapterI)
            {
                playerCreats[i].pathBase.gameObject.SetActive(true);
                creatPoint = playerCreats[i].creatPoint;
                awardBoxCreatPoints = playerCreats[i].awardBoxCreatPoints;
            }
            else
            {
                playerCreats[i].pathBase.gameObject.SetActive(false);
            }
        }
        return creatPoint;
    }

    public void CreatWaveAwardBox()
    {
        if (CurAwardBox != null)
        {
            CurAwardBox.SetActive(false);
        }
        if (curAwardObj != null)
        {
            curAwardObj.SetActive(false);
        }
        // The previous crate and reward object are hidden first, then one stored point is picked
        // at random; the integer Range excludes its upper bound. The same point can be chosen
        // again.
        CurAwardBox = awardBoxCreatPoints[UnityEngine.Random.Range(0, awardBoxCreatPoints.Length)];
        CurAwardBox.GetComponent<WoodenBox>().isAwardBox = true;
        CurAwardBox.SetActive(true);
    }

    [Serializable]
    public class PlayerCreat
    {
        public Transform pathBase;
        public Transform creatPoint;
        public int chapterI;
        public GameObject[] awardBoxCreatPoints;
    }
}
