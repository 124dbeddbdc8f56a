// Stand-in for the tween library (DG.Tweening): a small working replacement. Tweens advance each
// frame by Time.deltaTime from a hidden updater object made on first use.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum Ease
    {
        Linear,
        InCubic
    }

    public class Tweener
    {
        internal Transform Target;
        internal float Duration;
        internal float Elapsed;
        internal int Loops = 1;
        internal LoopType Loop;
        /// <summary>
        /// Left at its default, the ease is Linear here. DOTween's default ease is OutQuad, so
        /// tweens run at a different pace than in the game.
        /// </summary>
        internal Ease Easing;
        internal Action<float> Apply;
        TweenCallback Complete;

        public Tweener OnComplete(TweenCallback action)
        {
            Complete = action;
            return this;
        }

        public Tweener SetLoops(int loops, LoopType loopType)
        {
            Loops = loops;
            Loop = loopType;
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
            Easing = ease;
            return this;
        }

        /// <summary>Moves the tween on; true once it has finished.</summary>
        internal bool Advance(float deltaTime)
        {
            Elapsed += deltaTime;
            // A loop count of -1 makes Duration * Loops negative, so the tween ends on its first
            // frame. DOTween treats -1 as looping forever.
            bool done = Duration <= 0 || Elapsed >= Duration * Loops;
            int loop = done ? Loops - 1 : (int)(Elapsed / Duration);
            float t = done ? 1f : (Elapsed - loop * Duration) / Duration;
            if (Easing == Ease.InCubic)
            {
                t = t * t * t;
            }
            Apply(Loop == LoopType.Yoyo && loop % 2 == 1 ? 1f - t : t);
            if (done)
            {
                Complete?.Invoke();
            }
            return done;
        }
    }

    /// <summary>The hidden object that runs every tween once a frame.</summary>
    public class TweenUpdater : MonoBehaviour
    {
        static TweenUpdater instance;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(Transform target, float duration, Action<float> apply)
        {
            if (instance == null)
            {
                instance = new GameObject("[Tweens]", typeof(TweenUpdater)).GetComponent<TweenUpdater>();
            }
            var tween = new Tweener { Target = target, Duration = duration, Apply = apply };
            instance.tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (Tweener tween in tweens.ToList())
            {
                try
                {
                    if (tween.Target == null || tween.Advance(Time.deltaTime))
                    {
                        tweens.Remove(tween);
                    }
                }
                catch (Exception error)
                {
                    tweens.Remove(tween);
                    Engine.Fail(error);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Adds its step each frame, so two of them on one object combine.</summary>
        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 by, float duration, bool snapping = false)
        {
            float done = 0;
            return TweenUpdater.Add(target, duration, p =>
            {
                target.position = target.position + by * (p - done);
                done = p;
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 to, float duration)
        {
            Vector3 from = target.localPosition;
            return TweenUpdater.Add(target, duration, p => target.localPosition = from + (to - from) * p);
        }

        public static Tweener DOLocalMoveX(this Transform target, float to, float duration)
        {
            float from = target.localPosition.x;
            return TweenUpdater.Add(target, duration, p => target.localPosition = new Vector3(from + (to - from) * p, target.localPosition.y, target.localPosition.z));
        }

        public static Tweener DOScale(this Transform target, Vector3 to, float duration)
        {
            Vector3 from = target.localScale;
            return TweenUpdater.Add(target, duration, p => target.localScale = from + (to - from) * p);
        }
    }
}
