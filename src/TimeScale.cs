/*
 * Counts nested pauses: each SetPause(true) stops time and must be matched by a SetPause(false),
 * and the normal scale returns only when the count reaches zero. Example: pause, pause, unpause
 * leaves the game paused.
 */
using UnityEngine;

public static class TimeScale
{
    static float normalTimeScale = 1;
    static int pauseNum;

    public static void SetPause(bool isPause)
    {
        if (isPause)
        {
            Time.timeScale = 0;
            pauseNum++;
        }
        else
        {
            // Extra unpauses at count zero are ignored, so the count never goes negative.
            if (pauseNum > 0)
            {
                pauseNum--;
                if (pauseNum == 0)
                {
                    Time.timeScale = normalTimeScale;
                }
            }
        }
    }

    public static void SetNormalTimeScale(float timeScale)
    {
        normalTimeScale = timeScale;
        // While paused, the new scale is only stored and is applied on the last unpause.
        if (pauseNum == 0)
        {
            Time.timeScale = timeScale;
        }
    }

    /// <summary>
    /// 获取当前是否处于暂停状态
    /// </summary>
    /// <returns></returns>
    public static bool GetCurIsPause()
    {
        return (pauseNum == 0) ? false : true;
    }
}
