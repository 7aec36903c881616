/*
 * Argument records of the TokenShopModule commands: only buying a card takes a value, the slot id,
 * and the refresh commands are empty.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class TokenShopModule_BuyCardInSlot
	{
		[Key(1)]
		public int slotId { get; set; }
	}

	[MessagePackObject()]
	public class TokenShopModule_RefreshShop
	{
	}

	[MessagePackObject()]
	public class TokenShopModule_DebugRefreshShop
	{
	}

	[MessagePackObject()]
	public class TokenShopModule_DebugSpeedupRefresh
	{
	}
}
