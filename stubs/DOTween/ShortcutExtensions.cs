// Stand-in for DOTween (DG.Tweening): a small working replacement of the DOTween members this game
// calls, written from the callers and DOTween's documented behaviour (not DOTween's source).
// The Transform shortcuts (moves, scales, rotations, look-at, shakes), each tweening its transform
// as its target, and DOKill / DOPause / DOPlay, which act on every tween whose target is the
// component they are called on. The single-axis moves write only their own axis, so DOMoveX, Y and
// Z can run on one transform at once.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new ValueTweener(() => target.position, v =>
            {
                Vector3 p = target.position;
                p.x = v.x;
                target.position = p;
            }, new Vector3(endValue, 0f, 0f)), target, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new ValueTweener(() => target.position, v =>
            {
                Vector3 p = target.position;
                p.y = v.y;
                target.position = p;
            }, new Vector3(0f, endValue, 0f)), target, duration);
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new ValueTweener(() => target.position, v =>
            {
                Vector3 p = target.position;
                p.z = v.z;
                target.position = p;
            }, new Vector3(0f, 0f, endValue)), target, duration);
        }

        // snapping rounds the written position to whole numbers.
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(new ValueTweener(() => target.localPosition, v =>
            {
                target.localPosition = snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
            }, endValue), target, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new ValueTweener(() => target.localPosition, v =>
            {
                Vector3 p = target.localPosition;
                p.x = v.x;
                target.localPosition = p;
            }, new Vector3(endValue, 0f, 0f)), target, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new ValueTweener(() => target.localPosition, v =>
            {
                Vector3 p = target.localPosition;
                p.y = v.y;
                target.localPosition = p;
            }, new Vector3(0f, endValue, 0f)), target, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new ValueTweener(() => target.localScale, v => target.localScale = v, endValue), target, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // Turns the world rotation to the given Euler angles.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(new ValueTweener(() => target.eulerAngles, v => target.eulerAngles = v, endValue, mode == RotateMode.Fast), target, duration);
        }

        // Turns the local rotation to the given Euler angles.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(new ValueTweener(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, mode == RotateMode.Fast), target, duration);
        }

        // Turns the transform to face the given world point (up is Vector3.up), the short way.
        // The end rotation is the one facing the point from where the transform is now.
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            Quaternion rotation = target.rotation;
            target.LookAt(towards);
            Vector3 endValue = target.eulerAngles;
            target.rotation = rotation;
            return DOTween.Add(new ValueTweener(() => target.eulerAngles, v => target.eulerAngles = v, endValue, true), target, duration);
        }

        // Shakes the local position by up to strength on each axis, vibrato times a second,
        // fading out and ending back where it began. randomness is not used: every shake takes
        // a random offset on each axis.
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f)
        {
            return DOTween.Add(new ShakeTweener(() => target.localPosition, v => target.localPosition = v, strength, vibrato), target, duration);
        }

        // Shakes the local rotation by up to strength degrees on each axis, as DOShakePosition.
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f)
        {
            return DOTween.Add(new ShakeTweener(() => target.localEulerAngles, v => target.localEulerAngles = v, strength, vibrato), target, duration);
        }

        // Kills the tweens of this target where they are, or (complete) at their end with OnComplete.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static int DOPause(this Component target)
        {
            return DOTween.SetPlaying(target, false);
        }

        public static int DOPlay(this Component target)
        {
            return DOTween.SetPlaying(target, true);
        }
    }
}
