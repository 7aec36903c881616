/*
 * Stand-in for the store's receipt validation (a billing service, not rebuilt here): it answers
 * that no receipt is paid.
 */
namespace DraviBex.ServerShared
{
    public class IapValidator
    {
        public virtual IapValidateResult Validate(S.UnityPurchaseReceipt receipt)
        {
            return new IapValidateResult { IsValid = false, TransactionId = receipt?.TransactionID };
        }
    }
}
