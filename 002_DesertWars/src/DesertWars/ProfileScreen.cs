/*
 * Profile window with text fields for player statistics and a close action that hides it through
 * the Gui. Awake adds a click sound to every child button.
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
            foreach (var allButton in allButtons)
            {
                allButton.onClick.AddListener(() => { MasterAudio.PlaySound("UiClick"); });
            }
        }
        
        /// <summary>
        /// Converts meters to miles: 16093 m is 16.093 km, and dividing by 1.60934 gives about 10
        /// miles. The result is then inserted into the localized format string.
        /// </summary>
        string FormatTravelledDistance(int distanceMeters)
        {
            float distanceKm = distanceMeters / 1000f;
            
            var forumatString = _localizationData.Get("distance_in_miles");

            return string.Format(forumatString, distanceKm / 1.60934f);
        }

        public void Close()
        {
            _gui.Hide(gameObject);
        }
    }
}
