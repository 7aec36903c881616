/*
 * Confirms a quest reward, with a plain collect path and an ad-for-double path. The two-argument
 * SetRewards shows the icon and amount and hides the double button. The three-argument form also
 * stores the quest, shows the double button and builds both button labels with a sprite tag. The
 * double button closes this popup and shows a rewarded ad. The ad's callback sends the extra
 * grant, records the view, and opens a fresh popup with the doubled figure.
 */
using S;
using System.Text;
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace DesertWars
{
    public class QuestRewardPopupScreen : MonoBehaviour
    {
        [Dependency] private Gui _gui;
        [Dependency] private LocalizationData _localizationData;
        [Dependency] private AdsManager _ads;
        [Dependency] private DefinitionsContainer _definitions;
        private              QuestDef             QuestDef { get; set; }
        
        [SerializeField] private Button _closeOnTapAnywhere;
        [SerializeField] private Button _closeButton;
        [SerializeField] private Button _button;
        [SerializeField] private Button _doubleButton;
        [SerializeField] private Sprite[]           _sprites;
        [SerializeField] private Image              _icon;
        [SerializeField] private TextMeshProUGUI    _amount;
        [SerializeField] private TextMeshProUGUI _singleText;
        [SerializeField] private TextMeshProUGUI _doubleText;
        
        private          StringBuilder _stringBuilder = new StringBuilder();
        /// <summary>
        /// {0} is the localized text, {1} is the sprite name inside the TextMeshPro sprite tag, and
        /// {2} is the amount.
        /// </summary>
        private          string        _buttonText    = "{0} <sprite name={1}> {2}";
        
        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            
            // Adds a click sound to every child button, including inactive ones.
            foreach (var button in GetComponentsInChildren<Button>(includeInactive:true))
            {
                button.onClick.AddListener(() => DarkTonic.MasterAudio.MasterAudio.PlaySound("UiClick"));
            }
        }

        private void OnEnable()
        {
            _closeOnTapAnywhere.onClick.AddListener(CloseOnTapAnywhere);
            _closeButton.onClick.AddListener(CloseOnTapAnywhere);
            _button.onClick.AddListener(CloseOnTapAnywhere);
            _doubleButton.onClick.AddListener(WatchAds);
        }

        private void OnDisable()
        {
            // Removes the handlers added in OnEnable so that re-enabling the popup does not stack
            // them; the click sounds added in Awake stay.
            _closeOnTapAnywhere.onClick.RemoveListener(CloseOnTapAnywhere);
            _closeButton.onClick.RemoveListener(CloseOnTapAnywhere);
            _button.onClick.RemoveListener(CloseOnTapAnywhere);
            _doubleButton.onClick.RemoveListener(WatchAds);
        }
        
        public void SetRewards(string rewardType, int amount)
        {
            // "ingame" maps to sprite 0, "real" to 1, and any other type to 2.
            _icon.sprite = _sprites[rewardType == "ingame" ? 0 : rewardType == "real" ? 1 : 2];
            _amount.text = amount.ToString();
            
            _doubleButton.gameObject.SetActive(false);
            
            _stringBuilder.Length = 0;
            
            _stringBuilder.Append(_localizationData.Get("QuestCollect"));
            _singleText.SetText(_stringBuilder);
        }
        
        public void SetRewards(string rewardType, int amount, string questId)
        {
            if (_definitions == null)
            {
                // Resolves the definitions from the container when injection has not filled the
                // field.
                _definitions = ContainerHolder.Container.Resolve<DefinitionsContainer>();
            }
            
            QuestDef = _definitions.Defs.QuestDefDict[questId];
            
            _icon.sprite = _sprites[rewardType == "ingame" ? 0 : rewardType == "real" ? 1 : 2];

            // This sprite name goes into the label's sprite tag.
            var spriteName = rewardType == "ingame" ? "money_soft" : rewardType == "real" ? "money_hard" : "money_car_token";
            
            _amount.text = amount.ToString();
            
            _doubleButton.gameObject.SetActive(true);
            
            _stringBuilder.Length = 0;
            _stringBuilder.ConcatFormat(_buttonText, _localizationData.Get("QuestCollect"), spriteName, amount);
            _singleText.SetText(_stringBuilder);
            
            _stringBuilder.Length = 0;
            // The double label shows twice the amount, so 50 becomes 100.
            _stringBuilder.ConcatFormat(_buttonText, _localizationData.Get("WatchAdsForDoubleReward"), spriteName, amount * 2);
            _doubleText.SetText(_stringBuilder);
        }

        private void CloseOnTapAnywhere()
        {
            _gui.Hide(gameObject);
        }

        private void WatchAds()
        {
            // Hides this popup before the ad starts.
            CloseOnTapAnywhere();
            _ads.ShowAd(ShowRewardMessage, "rewardedVideo");
        }

        /// <summary>
        /// Uses the QuestDef stored by the three-argument SetRewards. The new popup goes through
        /// the two-argument overload, so it has no double button and shows twice the base amount,
        /// for example 100 for 50.
        /// </summary>
        private void ShowRewardMessage()
        {
            var def = _definitions.Defs.ChestsRewardDefDict[QuestDef.RevenueId];
            
            SharedLogicCommand.DesertWarsQuestsModule.GiveAdsReal(def.Amount);
            GameStatistics.OnVideoWatched(_gui.TopScreen.name, "DoubleReward", QuestDef.Id);
            
            var questView = _gui.Show<QuestRewardPopupScreen>(GuiScreenType.Tutorial2);
            questView.SetRewards(def.ItemType, def.Amount * 2);
        }
    }
}
