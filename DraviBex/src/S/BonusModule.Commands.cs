/*
 * Empty MessagePack payload for the parameterless GiveBonusToPlayer command.
 */
using MessagePack;

namespace S
{
	using DraviBex.SharedLogicBase;
	using MessagePack;
	using DraviBex.SharedLogic.Modules;

	[MessagePackObject()]
	public class BonusModuleLogic_GiveBonusToPlayer
	{
	}
}
