/*
 * Tracks the ids of owned items and of items already seen. BuyProperty charges the definition's
 * prices through MoneyModule and adds the id only when the spend succeeds. SetPropertyAsOwned
 * grants an item with no definition check and no charge.
 */
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>Property the player owns, bought or given, and the items already seen.</summary>
	public class PropertyModule : SharedLogicModule<PropertyModuleState>
	{
		[GooglePageRef("Property")] [UnityDI.Dependency]
		private List<PropertyDef> _propertyDefs;

		[UnityDI.Dependency] private MoneyModule _moneyModule;

		public bool IsOwned(string propertyId)
		{
			return State.Owned.Contains(propertyId);
		}

		public bool IsSpotted(string id)
		{
			return State.Spotted.Contains(id);
		}

		[SharedCommand]
		internal void BuyProperty(string propertyId)
		{
			var def = _propertyDefs.FirstOrDefault(p => p.Id == propertyId);
			// The checks short-circuit in order, so money is charged only for a known, unowned
			// item; a refused spend schedules OnOutOfMoney with no item id.
			if (def != null && !IsOwned(propertyId) && _moneyModule.TryToSpend(def.PriceIngame, def.PriceReal))
				State.Owned.Add(propertyId);
		}

		[SharedCommand]
		internal void SetPropertyAsOwned(string propertyId)
		{
			if (!IsOwned(propertyId))
				State.Owned.Add(propertyId);
		}

		[SharedCommand]
		internal void SetSpotted(string id)
		{
			// Each id is stored once.
			if (!IsSpotted(id))
				State.Spotted.Add(id);
		}
	}

	[MessagePackObject]
	public class PropertyModuleState
	{
		[Key(0)] public List<string> Owned = new List<string>();
		[Key(1)] public List<string> Spotted = new List<string>();
	}
}
