/*
 * Shows one quest: its name, description, progress, reward amount, cooldown overlay, and claim and
 * reroll buttons. Init stores the definition, looks up the matching state in the quest module,
 * fills the texts and reward slots, and wires the button listeners. While the item is enabled,
 * UpdateProgress refreshes QuestState and the progress UI on the module's time events and on
 * increments to this quest. Update runs every frame and derives the remaining cooldown from the
 * definition's cooldown and the state's timestamp, then swaps the state containers and the ad
 * button. Claiming sends a reward command and opens the reward popup. The doubled claim runs only
 * as a rewarded-ad callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using DraviBex.Localization;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.SharedTimeUtils;
using DraviBex.Types;
using DraviBex.UI;
using DraviBex.UI.Popups;
using S;
using UnityDI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DesertWars
{
    public class QuestPageItem : MonoBehaviour
    {
        [Dependency] private   LocalizationData                                         _localizationData;
        [Dependency] private   QuestModule                                              _questModule;
        [Dependency] private   SharedTime                                               _sharedTime;
        [Dependency] private   Gui                                                      _gui;
        [Dependency] private   Dictionary<string, ChestsRewardDef>                    _chestsRewardDefsDict;
        [Dependency] private   AdsManager                                               _ads;
        [Dependency] private   CarsModule                                               _carsModule;
        
        [Header("State containers")]
        [SerializeField] private GameObject _activeState;
        [SerializeField] private GameObject _inActiveState;
        
        [Header("Quest details")]
        [SerializeField] private TMPro.TextMeshProUGUI _name;
        [SerializeField] private TMPro.TextMeshProUGUI _description;
        [SerializeField] private TMPro.TextMeshProUGUI _progress;
        [SerializeField] private Color _notStarted;
        [SerializeField] private Color _inProgress;
        [SerializeField] private Color _inProgressBackground;
        [SerializeField] private Color _inProgressBackgroundLight;
        [SerializeField] private Color _completed;
        [SerializeField] private Color _completedBackground;

        [Header("Buttons")] [SerializeField] private Button _getRevenueButton;
        [SerializeField] private Button _getRevenueX2Button;
        [SerializeField] private Button _rerollButton;

        [Header("Cooldown")] [SerializeField] private GameObject _cooldownLocker;
        [SerializeField] private TMPro.TextMeshProUGUI _cooldownText; 
        [SerializeField] private Text  _cooldownAdsButtonText;
        [SerializeField] private Button _adsButton;
        /// <summary>
        /// The speed-up ad button appears only while more than this many minutes of cooldown
        /// remain. The value is also inserted into that button's label.
        /// </summary>
        private const     int   _minimalCooldownMinutes = 30;
        
        [Header("Rewards details")] [SerializeField] private Image _selectedMark;
        [SerializeField] private Image _hasRevenueMark;
        [SerializeField] private Image _progressContainer;
        [SerializeField] private Image _progressBackground;
        [SerializeField] private Image _rewardsBackground;
        [SerializeField] private TMPro.TextMeshProUGUI[] _rewards;
        /// <summary>
        /// Reused every frame by Update to build the cooldown text.
        /// </summary>
        private           StringBuilder _stringBuilder = new StringBuilder();
        /// <summary>
        /// Set by UpdateProgress from the module's state list. It stays null until Init runs, and
        /// also when no state has the definition's id.
        /// </summary>
        public QuestState QuestState { get; set; }
        public QuestDef   QuestDef   { get; set; }

        /// <summary>
        /// Without a definition this returns a fixed string. A quest with a QuestType takes its
        /// name argument from the state's additional parameter, and any other quest uses its target
        /// amount. GetLocalizedText localizes the argument as well.
        /// </summary>
        public string GetQuestName()
        {
            if (QuestDef == null)
                return "No such quest";

            if (!string.IsNullOrEmpty(QuestDef.QuestType))
            {
                return GetLocalizedText(QuestDef.Name, QuestState.AdditionalQuestParameter);
            }

            return GetLocalizedText(QuestDef.Name, QuestDef.Amount.ToString());
        }

        /// <summary>
        /// The amount shown is Amount plus AmountOffset, so Amount 10 with offset 5 shows 15. When
        /// the state has an additional parameter, the amount and the parameter fill {0} and {1};
        /// otherwise only the amount is used.
        /// </summary>
        public string GetQuestDescription()
        {
            if (QuestDef == null)
                return "No such quest";
            if (!string.IsNullOrEmpty(QuestState.AdditionalQuestParameter))
            {
                return GetFormattedLocalizedText(QuestDef.Description,
                    new object[]
                        {((QuestDef.Amount + QuestDef.AmountOffset)).ToString(), QuestState.AdditionalQuestParameter});
            }

            return GetLocalizedText(QuestDef.Description, (QuestDef.Amount + QuestDef.AmountOffset).ToString());
        }

        [Obsolete("Use GetFormattedLocalizedText instead")]
        private string GetLocalizedText(string originalText, string argument = "")
        {
            var notFormatted = _localizationData.Get(originalText);

            if (notFormatted.Contains("{0}"))
            {
                return string.Format(notFormatted, _localizationData.Get(argument));
            }

            return notFormatted;
        }
        
        /// <summary>
        /// Returns the plain localized text when there are no arguments or no "{0}". Every argument
        /// index must appear as a placeholder or an exception is thrown, so two arguments need both
        /// "{0}" and "{1}". Each argument is converted to a string and localized before formatting.
        /// </summary>
        private string GetFormattedLocalizedText(string originalText, params object[] arguments)
        {
            var notFormatted = _localizationData.Get(originalText);
            var formattedData = new string[arguments.Length];

            if (arguments == null || arguments.Length == 0 || !notFormatted.Contains("{0}"))
            {
                return notFormatted;
            }
            
            for (int i = 0; i < arguments.Length; i++)
            {
                if (!notFormatted.Contains("{" + i + "}"))
                {
                    throw new Exception("There are more aruments then allowed in this string");
                }
                
                formattedData[i] = _localizationData.Get(arguments[i].ToString());
            }
            return string.Format(notFormatted, formattedData);
        }

        private void OnEnable()
        {
            // Injects here on first enable if it has not already been done.
            if (_questModule == null)
            {
                ContainerHolder.Container.BuildUp(this);
            }
            
            // These are removed again in both OnDisable and OnDestroy.
            _questModule.OnTimeUpdated.Subscribe(UpdateProgress);
            _questModule.OnQuestCompletedIncrement.Subscribe(OnQuestCompletedIncrement);
        }

        private void OnDisable()
        {
            if (_questModule != null)
            {
                _questModule.OnTimeUpdated.Unsubscribe(UpdateProgress);
                _questModule.OnQuestCompletedIncrement.Unsubscribe(OnQuestCompletedIncrement);
            }
        }

        /// <summary>
        /// Every frame a positive cooldown means the quest is locked. Zero or a negative value
        /// means it is available.
        /// </summary>
        private void Update()
        {
            var cooldown = GetCooldown();
            
            if (_cooldownLocker != null)
            {
                _cooldownLocker.SetActive(cooldown.Ticks > 0);
            }
            
            if (_adsButton != null)
            {
                // With 45 minutes left the ad button shows; with 20 minutes left it is hidden.
                _adsButton.gameObject.SetActive(cooldown.Ticks > TimeSpan.FromMinutes(_minimalCooldownMinutes).Ticks);
            }
            
            // The active container shows once the cooldown reaches zero or goes negative, and the
            // inactive one shows while time remains.
            _activeState.SetActiveFast(cooldown.Ticks <= 0);
            _inActiveState.SetActiveFast(cooldown.Ticks > 0);

            _stringBuilder.Length = 0;

            // 1 h 2 min 3 s becomes "1:02:03", and a day and 2 h becomes "26:00:00".
            string timer = string.Format("{0:D1}:{1:D2}:{2:D2}", (int)cooldown.TotalHours, cooldown.Minutes, cooldown.Seconds);

            // The timer goes into the localized QuestCooldown text as its argument, on a new line
            // and at a larger size.
            _stringBuilder.ConcatFormat(_localizationData.Get("QuestCooldown"), "\n<size=50>" + timer + "</size>");

            if (_cooldownText != null)
                _cooldownText.SetText(_stringBuilder);
        }
        
        /// <summary>
        /// CooldownTime is read as seconds, and elapsed time is shared-time ticks minus the state's
        /// Timestamp. For example, 3600 s with 600 s elapsed leaves 50 minutes. QuestDef and
        /// QuestState must both be set first.
        /// </summary>
        public TimeSpan GetCooldown()
        {
            var timePassed = new TimeSpan(0,0, 0, QuestDef.CooldownTime);
            return timePassed - new TimeSpan(_sharedTime.Now.Ticks - QuestState.Timestamp);
        }

        /// <summary>
        /// QuestDef must be set before UpdateProgress, which finds the state by its id. The name
        /// and description read QuestState, so they come after that lookup.
        /// </summary>
        public void Init([NotNull] QuestDef def)
        {
            QuestDef = def;
            UpdateProgress();
            
            _name.text = GetQuestName();
            _description.text = GetQuestDescription();

            SetupRevenue(QuestDef);

            // At Init the overlay is shown only when the reward is ready, not yet claimed, and the
            // module reports a cooldown. Update recomputes the overlay each frame from
            // GetCooldown.
            bool cooldown = RevenueReady && !RevenueUsed && _questModule.IsQuestInCooldown(_sharedTime.Now, def.Id);
            
            _activeState.SetActive(!cooldown);

            if (_cooldownLocker != null)
            {
                _cooldownLocker.SetActive(cooldown);
            }
            
            if (_cooldownAdsButtonText != null)
            {
                // Puts the minute threshold into "{0}" of the label, so the label shows 30.
                _cooldownAdsButtonText.text = _localizationData.Get("speed up_update").Replace("{0}", _minimalCooldownMinutes.ToString());
            }

            if (_hasRevenueMark != null)
            {
                _hasRevenueMark.gameObject.SetActive(RevenueReady && !RevenueUsed);
            }
            
            SubscribeQuestGetRevenueButton();

            Selected = false;

            if (_rerollButton != null)
            {
                _rerollButton.onClick.AddListener(Reroll);
                // The reroll button is shown only for the "Regular" quest class.
                _rerollButton.gameObject.SetActive(QuestDef.QuestClass == "Regular");
            }
        }

        /// <summary>
        /// Blanks every text and hides the reward slots, claim buttons, progress images and reward
        /// mark. It sets the reward background to the light in-progress color.
        /// </summary>
        public void SetupCooldownUI()
        {
            _name.text = string.Empty;
            _description.text = string.Empty;
            _progress.text = string.Empty;

            foreach (var reward in _rewards)
            {
                reward.transform.parent.gameObject.SetActive(false);
                reward.text = string.Empty;
            }

            _getRevenueButton.gameObject.SetActive(false);
            _getRevenueX2Button.gameObject.SetActive(false);
            _progressContainer.gameObject.SetActive(false);
            _progressBackground.gameObject.SetActive(false);
            _rewardsBackground.color = _inProgressBackgroundLight;
            _hasRevenueMark.gameObject.SetActive(false);
        }

        public bool Selected
        {
            get
            {
                if (_selectedMark == null)
                    return false;

                return _selectedMark.gameObject.activeSelf;
            }
            set
            {
                if (_selectedMark != null)
                    _selectedMark.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// Finds the reward by RevenueId. A missing id is logged and leaves the slots as they were.
        /// Slots 0, 1 and 2 stand for "ingame", "real" and "tokens". Every slot gets the amount
        /// text, but only the matching slot's parent is shown, and an unknown type shows none.
        /// </summary>
        protected virtual void SetupRevenue(QuestDef questDef)
        {
            if (!_chestsRewardDefsDict.ContainsKey(questDef.RevenueId))
            {
                Debug.LogError("Failed to get revenue ID " + questDef.RevenueId + " for quest " + questDef.Id);
                return;
            }
            
            var chestsRewardDef = _chestsRewardDefsDict[questDef.RevenueId];
            
            _rewards[0].transform.parent.gameObject.SetActive(chestsRewardDef.ItemType == "ingame");
            _rewards[0].text = chestsRewardDef.Amount.ToString(CultureInfo.InvariantCulture);
                
            _rewards[1].transform.parent.gameObject.SetActive(chestsRewardDef.ItemType == "real");
            _rewards[1].text = chestsRewardDef.Amount.ToString(CultureInfo.InvariantCulture);

            _rewards[2].transform.parent.gameObject.SetActive(chestsRewardDef.ItemType == "tokens");
            _rewards[2].text = chestsRewardDef.Amount.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the current state from the module on each call and changes nothing if no state is
        /// found. The progress text is the rounded Completed plus offset over Amount plus offset,
        /// so Completed 2.6 with Amount 5 and offset 0 gives 3 and 5. Once Completed reaches
        /// Amount, the reroll button is hidden.
        /// </summary>
        private void UpdateProgress()
        {
            if (_questModule == null)
                return;
            QuestState = _questModule.QuestStates().FirstOrDefault(x => x.Id == QuestDef.Id);

            if (QuestState == null)
                return;
            
            if (QuestState.Completed < QuestDef.Amount)
            {
                _progress.text = string.Format(
                    _localizationData.Get("QuestProgress"),
                    Mathf.RoundToInt(QuestState.Completed) + QuestDef.AmountOffset,
                    QuestDef.Amount + QuestDef.AmountOffset);
            }
            else
            {
                if (_rerollButton != null)
                    _rerollButton.gameObject.SetActive(false);
                if (_getRevenueButton != null)
                    _getRevenueButton.gameObject.SetActive(true);
                if (_getRevenueX2Button != null)
                    _getRevenueX2Button.gameObject.SetActive(true);
            }

            _progress.text = string.Format(_localizationData.Get("QuestProgress"),
                Mathf.RoundToInt(QuestState.Completed) + QuestDef.AmountOffset,
                QuestDef.Amount + QuestDef.AmountOffset);

            if (_getRevenueButton != null)
            {
                // Claim buttons stay visible only when the target is reached and the reward is
                // unused. This overrides the activation in the else branch above.
                _getRevenueButton.gameObject.SetActive(RevenueReady && !RevenueUsed);
            }
            else
            {
                Debug.LogError("Congratulations! You've reproduced a rare/legendary bug. Send a message to Alex Morrow");
            }

            if (_getRevenueX2Button != null)
            {
                _getRevenueX2Button.gameObject.SetActive(RevenueReady && !RevenueUsed);
            }
            else
            {
                Debug.LogError("Congratulations! You've reproduced a rare/legendary bug. Send a message to Alex Morrow");
            }
            
            // Colors change only once progress has started, so at 0 the prefab's colors remain. At
            // or above Amount the completed colors are used.
            if (QuestState.Completed > 0)
            {
                var isCompleted = QuestState.Completed >= QuestDef.Amount;
                
                _progressContainer.color = isCompleted ? _completed : _inProgress;
                _progressBackground.color = isCompleted ? _completedBackground : _inProgressBackground;
                _rewardsBackground.color = _inProgressBackgroundLight;
                _name.color = isCompleted ? _completed : _inProgress;
                _description.color = _inProgress;
                _progress.color = isCompleted ? _completed : _inProgress;
            }
        }

        private void SubscribeQuestGetRevenueButton()
        {
            if (_getRevenueButton != null)
            {
                _getRevenueButton.onClick.AddListener(GiveRevenue);
                _getRevenueButton.gameObject.SetActive(RevenueReady && !RevenueUsed);
            }

            if (_getRevenueX2Button != null)
            {
                _getRevenueX2Button.onClick.AddListener(ShowAdForX2);
                _getRevenueX2Button.gameObject.SetActive(RevenueReady && !RevenueUsed);
            }
        }

        /// <summary>
        /// GiveRevenueX2 is handed to the ad manager as the callback for the rewarded video.
        /// </summary>
        private void ShowAdForX2()
        {
            _ads.ShowAd(GiveRevenueX2, "rewardedVideo");
        }

        /// <summary>
        /// Sends the reroll command for this quest id.
        /// </summary>
        private void Reroll()
        {
            SharedLogicCommand.QuestModule.RerollQuest(QuestDef.Id);
        }

        /// <summary>
        /// Claims with the doubled flag set, records the watched video under the top screen's name,
        /// then shows the popup with twice the amount.
        /// </summary>
        protected virtual void GiveRevenueX2()
        {
            SharedLogicCommand.QuestModule.GiveQuestRevenue(QuestDef.Id, true);
            GameStatistics.OnVideoWatched(_gui.TopScreen.name, "DoubleReward", QuestDef.Id);
            ShowRewardMessage(true);
        }

        /// <summary>
        /// Claims the single reward, then opens the popup form that also offers doubling through an
        /// ad.
        /// </summary>
        protected virtual void GiveRevenue()
        {
            SharedLogicCommand.QuestModule.GiveQuestRevenue(QuestDef.Id, false);
            ShowDoubleRewardsMessage();
        }

        protected virtual void ShowRewardMessage(bool doubleReward)
        {
            var singleRewardPopupScreen = _gui.Show<QuestRewardPopupScreen>(GuiScreenType.Tutorial2);
            var chestsRewardDef = _chestsRewardDefsDict[QuestDef.RevenueId];
            // An Amount of 50 shows 100 when doubled.
            singleRewardPopupScreen.SetRewards(chestsRewardDef.ItemType, doubleReward ? chestsRewardDef.Amount * 2 : chestsRewardDef.Amount);
        }

        protected virtual void ShowDoubleRewardsMessage()
        {
            var singleRewardPopupScreen = _gui.Show<QuestRewardPopupScreen>(GuiScreenType.Tutorial2);
            var chestsRewardDef = _chestsRewardDefsDict[QuestDef.RevenueId];
            // Passing the quest id selects the popup overload that shows the double button and
            // remembers the quest.
            singleRewardPopupScreen.SetRewards(chestsRewardDef.ItemType, chestsRewardDef.Amount, QuestDef.Id);
        }

        private void OnDestroy()
        {
            if (_questModule != null)
            {
                _questModule.OnTimeUpdated.Unsubscribe(UpdateProgress);
                _questModule.OnQuestCompletedIncrement.Unsubscribe(OnQuestCompletedIncrement);
            }
        }

        /// <summary>
        /// Reacts only to increments of this item's own quest.
        /// </summary>
        private void OnQuestCompletedIncrement(string id, float counter)
        {
            if (QuestDef.Id == id)
            {
                UpdateProgress();
            }
        }
        
        /// <summary>
        /// True once Completed is at least Amount. It reads QuestState, so a state must have been
        /// found first.
        /// </summary>
        public bool RevenueReady
        {
            get { return QuestState.Completed >= QuestDef.Amount; }
        }

        public bool RevenueUsed
        {
            get { return QuestState.RevenueUsed; }
        }

        /// <summary>
        /// Available from the component's context menu in the Unity editor. It sends an increment
        /// of 2 for this quest and logs the count held in QuestState.
        /// </summary>
        [ContextMenu("DebugIncrease")]
        public void DebugIncrease()
        {
            CommandProcessor.Process<object, QuestModule_IncrementQuestById>(new QuestModule_IncrementQuestById
            {
                delta = 2,
                questId = QuestState.Id
            });
            Debug.Log(QuestState.Id + " Completed " + QuestState.Completed);
        }
    }
}
