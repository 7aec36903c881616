/*
 * Argument records of the MyTestModuleLogic commands: two take nothing, one takes a definition id
 * and one takes a new player name.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class MyTestModuleLogic_IncrementMoney
	{
	}

	[MessagePackObject()]
	public class MyTestModuleLogic_AnotherTestCommand
	{
	}

	[MessagePackObject()]
	public class MyTestModuleLogic_AddByDefinition
	{
		[Key(1)]
		public string id { get; set; }
	}

	[MessagePackObject()]
	public class MyTestModuleLogic_SetPlayerName
	{
		[Key(1)]
		public string newName { get; set; }
	}
}
