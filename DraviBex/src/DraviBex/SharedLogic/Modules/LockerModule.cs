/*
 * Records which lockers are open. Unlock adds a locker only when its definition exists, it is not
 * open yet and the player's level reaches the definition's level; any other call is silently
 * ignored.
 */
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>Lockers that open once the player reaches their level.</summary>
	public class LockerModule : SharedLogicModule<LockerModuleState>
	{
		[GooglePageRef("Lockers")] [UnityDI.Dependency]
		private List<LockerDef> _lockerDefs;

		[UnityDI.Dependency] private ExperienceModule _experienceModule;

		public bool IsUnlocked(string lockerId)
		{
			// Reads only the stored list; the level is not checked here.
			return State.Unlocked.Contains(lockerId);
		}

		[SharedCommand]
		internal void Unlock(string lockerId)
		{
			var def = _lockerDefs.FirstOrDefault(l => l.Id == lockerId);
			if (def != null && !IsUnlocked(lockerId) && _experienceModule.Level >= def.Level)
				State.Unlocked.Add(lockerId);
		}
	}

	[MessagePackObject]
	public class LockerModuleState
	{
		[Key(0)] public List<string> Unlocked = new List<string>();
	}
}
