/*
 * Argument records of UpgradesModule's three commands; only BuyUpgrade takes a value, the
 * upgrade's id.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class UpgradesModule_BuyUpgrade
	{
		[Key(1)]
		public string upgradeInfo { get; set; }
	}

	[MessagePackObject()]
	public class UpgradesModule_SpeedUpUpgrade
	{
	}

	[MessagePackObject()]
	public class UpgradesModule_UseReadyUpgrade
	{
	}
}
