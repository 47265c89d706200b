/*
 * Stores guide text through SetTalk and types it into talkMes one letter at a time in a coroutine.
 * SetGuidePanelInit unpauses the game, returns the finger to this panel and hides it. Instance is
 * only assigned in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuidePanel : MonoBehaviour {
    public static GuidePanel Instance;
    public Transform figer;
    public Text talkMes;
    string curtalks;
    public GameObject DragObj;
    string texts;
    private void Start() {
        Instance = this;
    }
    public void SetTalk(string curtalks) {
        this.curtalks = curtalks;
    }
    public void Showtalk() {
        if (curtalks == null) return;
        string str = curtalks;
        StartCoroutine(WaitFoeTime(str));
    }
    IEnumerator WaitFoeTime(string str) {
        texts = string.Empty;
        foreach (char letter in str.ToCharArray()) {
            texts += letter;
            talkMes.text = texts;
            float start = Time.realtimeSinceStartup;
            // Waits on realtimeSinceStartup instead of scaled time, so letters keep appearing
            // every 0.05 s even while paused; a 20-letter line takes about one second.
            while (Time.realtimeSinceStartup < start + 0.05f) {
                yield return null;
            }
        }
    }
    public void SetGuidePanelInit() {
        TimeScale.SetPause(false);
        // The finger is reparented back under this panel and placed at (-60, 0, 0) before the
        // panel is hidden.
        figer.SetParent(transform);
        figer.localPosition = new Vector3(-60, 0, 0);
        gameObject.SetActive(false);
    }
    public void SetDrag() {
        DragObj.SetActive(false);
        if (Instance != null) {
            SetGuidePanelInit();
        }

    }
}
