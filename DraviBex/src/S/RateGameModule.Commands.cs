/*
 * Empty argument records of the two RateGameModule commands.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class RateGameModule_RateGameLater
	{
	}

	[MessagePackObject()]
	public class RateGameModule_NeverRateGame
	{
	}
}
