/*
 * Shows an array of lines one at a time with a typewriter effect, timed in real time so it keeps
 * running while the game is paused. Either setter loads the lines and types the first one. Update
 * counts curTalkCD down, and NextTalk stops the typing and moves to the next line. After the last
 * line, NextTalk unpauses through TimeScale and hides the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TalkMessage : MonoBehaviour
{
    public Text talkMes;
    public float TalkCD;//切换文字时间间隔
    public bool isStart;
    public float curTalkCD;
    public string[] curtalks;//当前 对话文字
    public int talkIndex;//文字下标
    public GameObject arrows;
    string texts;
    // Use this for initialization
    void Start()
    {
        arrows.transform.DOLocalMoveY(-20, 0.2f).SetEase(Ease.InCirc).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
    }

    public void SetTalkString(TalkItem talkItem)
    {
        curtalks = talkItem.tasks;
        isStart = true;
        curTalkCD = TalkCD;
        talkIndex = 0;
        gameObject.SetActive(true);
        StartCoroutine(WaitFoeTime(curtalks[talkIndex]));
    }
    public void SetelectricTips(string[] str)
    {
        gameObject.SetActive(true);
        curtalks = str;
        isStart = true;
        // The 2-second wait applies only to the first line; NextTalk resets curTalkCD to TalkCD
        // for every later one.
        curTalkCD = 2;
        talkIndex = 0;
        gameObject.SetActive(true);
        StartCoroutine(WaitFoeTime(curtalks[talkIndex]));
    }
    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            curTalkCD -= Time.unscaledDeltaTime;
        }
        if (curTalkCD <= 0)
        {
            NextTalk();
        }
    }

    public void Showtalk()
    {
        if (curtalks == null)
            return;
        string mes = curtalks[talkIndex];
        StartCoroutine(WaitFoeTime(mes));
    }

    IEnumerator WaitFoeTime(string str)
    {
        texts = string.Empty;
        foreach (char letter in str.ToCharArray())
        {
            texts += letter;
            talkMes.text = texts;
            float start = Time.realtimeSinceStartup;
            // Waiting on realtimeSinceStartup rather than WaitForSeconds keeps one character per
            // 0.05 seconds even when timeScale is zero.
            while (Time.realtimeSinceStartup < start + 0.05f)
            {
                yield return null;
            }

        }
    }

    /// <summary>
    /// 切换对话
    /// </summary>
    public void NextTalk()
    {
        // Stopping coroutines first keeps the previous line from still typing over the next one.
        StopAllCoroutines();
        curTalkCD = TalkCD;
        talkIndex++;
        if (talkIndex >= curtalks.Length)
        {
            TimeScale.SetPause(false);
            isStart = false;
            talkIndex = 0;
            transform.gameObject.SetActive(false);
            return;
        }
        Showtalk();
    }
}
