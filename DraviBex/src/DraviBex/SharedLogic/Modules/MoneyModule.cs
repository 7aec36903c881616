/*
 * Holds the player's ingame money, real money and named token counts. Other modules add money
 * through the public methods and charge it through TryToSpend, which either takes both prices or
 * leaves both balances untouched and schedules OnOutOfMoney with the amount missing. ProceedPack
 * pays out a bought bank card, and ConvertHardToSoft turns real money into ingame money at a fixed
 * rate.
 */
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	public class MoneyModule : SharedLogicModule<MoneyModuleState>
	{
		/// <summary>
		/// One real unit gives ten ingame units; e.g. converting 5 gives 50.
		/// </summary>
		public const int HardToSoftRate = 10;

		[GooglePageRef("BankCardsDefs")] [UnityDI.Dependency]
		private List<BankCardsDef> _bankCards;

		/// <summary>Scheduled with the money type and the amount missing when a spend is refused.</summary>
		public ScheduledAction<string, MoneyType, int> OnOutOfMoney;

		public MoneyModule()
		{
			OnOutOfMoney = new ScheduledAction<string, MoneyType, int>(ScheduledActionCaller);
		}

		public int Ingame => State.Ingame;

		public int Real => State.Real;

		public void AddIngame(int amount)
		{
			State.Ingame += amount;
		}

		public void AddReal(int amount)
		{
			State.Real += amount;
		}

		public void AddTokens(string id, int amount)
		{
			// TryGetValue leaves current at 0 for an unknown id, so the first add creates the
			// entry.
			State.Tokens.TryGetValue(id, out var current);
			State.Tokens[id] = current + amount;
		}

		public int Tokens(string id)
		{
			State.Tokens.TryGetValue(id, out var count);
			return count;
		}

		/// <summary>Gives the ingame or real amount of a bought bank card.</summary>
		public void ProceedPack(string skuId)
		{
			// First throws when no card has this id; any ItemType other than "ingame" is paid as
			// real money.
			var card = _bankCards.First(c => c.Id == skuId);
			if (card.ItemType == "ingame")
				AddIngame(card.Amount);
			else
				AddReal(card.Amount);
		}

		[SharedCommand]
		internal bool TryToSpend(int priceIngame, int priceReal)
		{
			// Passes a null item id, so the out-of-money report names no item.
			return TryToSpend(null, priceIngame, priceReal);
		}

		/// <summary>Spends both prices, or tells OnOutOfMoney which item lacks how much of which money.</summary>
		internal bool TryToSpend(string itemId, int priceIngame, int priceReal)
		{
			if (State.Ingame < priceIngame || State.Real < priceReal)
			{
				// When both balances are short, only the real shortfall is reported; e.g. 30
				// ingame and 2 real against prices 50 and 5 schedule Real with 3.
				if (State.Real < priceReal)
					OnOutOfMoney.Schedule(itemId, MoneyType.Real, priceReal - State.Real);
				else
					OnOutOfMoney.Schedule(itemId, MoneyType.Ingame, priceIngame - State.Ingame);
				return false;
			}
			State.Ingame -= priceIngame;
			State.Real -= priceReal;
			return true;
		}

		[SharedCommand]
		internal bool ConvertHardToSoft(int toConvert)
		{
			// Zero, negative or unaffordable amounts return false and change nothing.
			if (toConvert <= 0 || State.Real < toConvert)
				return false;
			State.Real -= toConvert;
			State.Ingame += toConvert * HardToSoftRate;
			return true;
		}

		[SharedCommand]
		internal void DebugAddSoft(int count)
		{
			// The debug commands do nothing unless the debug setting is on.
			if (SharedLogicSettings.IsDebug)
				AddIngame(count);
		}

		[SharedCommand]
		internal void DebugAddHard(int count)
		{
			if (SharedLogicSettings.IsDebug)
				AddReal(count);
		}

		[SharedCommand]
		internal void DebugAddTokens(string id, int count)
		{
			if (SharedLogicSettings.IsDebug)
				AddTokens(id, count);
		}
	}

	public enum MoneyType
	{
		Ingame,
		Real,
		/// <summary>
		/// The aliases share values, so SoftMoney equals Ingame and HardMoney equals Real in any
		/// comparison.
		/// </summary>
		SoftMoney = Ingame,
		HardMoney = Real
	}

	[MessagePackObject]
	public class MoneyModuleState
	{
		[Key(0)] public int Ingame;
		[Key(1)] public int Real;
		[Key(2)] public Dictionary<string, int> Tokens = new Dictionary<string, int>();
	}
}
