/*
 * Wraps one command: its numeric id and its serialized argument bytes.
 */
using MessagePack;

namespace DraviBex.SharedLogicBase
{
	[MessagePackObject]
	public class CommandContainer
	{
		[Key(0)]
		public int CommandId { get; set; }

		[Key(1)]
		public byte[] CommandData { get; set; }
	}
}
