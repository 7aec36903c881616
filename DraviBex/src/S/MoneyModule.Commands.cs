/*
 * Argument records of the MoneyModule commands. They cover a spend with an ingame price and a real
 * price, a conversion amount, and debug grants of the two currencies and of one id's tokens.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class MoneyModule_TryToSpend
	{
		[Key(1)]
		public int priceIngame { get; set; }
		[Key(2)]
		public int priceReal { get; set; }
	}

	[MessagePackObject()]
	public class MoneyModule_ConvertHardToSoft
	{
		[Key(1)]
		public int toConvert { get; set; }
	}

	[MessagePackObject()]
	public class MoneyModule_DebugAddSoft
	{
		[Key(1)]
		public int count { get; set; }
	}

	[MessagePackObject()]
	public class MoneyModule_DebugAddHard
	{
		[Key(1)]
		public int count { get; set; }
	}

	[MessagePackObject()]
	public class MoneyModule_DebugAddTokens
	{
		[Key(1)]
		public string id { get; set; }
		[Key(2)]
		public int count { get; set; }
	}
}
