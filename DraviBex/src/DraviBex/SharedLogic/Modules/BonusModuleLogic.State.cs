/*
 * MessagePack state holding the ticks of the last granted bonus.
 */
using MessagePack;
using DraviBex.SharedLogicBase;
using UnityDI;


namespace DraviBex.SharedLogic.Modules
{
	[MessagePackObject()]
	public class BonusModuleState
	{
		[Key(1)]
		public long LastBonusTimestamp;
	}
	
}
