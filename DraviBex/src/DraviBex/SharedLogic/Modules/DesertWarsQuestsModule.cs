/*
 * Customises the base quest logic for this game. Quests of type DependsOnCar or DependsOnGun get a
 * randomly chosen car or weapon stored as an extra parameter when inserted, and progress only
 * counts when callers report the same parameter. Rewards resolve a quest's revenue id to a chest
 * reward def and credit ingame, real or token currency, optionally doubled. A finished quest's
 * slot keeps its index and is refilled by the next-level quest, else the first eligible tutorial
 * quest, else a random eligible quest. Eligibility is gated by the player level taken from the
 * experience module.
 */
using System;
using System.Linq;
using log4net;
using MessagePack;
using DraviBex.SharedData;
using DraviBex.SharedLogicBase;
using S;
using UnityDI;
using DependencyAttribute = UnityDI.DependencyAttribute;

namespace DraviBex.SharedLogic.Modules
{
    public class DesertWarsQuestsModule : QuestModule
    {
        [UnityDI.Dependency]
        protected MoneyModule _moneyModule;

        [UnityDI.Dependency]
        protected ExperienceModule _experienceModule;

        [UnityDI.Dependency]
        private CarsModule _carsModule;

        [UnityDI.Dependency]
        private RandomModule _randomModule;

        [UnityDI.Dependency]
        private WeaponsModule _weaponsModule;
        
        /// <summary>
        /// The replacement filter uses this to keep only quests whose MinLevel..MaxLevel range
        /// contains the current level.
        /// </summary>
        protected override int PlayerLevel => _experienceModule.Level;

        /// <summary>
        /// Assigns a parameter at most once, so a state that already has one keeps its chosen car
        /// or weapon. Quest types other than the two handled here get no parameter.
        /// </summary>
        private void SetupQuest(QuestState questState)
        {
            if (questState == null || !string.IsNullOrEmpty(questState.AdditionalQuestParameter))
            {
                return;
            }

            var def = _questDefs.FirstOrDefault(x => x.Id == questState.Id);
            switch (def.QuestType)
            {
                case "DependsOnCar":
                {
                    if (!string.IsNullOrEmpty(questState.AdditionalQuestParameter))
                    {
                        return;
                    }

                    var allowedCars = _carsModule.GetAllAvailiableCarNames();
                    var selectedCar = allowedCars[_randomModule.RandomInt(0, allowedCars.Length)];
                    SetupAdditionalQuestParameter(def.Id, selectedCar);
                }
                    break;
                
                case "DependsOnGun":
                {
                    if (!string.IsNullOrEmpty(questState.AdditionalQuestParameter))
                    {
                        return;
                    }
                    
                    // ReplaceQuestOnNewRandom passes the same true argument in its filter and
                    // drops DependsOnGun quests when this list is empty. A gun quest picked from
                    // that eligible list therefore has at least one weapon to choose from.
                    var allowedWeapons = _weaponsModule.GetAllAvailiableWeapons(true);
                    var selectedWeapon = allowedWeapons[_randomModule.RandomInt(0, allowedWeapons.Length)];
                    SetupAdditionalQuestParameter(def.Id, selectedWeapon);
                }
                    break;
            }
        }

        /// <summary>
        /// Adds delta only when the quest has both a def and a current state, its def has a
        /// non-empty QuestType, and the stored parameter equals paramRequired under case-sensitive
        /// ordinal comparison; otherwise the call is ignored. For example, a DependsOnCar quest set
        /// up with car "x" ignores increments reported for car "y".
        /// </summary>
        internal void IncrementQuestWithAdditionalParam(string questID, string paramRequired, int delta)
        {
            var requiredQuestDef = _questDefs.FirstOrDefault(x => x.Id == questID);
            if (requiredQuestDef == null)
            {
                return;
            }

            var questState = _questStates.FirstOrDefault(x => x.Id == questID);
            if (questState == null || 
                String.IsNullOrEmpty(requiredQuestDef.QuestType) || 
                !questState.AdditionalQuestParameter.Equals(paramRequired))
            {
                return;
            }

            IncrementQuestById(questID, delta);
        }
        
        /// <summary>
        /// Looks the state up again by id, writes into the live entry of _questStates, and never
        /// overwrites a parameter that is already set.
        /// </summary>
        private void SetupAdditionalQuestParameter(string questID, string parameter)
        {
            var questState = _questStates.FirstOrDefault(x => x.Id == questID);
            if (questState == null || !string.IsNullOrEmpty(questState.AdditionalQuestParameter))
            {
                return;
            }
            questState.AdditionalQuestParameter = parameter;
        }

        /// <summary>
        /// Resolves quest def, then RevenueId, then chest reward def. A revenue id that matches no
        /// chest reward def throws with both ids in the message instead of granting nothing.
        /// </summary>
        protected override void GiveRevenue(QuestState questState, bool doubleRevenue, DateTime dateTime)
        {
            var revenueTag = _questDefsDictionary[questState.Id].RevenueId;
            var revenue = _chestsRewardDefs.FirstOrDefault(q => q.Id == revenueTag);
            
            if (revenue == null)
            {
                throw new Exception(
                    "Can't find revenue with id " + _questDefsDictionary[questState.Id].RevenueId +
                    " specified in quest def with id " + questState.Id);
            }
            
            AddRevenue(revenue, doubleRevenue);
        }

