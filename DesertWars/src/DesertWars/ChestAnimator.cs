using System.Collections.Generic;
using System.Linq;
using DraviBex.Localization;
using TMPro;
using UnityDI;
using DraviBex.Chests;
using DraviBex.SharedLogic.Modules;
using UnityEngine;

namespace DesertWars
{
    /// <summary>The look of a chest: its rarity, or the chest given for an ad.</summary>
    public enum ChestType
    {
        Common,
        Rare,
        Epic,
        Legendary,
        Ad
    }

    /// <summary>Opens a chest on screen: each reward is drawn by a copy of the drawer.</summary>
    public class ChestAnimator : MonoBehaviour
    {
        [SerializeField] private ChestsRewardDrawer _rewardPrefab;
        [SerializeField] private Transform _rewardContainer;

        public ChestType ShownType { get; private set; }

        public void ShowChest(ChestType type, ChestDef chest, List<ChestsRewardDef> rewards)
        {
            ShownType = type;
            gameObject.SetActive(true);
            foreach (Transform child in _rewardContainer)
                Destroy(child.gameObject);
            foreach (var reward in rewards)
                Instantiate(_rewardPrefab, _rewardContainer, false).Draw(reward);
        }
    }

    /// <summary>Shows what an opened chest gave: the chest's name and one line per reward.</summary>
    public class ChestPopupScreen : MonoBehaviour
    {
        [Dependency] private LocalizationData _localizationData;
        [SerializeField] private TextMeshProUGUI _chestName;
        [SerializeField] private TextMeshProUGUI _rewards;

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        public void ShowRewards(string chestName, List<ChestsRewardDef> rewards)
        {
            _chestName.text = _localizationData.Get(chestName);
            _rewards.text = string.Join("\n", rewards.Select(r => r.Amount + " " + _localizationData.Get(r.ItemId ?? r.ItemType)));
        }
    }

    /// <summary>Tells how the king chest is earned, while it cannot be opened yet.</summary>
    public class SuperChestPopupScreen : MonoBehaviour
    {
    }

    /// <summary>Offers the premium subscription.</summary>
    public class PremiumScreen : MonoBehaviour
    {
    }

    /// <summary>Runs the coroutines of objects that may be hidden while they wait.</summary>
    public class UpdateProvider : MonoBehaviour
    {
        /// <summary>Starts the routine in place of the running one, which it stops (none the first time).</summary>
        public Coroutine Restart(Coroutine running, System.Collections.IEnumerator routine)
        {
            Stop(running);
            return StartCoroutine(routine);
        }

        public void Stop(Coroutine running)
        {
            if (running != null)
                StopCoroutine(running);
        }
    }

    /// <summary>The game's settings.</summary>
    public class DesertWarsConfig
    {
        public bool DisableTutorial;
        public string ChatIp = "127.0.0.1";
        public int ChatPort = 5055;
        public string ChatChannelName = "global";
    }
}
