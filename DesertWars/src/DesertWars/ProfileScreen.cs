/*
 * Profile window with text fields for player statistics, filled from the player's modules each
 * time it is shown, and a close action that hides it through the Gui. Awake adds a click sound to
 * every child button.
 */
using UnityEngine.Events;
using DesertWars;
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using DraviBex.SharedLogic;

namespace DesertWars
{
    public class ProfileScreen : MonoBehaviour
    {
        [Dependency]
        private Gui _gui;
        [Dependency]
        private ExperienceModule _experienceModule;
        [Dependency]
        private LocalizationData _localizationData;
        [Dependency]
        private PlayerIdentity _playerIdentity;
        [Dependency]
        private DesertWarsLeaderboardModule _leaderboardModule;
        [Dependency]
        private GameStatisticsModule _statisticsModule;
        [Dependency]
        private MoneyModule _moneyModule;

        [SerializeField] private Text _playerName;
        [SerializeField] private Text _level;
        [SerializeField] private Text _cups;
        [SerializeField] private Text _totalKills;
        [SerializeField] private Text _totalDeaths;
        [SerializeField] private Text _killDeathCoeff;
        [SerializeField] private Text _travelledDistance;
        [SerializeField] private Text _playedGames;
        [SerializeField] private Text _credits;
        [SerializeField] private Text _crystalls;

        private void Awake ()
        {
            ContainerHolder.Container.BuildUp(this);
			
            // Inactive buttons are included.
            var allButtons = GetComponentsInChildren<Button>(true);
            foreach (var button in allButtons)
            {
                button.onClick.AddListener(() => { MasterAudio.PlaySound("UiClick"); });
            }
        }
        
        private void OnEnable()
        {
            _playerName.text = _playerIdentity.PlayerName;
            _level.text = _experienceModule.Level.ToString();
            _cups.text = _leaderboardModule.HonorPoints.ToString();
            _totalKills.text = _statisticsModule.Kills.ToString();
            _totalDeaths.text = _statisticsModule.Deaths.ToString();
            _killDeathCoeff.text = ((float) _statisticsModule.Kills / Mathf.Max(_statisticsModule.Deaths, 1)).ToString("0.00");
            _travelledDistance.text = FormatTravelledDistance(_statisticsModule.TravelledDistance);
            _playedGames.text = _statisticsModule.PlayedGames.ToString();
            _credits.text = _moneyModule.Ingame.ToString();
            _crystalls.text = _moneyModule.Real.ToString();
        }

        /// <summary>
        /// Converts meters to miles: 16093 m is 16.093 km, and dividing by 1.60934 gives about 10
        /// miles. The result is then inserted into the localized format string.
        /// </summary>
        string FormatTravelledDistance(int distanceMeters)
        {
            float distanceKm = distanceMeters / 1000f;
            
            var formatString = _localizationData.Get("distance_in_miles");

            return string.Format(formatString, distanceKm / 1.60934f);
        }

        public void Close()
        {
            _gui.Hide(gameObject);
        }
    }
}
