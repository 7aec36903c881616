/*
 * Runs a shop of up to three slots drawn from the token shop pool. Refresh fills the slots with
 * distinct deals picked through RandomModule and sets the next refresh one day after the command's
 * time. RefreshShop runs Refresh only once that time has passed. Buying a slot charges its price
 * in the deal's money type through MoneyModule and adds its tokens.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>
	/// A few deals drawn from the token-shop pool, each bought once, drawn anew once a day.
	/// </summary>
	public class TokenShopModule : SharedLogicModule<TokenShopModuleState>
	{
		public const int SlotsCount = 3;

		[GooglePageRef("TokenShopPool")] [UnityDI.Dependency]
		private List<TokenShopItemDef> _itemDefs;

		[UnityDI.Dependency] private MoneyModule _moneyModule;

		[UnityDI.Dependency] private RandomModule _randomModule;

		public ScheduledAction OnTokenShopRefreshed;

		public TokenShopModule()
		{
			OnTokenShopRefreshed = new ScheduledAction(ScheduledActionCaller);
		}

		public TimeSpan RemainingTime(DateTime now)
		{
			// Negative once the refresh time has passed; the stored time starts at zero, so the
			// first RefreshShop always runs.
			return new DateTime(State.NextRefreshTimestamp) - now;
		}

		public bool CanRefresh(DateTime now)
		{
			return RemainingTime(now).Ticks <= 0;
		}

		public TokenShopSlot GetItemInSlot(int slotId)
		{
			// Indexes the slot list directly; valid slot ids run from 0 to one less than the
			// number of filled slots.
			return State.Slots[slotId];
		}

		void Refresh()
		{
			State.Slots.Clear();
			var pool = new List<TokenShopItemDef>(_itemDefs);
			// Draws without replacement and stops early when the pool runs out; e.g. a pool of two
			// deals fills two slots.
			for (int i = 0; i < SlotsCount && pool.Count > 0; i++)
			{
				var def = pool[_randomModule.RandomInt(pool.Count)];
				pool.Remove(def);
				State.Slots.Add(new TokenShopSlot { ItemDefId = def.Id });
			}
			// Counted from the command's time, not from midnight.
			State.NextRefreshTimestamp = CommandTimestamp.AddDays(1).Ticks;
			OnTokenShopRefreshed.Schedule();
		}

		[SharedCommand]
		internal void BuyCardInSlot(int slotId)
		{
			var slot = GetItemInSlot(slotId);
			if (slot.IsBought)
				return;
			var def = _itemDefs.Find(d => d.Id == slot.ItemDefId);
			bool soft = def.Currency == MoneyType.SoftMoney;
			// Soft deals are charged in ingame money and all others in real money; passing the
			// definition id lets OnOutOfMoney name the deal.
			if (!_moneyModule.TryToSpend(def.Id, soft ? def.Price : 0, soft ? 0 : def.Price))
				return;
			_moneyModule.AddTokens(def.ItemId, def.Amount);
			slot.IsBought = true;
			// Scheduled after a purchase as well as on refresh.
			OnTokenShopRefreshed.Schedule();
		}

		[SharedCommand]
		internal void RefreshShop()
		{
			if (CanRefresh(CommandTimestamp))
				Refresh();
		}

		[SharedCommand]
		internal void DebugRefreshShop()
		{
			if (SharedLogicSettings.IsDebug)
				Refresh();
		}

		[SharedCommand]
		internal void DebugSpeedupRefresh()
		{
			// Lets the next RefreshShop run ten seconds after this command.
			if (SharedLogicSettings.IsDebug)
				State.NextRefreshTimestamp = CommandTimestamp.AddSeconds(10).Ticks;
		}
	}

	[MessagePackObject]
	public class TokenShopSlot
	{
		[Key(0)] public string ItemDefId;
		[Key(1)] public bool IsBought;
	}

	[MessagePackObject]
	public class TokenShopModuleState
	{
		[Key(0)] public List<TokenShopSlot> Slots = new List<TokenShopSlot>();
		[Key(1)] public long NextRefreshTimestamp;
	}
}
