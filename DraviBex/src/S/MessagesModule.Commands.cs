/*
 * Argument of MessagesModule's RegisterMessage command, one string under key 1.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class MessagesModule_RegisterMessage
	{
		[Key(1)]
		public string fbId { get; set; }
	}
}
