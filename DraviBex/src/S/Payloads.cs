using MessagePack;

namespace S
{
	/// <summary>A notification carried by NotificationModule_AddNotification.</summary>
	[MessagePackObject]
	public class NotificationContainer
	{
		[Key(0)]
		public string Id { get; set; }

		[Key(1)]
		public string Text { get; set; }
	}

	/// <summary>The store receipt carried by PremiumShopModule_ClaimItem.</summary>
	[MessagePackObject]
	public class UnityPurchaseReceipt
	{
		[Key(0)]
		public string Store { get; set; }

		[Key(1)]
		public string TransactionID { get; set; }

		[Key(2)]
		public string Payload { get; set; }
	}
}

namespace S
{
	/// <summary>A request for the game server; one of its parts is set.</summary>
	[MessagePackObject]
	public class Request
	{
		[Key(0)]
		public SendFeedback SendFeedback { get; set; }
	}

	[MessagePackObject]
	public class SendFeedback
	{
		[Key(0)]
		public string caption { get; set; }

		[Key(1)]
		public string description { get; set; }

		[Key(2)]
		public string email { get; set; }
	}
}
