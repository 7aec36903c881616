/*
 * Runs one timed upgrade at a time for an owned car or weapon. BuyUpgrade checks that the id names
 * the next level of an owned item, then takes that item's tokens and the ingame price. It stores
 * the id with a ready time counted from the command's timestamp. SpeedUpUpgrade pays real money to
 * move that time to now, and UseReadyUpgrade, once the time has passed, hands the stored upgrade
 * to CarsModule or WeaponsModule and clears the slot. All three read CommandTimestamp, so the time
 * a command runs at decides the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>
	/// One upgrade of a car or a weapon at a time: bought for tokens and ingame money, ready after
	/// its upgrade time (or at once for real money), then applied.
	/// </summary>
	public class UpgradesModule : SharedLogicModule<UpgradesModuleState>
	{
		/// <summary>
		/// Seconds of remaining time that one unit of real money buys; 601 seconds left costs 2.
		/// </summary>
		public const int SpeedUpSecondsPerReal = 600;

		[GooglePageRef("CarUpgrades")] [UnityDI.Dependency]
		private List<CarUpgradeDef> _carUpgradeDefs;

		[GooglePageRef("WeaponUpgrades")] [UnityDI.Dependency]
		private List<WeaponUpgradeDef> _weaponUpgradeDefs;

		[UnityDI.Dependency] private MoneyModule _moneyModule;

		[UnityDI.Dependency] private CarsModule _carsModule;

		[UnityDI.Dependency] private WeaponsModule _weaponsModule;

		public string PendingUpgrade => State.UpgradeId;

		public TimeSpan RemainingTime(DateTime now)
		{
			return new DateTime(State.ReadyTimestamp) - now;
		}

		[SharedCommand]
		internal void BuyUpgrade(string upgradeInfo)
		{
			// Only one upgrade can be pending; a second purchase is ignored until UseReadyUpgrade
			// clears the slot.
			if (State.UpgradeId != null)
				return;
			var carUpgrade = _carUpgradeDefs.FirstOrDefault(u => u.Id == upgradeInfo);
			var weaponUpgrade = _weaponUpgradeDefs.FirstOrDefault(u => u.Id == upgradeInfo);
			string itemId;
			int tokenPrice, priceIngame, upgradeTime;
			// At the top level the next-or-last lookup returns the current upgrade, so the
			// inequality rejects an item that is already fully upgraded.
			if (carUpgrade != null && _carsModule.IsOwned(carUpgrade.CarId)
			    && _carsModule.GetNextOrLastUpgrade(carUpgrade.CarId) != _carsModule.CurrentUpgrade(carUpgrade.CarId)
			    && _carsModule.GetNextOrLastUpgrade(carUpgrade.CarId).Id == upgradeInfo)
			{
				(itemId, tokenPrice, priceIngame, upgradeTime) = (carUpgrade.CarId, carUpgrade.TokenPrice, carUpgrade.PriceIngame, carUpgrade.UpgradeTime);
			}
			else if (weaponUpgrade != null && _weaponsModule.IsOwned(weaponUpgrade.WeaponId)
			         && _weaponsModule.GetNextOrLastUpgrade(weaponUpgrade.WeaponId) != _weaponsModule.CurrentUpgrade(weaponUpgrade.WeaponId)
			         && _weaponsModule.GetNextOrLastUpgrade(weaponUpgrade.WeaponId).Id == upgradeInfo)
			{
				(itemId, tokenPrice, priceIngame, upgradeTime) = (weaponUpgrade.WeaponId, weaponUpgrade.TokenPrice, weaponUpgrade.PriceIngame, weaponUpgrade.UpgradeTime);
			}
			else
				return;

			// The || short-circuit spends ingame money only after enough tokens are known to be
			// there.
			if (_moneyModule.Tokens(itemId) < tokenPrice || !_moneyModule.TryToSpend(priceIngame, 0))
				return;
			_moneyModule.AddTokens(itemId, -tokenPrice);
			State.UpgradeId = upgradeInfo;
			// A 300-second upgrade is ready at the command time plus 300 seconds, stored as ticks.
			State.ReadyTimestamp = CommandTimestamp.AddSeconds(upgradeTime).Ticks;
		}

		/// <summary>Makes the pending upgrade ready now for one real per started ten minutes left.</summary>
		[SharedCommand]
		internal void SpeedUpUpgrade()
		{
			// 601 seconds left costs Math.Ceiling(601 / 600) = 2 real.
			var seconds = RemainingTime(CommandTimestamp).TotalSeconds;
			if (State.UpgradeId == null || seconds <= 0)
				return;
			if (_moneyModule.TryToSpend(0, (int)Math.Ceiling(seconds / SpeedUpSecondsPerReal)))
				State.ReadyTimestamp = CommandTimestamp.Ticks;
		}

		[SharedCommand]
		internal void UseReadyUpgrade()
		{
			// Zero ticks left counts as ready.
			if (State.UpgradeId == null || RemainingTime(CommandTimestamp).Ticks > 0)
				return;
			var carUpgrade = _carUpgradeDefs.FirstOrDefault(u => u.Id == State.UpgradeId);
			// An id that is not among the car upgrades is taken as a weapon upgrade id.
			if (carUpgrade != null)
				_carsModule.SetUpgrade(carUpgrade);
			else
				_weaponsModule.SetUpgrade(_weaponUpgradeDefs.First(u => u.Id == State.UpgradeId));
			// Clearing the id frees the slot for the next BuyUpgrade; ReadyTimestamp is left as
			// is.
			State.UpgradeId = null;
		}
	}

	[MessagePackObject]
	public class UpgradesModuleState
	{
		[Key(0)] public string UpgradeId;
		[Key(1)] public long ReadyTimestamp;
	}
}
