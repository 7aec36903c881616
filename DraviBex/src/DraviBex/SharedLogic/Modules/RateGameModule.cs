/*
 * Decides when the rate prompt may show: never after NeverRateGame, otherwise once the stored time
 * is reached. That time starts at zero, so asking is allowed at first, and RateGameLater moves it
 * three days past the command's time.
 */
using System;
using MessagePack;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>Whether and when to ask the player to rate the game.</summary>
	public class RateGameModule : SharedLogicModule<RateGameModuleState>
	{
		public const int AskAgainDays = 3;

		public bool CanAsk(DateTime now)
		{
			return !State.Never && now.Ticks >= State.AskAfterTimestamp;
		}

		[SharedCommand]
		internal void RateGameLater()
		{
			State.AskAfterTimestamp = CommandTimestamp.AddDays(AskAgainDays).Ticks;
		}

		[SharedCommand]
		internal void NeverRateGame()
		{
			State.Never = true;
		}
	}

	[MessagePackObject]
	public class RateGameModuleState
	{
		[Key(0)] public bool Never;
		[Key(1)] public long AskAfterTimestamp;
	}
}
