/*
 * Records each used promo code and, on its first use only, passes the function and parameter to
 * GivePromoBonusToPlayer. That method gives nothing unless a subclass overrides it.
 */
using System.Collections.Generic;
using MessagePack;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>Each promo code is used once; its function and parameter say what it gives.</summary>
	public abstract class PromoModule : SharedLogicModule<PromoModuleState>
	{
		public bool IsUsed(string promocode)
		{
			return State.UsedPromocodes.Contains(promocode);
		}

		protected virtual void GivePromoBonusToPlayer(string function, string parameter)
		{
		}

		[SharedCommand]
		internal void UsePromo(string promocode, string function, string parameter)
		{
			if (IsUsed(promocode))
				return;
			// The code is stored before the bonus is given, so any repeat call returns early.
			State.UsedPromocodes.Add(promocode);
			GivePromoBonusToPlayer(function, parameter);
		}
	}

	[MessagePackObject]
	public class PromoModuleState
	{
		[Key(0)] public List<string> UsedPromocodes = new List<string>();
	}
}
