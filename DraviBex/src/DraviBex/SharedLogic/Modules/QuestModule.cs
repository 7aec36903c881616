/*
 * Manages the player's quest states against the quest definitions. MakeDefaultState seeds one
 * quest per class and group for the player's level, and the commands then raise progress, pay
 * revenue and reroll quests. Subclasses supply the level, the reward and the replacement of a
 * quest. Each progress change runs CheckCompletion, which reports every newly finished quest once
 * through OnQuestCompleted. Results reach callers through scheduled actions rather than return
 * values, and every stored id needs a definition because lookups use the dictionary's indexer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using DraviBex.Serialization;
using DraviBex.SharedData;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>
	/// Quests the player holds: progress by id or type, completion, revenue and replacement.
	/// </summary>
	public abstract class QuestModule : SharedLogicModule<QuestModuleState>
	{
		[GooglePageRef("Quests")] [UnityDI.Dependency]
		protected List<QuestDef> _questDefs;

		/// <summary>
		/// Keyed by quest id; the indexer throws KeyNotFoundException for an id with no definition,
		/// and CheckQuestErrors can find such ids.
		/// </summary>
		[UnityDI.Dependency]
		protected Dictionary<string, QuestDef> _questDefsDictionary;

		[GooglePageRef("ChestRewards")] [UnityDI.Dependency]
		protected List<ChestsRewardDef> _chestsRewardDefs;

		public ScheduledAction<int> QuestCooldownStarted;
		public ScheduledAction<string, float> OnQuestCompletedIncrement;
		public ScheduledAction<QuestDef> OnQuestCompleted;
		public ScheduledAction OnListChanged;
		public ScheduledAction<TimeSpan> OnRerollFailed;
		public ScheduledAction<string> OnQuestError;
		public ScheduledAction OnTimeUpdated;

		/// <summary>
		/// Every scheduled action is bound to the module's ScheduledActionCaller.
		/// </summary>
		protected QuestModule()
		{
			QuestCooldownStarted = new ScheduledAction<int>(ScheduledActionCaller);
			OnQuestCompletedIncrement = new ScheduledAction<string, float>(ScheduledActionCaller);
			OnQuestCompleted = new ScheduledAction<QuestDef>(ScheduledActionCaller);
			OnListChanged = new ScheduledAction(ScheduledActionCaller);
			OnRerollFailed = new ScheduledAction<TimeSpan>(ScheduledActionCaller);
			OnQuestError = new ScheduledAction<string>(ScheduledActionCaller);
			OnTimeUpdated = new ScheduledAction(ScheduledActionCaller);
		}

		protected List<QuestState> _questStates => State.Quests;

		protected abstract int PlayerLevel { get; }

		/// <summary>One quest a group (class and group index): the first that fits the player's level.</summary>
		public override void MakeDefaultState()
		{
			base.MakeDefaultState();
			// Definitions outside the level range are dropped before grouping; e.g. class "daily"
			// with group indexes 0 and 1 forms groups "daily/0" and "daily/1".
			foreach (var group in _questDefs.Where(FitsLevel).GroupBy(q => q.QuestClass + "/" + q.QuestGroupIndex))
			{
				// A tutorial quest wins within its group, otherwise the first definition in list
				// order.
				var def = group.FirstOrDefault(q => q.IsTutorial) ?? group.First();
				// Appending through InsertQuest schedules OnListChanged once per seeded quest.
				InsertQuest(_questStates.Count, new QuestState { Id = def.Id, Completed = GetInitialCompleted(def.Id) });
			}
		}

		private bool FitsLevel(QuestDef def)
		{
			// Both bounds are inclusive; e.g. MinLevel 3 and MaxLevel 5 fit levels 3, 4 and 5.
			return def.MinLevel <= PlayerLevel && PlayerLevel <= def.MaxLevel;
		}

		public QuestState[] QuestStates()
		{
			// Returns a new array, so callers can't add or remove states, but the state objects
			// are shared.
			return _questStates.ToArray();
		}

		/// <summary>
		/// True while some finished quest still has unpaid revenue.
		/// </summary>
		public bool AnyCompletedQuests => _questStates.Any(q => IsCompleted(q) && !q.RevenueUsed);

		public bool IsCompleted(QuestState state)
		{
			// Progress at or above Amount counts as done, so progress past Amount still completes.
			return state.Completed >= _questDefsDictionary[state.Id].Amount;
		}

		public bool IsQuestInCooldown(DateTime now, string questId)
		{
			return CooldownLeft(now, questId) > TimeSpan.Zero;
		}

		private TimeSpan CooldownLeft(DateTime now, string questId)
		{
			var state = _questStates.FirstOrDefault(q => q.Id == questId);
			// The cooldown runs CooldownTime seconds from the state's Timestamp; e.g. Timestamp
			// 10:00 and 3600 seconds leave 40 minutes at 10:20. The value turns negative once the
			// cooldown has passed, and an unknown quest gives zero.
			return state == null ? TimeSpan.Zero : TimeSpan.FromTicks(state.Timestamp + TimeSpan.FromSeconds(_questDefsDictionary[questId].CooldownTime).Ticks - now.Ticks);
		}

		/// <summary>True when a quest of the class is neither completed nor in cooldown.</summary>
		public bool HasQuestsToReroll(DateTime now, string questClass)
		{
			// Looks up the definition of every state, so a state with no definition throws here.
			return _questStates.Any(q => _questDefsDictionary[q.Id].QuestClass == questClass && !IsCompleted(q) && !IsQuestInCooldown(now, q.Id));
		}

		/// <summary>Reports each quest in the state that has no definition.</summary>
		public void CheckQuestErrors()
		{
			foreach (var state in _questStates.Where(q => !_questDefsDictionary.ContainsKey(q.Id)))
				OnQuestError.Schedule("Not found quest def: " + state.Id);
		}

		internal void IncrementQuestByType(string questType, int delta)
		{
			// Each matching quest goes through IncrementQuestById, so finished quests are skipped
			// and completion is checked after each increment.
			foreach (var state in _questStates.ToArray())
				if (_questDefsDictionary[state.Id].QuestType == questType)
					IncrementQuestById(state.Id, delta);
		}

		internal void ResetQuestByType(string questType)
		{
			// Only unfinished quests of the type lose their progress; finished ones keep theirs.
			foreach (var state in _questStates)
				if (_questDefsDictionary[state.Id].QuestType == questType && !IsCompleted(state))
					state.Completed = 0;
		}

		protected internal void CheckCompletion(DateTime time)
		{
			// Scheduled on every call, even when no quest finishes.
			OnTimeUpdated.Schedule();
			foreach (var state in _questStates)
				if (IsCompleted(state) && !state.CompleteRegistred)
				{
					// The flag makes each quest report its completion once, however often this
					// runs.
					state.CompleteRegistred = true;
					OnQuestCompleted.Schedule(_questDefsDictionary[state.Id]);
				}
		}

		protected virtual void InsertQuest(int index, QuestState questState)
		{
			_questStates.Insert(index, questState);
			OnListChanged.Schedule();
		}

		protected virtual int GetInitialCompleted(string questId)
		{
			// Starting progress for a seeded quest; subclasses may return another value.
			return 0;
		}

		/// <summary>
		/// GiveQuestRevenue calls this only for a completed quest whose revenue is unpaid, passing
		/// the command's time.
		/// </summary>
		protected abstract void GiveRevenue(QuestState questState, bool doubleRevenue, DateTime dateTime);

		/// <summary>
		/// Called with the quest id and the command's time after revenue is paid, and by
		/// RerollQuest.
		/// </summary>
		protected abstract void ReplaceQuestOnNewRandom(string questId, DateTime time);

		#region COMMANDS

		[SharedCommand]
		internal void IncrementQuestByTypeSL(string questType, int increment)
		{
			// Command entry point for the internal IncrementQuestByType.
			IncrementQuestByType(questType, increment);
		}

		[SharedCommand]
		internal void IncrementQuestById(string questId, int delta)
		{
			var state = _questStates.FirstOrDefault(q => q.Id == questId);
			// Unknown ids, zero deltas and finished quests are ignored. Progress may pass Amount;
			// e.g. Amount 5, progress 4 and delta 3 give 7.
			if (state == null || delta == 0 || IsCompleted(state))
				return;
			state.Completed += delta;
			// Reports the new progress, as a float, before completion is checked.
			OnQuestCompletedIncrement.Schedule(questId, state.Completed);
			CheckCompletion(CommandTimestamp);
		}

		[SharedCommand]
		internal void GiveQuestRevenue(string questId, bool doubleRevenue)
		{
			var state = _questStates.FirstOrDefault(q => q.Id == questId);
			// Pays only a completed quest whose revenue is unused, so repeating the command gives
			// nothing.
			if (state == null || !IsCompleted(state) || state.RevenueUsed)
				return;
			GiveRevenue(state, doubleRevenue, CommandTimestamp);
			state.RevenueUsed = true;
			ReplaceQuestOnNewRandom(questId, CommandTimestamp);
		}

		[SharedCommand]
		internal void RerollQuest(string questId)
		{
			var state = _questStates.FirstOrDefault(q => q.Id == questId);
			// Fails for unknown, finished or cooling-down quests and reports the cooldown left,
			// which is zero for an unknown id.
			if (state == null || IsCompleted(state) || IsQuestInCooldown(CommandTimestamp, questId))
			{
				OnRerollFailed.Schedule(CooldownLeft(CommandTimestamp, questId));
				return;
			}
			ReplaceQuestOnNewRandom(questId, CommandTimestamp);
		}

		/// <summary>Watching an ad ends the quest's cooldown.</summary>
		[SharedCommand]
		internal void QuestWatchAds(string id)
		{
			var state = _questStates.FirstOrDefault(q => q.Id == id);
			// A zero Timestamp puts the cooldown end CooldownTime after tick zero, long past, so
			// the quest can be rerolled at once.
			if (state != null)
				state.Timestamp = 0;
		}

		#endregion
	}

	[MessagePackObject]
	public class QuestState
	{
		[Key(0)] public string Id;
		/// <summary>
		/// Ticks from which CooldownLeft measures the cooldown.
		/// </summary>
		[Key(1)] public long Timestamp;
		/// <summary>
		/// Progress, compared with the definition's Amount.
		/// </summary>
		[Key(2)] public int Completed;
		[Key(3)] public string AdditionalQuestParameter;
		/// <summary>
		/// Set once the revenue is paid.
		/// </summary>
		[Key(4)] public bool RevenueUsed;
		/// <summary>
		/// Set once OnQuestCompleted has been scheduled for this quest.
		/// </summary>
		[Key(5)] public bool CompleteRegistred;
	}
}

namespace DraviBex.SharedData
{
	/// <summary>
	/// Declared in the SharedData namespace; holds the quest list for QuestModule.
	/// </summary>
	[MessagePackObject]
	public class QuestModuleState
	{
		[Key(0)] public List<SharedLogic.Modules.QuestState> Quests = new List<SharedLogic.Modules.QuestState>();
	}
}
