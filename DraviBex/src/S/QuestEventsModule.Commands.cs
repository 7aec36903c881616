/*
 * Empty argument record of QuestEventsModule's UpdateEvent command.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class QuestEventsModule_UpdateEvent
	{
	}
}
