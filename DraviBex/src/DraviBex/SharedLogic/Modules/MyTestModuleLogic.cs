/*
 * Changes only its own state: a money counter, a call counter and a player name, with no link to
 * MoneyModule.
 */
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>A module for trying the command path: a counter, a name and money by revenue definition.</summary>
	public class MyTestModuleLogic : SharedLogicModule<MyTestModuleState>
	{
		[GooglePageRef("Revenues")] [UnityDI.Dependency]
		private List<RevenueDef> _revenueDefs;

		[SharedCommand]
		internal void IncrementMoney()
		{
			State.Money++;
		}

		[SharedCommand]
		internal void AnotherTestCommand()
		{
			State.Calls++;
		}

		[SharedCommand]
		internal void AddByDefinition(string id)
		{
			// Unknown revenue ids are ignored, and only the definition's Ingame amount is added to
			// Money.
			var def = _revenueDefs.FirstOrDefault(r => r.Id == id);
			if (def != null)
				State.Money += def.Ingame;
		}

		[SharedCommand]
		internal void SetPlayerName(string newName)
		{
			State.PlayerName = newName;
		}
	}

	[MessagePackObject]
	public class MyTestModuleState
	{
		[Key(0)] public int Money;
		[Key(1)] public int Calls;
		[Key(2)] public string PlayerName;
	}
}
