/*
 * Keeps the owned cars, each with its upgrade and main weapon, plus the id of the active car. Cars
 * enter through AddCar, which also adds the car's main weapon to WeaponsModule and starts the car
 * at its lowest-level upgrade. UnlockCar adds a car only after MoneyModule accepts its price.
 * Upgrade lookups fall back to the car's lowest-level upgrade def when the stored upgrade id
 * matches no def. The default state owns and activates the first car def, if there is one.
 */
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>
	/// The owned cars, each with its upgrade and main weapon, and which of them is active.
	/// </summary>
	public class CarsModule : SharedLogicModule<CarsModuleState>
	{
		[GooglePageRef("Cars")] [UnityDI.Dependency]
		private List<CarDef> _carDefs;

		[GooglePageRef("Weapons")] [UnityDI.Dependency]
		private List<WeaponDef> _weaponDefs;

		[GooglePageRef("CarUpgrades")] [UnityDI.Dependency]
		private List<CarUpgradeDef> _carUpgradeDefs;

		[UnityDI.Dependency] private MoneyModule _moneyModule;

		[UnityDI.Dependency] private WeaponsModule _weaponsModule;

		public override void MakeDefaultState()
		{
			base.MakeDefaultState();
			// With no car defs, the default state owns nothing and ActiveCar stays null.
			var first = _carDefs.FirstOrDefault();
			if (first == null)
				return;
			AddCar(first.Id);
			State.ActiveCar = first.Id;
		}

		/// <summary>
		/// This is null when State.ActiveCar names no owned car, which is why the members below use
		/// ?. on it.
		/// </summary>
		CarState ActiveCar => State.Cars.FirstOrDefault(c => c.CarId == State.ActiveCar);

		/// <summary>A copy of the active car, its weapon upgrade taken from the weapons module.</summary>
		public CarState ActiveCarClone
		{
			get
			{
				// Stays null when there is no active car. MainWeaponUpgradeId is read fresh from
				// WeaponsModule on every call instead of coming from the stored value.
				var car = CloneMessagePackObject(ActiveCar);
				if (car != null)
					car.MainWeaponUpgradeId = _weaponsModule.CurrentUpgrade(car.MainWeaponId)?.Id;
				return car;
			}
		}

		/// <summary>
		/// Without an active car or a matching weapon def, a new empty WeaponDef is returned
		/// instead of null.
		/// </summary>
		public WeaponDef CurrentMainWeapon => _weaponDefs.FirstOrDefault(w => w.Id == ActiveCar?.MainWeaponId) ?? new WeaponDef();

		public CarUpgradeDef CurrentCarUpgrade => CurrentUpgrade(State.ActiveCar);

		public WeaponUpgradeDef CurrentWeaponUpgrade => _weaponsModule.CurrentUpgrade(ActiveCar?.MainWeaponId);

		public CarUpgradeDef CurrentUpgrade(string carId)
		{
			var upgradeId = State.Cars.FirstOrDefault(c => c.CarId == carId)?.UpgradeId;
			// Example: a car whose UpgradeId matches no def, with upgrade defs at levels 2 and 1,
			// gets the level 1 def. A car id that is not owned gets the same fallback, and the
			// result is null when the car has no upgrade defs at all.
			return _carUpgradeDefs.FirstOrDefault(u => u.Id == upgradeId)
			       ?? _carUpgradeDefs.Where(u => u.CarId == carId).OrderBy(u => u.Level).FirstOrDefault();
		}

		/// <summary>The upgrade one level above the car's current one, or the current one at the top.</summary>
		public CarUpgradeDef GetNextOrLastUpgrade(string carId)
		{
			var current = CurrentUpgrade(carId);
			// current?.Level + 1 is null when there is no current upgrade, so no def matches and
			// null is returned. A car at level 3 with no level 4 def gets its level 3 def back.
			return _carUpgradeDefs.FirstOrDefault(u => u.CarId == carId && u.Level == current?.Level + 1) ?? current;
		}

		public void SetUpgrade(CarUpgradeDef upgrade)
		{
			var car = State.Cars.FirstOrDefault(c => c.CarId == upgrade.CarId);
			if (car != null)
				car.UpgradeId = upgrade.Id;
		}

		public string GetActiveCarName()
		{
			return State.ActiveCar;
		}

		public string[] GetAllAvailiableCarNames()
		{
			return State.Cars.Select(c => c.CarId).ToArray();
		}

		public bool IsOwned(string carId)
		{
			return State.Cars.Any(c => c.CarId == carId);
		}

		/// <summary>Adds the car at its first upgrade, with its main weapon.</summary>
		public void AddCar(string carId)
		{
			var def = _carDefs.FirstOrDefault(c => c.Id == carId);
			// Unknown ids and cars already owned are ignored, so getting the same car twice from
			// chests adds nothing.
			if (def == null || IsOwned(carId))
				return;
			// The weapon is added first. CurrentUpgrade below runs while the car is not yet in
			// State.Cars, so it resolves to the car's lowest-level upgrade.
			_weaponsModule.AddWeapon(def.MainWeaponId);
			State.Cars.Add(new CarState
			{
				CarId = carId,
				UpgradeId = CurrentUpgrade(carId)?.Id,
				MainWeaponId = def.MainWeaponId
			});
		}

		[SharedCommand]
		internal void SetActiveCar(string carId)
		{
			if (IsOwned(carId))
				State.ActiveCar = carId;
		}

		[SharedCommand]
		internal void SetActiveWeapon(string weaponId)
		{
			// Only a weapon the player owns can be set, and only on the active car.
			if (ActiveCar != null && _weaponsModule.IsOwned(weaponId))
				ActiveCar.MainWeaponId = weaponId;
		}

		[SharedCommand]
		internal void UnlockCar(string carId)
		{
			var def = _carDefs.FirstOrDefault(c => c.Id == carId);
			// These checks come before TryToSpend, so no money is taken for an unknown or already
			// owned car.
			if (def == null || IsOwned(carId) || !_moneyModule.TryToSpend(def.PriceIngame, def.PriceReal))
				return;
			AddCar(carId);
		}
	}

	[MessagePackObject]
	public class CarState
	{
		[Key(0)] public string CarId;
		[Key(1)] public string UpgradeId;
		[Key(2)] public string MainWeaponId;
		[Key(3)] public string MainWeaponUpgradeId;
	}

	[MessagePackObject]
	public class CarsModuleState
	{
		[Key(0)] public List<CarState> Cars = new List<CarState>();
		[Key(1)] public string ActiveCar;
	}
}
