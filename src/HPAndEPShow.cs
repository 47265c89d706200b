/*
 * Animates the experience bar toward the saved experience and handles level-ups. While the level
 * is below DataManager.maxLevel and isShowExpup is set, each Update advances lastEp by addSpeed
 * per second and scales the bar to lastEp/ep of 160 units. When the bar fills, it subtracts ep
 * from the saved curEp, raises the level, and opens or notifies the upgrade panel. At max level
 * the bar is drawn full and the text is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPAndEPShow : MonoBehaviour 
{
    public Text RoleLevel;

    public Image HP, EP;

    public Text EPText, HPText;

    public float hp;
    
    private float curhp;

    /// <summary>
    /// Experience needed for the current level, read from roleConfigData for the current player and
    /// level.
    /// </summary>
    public float ep;
    private float curep;

    /// <summary>
    /// lastEp is the animated value. It is saved back each step, so an interrupted fill resumes
    /// from where it stopped.
    /// </summary>
    public float lastEp, addSpeed;

    private bool isShowExp;

    // 显示的exp
    public float targetExp;
    public float targetHp;
    void Start()
    {
        addSpeed = 400;
        SetExpInit();
    }

    public void SetExpInit()
    {
        lastEp = DataManager.Instance._savePlayers.lastEp;
        curep = DataManager.Instance._savePlayers.curEp;
        ep = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers.level].ep;
    }

    void Update()
    {
        if (DataManager.Instance._savePlayers.level < DataManager.Instance.maxLevel)
        {
            if (DataManager.Instance.isShowExpup)
            {
                SetExp();
                SetHpAndEp();
            }
        }
        else
        {
            EP.rectTransform.sizeDelta = new Vector2(160, 5);
            RoleLevel.text = "Lv." + DataManager.Instance._savePlayers.level;
            EPText.gameObject.SetActive(false);
        }
    }

    public void SetHpAndEp()
    {
        RoleLevel.text = "Lv." + DataManager.Instance._savePlayers.level;
        EPText.text = (int)DataManager.Instance._savePlayers.lastEp + "/" + (int)ep;

    }

    public void SetExp()
    {
        if (lastEp < DataManager.Instance._savePlayers.curEp)
        {
            // Example: with ep 100, saved curEp 150, addSpeed 400 and 0.02 s frames, lastEp gains
            // 8 per frame. Once it reaches 100 the bar hits 160, lastEp resets to 0, curEp becomes
            // 50 and the level rises, then filling continues toward 50.
            lastEp = lastEp + Time.deltaTime * addSpeed;
            targetExp = lastEp / ep * 160;
            if (targetExp >= 160)
            {
                lastEp = 0;
                curep = DataManager.Instance._savePlayers.curEp - ep;
                DataManager.Instance._savePlayers.curEp = curep;
                DataManager.Instance._savePlayers.level++;
                // The level is clamped to maxLevel before the next ep lookup.
                if (DataManager.Instance._savePlayers.level > DataManager.Instance.maxLevel) DataManager.Instance._savePlayers.level = DataManager.Instance.maxLevel;
                ep = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers.level].ep;
                ShowLevelUpPanel();
                DataManager.Instance.isLevelUp = true;
            }
            DataManager.Instance._savePlayers.lastEp = lastEp;
            targetExp = lastEp / ep * 160;
            DataManager.Instance.SetSaveData();
            DataManager.Instance.SetLoadData();
            EP.rectTransform.sizeDelta = new Vector2(targetExp, 5);
        }
        else
        {
            EP.rectTransform.sizeDelta = new Vector2(lastEp / ep * 160, 5);
        }

        if (DataManager.Instance._savePlayers.level >= DataManager.Instance.maxLevel && targetExp >= 160)
        {
            EP.rectTransform.sizeDelta = new Vector2(160, 5);
        }

        // Overshoot from the last step is clamped, so lastEp never ends above curEp.
        if (DataManager.Instance._savePlayers.lastEp >= DataManager.Instance._savePlayers.curEp)
        {
            DataManager.Instance._savePlayers.lastEp = DataManager.Instance._savePlayers.curEp;
            lastEp = DataManager.Instance._savePlayers.curEp;
        }
    }

    public void ShowLevelUpPanel()
    {
        // If the upgrade panel is already listed in uiPanels, its static instance is asked to show
        // the unlock award instead of the panel being reopened; a null instance skips this.
        if (DataManager.Instance.uiPanels.Contains(EnumUIType.UpdratePanel))
        {
            if (UpgradePanel.instace == null)
            {
                return;
            }
            UpgradePanel.instace.ShowRoleLevelUnlockAwrd();
        }
        else
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.UpdratePanel, null);
        }
    }
}
