/*
 * Argument of ClaimItem: the sku id and its store receipt.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class PremiumShopModule_ClaimItem
	{
		[Key(1)]
		public string skuId { get; set; }
		[Key(2)]
		public UnityPurchaseReceipt receipt { get; set; }
	}
}
