/*
 * Runs the endless-mode wave result panel and keeps the game paused while it is open. OnEnable
 * either hides Continue and moves Quit to its place when the level is finished, or shows the
 * current wave number from GamePanel with its reward. Continue resumes play, spawns a wave award
 * box and advances the wave. Quit starts the return to level select. Both buttons then add the
 * current gold, diamond and exp field values to DataManager and save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndlessLevel : MonoBehaviour{
    public Button continueGame;
    public Button quitGame;
    public Text boci;
    public Text getGold;
    public Text getDiamond;
    public Text getExp;

    public int count;
    public int gold;
    public int diamond;
    public int exp;

    void Start(){
        EventTriggerListener.Get(continueGame.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(quitGame.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        // Start clears the new-endless-level flag and saves once, on the panel's first activation.
        DataManager.Instance.isShowNewEndlessLevelImg = false;
        DataManager.Instance.SetSaveData();
    }
    void OnEnable(){
        // The level counts as over only when all enemies are dead, the last enemy has spawned and
        // the state is not Win. In that case SetendlessPanel is not called, so the reward fields
        // keep whatever values they already hold.
        if(LevelManager.instance.isAllEnemyDead() && GameManager.instance.gamestate != GameState.Win && LevelManager.instance.isLastEnemyCreatOver){
            continueGame.gameObject.SetActive(false);
            quitGame.gameObject.transform.localPosition = new Vector3(0,-93.6f,0);
        }else{
            count = GamePanel.instance.bociNum;
            SetendlessPanel(count);
        }
        TimeScale.SetPause(true);
    }

    void Update(){

    }

    void OnButtonClick(GameObject go, System.Object _args, params System.Object[] _params){
        int n = _params.Length > 0 ? (int)_params[0] : 0;
        if(go == continueGame.gameObject){
            SetConTinueGame();
        }
        if(go == quitGame.gameObject){
            SetQuitGame();
        }
    }

    public void SetendlessPanel(int num){
        boci.text = num + "";
        // Waves map to awards[num-1], and the last entry covers every later wave. With 5 awards,
        // wave 3 reads awards[2], while waves 5 and up read awards[4]. num must be at least 1, or
        // the index becomes -1.
        if(num < awards.Length){
            gold = awards[num-1].gold;
            diamond = awards[num-1].diamond;
            exp = awards[num-1].exp;
        }else{
            gold = awards[awards.Length-1].gold;
            diamond = awards[awards.Length-1].diamond;
            exp = awards[awards.Length-1].exp;
        }
        getGold.text = gold.ToString();
        getDiamond.text = diamond.ToString();
        getExp.text = exp.ToString();
        System.GC.Collect();
    }

    public void SetConTinueGame(){
        TimeScale.SetPause(false);
        gameObject.SetActive(false);
        // The award box is created before bociNum is incremented, so it is spawned while the
        // finished wave's number is still current.
        PlayerManager.Instance.CreatWaveAwardBox();
        GamePanel.instance.bociNum++;
        GamePanel.instance.SetBatch();
        // The award credited here comes from the fields that SetendlessPanel filled when the panel
        // opened.
        SetAddAward();
    }
    public void SetQuitGame(){
        OnClickExitSure();
        // This runs right after the exit coroutine starts, so the reward is saved while the
        // loading scene is still in progress.
        SetAddAward();
    }
    public void SetAddAward(){
        DataManager.Instance._savePlayers.curEp = DataManager.Instance._savePlayers.curEp + exp;
        DataManager.Instance.goldNum += gold;
        DataManager.Instance.diamondNum += diamond;
        DataManager.Instance.SetSaveData();
    }

    public void OnClickExitSure()
    {
        TimeScale.SetPause(false);
        LevelManager.instance.isGameOver = true;
        GameManager.instance.gamestate = GameState.Failed;
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);
        SoundManager.self.SetPlayBgAC(SoundManager.self.ef_UI);
        StartCoroutine(StartGoBackCapter());
    }

   /// <summary>
   /// Hides pooled objects and waits for the loading panel to load the "Clear" scene. It then
   /// closes the game panel and rebuilds the uiPanels back stack as PanelMain followed by
   /// ChoiceLevelPanel.
   /// </summary>
   IEnumerator StartGoBackCapter()
    {
        ResourcePool.Instance.SetHideAll();
        GameManager.instance.UIPool.SetHideAll();
        Coroutine LoadCoroutine = StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear"));
        yield return LoadCoroutine;
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
        DataManager.Instance.uiPanels.Clear();
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.ChoiceLevelPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.PanelMain);
        DataManager.Instance.uiPanels.Add(EnumUIType.ChoiceLevelPanel);
        GMGSDK.SendPageLog (false, "EndlessLevelPanel", "ChoiceLevelPanel", "next");
    }

    /// <summary>
    /// One reward tier per wave, set in the inspector. Its order matters because the wave number
    /// picks the entry.
    /// </summary>
    [System.Serializable]
    public class EndLessAward {
        public int gold;
        public int diamond;
        public int exp;
    }
    public EndLessAward[] awards;
}
