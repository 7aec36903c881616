namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class CarOfferDef
    {
		// Format: String, Availability: Mandatory, Description: Key
		public string Id;

		// Format: String, Availability: Mandatory, Description: Car preview
		public string CarId;

		// Format: String, Availability: Mandatory, Description: Resourse card
		public string BankId;

		// Format: Int32, Availability: Mandatory
		public int Discount;

    }
}
