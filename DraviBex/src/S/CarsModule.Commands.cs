/*
 * MessagePack argument records for the CarsModule commands, one class per command, each argument
 * stored under key 1.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class CarsModule_SetActiveCar
	{
		[Key(1)]
		public string carId { get; set; }
	}

	[MessagePackObject()]
	public class CarsModule_SetActiveWeapon
	{
		[Key(1)]
		public string weaponId { get; set; }
	}

	[MessagePackObject()]
	public class CarsModule_UnlockCar
	{
		[Key(1)]
		public string carId { get; set; }
	}
}
