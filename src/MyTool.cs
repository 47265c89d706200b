/*
 * Small static helpers. SetCoroutine runs an action once after a delay, as a coroutine on the
 * given behaviour: in real time by default (it keeps running while Time.timeScale is 0 or slowed),
 * or in scaled game time when ignoreTimeScale is false. SetLocalPositionX/Y change one axis of a
 * transform's local position.
 */
using System;
using System.Collections;
using UnityEngine;

public static class MyTool
{
    public static void SetCoroutine(MonoBehaviour mono, Action action, float delay, bool ignoreTimeScale = true)
    {
        mono.StartCoroutine(DelayDo(action, delay, ignoreTimeScale));
    }

    private static IEnumerator DelayDo(Action action, float delay, bool ignoreTimeScale)
    {
        if (ignoreTimeScale)
        {
            yield return new WaitForSecondsRealtime(delay);
        }
        else
        {
            yield return new WaitForSeconds(delay);
        }
        action();
    }

    public static void SetLocalPositionX(Transform tf, float x)
    {
        Vector3 pos = tf.localPosition;
        pos.x = x;
        tf.localPosition = pos;
    }

    public static void SetLocalPositionY(Transform tf, float y)
    {
        Vector3 pos = tf.localPosition;
        pos.y = y;
        tf.localPosition = pos;
    }
}
