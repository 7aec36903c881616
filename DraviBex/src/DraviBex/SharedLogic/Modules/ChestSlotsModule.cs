/*
 * Manages SlotsCount chest slots. AddChest fills the first empty slot with the next tag of the
 * chest order, looping over the order and skipping one-time steps after the first lap.
 * StartOpeningChest stores an open time in ticks, and only one slot may count down at a time. Once
 * CommandTimestamp reaches that time, or for a premium subscriber, the open commands clear the
 * slot and give its rewards through DesertWarsChestModule. Instant opening can spend real money
 * instead, and ads can shorten a wait or grant a chest under a cooldown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>
	/// Slots that hold won chests in the order of the chests-order page; one chest opens at a
	/// time over its open time, and a premium player may open a chest without waiting.
	/// </summary>
	public class ChestSlotsModule : SharedLogicModule<ChestSlotsModuleState>
	{
		public const int SlotsCount = 4;

		public const int AdReduceSeconds = 1800;

		/// <summary>
		/// Four hours in seconds between ad chests.
		/// </summary>
		public const int AdsChestCooldownSeconds = 4 * 3600;

		[GooglePageRef("ChestsOrder")] [UnityDI.Dependency]
		private Dictionary<string, ChestOrderDef> _chestOrdersDict;

		[UnityDI.Dependency] private DesertWarsChestModule _chestModule;

		[UnityDI.Dependency] private PremiumModule _premiumModule;

		[UnityDI.Dependency] private MoneyModule _moneyModule;

		public override void MakeDefaultState()
		{
			base.MakeDefaultState();
			for (int i = 0; i < SlotsCount; i++)
				State.Slots.Add(new ChestSlot());
		}

		public bool SlotIsEmpty(int slotIndex)
		{
			return string.IsNullOrEmpty(State.Slots[slotIndex].ChestTag);
		}

		public bool IsOpeningChest(int slotIndex, DateTime now)
		{
			// OpenTimestamp is in DateTime ticks. Zero means opening never started, so such a slot
			// is not opening.
			return State.Slots[slotIndex].OpenTimestamp > now.Ticks;
		}

		bool IsOpened(int slotIndex)
		{
			var slot = State.Slots[slotIndex];
			// Zero is excluded, so a slot whose opening never started does not count as opened.
			return slot.OpenTimestamp != 0 && slot.OpenTimestamp <= CommandTimestamp.Ticks;
		}

		public bool HasAnyEmptySlots()
		{
			return State.Slots.Any(s => string.IsNullOrEmpty(s.ChestTag));
		}

		public TimeSpan GetAdsChestCooldown(DateTime now)
		{
			// This is zero or negative once the allowed time has passed. With the default of 0 the
			// result is large and negative, so the first ad chest is allowed.
			return new DateTime(State.AdsChestAllowedTimestamp) - now;
		}

		string GetNextChestTag()
		{
			int i = State.CurrentChestOrderIndex;
			while (true)
			{
				// A missing key marks the end of the order: the index wraps to 0 and the lap count
				// goes up.
				if (!_chestOrdersDict.ContainsKey(i.ToString()))
				{
					i = 0;
					State.CurrentLapInChestMap++;
					continue;
				}

				// Example: order keys 0 and 1, with 0 one-time. Lap 0 gives 0, then 1. After the
				// wrap, lap 1 skips 0 and gives 1 every time.
				if (!_chestOrdersDict[i.ToString()].IsOneTime || State.CurrentLapInChestMap == 0)
				{
					State.CurrentChestOrderIndex = i + 1;
					return _chestOrdersDict[i.ToString()].ChestOrder;
				}

				i++;
			}
		}

		List<ChestsRewardDef> OpenSlot(int slotIndex)
		{
			var tag = State.Slots[slotIndex].ChestTag;
			// The slot is reset before the rewards are given, which is why the tag is read first.
			State.Slots[slotIndex] = new ChestSlot();
			return _chestModule.GiveChestByTag(tag);
		}

		#region COMMANDS

		/// <summary>Puts the next chest of the order into the first empty slot; false when all are full.</summary>
		[SharedCommand]
		internal bool AddChest()
		{
			var slot = State.Slots.FirstOrDefault(s => string.IsNullOrEmpty(s.ChestTag));
			if (slot == null)
				return false;
			slot.ChestTag = GetNextChestTag();
			return true;
		}

		[SharedCommand]
		internal bool StartOpeningChest(int slotIndex)
		{
			// Refused if this slot was already started, or while any slot's open time is still
			// ahead of CommandTimestamp, which keeps the countdown to one chest at a time.
			if (SlotIsEmpty(slotIndex) || State.Slots[slotIndex].OpenTimestamp != 0
			    || State.Slots.Any(s => s.OpenTimestamp > CommandTimestamp.Ticks))
				return false;
			var chest = _chestModule.GetChestByTag(State.Slots[slotIndex].ChestTag);
			// OpenTime is in seconds and is turned into ticks here.
			State.Slots[slotIndex].OpenTimestamp = CommandTimestamp.AddSeconds(chest.OpenTime).Ticks;
			return true;
		}

		[SharedCommand]
		internal List<ChestsRewardDef> TryOpenChest(int slotIndex, bool isPremium)
		{
			if (SlotIsEmpty(slotIndex))
				return null;
			// Premium skips the timer only when isPremium and PremiumModule's subscription check
			// both hold.
			if (IsOpened(slotIndex) || isPremium && _premiumModule.SubscriptionCheck())
				return OpenSlot(slotIndex);
			return null;
		}

		/// <summary>Opens the chest at once, for its real price unless the player is premium.</summary>
		[SharedCommand]
		internal List<ChestsRewardDef> TryInstantOpenAndGiveRewardsFromChest(int slotIndex, bool isPremium)
		{
			if (SlotIsEmpty(slotIndex))
				return null;
			var chest = _chestModule.GetChestByTag(State.Slots[slotIndex].ChestTag);
			// The conditions are tried left to right, so money is spent only when the chest is
			// neither ready nor opened by premium. The first amount is 0, so only
			// ImmediatelyOpenCost is charged.
			if (IsOpened(slotIndex) || isPremium && _premiumModule.SubscriptionCheck()
			    || _moneyModule.TryToSpend(0, chest.ImmediatelyOpenCost))
				return OpenSlot(slotIndex);
			return null;
		}

		[SharedCommand]
		internal void ReduceTimeByAd(int slotIndex)
		{
			// Only a slot still counting down is shortened. With 2 hours left, 1.5 remain; with
			// under 30 minutes left, the chest becomes ready at once.
			if (IsOpeningChest(slotIndex, CommandTimestamp))
				State.Slots[slotIndex].OpenTimestamp -= TimeSpan.FromSeconds(AdReduceSeconds).Ticks;
		}

		[SharedCommand]
		internal void GiveAdsChest()
		{
			// The cooldown starts only when a slot took the chest, so full slots do not use up the
			// ad.
			if (GetAdsChestCooldown(CommandTimestamp).Ticks > 0 || !AddChest())
				return;
			State.AdsChestAllowedTimestamp = CommandTimestamp.AddSeconds(AdsChestCooldownSeconds).Ticks;
		}

		[SharedCommand]
		internal void DebugOpenChestByTag(string tag)
		{
			if (SharedLogicSettings.IsDebug)
				_chestModule.GiveChestByTag(tag);
		}

		#endregion
	}

	[MessagePackObject]
	public class ChestSlot
	{
		[Key(0)] public string ChestTag;
		[Key(1)] public long OpenTimestamp;
	}

	[MessagePackObject]
	public class ChestSlotsModuleState
	{
		[Key(0)] public List<ChestSlot> Slots = new List<ChestSlot>();
		[Key(1)] public int CurrentChestOrderIndex;
		[Key(2)] public int CurrentLapInChestMap;
		[Key(3)] public long AdsChestAllowedTimestamp;
	}
}
