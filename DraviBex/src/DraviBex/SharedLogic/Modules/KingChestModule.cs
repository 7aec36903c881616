/*
 * Runs a star-collecting chest. Stars are added one at a time up to 25; at 25, a command resets
 * them, blocks new stars for TimeUntilDayEnds, and gives the next chest from an ordered def table.
 * The table is walked by string keys "0", "1" and so on, with the position and lap count saved in
 * state so one-time entries are handed out only on the first lap.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
    public class KingChestModule : SharedLogicModule<KingChestState>
    {
        public const string ChestTag = "chest_crown";

        public const int MaxStars = 25;

        [GooglePageRef("KingChestsOrder")] [UnityDI.Dependency]
        private List<KingChestOrderDef> _chestOrders;

        [UnityDI.Dependency] private Dictionary<string, KingChestOrderDef> _chestOrdersDict;
        
        [UnityDI.Dependency] private DesertWarsChestModule _chestModule;

        [UnityDI.Dependency] private PlayerIdentity _playerIdentity;

        /// <summary>
        /// IsInCooldown writes this as a side effect. It holds the remaining time from the last
        /// check and is zero or negative when no cooldown applies.
        /// </summary>
        public TimeSpan cooldown = new TimeSpan();
        
        public override void MakeDefaultState()
        {
            base.MakeDefaultState();
            State.AddStarsAllowedTimeStamp = 0;
        }

        /// <summary>
        /// Stars are ignored during the post-opening cooldown and capped at MaxStars.
        /// </summary>
        public void AddStar()
        {
            if (IsInCooldown(CommandTimestamp))
                return;
            
            if (State.Stars < MaxStars)
                State.Stars++;
        }
        
        public int Stars => State.Stars;

        public bool CanOpen()
        {
            return State.Stars == MaxStars;
        }
        
        /// <summary>
        /// Starting from the saved index, returns the first entry that is not one-time, or any
        /// entry while still on lap 0; running past the last key restarts at 0 and counts a lap, so
        /// a gap in the keys ends the lap early. For example, with keys 0 and 1 where 0 is
        /// one-time, the first lap yields 0 then 1, and later calls wrap, skip 0 and yield 1.
        /// </summary>
        string GetNextChestTag()
        {
            int i = State.CurrentChestOrderIndex;
            bool wrapped = false;
            while (true)
            {
                if (!_chestOrdersDict.ContainsKey(i.ToString()))
                {
                    // A whole lap with no chest to give (every order one-time, or none) gives the crown chest.
                    if (wrapped)
                        return ChestTag;
                    wrapped = true;
                    i = 0;
                    State.CurrentLapInChestMap++;
                    continue;
                }

                if (!_chestOrdersDict[i.ToString()].IsOneTime || State.CurrentLapInChestMap == 0)
                {
                    State.CurrentChestOrderIndex = i + 1;
                    return _chestOrdersDict[i.ToString()].ChestOrder;
                }

                i++;
            }
        }

        #region COMMANDS

        [SharedCommand]
        internal List<ChestsRewardDef> TryOpenChest()
        {
            // Opens only at exactly MaxStars; otherwise it returns null and changes nothing.
            if (State.Stars == MaxStars)
            {
                State.Stars = 0;
                
                State.AddStarsAllowedTimeStamp = CommandTimestamp.Ticks + _playerIdentity.TimeUntilDayEnds;
                
                string tag = GetNextChestTag();
                
                return _chestModule.GiveChestByTag(tag);
            }

            return null;
        }

        [SharedCommand]
        internal void DebugGetAllStars()
        {
            if (!SharedLogicSettings.IsDebug)
                return;

            State.Stars = MaxStars;
        }

        #endregion

        /// <summary>
        /// The cooldown lasts while the stored allowed time is ahead of now, and a fresh state's 0
        /// never blocks.
        /// </summary>
        public bool IsInCooldown(DateTime now)
        {
            var openingTime = new DateTime(State.AddStarsAllowedTimeStamp);
            cooldown = openingTime - now;
            return cooldown.TotalSeconds > 0;
        }
    }

    [System.Serializable]
    public class KingChestOrderDef : ChestOrderDef
    {
    }

    /// <summary>
    /// CurrentChestOrderIndex is the next key to try, and CurrentLapInChestMap counts how many
    /// times the walk has wrapped. The Key indices fix the serialized layout.
    /// </summary>
    [MessagePackObject]
    public class KingChestState
    {
        [Key(0)] public int Stars;
        
        [Key(1)] public int CurrentChestOrderIndex;
        
        [Key(2)] public int CurrentLapInChestMap;
        
        [Key(3)] public long AddStarsAllowedTimeStamp;
    }
}
