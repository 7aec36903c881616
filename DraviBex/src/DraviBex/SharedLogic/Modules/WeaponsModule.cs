/*
 * Tracks which weapons the player owns and which upgrade each one has, using the weapon table and
 * the weapon upgrade table. UnlockWeapon charges a weapon's prices and then adds it to the owned
 * list. SetUpgrade records one upgrade id per weapon, and CurrentUpgrade and GetNextOrLastUpgrade
 * turn that id back into definitions. A weapon with no recorded upgrade counts as having its
 * lowest-level one.
 */
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	public class WeaponsModule : SharedLogicModule<WeaponsModuleState>
	{
		[GooglePageRef("Weapons")] [UnityDI.Dependency]
		private List<WeaponDef> _weaponDefs;

		[GooglePageRef("WeaponUpgrades")] [UnityDI.Dependency]
		private List<WeaponUpgradeDef> _weaponUpgradeDefs;

		[UnityDI.Dependency] private MoneyModule _moneyModule;

		public bool IsOwned(string weaponId)
		{
			return State.OwnedWeapons.Contains(weaponId);
		}

		/// <summary>Ids of the owned weapons, or of every weapon when ownedOnly is false.</summary>
		public string[] GetAllAvailiableWeapons(bool ownedOnly)
		{
			return ownedOnly ? State.OwnedWeapons.ToArray() : _weaponDefs.Select(w => w.Id).ToArray();
		}

		public void AddWeapon(string weaponId)
		{
			// Null and duplicate ids are ignored, so the list holds each id at most once.
			if (weaponId != null && !IsOwned(weaponId))
				State.OwnedWeapons.Add(weaponId);
		}

		public WeaponUpgradeDef CurrentUpgrade(string weaponId)
		{
			// A null id is looked up as the empty string, because a Dictionary key can't be null.
			// When nothing is recorded, upgradeId stays null and the lowest level is used.
			State.Upgrades.TryGetValue(weaponId ?? string.Empty, out var upgradeId);
			return _weaponUpgradeDefs.FirstOrDefault(u => u.Id == upgradeId)
			       ?? _weaponUpgradeDefs.Where(u => u.WeaponId == weaponId).OrderBy(u => u.Level).FirstOrDefault();
		}

		/// <summary>The upgrade one level above the weapon's current one, or the current one at the top.</summary>
		public WeaponUpgradeDef GetNextOrLastUpgrade(string weaponId)
		{
			var current = CurrentUpgrade(weaponId);
			// With no upgrades for the weapon, current is null and the lifted comparison is false,
			// so null is returned.
			return _weaponUpgradeDefs.FirstOrDefault(u => u.WeaponId == weaponId && u.Level == current?.Level + 1) ?? current;
		}

		public void SetUpgrade(WeaponUpgradeDef upgrade)
		{
			// Overwrites any earlier upgrade id for the weapon.
			State.Upgrades[upgrade.WeaponId] = upgrade.Id;
		}

		[SharedCommand]
		internal void UnlockWeapon(string weaponId)
		{
			var def = _weaponDefs.FirstOrDefault(w => w.Id == weaponId);
			// Nothing is spent when the id is unknown or the weapon is already owned.
			if (def == null || IsOwned(weaponId) || !_moneyModule.TryToSpend(def.PriceIngame, def.PriceReal))
				return;
			AddWeapon(weaponId);
		}
	}

	[MessagePackObject]
	public class WeaponsModuleState
	{
		[Key(0)] public List<string> OwnedWeapons = new List<string>();
		[Key(1)] public Dictionary<string, string> Upgrades = new Dictionary<string, string>();
	}
}
