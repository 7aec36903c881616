/*
 * Argument of UsePromo: the promo code, a function and its parameter.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class PromoModule_UsePromo
	{
		[Key(1)]
		public string promocode { get; set; }
		[Key(2)]
		public string function { get; set; }
		[Key(3)]
		public string parameter { get; set; }
	}
}
