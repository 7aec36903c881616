using System.Collections.Generic;
using MessagePack;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	public class MoneyModule : SharedLogicModule<MoneyModuleState>
	{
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
			State.Tokens.TryGetValue(id, out var current);
			State.Tokens[id] = current + amount;
		}

		[SharedCommand]
		internal bool TryToSpend(int priceIngame, int priceReal)
		{
			if (State.Ingame < priceIngame || State.Real < priceReal)
				return false;
			State.Ingame -= priceIngame;
			State.Real -= priceReal;
			return true;
		}
	}

	[MessagePackObject]
	public class MoneyModuleState
	{
		[Key(0)] public int Ingame;
		[Key(1)] public int Real;
		[Key(2)] public Dictionary<string, int> Tokens = new Dictionary<string, int>();
	}
}
