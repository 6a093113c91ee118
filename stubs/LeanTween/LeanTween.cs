// Replacement for LeanTween: tweens of scale, position, rotation and values, advanced by the
// Engine every frame in scaled time, with eases, delays and start and completion callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType { notUsed, linear, easeInExpo, easeOutExpo }

public class LTDescr
{
    internal GameObject target;
    internal float time, delay, passed;
    internal LeanTweenType ease;
    internal Func<Action<float>> begin;
    internal Action<float> apply;
    internal Action onStart, onComplete;
    internal Action<object> onCompleteParam;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }

    public LTDescr setOnStart(Action onStart) { this.onStart = onStart; return this; }

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

    public LTDescr setOnComplete(Action<object> onComplete) { onCompleteParam = onComplete; return this; }

    internal float Eased(float t) => ease switch
    {
        LeanTweenType.easeInExpo => t <= 0 ? 0 : MathF.Pow(2, 10 * (t - 1)),
        LeanTweenType.easeOutExpo => t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t),
        _ => t,
    };
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    // begin runs when the delay is over: it reads the start values and returns the setter.
    static LTDescr Add(GameObject target, float time, Func<Action<float>> begin)
    {
        var tween = new LTDescr { target = target, time = time, begin = begin };
        tweens.Add(tween);
        return tween;
    }

    static float Lerp(float from, float to, float t) => from + (to - from) * t;

    static Vector3 Lerp(Vector3 from, Vector3 to, float t) => from + (to - from) * t;

    public static LTDescr scaleX(GameObject gameObject, float to, float time) => Add(gameObject, time, () =>
    {
        float from = gameObject.transform.localScale.x;
        return t => gameObject.transform.localScale = new Vector3(Lerp(from, to, t), gameObject.transform.localScale.y, gameObject.transform.localScale.z);
    });

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) => Add(gameObject, time, () =>
    {
        var from = gameObject.transform.localScale;
        return t => gameObject.transform.localScale = Lerp(from, to, t);
    });

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) => Add(gameObject, time, () =>
    {
        var from = gameObject.transform.position;
        return t => gameObject.transform.position = Lerp(from, to, t);
    });

    /// <summary>
    /// This moves the transform's localPosition, where LeanTween's RectTransform overload tweens
    /// the anchored position instead.
    /// </summary>
    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time) => moveLocal(rectTrans.gameObject, to, time);

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) => Add(gameObject, time, () =>
    {
        var from = gameObject.transform.localPosition;
        return t => gameObject.transform.localPosition = Lerp(from, to, t);
    });

    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time) => Add(gameObject, time, () =>
    {
        var from = gameObject.transform.localEulerAngles;
        return t => gameObject.transform.localEulerAngles = from + axis * (add * t);
    });

    public static LTDescr value(GameObject gameObject, Action<float, float> callOnUpdateRatio, float from, float to, float time) =>
        Add(gameObject, time, () => t => callOnUpdateRatio(Lerp(from, to, t), t));

    public static void cancel(GameObject gameObject) => tweens.RemoveAll(t => t.target == gameObject);

    public static bool isTweening(GameObject gameObject) => tweens.Any(t => t.target == gameObject);

    internal static void update(float dt)
    {
        foreach (var tween in tweens.ToList())
        {
            if (!tweens.Contains(tween))
                continue;
            if (tween.target == null)
            {
                tweens.Remove(tween);
                continue;
            }
            if (tween.apply == null)
            {
                if ((tween.delay -= dt) > 0)
                    continue;
                tween.apply = tween.begin();
                tween.onStart?.Invoke();
            }
            tween.passed += dt;
            float ratio = tween.time <= 0 ? 1 : Math.Min(1, tween.passed / tween.time);
            tween.apply(tween.Eased(ratio));
            if (ratio < 1)
                continue;
            tweens.Remove(tween);
            tween.onComplete?.Invoke();
            // This is always invoked with null, because this stub has no setOnCompleteParam, whose
            // value LeanTween would pass here.
            tween.onCompleteParam?.Invoke(null);
        }
    }
}

public static class LeanTweenExt
{
    public static LTDescr LeanMove(this Transform transform, Vector3 to, float time) => LeanTween.move(transform.gameObject, to, time);
}
