// Stand-in for the DOTween package (DG.Tweening): fade, scale, punch and the DOTweenAnimation component, run by the
// host each frame in scaled time; and for the iTween script: MoveTo, linear, once or ping-pong, while enabled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InQuad, OutQuad }

    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        public Tween SetEase(Ease e)
        {
            ease = e;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>Applies the eased progress; true once the tween reached its end.</summary>
        internal bool Apply(float dt)
        {
            elapsed += dt;
            float p = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
            apply(ease == Ease.InQuad ? p * p : ease == Ease.OutQuad ? 1 - (1 - p) * (1 - p) : p);
            return p >= 1;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static Tween Play(UnityEngine.Object target, float duration, Action<float> apply)
        {
            var t = new Tween { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToList())
            {
                if (!tweens.Contains(t)) continue;
                if (!t.target) tweens.Remove(t);
                else if (t.Apply(dt))
                {
                    tweens.Remove(t);
                    t.onComplete?.Invoke();
                }
            }
        }

        internal static int Kill(UnityEngine.Object target, bool complete)
        {
            var killed = tweens.Where(t => t.target == target).ToList();
            tweens.RemoveAll(killed.Contains);
            if (complete) foreach (Tween t in killed) { t.apply(1); t.onComplete?.Invoke(); }
            return killed.Count;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float from = target.color.a;
            return DOTween.Play(target, duration, p => target.color = new Color(target.color.r, target.color.g, target.color.b, from + (endValue - from) * p));
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return DOTween.Play(target, duration, p => target.localScale = from + (endValue - from) * p);
        }

        /// <summary>Shakes the scale by punch, fading out, and ends on the starting scale.</summary>
        public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            // The elasticity argument is ignored here, while DOTween uses it to set how far the
            // scale swings back past its start.
            Vector3 from = target.localScale;
            return DOTween.Play(target, duration, p => target.localScale = from + punch * (Mathf.Sin(p * MathF.PI * vibrato) * (1 - p)))
                .SetEase(Ease.Linear);
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }

    public enum DOTweenAnimationType { Move, Scale }

    /// <summary>A tween set up on an object: moves its local position or scales it to the end value.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public string id;
        public DOTweenAnimationType animationType;
        public Vector3 endValueV3;
        public float duration = 1;
        Vector3? from;

        /// <summary>Restarts every DOTweenAnimation in the scene that has this id.</summary>
        public void DORestartById(string id)
        {
            foreach (DOTweenAnimation a in FindObjectsOfType(typeof(DOTweenAnimation))) if (a.id == id) a.Restart();
        }

        void Restart()
        {
            bool move = animationType == DOTweenAnimationType.Move;
            from ??= move ? transform.localPosition : transform.localScale;
            Vector3 start = from.Value;
            DOTween.Kill(this, false);
            DOTween.Play(this, duration, p =>
            {
                Vector3 v = start + (endValueV3 - start) * p;
                if (move) transform.localPosition = v; else transform.localScale = v;
            });
        }
    }
}

/// <summary>Moves its object from where it was to the target, once or back and forth, while enabled.</summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    public enum LoopType { none, pingPong }

    Vector3 from, to;
    float time, elapsed;
    LoopType loop;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var t = target.AddComponent<iTween>();
        t.from = target.transform.position;
        t.to = (Vector3)args["position"];
        t.time = Convert.ToSingle(args["time"]);
        t.loop = args["looptype"] is LoopType l ? l : LoopType.none;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = loop == LoopType.pingPong ? Mathf.PingPong(elapsed / time, 1) : Mathf.Clamp01(elapsed / time);
        transform.position = from + (to - from) * p;
        if (loop == LoopType.none && p >= 1) Destroy(this);
    }
}
