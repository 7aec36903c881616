/*
 * Drives a tabbed mission menu: on start it fills its [Dependency] fields from the shared
 * container, opens the first tab and gives every child button a click sound. The other public
 * methods switch between the first two tabs or start loading a level.
 */
using UnityDI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DesertWars
{
    public class QuestScreen : TabPanel
    {
        [Dependency] private LevelInitializer _levelInitializer;
        [Dependency] private AudioMixerSettingsLoader _audioMixer;

        public void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            ShowCombatMissions();

            // Passing true includes inactive buttons, so buttons on tabs that are hidden at start
            // also get the sound.
            foreach (var button in GetComponentsInChildren<Button>(true))
            {
                button.onClick.AddListener(() => 
                    DarkTonic.MasterAudio.MasterAudio.PlaySound("UiClick", 1f));
            }
        }

        public void ShowDailyReawards()
        {
        }

        public void ShowCombatMissions()
        {
            ShowTab(tabs[0]);
        }

        public void ShowCareerGoals()
        {
            ShowTab(tabs[1]);
        }

        public void Play()
        {
            _levelInitializer.LoadLevel();
        }
    }
}
