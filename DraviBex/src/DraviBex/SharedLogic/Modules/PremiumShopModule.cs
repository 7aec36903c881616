using System.Collections.Generic;
using MessagePack;
using DraviBex.ServerShared;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>
	/// Store purchases: a receipt the store's validator accepts is claimed once, by its transaction
	/// id, and then gives its item.
	/// </summary>
	public abstract class PremiumShopModule : SharedLogicModule<PremiumShopModuleState>
	{
		[UnityDI.Dependency] private IapValidator _validator;

		protected abstract void ClaimItemReward(string skuId, IapValidateResult validatorResult);

		[SharedCommand]
		internal void ClaimItem(string skuId, S.UnityPurchaseReceipt receipt)
		{
			var result = _validator.Validate(receipt);
			if (!result.IsValid || State.ClaimedTransactions.Contains(result.TransactionId))
				return;
			State.ClaimedTransactions.Add(result.TransactionId);
			ClaimItemReward(skuId, result);
		}
	}

	[MessagePackObject]
	public class PremiumShopModuleState
	{
		[Key(0)] public List<string> ClaimedTransactions = new List<string>();
	}
}

namespace DraviBex.ServerShared
{
	public class IapValidateResult
	{
		public bool IsValid;
		public string TransactionId;
	}
}
