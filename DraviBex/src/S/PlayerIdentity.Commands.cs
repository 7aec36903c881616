/*
 * Argument records of the PlayerIdentity commands: a time zone as an int, and two name strings.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class PlayerIdentity_SetTimeZone
	{
		[Key(1)]
		public int timezone { get; set; }
	}

	[MessagePackObject()]
	public class PlayerIdentity_SetPlayerName
	{
		[Key(1)]
		public string name { get; set; }
	}

	[MessagePackObject()]
	public class PlayerIdentity_SetSocialNetworkName
	{
		[Key(1)]
		public string name { get; set; }
	}
}
