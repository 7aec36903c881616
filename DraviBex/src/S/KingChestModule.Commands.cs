/*
 * Empty argument records of the two KingChestModule commands.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class KingChestModule_TryOpenChest
	{
	}

	[MessagePackObject()]
	public class KingChestModule_DebugGetAllStars
	{
	}
}
