/*
 * Lists the player's quests of one class as instantiated item prefabs and rebuilds that list
 * whenever the quest module reports a list change or a completed quest. Awake injects dependencies
 * and subscribes to error and reroll-failure events for the object's whole lifetime. List and
 * completion events are subscribed only while the page is enabled. On enable the page sends an
 * update-event command and then rebuilds at once. Rebuild clears the container and adds one item
 * for each visible quest of the configured class, then toggles the counters and the empty-state
 * object.
 */
using System;
using System.Collections.Generic;
using DraviBex.Chests;
using DraviBex.Localization;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.SharedTimeUtils;
using DraviBex.UI;
using S;
using UnityDI;
using UnityEngine;

namespace DesertWars
{
    public class QuestPage : TabPage
    {
        [Dependency] private QuestModule              _questModule;
        [Dependency] private SharedTime               _sharedTime;
        [Dependency] private LocalizationData         _localizationData;
        [Dependency] private Dictionary<string, QuestDef> _questDefsDictionary;

        [SerializeField] private QuestPageItem _questPrefab;
        [SerializeField] private Transform     _questContainer;
        [SerializeField] private TMPro.TextMeshProUGUI _counters;
        [SerializeField] private GameObject _noQuestsAvailable;

        /// <summary>
        /// Rebuild compares this with each definition's QuestClass, and only matching quests get
        /// items. The same value is passed to the reroll check for the counters.
        /// </summary>
        [SerializeField] private string _questClass = "Regular";
        
        private void Awake()
        {
            // Fills the [Dependency] fields, so it must run before the subscriptions below touch
            // _questModule.
            ContainerHolder.Container.BuildUp(this);
            _questModule.OnQuestError.Subscribe(OnQuestError);
            _questModule.OnRerollFailed.Subscribe(OnRerollFailed);
            _questModule.CheckQuestErrors();
        }

        private void OnEnable()
        {
            _questModule.OnListChanged.Subscribe(Rebuild);
            _questModule.OnQuestCompleted.Subscribe(OnQuestCompleted);
            // Runs before Rebuild, so the quest states that Rebuild reads come after the update
            // command.
            CommandProcessor.Process<object, QuestEventsModule_UpdateEvent>(new QuestEventsModule_UpdateEvent());
            Rebuild();
        }

        private void OnDisable()
        {
            _questModule.OnListChanged.Unsubscribe(Rebuild);
            _questModule.OnQuestCompleted.Unsubscribe(OnQuestCompleted);
        }

        private void OnQuestCompleted(QuestDef questDef)
        {
            Rebuild();
        }

        private void OnDestroy()
        {
            _questModule.OnQuestError.Unsubscribe(OnQuestError);
            _questModule.OnRerollFailed.Unsubscribe(OnRerollFailed);
        }

        private void OnQuestError(string error)
        {
            Debug.LogError(error);
        }

        private void OnRerollFailed(TimeSpan timeToNextReroll)
        {
            // Only hours and minutes are shown: 1 h 5 min 40 s becomes "1:05".
            string cooldownTime = string.Format("{0:D1}:{1:D2}", timeToNextReroll.Hours, timeToNextReroll.Minutes);

            GenericMessageBoxDef def = new GenericMessageBoxDef();
            def.Caption = _localizationData.Get("Message");            
            def.Description = string.Format(_localizationData.Get("QuestRerollFailed"), cooldownTime);
            // Pressing OK runs no extra code.
            def.ButtonAAction = () => { };
            def.ButtonALabel = _localizationData.Get("OK");
            GenericMessageBoxScreen.Show(def);
        }

        protected override void UpdatePage()
        {
            
        }

        private void Rebuild()
        {
            Debug.Log("Rebuild");
            var quests = _questModule.QuestStates();
            
            
            // Unity's Destroy takes effect at the end of the frame, so the old children stay in
            // the hierarchy for this frame alongside the new items.
            for (int i = _questContainer.childCount - 1; i >= 0; i--)
            {
                Destroy(_questContainer.GetChild(i).gameObject);
            }            

            int realCount = 0;
            for (int i = 0; i < quests.Length; i++)
            {
                // A quest state with no matching definition is logged and skipped, and it is not
                // counted.
                if (!_questDefsDictionary.ContainsKey(quests[i].Id))
                {
                    Debug.LogError("Not found quest def: " + quests[i].Id);
                    continue;
                }

                string questClass = _questDefsDictionary[quests[i].Id].QuestClass;

                if (_questClass != questClass)
                    continue;
                var questDef = _questDefsDictionary[quests[i].Id];
                // Hides a quest once its completion is registered and its reward is taken, unless
                // the definition forces it to stay visible.
                if (!questDef.AlwaysVisible && quests[i].CompleteRegistred && quests[i].RevenueUsed)
                    continue;
                
                var item = Instantiate(_questPrefab, _questContainer, false);

                item.Init(questDef);
                realCount++;
            }

            if (_counters != null)
            {
                // Counters show only when the module reports a quest of this class that can be
                // rerolled at the current shared time.
                _counters.enabled = _questModule.HasQuestsToReroll(_sharedTime.Now, _questClass);
            }

            if (_noQuestsAvailable != null)
            {
                // Shown when no item was created, including when every quest was filtered out.
                _noQuestsAvailable.SetActive(realCount == 0);
            }
        }

        public bool AnyUnclaimedQuests()
        {
            return _questModule.AnyCompletedQuests;
        }
    }
}
