/*
 * Argument records of the PropertyModule commands; buying, marking owned and marking spotted each
 * take one id string under key 1.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class PropertyModule_BuyProperty
	{
		[Key(1)]
		public string propertyId { get; set; }
	}

	[MessagePackObject()]
	public class PropertyModule_SetPropertyAsOwned
	{
		[Key(1)]
		public string propertyId { get; set; }
	}

	[MessagePackObject()]
	public class PropertyModule_SetSpotted
	{
		[Key(1)]
		public string id { get; set; }
	}
}
