/*
 * Stand-in for the DOTween tweening library (DG.Tweening): called members only. A tween moves its
 * value linearly over its duration as Time.Advance steps the frames, then runs its OnComplete.
 */
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        private static readonly MonoBehaviour Runner = new MonoBehaviour();
        private Coroutine _coroutine;
        private Action _onComplete;

        internal Tweener(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            _coroutine = Runner.StartCoroutine(Run(getter(), setter, endValue, duration));
        }

        private IEnumerator Run(float from, Action<float> setter, float to, float duration)
        {
            for (float t = 0; t < duration; t += Time.deltaTime)
            {
                setter(from + (to - from) * (t / duration));
                yield return null;
            }
            setter(to);
            _coroutine = null;
            _onComplete?.Invoke();
        }

        public Tweener OnComplete(Action action)
        {
            if (_coroutine == null)
                action();
            else
                _onComplete = action;
            return this;
        }

        public void Kill(bool complete = false)
        {
            if (_coroutine == null)
                return;
            Runner.StopCoroutine(_coroutine);
            _coroutine = null;
            if (complete)
                _onComplete?.Invoke();
        }
    }

    public static class DOTween
    {
        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return new Tweener(getter, setter, endValue, duration);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var start = target.localScale;
            return DOTween.To(() => 0f, t => target.localScale = start + (endValue + start * -1f) * t, 1f, duration);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
}
