using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>Brings the quests up to the command's time before a screen reads them.</summary>
	public class QuestEventsModule : SharedLogicModule<QuestEventsModuleState>
	{
		[UnityDI.Dependency] private QuestModule _questModule;

		[SharedCommand]
		internal void UpdateEvent()
		{
			State.LastUpdate = CommandTimestamp.Ticks;
			_questModule.CheckCompletion(CommandTimestamp);
		}
	}

	[MessagePack.MessagePackObject]
	public class QuestEventsModuleState
	{
		[MessagePack.Key(0)] public long LastUpdate;
	}
}
