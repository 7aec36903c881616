/*
 * Stores the player's names and a time zone offset, each set by a command, and uses the offset to
 * measure how much of the player's local day is left at the command's time.
 */
using System;
using MessagePack;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	public class PlayerIdentity : SharedLogicModule<PlayerIdentityState>
	{
		public string PlayerName => State.PlayerName;

		public string SocialNetworkName => State.SocialNetworkName;

		/// <summary>Ticks from the command's time to the end of the player's local day.</summary>
		public long TimeUntilDayEnds
		{
			get
			{
				// The offset is whole hours; e.g. 22:30 with offset +3 gives local 01:30, leaving
				// 22.5 hours until local midnight.
				var local = CommandTimestamp.AddHours(State.TimeZone);
				return (local.Date.AddDays(1) - local).Ticks;
			}
		}

		[SharedCommand]
		internal void SetTimeZone(int timezone)
		{
			State.TimeZone = timezone;
		}

		[SharedCommand]
		internal void SetPlayerName(string name)
		{
			State.PlayerName = name;
		}

		[SharedCommand]
		internal void SetSocialNetworkName(string name)
		{
			State.SocialNetworkName = name;
		}
	}

	[MessagePackObject]
	public class PlayerIdentityState
	{
		[Key(0)] public string PlayerName;
		[Key(1)] public string SocialNetworkName;
		[Key(2)] public int TimeZone;
	}
}
