// Stand-in for DOTween (DG.Tweening): a small working replacement of the DOTween members this game
// calls, written from the callers and DOTween's documented behaviour (not DOTween's source).
// DOTween keeps the playing tweens. On first use it makes, as DOTween does, one GameObject
// "[DOTween]" kept across scene loads, whose DOTweenComponent moves every tween each frame: by
// Time.unscaledDeltaTime for tweens set to independent update, else by Time.deltaTime. Tweens
// whose target has been destroyed are dropped. DOTween.To tweens an int through a getter and setter.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;

        // Tweens an int from its value at the start to endValue, rounding to whole numbers.
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Add(new ValueTweener(() => new Vector3(getter(), 0f, 0f), v => setter((int)Math.Round(v.x)), new Vector3(endValue, 0f, 0f)), null, duration);
        }

        internal static T Add<T>(T tween, UnityEngine.Object target, float duration) where T : Tween
        {
            if (component == null)
            {
                // A new player (the old "[DOTween]" object is gone): earlier tweens go with it.
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                component = go.AddComponent<DOTweenComponent>();
            }
            tween.target = target;
            tween.duration = duration;
            tweens.Add(tween);
            return tween;
        }

        // Moves every playing tween by one frame. Tweens made during this frame's callbacks start
        // moving next frame.
        internal static void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.active || !tween.playing)
                {
                    continue;
                }
                if ((object)tween.target != null && tween.target == null)
                {
                    tween.active = false;
                    continue;
                }
                tween.Advance(tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            tweens.RemoveAll(t => !t.active);
        }

        // Kills the tweens of a target: where they are, or (complete) at their end with OnComplete.
        internal static int Kill(Component target, bool complete)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.active && ReferenceEquals(tween.target, target))
                {
                    if (complete)
                    {
                        tween.Complete();
                    }
                    tween.active = false;
                    count++;
                }
            }
            tweens.RemoveAll(t => !t.active);
            return count;
        }

        // Pauses (playing false) or resumes (playing true) the tweens of a target.
        internal static int SetPlaying(Component target, bool playing)
        {
            int count = 0;
            foreach (Tween tween in tweens)
            {
                if (tween.active && ReferenceEquals(tween.target, target) && tween.playing != playing)
                {
                    tween.playing = playing;
                    count++;
                }
            }
            return count;
        }
    }
}
