/*
 * Runs a respawn countdown: a progress bar fills over a set number of unscaled seconds, a
 * last-second message shows for one more real second, then a caller-supplied callback runs. A paid
 * button can skip the wait; both paths hide the button, invoke the callback and clear the HUD's
 * respawning flag. The button appears only after the match has started and when no statistics
 * screen is requested. Game end hides it through an event subscribed in Awake and released in
 * OnDestroy.
 */
using System;
using System.Collections;
using static DesertWars.CarScript;
using DraviBex;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using DraviBex.Utils;
using DraviBex.Localization;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace DesertWars
{
    public class RespawnScreen : MonoBehaviour
    {
        [Dependency] private UpdateProvider _updateProvider;
        [Dependency] private Gui _gui;
        [Dependency] private MoneyModule _moneyModule;
        [Dependency] private LocalizationData _loc;

        [SerializeField] private TextMeshProUGUI _text;
        [SerializeField] private Image _progressbar;
        [SerializeField] private GameObject _paidRespawnButton;
        [SerializeField] private TextMeshProUGUI _respawnButtonText;

        private const int RespawnCost = 1;
        /// <summary>
        /// Progress is unscaled time minus this value, divided by _duration, so a changed time
        /// scale neither speeds up nor stalls the bar.
        /// </summary>
        private float _startTimestamp;
        private float _duration = 7f;
        private string _lastSecondMessage = "Get ready!";
        /// <summary>
        /// Starts as an empty action, so invoking it before any Setup does nothing.
        /// </summary>
        private Action _onComplete = () => { };
        private IEnumerator _respawnNowCoroutine;
        private IEnumerator _countdownCoroutine;

        private bool _showStatisticsScreen = false;
        [SerializeField] private GameObject _statistics;
        private HUD _hud;

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            if (GameModePicker.instance != null)
            {
                GameModePicker.instance.GameModeObject.GameEnded += OnGameEnded;
            }
            _paidRespawnButton.SetActive(false);
            _respawnButtonText.text = _loc.Get("RespawnNow") + "  " + RespawnCost + " <sprite name=money_hard>";
        }

        private void OnDisable()
        {
            KillCountdown();
            _showStatisticsScreen = false;
        }

        private void OnDestroy()
        {
            if (GameModePicker.instance != null)
            {
                GameModePicker.instance.GameModeObject.GameEnded -= OnGameEnded;
            }
        }

        private void OnGameEnded()
        {
            ActivatePaidButton(false);
        }

        /// <summary>
        /// A four-argument call picks this overload over the one with an optional parameter, which
        /// is how the five-parameter Setup delegates here without calling itself.
        /// </summary>
        public void Setup(string processMessage, string lastSecondMessage, float duration, Action onComplete)
        {
            KillCountdown();

            _startTimestamp = Time.unscaledTime;
            _text.text = processMessage;
            _duration = duration;
            _lastSecondMessage = lastSecondMessage;
            _onComplete = onComplete;
            _progressbar.fillAmount = 0f;

            _countdownCoroutine = Countdown();
            _updateProvider.StartCoroutine(_countdownCoroutine);
            _onComplete = onComplete;
        }

        /// <summary>
        /// The flag is stored before delegating because StartCoroutine runs Countdown up to its
        /// first yield at once, and Countdown shows or hides the statistics object from this flag
        /// first.
        /// </summary>
        public void Setup(string processMessage, string lastSecondMessage, float duration, Action onComplete, bool showStatisticsScreen = false)
        {
            _showStatisticsScreen = showStatisticsScreen;
            Setup(processMessage, lastSecondMessage, duration, onComplete);
            ActivatePaidButton(!_showStatisticsScreen);
            _paidRespawnButton.GetComponent<Button>().interactable = _moneyModule.Real >= RespawnCost;
            _hud = _gui.Get<HUD>();
            
            // The HUD's Respawning flag is raised only for a plain respawn, not when statistics
            // are shown.
            if (!_showStatisticsScreen)
            {
                _hud.Respawning = true;
            }
        }

        public void OnPaidRespawnClick()
        {   
            // The respawn happens only when the spend reports success; otherwise the click changes
            // nothing.
            if (DraviBex.SharedLogicClient.SharedLogicCommand.MoneyModule.TryToSpend(0, RespawnCost))
            {
                RespawnNow();          
            }
        }

        private void ActivatePaidButton(bool isActive)
        {
            if (GameModePicker.instance == null)
            {
                return;
            }
            // A false request always hides the button but leaves its label and interactable state
            // as they were.
            _paidRespawnButton.SetActive(GameModePicker.instance.GameModeObject.MatchStarted && isActive);

            if (isActive)
            {
                //Real money.
                bool isEnoughRealMoneyToRespawn = _moneyModule.Real >= RespawnCost;
                _paidRespawnButton.GetComponent<Button>().interactable = isEnoughRealMoneyToRespawn;
                // With a cost of 1, a balance of 0 shows the not-enough label and disables the
                // button, while 1 or more shows the price.
                if (!isEnoughRealMoneyToRespawn)
                {
                    _respawnButtonText.text = _loc.Get("NotEnough") + " <sprite name=money_hard>";
                }
                else
                {
                    _respawnButtonText.text = _loc.Get("RespawnNow") + "  " + RespawnCost + " <sprite name=money_hard>";
                }
            }
        }

        /// <summary>
        /// Mirrors the end of Countdown without the one-second pause, so the callback fires
        /// immediately.
        /// </summary>
        private void RespawnNow()
        {
            KillCountdown();
            _text.text = _lastSecondMessage;
            ActivatePaidButton(false);
            _onComplete();
            _showStatisticsScreen = false;

            if (_hud != null)
            {
                _hud.Respawning = false;
            }

            Player.ResetRespawnTimer();

            StopAllCoroutines();
        }

        private IEnumerator Countdown()
        {
            _statistics.SetActiveFast(_showStatisticsScreen);
            // Clamp01 caps the fill at 1, so the loop ends on the first frame after elapsed passes
            // _duration; with a duration of 7 and 3.5 seconds elapsed, the fill is 0.5.
            while (!Mathf.Approximately(_progressbar.fillAmount, 1f))
            {
                var elapsed = Time.unscaledTime - _startTimestamp;
                _progressbar.fillAmount = Mathf.Clamp01(elapsed / _duration);
                yield return null;
            }

            // Once the bar is full, the last-second message stays for one real-time second before
            // the callback runs.
            _text.text = _lastSecondMessage;
            ActivatePaidButton(false);
            yield return new WaitForSecondsRealtime(1f);
            KillCountdown();
            _onComplete();
            _showStatisticsScreen = false;

            if (_hud != null)
            {
                _hud.Respawning = false;
            }
        }

        private void KillCountdown()
        {
            // The countdown runs on the update provider, so it is stopped there.
            if (_countdownCoroutine != null)
                _updateProvider.StopCoroutine(_countdownCoroutine);
        }
    }
}
