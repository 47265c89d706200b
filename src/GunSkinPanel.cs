/*
 * Runs a skin carousel for a gun. The GunMaterial at index gunid supplies the skin models, and
 * gunPoss holds one local-position slot per model. The left and right buttons rotate the slots by
 * one and tween every model to its new slot. The model being judged as front gets full scale, an
 * endless spin, and a use button or a buy button with its price; every other model stops its
 * tweens and shrinks to half size. Ownership flags are read from PlayerPrefs and written back in
 * Start. A half-second cooldown counted in Update ignores arrow clicks that come too fast, and
 * SetBack is registered in PanelAction while the panel is enabled.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GunSkinPanel : MonoBehaviour {
    /// <summary>
    /// 获取枪的模型
    /// </summary>
    [System.Serializable]
    public class GunMaterial {
        public int gunID;
        public GameObject gun;
        public GameObject[] gunmates;
        public Guns[] guns;
    }
    [System.Serializable]
    public class Guns {
        public GameObject guns;
        /// <summary>
        /// Copied into gunmateIndex when this skin becomes the front one.
        /// </summary>
        public int gunMate;
        public bool isHave;
        public int goldBuy;
        public int DiamondBuy;
    }
    public Button backBtn;
    public Button useBtn;
    public Button buyBtn;
    public Button leftBtn;
    public Button rightBtn;

    public GunMaterial[] gunmaterials;
    /// <summary>
    /// 获取当前展示的枪的id
    /// </summary>
    private int gunid;
    /// <summary>
    /// Slot i is the tween target for model i; this array is reallocated and refilled on each
    /// enable.
    /// </summary>
    public Vector3[] gunPoss;
    public Text payNum;
    public Image payImg;
    public Sprite[] paySp;
    private int gunmateIndex;
    public bool isClick;
    public float disappearTime;
    /// <summary>
    /// Index of the current front skin, which SetUse checks for ownership.
    /// </summary>
    private int gunIndex;

    private void Start() {
        isClick = true;
        // Loading and then saving straight away writes every key that was not stored yet with its
        // default value: first skin owned, the others not.
        SaveSkinDate();
        SetSkinIsUse();
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(useBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(leftBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(rightBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(buyBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    private void Update() {
        WaitForTimeDOClick();
    }
    private void OnEnable() {
        ShowGun();
        UIManager.mInstance.PanelAction.Add(SetBack);
        DataManager.Instance.ADPos = -20;
    }
    private void OnDisable() {
        if (UIManager.mInstance.PanelAction.Count > 0) {
            UIManager.mInstance.PanelAction.Remove(SetBack);
        }
    }

    /// <summary>
    /// 展示枪
    /// </summary>
    public void ShowGun() {
        gunmateIndex = 0;
        // The slots are rebuilt to match the skin count and refilled by InitGunPoss from the
        // models' current local positions.
        gunPoss = new Vector3[gunmaterials[gunid].guns.Length];

        // DOKill stops any earlier tween before the endless incremental rotation starts, so spins
        // do not stack across enables; each 3 s loop adds the same 30-degree Y step again.
        gunmaterials[gunid].guns[0].guns.transform.DOKill();
        gunmaterials[gunid].guns[0].guns.transform.DOLocalRotate(new Vector3(0, 30, 0), 3, RotateMode.Fast) .SetLoops(-1, LoopType.Incremental);
        for (int i = 0; i < gunmaterials.Length; i++) {
            if (gunmaterials[i].gunID == gunid) {
                gunmaterials[i].gun.SetActive(true);
            }
        }
        InitGunPoss();
    }

    public void InitGunPoss() {
        for (int i = 0; i < gunmaterials.Length; i++) {
            if (gunmaterials[i].gunID == gunid) {
                for (int j = 0; j < gunmaterials[gunid].guns.Length; j++) {
                    gunPoss[j] = gunmaterials[gunid].guns[j].guns.transform.localPosition;
                }
            }
        }
    }
    public void SetGunPos() {
        // Rotates slots one step toward the start: three slots [A, B, C] become [B, C, A], so
        // model 0 moves to B's old spot and model 2 to A's.
        Vector3 gunpos = gunPoss[0];
        for (int i = 0; i < gunPoss.Length - 1; i++) {
            gunPoss[i] = gunPoss[i + 1];
        }
        gunPoss[gunPoss.Length - 1] = gunpos;
    }
    public void SetRight() {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        if (gunPoss.Length > 1) {
            SetGunPos();
            for (int i = 0; i < gunPoss.Length; i++) {
                // Front is judged by each model's position before this move's tween starts: for a
                // right move, the one with negative x, y and z.
                if (gunmaterials[gunid].guns[i].guns.transform.localPosition.z < 0
                    && gunmaterials[gunid].guns[i].guns.transform.localPosition.x < 0
                    && gunmaterials[gunid].guns[i].guns.transform.localPosition.y < 0) {
                    gunmaterials[gunid].guns[i].guns.transform.DOScale(Vector3.one, 0.25f);
                    gunmaterials[gunid].guns[i].guns.transform.DOLocalRotate(new Vector3(0, 30, 0), 3, RotateMode.Fast) .SetLoops(-1, LoopType.Incremental);
                    ///切换展示模式
                    gunmateIndex = gunmaterials[gunid].guns[i].gunMate;
                    gunIndex = i;
                    

                    if (gunmaterials[gunid].guns[i].isHave) {
                        this.useBtn.gameObject.SetActive(true);
                        this.buyBtn.gameObject.SetActive(false);
                    } else {
                        this.useBtn.gameObject.SetActive(false);
                        this.buyBtn.gameObject.SetActive(true);
                        // The price is shown only for skins not owned; owned skins just get the
                        // use button.
                        PaySkin(i);
                    }
                } else {
                    gunmaterials[gunid].guns[i].guns.transform.DOKill();
                    gunmaterials[gunid].guns[i].guns.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.25f);
                }
                // Every model, the front one included, moves to its new slot over 0.25 s.
                gunmaterials[gunid].guns[i].guns.transform.DOLocalMove(gunPoss[i], 0.25f);
            }
        }
    }
    /// <summary>
    /// 购买支付
    /// </summary>
    public void PaySkin(int index) {
        // Gold price takes precedence when positive, then diamond price; when both are zero it
        // shows "Free" with the gold icon. If neither case fits, for example a negative price, the
        // text and icon are left unchanged.
        if (gunmaterials[gunid].guns[index].goldBuy > 0) {
            payNum.text = "" + gunmaterials[gunid].guns[index].goldBuy;
            payImg.sprite = paySp[0];
        } else if (gunmaterials[gunid].guns[index].DiamondBuy > 0) {
            payNum.text = "" + gunmaterials[gunid].guns[index].DiamondBuy;
            payImg.sprite = paySp[1];
        } else if (gunmaterials[gunid].guns[index].goldBuy == 0 && gunmaterials[gunid].guns[index].DiamondBuy == 0) {
            payNum.text = "Free";
            payImg.sprite = paySp[0];
        }
    }

    public void SetLeft() {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        if (gunPoss.Length > 1) {
            // Rotates slots one step the other way: [A, B, C] becomes [C, A, B].
            Vector3 gunpos = gunPoss[gunPoss.Length - 1];
            for (int i = gunPoss.Length - 1; i > 0; i--) {
                gunPoss[i] = gunPoss[i - 1];
            }
            gunPoss[0] = gunpos;
            for (int i = 0; i < gunPoss.Length; i++) {
                // For a left move the front test looks for positive x with negative y and z, again
                // using positions from before the move.
                if (gunmaterials[gunid].guns[i].guns.transform.localPosition.z < 0
                    && gunmaterials[gunid].guns[i].guns.transform.localPosition.x > 0
                    && gunmaterials[gunid].guns[i].guns.transform.localPosition.y < 0) {
                    gunmaterials[gunid].guns[i].guns.transform.DOScale(Vector3.one, 0.25f);
                    gunmaterials[gunid].guns[i].guns.transform.DOLocalRotate(new Vector3(0, 30, 0), 3, RotateMode.Fast) .SetLoops(-1, LoopType.Incremental);
                    ///切换展示模式
                    gunmateIndex = gunmaterials[gunid].guns[i].gunMate;
                    gunIndex = i;

                    if (gunmaterials[gunid].guns[i].isHave) {
                        this.useBtn.gameObject.SetActive(true);
                        this.buyBtn.gameObject.SetActive(false);
                    } else {
                        this.useBtn.gameObject.SetActive(false);
                        this.buyBtn.gameObject.SetActive(true);
                        PaySkin(i);
                    }
                } else {
                    gunmaterials[gunid].guns[i].guns.transform.DOKill();
                    gunmaterials[gunid].guns[i].guns.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.25f);
                }
                gunmaterials[gunid].guns[i].guns.transform.DOLocalMove(gunPoss[i], 0.25f);
            }
        }
    }

    public void WaitForTimeDOClick() {

        // Counts down with scaled frame time and blocks arrow clicks while positive. A 0.5 s
        // cooldown is about 30 frames at 60 fps, and it does not count down while timeScale is 0.
        if (disappearTime > 0) {
            disappearTime -= Time.deltaTime;
            isClick = false;
        } else {
            disappearTime = 0;
            isClick = true;
        }
    }

    private void OnButtonClick(GameObject go, object _args, params object[] _params) {
        // 退出界面
        if (go == backBtn.gameObject) {
            SetBack();
        }
        //选中皮肤
        else if (go == useBtn.gameObject) {
            SetUse();
        } else if (go == leftBtn.gameObject) {
            if (isClick) {
                // The cooldown is restarted only when the click is accepted, so clicks during the
                // cooldown do not extend it.
                disappearTime = 0.5f;
                SetLeft();
            }
        } else if (go == rightBtn.gameObject) {
            if (isClick) {
                disappearTime = 0.5f;
                SetRight();
            }
        } else if (go == buyBtn.gameObject) {
            SetBuySkin();
        }
    }

    public void SetBack() {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
        // Treats uiPanels as a stack: it closes the last entry, removes it, then reopens the new
        // last entry, so the list needs at least two entries.
        UIManager.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        UIManager.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }

    public void SetUse() {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        ///保存改变时的枪得位置，和皮肤的切换状态
        if (gunmaterials[gunid].guns[gunIndex].isHave) {
            DataManager.Instance.SetSaveData();
            SetBack();
        } else {
            Debug.Log("还没有该皮肤");
        }
    }

    public void SetBuySkin() {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
    }

    public void SaveSkinDate() {
        for (int i = 0; i < gunmaterials.Length; i++) {
            // Keys are built from the material index and skin index. Skin 0 defaults to owned (1)
            // and every other skin defaults to not owned (0).
            gunmaterials[i].guns[0].isHave = (PlayerPrefs.GetInt("gunmaterials" + i + "guns" + 0 + "ishave", 1) == 1) ? true : false;
            for (int j = 1; j < gunmaterials[i].guns.Length; j++) {
                gunmaterials[i].guns[j].isHave = (PlayerPrefs.GetInt("gunmaterials" + i + "guns" + j + "ishave", 0) == 1) ? true : false;
            }
        }
    }

    public void SetSkinIsUse() {
        for (int i = 0; i < gunmaterials.Length; i++) {
            // Writes the same keys that SaveSkinDate reads, storing 1 for owned and 0 otherwise.
            PlayerPrefs.SetInt("gunmaterials" + i + "guns" + 0 + "ishave", gunmaterials[i].guns[0].isHave ? 1 : 0);
            for (int j = 1; j < gunmaterials[i].guns.Length; j++) {
                PlayerPrefs.SetInt("gunmaterials" + i + "guns" + j + "ishave", gunmaterials[i].guns[j].isHave ? 1 : 0);
            }
        }
    }
}