        /// <summary>
        /// Doubling multiplies the def amount by 2, so 50 becomes 100. Tokens are credited under
        /// the reward's ItemId, and item types other than ingame, real and tokens grant nothing.
        /// </summary>
        private void AddRevenue(ChestsRewardDef revenue, bool doubleRevenue)
        {
            var amount = doubleRevenue ? revenue.Amount * 2 : revenue.Amount;
            
            switch (revenue.ItemType)
            {
                case "ingame":
                    _moneyModule.AddIngame(amount);
                    break;
                
                case "real":
                    _moneyModule.AddReal(amount);
                    break;
                
                case "tokens":
                    _moneyModule.AddTokens(revenue.ItemId, amount);
                    break;
            }
        }

        /// <summary>
        /// tutorial_quest_4 starts with progress equal to level minus one, so a level 4 player
        /// begins it with 3 completed. Every other quest starts at 0.
        /// </summary>
        protected override int GetInitialCompleted(string questId)
        {
            if (questId == "tutorial_quest_4")
            {
                return _experienceModule.Level - 1;
            }

            return 0;
        }

        /// <summary>
        /// Starts the finished quest's cooldown, then builds the eligible list while the old state
        /// is still present, so the replaced quest and every current quest are excluded. Candidates
        /// must share the old quest's QuestClass and QuestGroupIndex, fit the level range, allow
        /// random assignment, and, for gun quests, have weapons available.
        /// </summary>
        protected override void ReplaceQuestOnNewRandom(string questId, DateTime time)
        {
            QuestDef questDef = _questDefsDictionary[questId];
            
            QuestCooldownStarted.Schedule(questDef.CooldownTime);
            
            QuestDef[] availableQuests = _questDefs
                .Where(x => _questStates.All(q => q.Id != x.Id) &&
                            x.MinLevel <= PlayerLevel 
                            && PlayerLevel <= x.MaxLevel 
                            && x.CanBeGivenByRandom 
                            && x.QuestClass == questDef.QuestClass 
                            && x.QuestGroupIndex == questDef.QuestGroupIndex)
                .Where(x => x.QuestType != "DependsOnGun" 
                            || _weaponsModule.GetAllAvailiableWeapons(true).Length > 0)
                .ToArray();

            var questState = _questStates.FirstOrDefault(x => x.Id == questId);
            // The index is captured before removal so the replacement lands where the old quest
            // sat. When KeepInState is set, the old state stays in the list and the new one is
            // inserted ahead of it.
            int questStateIndex = _questStates.IndexOf(questState);

            if (!_questDefsDictionary[questId].KeepInState)
            {
                _questStates.RemoveAt(questStateIndex);
            }
            
            if (!String.IsNullOrEmpty(questDef.NextLevelQuestId))
            {
                // Progress beyond the finished quest's Amount carries over: 12 completed on an
                // Amount of 10 starts the next level at 2. This branch stamps CommandTimestamp,
                // while the other branches use the time argument.
                var nextLevelQuest = new QuestState
                {
                    Id = questDef.NextLevelQuestId,
                    Timestamp = CommandTimestamp.Ticks,
                    Completed = questState.Completed - questDef.Amount
                };

                InsertQuest(questStateIndex, nextLevelQuest);
                
                OnQuestCompletedIncrement.Schedule(nextLevelQuest.Id, nextLevelQuest.Completed);
                CheckCompletion(CommandTimestamp);
            }
            else if (availableQuests.Any(x => x.IsTutorial))
            {
                // Tutorial quests take precedence over random choice, and the first one in def
                // order is taken.
                var quest = availableQuests.First(x => x.IsTutorial);
                
                InsertQuest(questStateIndex, new QuestState
                {
                    Id = quest.Id,
                    Timestamp = time.Ticks,
                    Completed = GetInitialCompleted(quest.Id)
                });
                
                CheckCompletion(time);
            }
            else if (availableQuests.Length > 0)
            {
                // When no quest is eligible, none of the branches runs and the slot stays empty
                // unless the old state was kept.
                var questIndex = _randomModule.RandomInt(availableQuests.Length);
                
                var quest = availableQuests[questIndex];
                
                InsertQuest(questStateIndex, new QuestState
                {
                    Id = quest.Id,
                    Timestamp = time.Ticks,
                    Completed = GetInitialCompleted(quest.Id)
                });
                
                CheckCompletion(time);
            }
        }

        /// <summary>
        /// Every insertion runs SetupQuest after the base insert, so car and gun quests get their
        /// parameter as soon as they enter the list.
        /// </summary>
        protected override void InsertQuest(int index, QuestState questState)
        {
            base.InsertQuest(index, questState);
            SetupQuest(questState);
        }


        #region COMMANDS

        [SharedCommand]
        internal void DebugSkipCooldown()
        {
            // Does nothing unless SharedLogicSettings.IsDebug is set.
            if (!SharedLogicSettings.IsDebug) return;

            foreach (var questState in State.Quests)
            {
                var questDef = _questDefsDictionary[questState.Id];

                // Moves each quest's timestamp back by its def's CooldownTime, in seconds, and
                // clamps the result at zero so the ticks never go negative.
                questState.Timestamp -= new TimeSpan(0, 0, 0, questDef.CooldownTime).Ticks;

                if (questState.Timestamp < 0)
                {
                    questState.Timestamp = 0;
                }
            }
        }

        /// <summary>
        /// The check is by value only. An amount of 20 passes if any quest's real reward is 20,
        /// regardless of which quest the player finished.
        /// </summary>
        [SharedCommand]
        internal void GiveAdsReal(int amount)
        {
            // The ad doubles a quest's premium reward, so only such a reward's amount is credited.
            if (!_questDefs.Any(q => _chestsRewardDefs.Any(r => r.Id == q.RevenueId && r.ItemType == "real" && r.Amount == amount)))
                return;

            _moneyModule.AddReal(amount);
        }

        #endregion
    }
}
