/*
 * MessagePack payloads for the BattleResultsModule shared commands, one class per command, with
 * properties named after its parameters. Also holds the BattleResult record that a battle reports.
 * Keys start at 1, and CleanResult takes an empty payload.
 */
namespace S
{
	using DraviBex.SharedLogicBase;
	using MessagePack;
	using DraviBex.SharedLogic.Modules;

	[MessagePackObject()]
	public class BattleResultsModule_RegisterResult
	{
		[Key(1)]
		public BattleResult battleResult { get; set; }
		[Key(2)]
		public bool isPremium { get; set; }
	}

	[MessagePackObject()]
	public class BattleResultsModule_GivePremiumAccountBonus
	{
		[Key(1)]
		public bool isPremium { get; set; }
	}

	[MessagePackObject()]
	public class BattleResultsModule_TryOpenPremiumChest
	{
		[Key(1)]
		public bool isPremium { get; set; }
	}

	[MessagePackObject()]
	public class BattleResultsModule_CleanResult
	{
	}

	[MessagePackObject(false)]
	public class BattleResult
	{
		[Key(1)]
		public int Destroyed;

		[Key(2)]
		public int Damage;

		[Key(3)]
		public int Collected;

		/// <summary>
		/// GiveRewards overwrites this in its reward branch, following the 12-hour first-battles
		/// window.
		/// </summary>
		[Key(4)]
		public bool FirstVictory;

		[Key(5)]
		public int Ingame;

		[Key(6)]
		public int Exp;

		[Key(7)]
		public int Real;

		[Key(8)]
		public int DamageReceived;

		[Key(9)]
		public int Deaths;

		[Key(10)]
		public bool Victory;

		[Key(11)]
		public bool MostKills;

		[Key(12)]
		public bool MostPickups;

		[Key(13)]
		public bool MVP;

		[Key(14)]
		public string GameMode;

		[Key(15)]
		public int PlayerTeamKills;

		[Key(16)]
		public int EnemyTeamKills;

		[Key(17)]
		public int BoxesSmashed;

		[Key(18)]
		public int KillUnderBonus;
	}
}
