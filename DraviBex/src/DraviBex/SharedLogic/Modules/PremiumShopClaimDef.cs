/*
 * Links a store sku to a reward id under its own id.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class PremiumShopClaimDef
    {
		public string Id;

		public string SkuId;

		public string RewardId;
    }
}
