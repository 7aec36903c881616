/*
 * Fades a CanvasGroup in when the object is enabled, and fades it out before hiding the object or
 * going back through Gui. Only one DOTween tweener runs at a time. Each new fade kills the
 * previous tweener, and its duration scales with the distance left to go.
 */
using System;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityDI;
using DesertWars;
using UnityEngine;

namespace DesertWars
{

    public class AnimatedShowHide : MonoBehaviour
    {

        [Dependency]
        private DraviBex.UI.Gui _gui;

        [SerializeField]
        private CanvasGroup _canvasGroup;

        private Tweener _tweener;

        private float _tweenSpeed = 0.3f;

        void KillTweener()
        {
            if(_tweener != null)
            {
                // Kill(false) stops the tween without completing it, so an interrupted hide never
                // runs its onComplete callback.
                _tweener.Kill(false);
                _tweener = null;
            }
        }

        void Awake()
        {
            // Starts invisible so the object does not flash at full alpha before OnEnable starts
            // its fade-in.
            _canvasGroup.alpha = 0;
        }

        void Start()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        void OnDestroy()
        {
            KillTweener();
        }

        void OnEnable()
        {
            _canvasGroup.alpha = 0;
            KillTweener();
            _tweener = DOTween.To(() => _canvasGroup.alpha, x => _canvasGroup.alpha = x, 1, DurationToValue(1));
        }

        float DurationToValue(float target)
        {
            // Duration is 0.3 s per unit of alpha. For example, a fade-out from 0.5 takes 0.15 s,
            // and a full fade takes 0.3 s.
            return Mathf.Abs(_canvasGroup.alpha - target) * _tweenSpeed;
        }

        public void Back()
        {
            HideAnim(() => _gui.GoBack());
        }

        public void Hide()
        {
            HideAnim(() => _gui.Hide(gameObject));
            
        }

        void HideAnim(Action onComplete)
        {
            KillTweener();

            // The Gui call runs only after the alpha reaches 0, so the object is hidden or left
            // once it is already invisible.
            _tweener = DOTween.To(() => _canvasGroup.alpha, x => _canvasGroup.alpha = x, 0, DurationToValue(0))
                .OnComplete(() => onComplete());
        }

    }

}
