/*
 * Plays a chapter story card while the game is paused. On enable it pauses time and, for chapters
 * 3, 6 or 9, shows the matching image and types the matching string. The image fades in while the
 * text types, then text and image fade out and the pause is lifted.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class StoryPage : MonoBehaviour {
    public Image BGImg;
    public Vector3 stopPos;
    public float time;
    public float doFadetime;
    public bool isClick;
    public RawImage story1;
    public RawImage story2;
    public RawImage story3;
    public Text storyText;
    public string[] storyStrs;
    string texts;
	
	void OnEnable () 
    {
	    TimeScale.SetPause(true);
        if (DataManager.Instance.curSelectChapterI == 3)
        {
            ShowStory(story1, storyStrs[0]);
        }
        if (DataManager.Instance.curSelectChapterI == 6)
        {
            ShowStory(story2, storyStrs[1]);
        }
        if (DataManager.Instance.curSelectChapterI == 9)
        {
            ShowStory(story3, storyStrs[2]);
        }
     

	}
    public void ShowStory(RawImage rw,string  str) 
    {
        rw.gameObject.SetActive(true);
        ShowStoryText(str);
       // The tweens use SetUpdate(true) so they run while paused: 3.5 seconds in and 3.5 seconds
       // out, about seven in total before TimeScale.SetPause(false).
       rw.DOFade(1, 3.5f).SetUpdate(true).OnComplete(() =>
       {
           storyText.DOFade(0, 3.5f).SetUpdate(true);
           rw.DOFade(0, 3.5f).SetUpdate(true).OnComplete(() =>
           {
               rw.gameObject.SetActive(false);
               BGImg.gameObject.SetActive(false);
               TimeScale.SetPause(false);
           });
       });
        
    }
    public void ShowStoryText(string story)
    {

        StartCoroutine(WaitForTime(story));
    }

    IEnumerator WaitForTime(string str)
    {
        texts = string.Empty;
        foreach( char letter in str.ToCharArray())
        {
            texts += letter;
            storyText.text = texts;
            // The per-letter delay uses real time rather than scaled time, so typing continues
            // during the pause. At 0.015 seconds per letter, a 200-letter string takes about 3
            // seconds, inside the 3.5-second fade-in.
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + 0.015f)
            {
                yield return null;
           }
        }


        

    }
}
