using System.Collections.Generic;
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

    /// <summary>Runs the coroutines of objects that may be hidden while they wait.</summary>
    public class UpdateProvider : MonoBehaviour
    {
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
