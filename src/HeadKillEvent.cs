/*
 * Animates a pop-up that slides to vet1 when enabled, optionally shakes, and hides itself after
 * one second. GamePanel.instance.resetTime restarts that second while the pop-up is showing.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class HeadKillEvent : MonoBehaviour
{
    public Vector3 vet1;

    public float mtime;

    public float PosX;

    public bool isShack;

    void Start()
    {
        
    }

    void Update()
    {
        if (GamePanel.instance.resetTime)
        {
            GamePanel.instance.resetTime = false;
            // Restarting the countdown here keeps the pop-up up for a further second after each
            // new trigger.
            disappearTime = 1;
        }
        CheckDisappearTime();
    }

    void OnEnable()
    {
        transform.DOLocalMove(vet1, mtime);
        if (isShack)
        {
            StartCoroutine(WaitforScale());
        }

    }

    void OnDisable()
    {
        // Returns the pop-up to its start point, so the next OnEnable tween slides in from the
        // same place.
        transform.localPosition = new Vector3(-705, 150, 0);
    }

    IEnumerator WaitforScale()
    {
        yield return new WaitForSeconds(0.1f);
        // Moves PosX to the left over 0.05 s and back again; two Yoyo loops end where they
        // started.
        transform.DOLocalMove(new Vector3(transform.localPosition.x - PosX, transform.localPosition.y, transform.localPosition.z), 0.05f).SetLoops(2,LoopType.Yoyo);
    }

    public float disappearTime;

    public void CheckDisappearTime()
    {
        if (disappearTime > 0)
        {
            disappearTime -= Time.deltaTime;
        }
        else
        {
            // If disappearTime starts at 0 and resetTime is not set, the object hides on its first
            // Update.
            disappearTime = 0;
            DoHeadDisappear();
        }
    }

    public void DoHeadDisappear()
    {
        gameObject.SetActive(false);
        // Reset to 1 so the next showing gets a full second.
        disappearTime = 1;
        GamePanel.instance.resetTime = false;
    }
}
