/*
 * Grants BonusAmount in-game coins at most once per three-minute cooldown, timed from the stored
 * command timestamp.
 */
using S;
using System;
using DraviBex.SharedLogicBase;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
	public class BonusModuleLogic : SharedLogicModule<BonusModuleState>
	{
		public const int BonusAmount = 10;

		[Dependency]
		private MoneyModule _moneyModule;

		public readonly TimeSpan CooldownDuration = TimeSpan.FromMinutes(3);

		[SharedCommand]
		internal void GiveBonusToPlayer()
		{
			if (IsInCooldown(CommandTimestamp))
				return;

			_moneyModule.AddIngame(BonusAmount);

			State.LastBonusTimestamp = CommandTimestamp.Ticks;
		}

		public bool IsInCooldown(DateTime currentTime)
		{
			// NormalizedCooldown is elapsed time over 180 seconds: 90 s gives 0.5, still in
			// cooldown. A stored timestamp of 0 is year 1, so the first request is never in
			// cooldown.
			return NormalizedCooldown(currentTime) < 1;
		}

		public float NormalizedCooldown(DateTime currentTime)
		{
			return (float) GetTimeSinceStartCooldown(currentTime).TotalSeconds / (float) CooldownDuration.TotalSeconds;
		}

		public TimeSpan GetTimeSinceStartCooldown(DateTime currentTime)
		{
			return currentTime - new DateTime(State.LastBonusTimestamp);
		}	

	}
}
