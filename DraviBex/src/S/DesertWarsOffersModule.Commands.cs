/*
 * Empty argument record of DesertWarsOffersModule's UpdateOffers command.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class DesertWarsOffersModule_UpdateOffers
	{
	}
}
