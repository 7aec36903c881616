/*
 * Keeps the premium end time as ticks. Buying a pack extends it by the pack's days and schedules
 * OnBuyPremium, and SubscriptionCheck compares the end time with the command's time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>Premium account: bought in packs of days, active until its end time.</summary>
	public class PremiumModule : SharedLogicModule<PremiumModuleState>
	{
		[GooglePageRef("Premium")] [UnityDI.Dependency]
		private List<PremiumPackDef> _premiumPacks;

		public ScheduledAction OnBuyPremium;

		public PremiumModule()
		{
			OnBuyPremium = new ScheduledAction(ScheduledActionCaller);
		}

		public DateTime PremiumEnd => new DateTime(State.PremiumEndTimestamp);

		public bool SubscriptionCheck()
		{
			return State.PremiumEndTimestamp > CommandTimestamp.Ticks;
		}

		public void OnBuyPremiumPackage(string skuId)
		{
			// First throws for an unknown pack id.
			var def = _premiumPacks.First(p => p.Id == skuId);
			// Extends from the current end while premium is active, otherwise from now; e.g. 2
			// days left plus a 7-day pack give 9 days.
			var start = Math.Max(State.PremiumEndTimestamp, CommandTimestamp.Ticks);
			State.PremiumEndTimestamp = start + TimeSpan.FromDays(def.Duration).Ticks;
			OnBuyPremium.Schedule();
		}
	}

	[MessagePackObject]
	public class PremiumModuleState
	{
		[Key(0)] public long PremiumEndTimestamp;
	}
}
