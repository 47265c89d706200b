// Stand-in for DOTween (DG.Tweening): a small working replacement of the DOTween members this game
// calls, written from the callers and DOTween's documented behaviour (not DOTween's source).
// The two kinds of tween the shortcuts make. ValueTweener moves a Vector3 read and written through
// a getter and setter (positions, scales, Euler angles; a single axis, an alpha or an int ride in x).
// ShakeTweener moves its target through random offsets that fade out and end at the start value.
using System;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class ValueTweener : Tweener
    {
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 endValue;
        // Euler angles the short way round (RotateMode.Fast): each axis turns by at most 180 degrees.
        readonly bool shortestAngles;
        Vector3 startValue;
        Vector3 change;

        internal ValueTweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, bool shortestAngles = false)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.shortestAngles = shortestAngles;
        }

        internal override void Startup()
        {
            startValue = getter();
            change = endValue - startValue;
            if (shortestAngles)
            {
                change = new Vector3(ShortestAngle(change.x), ShortestAngle(change.y), ShortestAngle(change.z));
            }
        }

        internal override void Evaluate(int loop, float easedProgress)
        {
            setter(startValue + change * (loop + easedProgress));
        }

        static float ShortestAngle(float degrees)
        {
            float a = degrees % 360f;
            if (a > 180f)
            {
                a -= 360f;
            }
            else if (a < -180f)
            {
                a += 360f;
            }
            return a;
        }
    }

    internal sealed class ShakeTweener : Tweener
    {
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 strength;
        readonly int vibrato;
        Vector3 startValue;
        // Offsets from the start value the shake passes through, evenly spaced in time.
        Vector3[] points;

        internal ShakeTweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 strength, int vibrato)
        {
            this.getter = getter;
            this.setter = setter;
            this.strength = strength;
            this.vibrato = vibrato;
        }

        internal override void Startup()
        {
            startValue = getter();
            // vibrato is the number of shakes per second; the offsets shrink to nothing at the end.
            int count = Math.Max(2, (int)(vibrato * duration));
            points = new Vector3[count + 1];
            for (int i = 1; i < count; i++)
            {
                float fade = 1f - (float)i / count;
                points[i] = new Vector3(
                    UnityEngine.Random.Range(-1f, 1f) * strength.x,
                    UnityEngine.Random.Range(-1f, 1f) * strength.y,
                    UnityEngine.Random.Range(-1f, 1f) * strength.z) * fade;
            }
        }

        internal override void Evaluate(int loop, float easedProgress)
        {
            float position = easedProgress * (points.Length - 1);
            int i = Math.Min((int)position, points.Length - 2);
            setter(startValue + points[i] + (points[i + 1] - points[i]) * (position - i));
        }
    }
}
