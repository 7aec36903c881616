/*
 * Keeps the player's experience and match results and derives the level from the experience table.
 * Each win adds one experience point and each loss only counts, and Level picks the highest table
 * level whose threshold is reached.
 */
using System.Collections.Generic;
using MessagePack;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	public class ExperienceModule : SharedLogicModule<ExperienceModuleState>
	{
		[GooglePageRef("Experience")] [UnityDI.Dependency]
		private List<ExperienceDef> _experienceDefs;

		public int Experience => State.Experience;

		public int MatchesWon => State.MatchesWon;

		public int MatchesLost => State.MatchesLost;

		public float CarPowerMod => State.CarPowerMod;

		public int Level
		{
			get
			{
				// Starting at 1 means an empty table, or experience below every threshold, gives
				// level 1; e.g. thresholds 0, 10, 25 for levels 1, 2, 3 and 12 experience give
				// level 2.
				int level = 1;
				foreach (var def in _experienceDefs)
					if (def.Experience <= State.Experience && def.Level > level)
						level = def.Level;
				return level;
			}
		}

		public void IncrementVictories()
		{
			State.MatchesWon++;
			State.Experience++;
		}

		public void IncrementLosses()
		{
			State.MatchesLost++;
		}

		public void ResetCarPowerMod()
		{
			State.CarPowerMod = 0;
		}

		[SharedCommand]
		internal void DebugSetLevel(int level)
		{
			if (!SharedLogicSettings.IsDebug)
				return;
			// Sets experience to the threshold of the requested level; with no matching row
			// nothing changes, and with several the last one wins.
			foreach (var def in _experienceDefs)
				if (def.Level == level)
					State.Experience = def.Experience;
		}
	}

	[MessagePackObject]
	public class ExperienceModuleState
	{
		[Key(0)] public int Experience;
		[Key(1)] public int MatchesWon;
		[Key(2)] public int MatchesLost;
		[Key(3)] public float CarPowerMod;
	}
}
