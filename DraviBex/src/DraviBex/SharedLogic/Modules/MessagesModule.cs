/*
 * Keeps a list of recipient ids and adds each id once, so IsRegistered tells whether a message to
 * that id was recorded.
 */
using System.Collections.Generic;
using MessagePack;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>The social-network ids the player has sent a message to.</summary>
	public class MessagesModule : SharedLogicModule<MessagesModuleState>
	{
		public bool IsRegistered(string fbId)
		{
			return State.SentTo.Contains(fbId);
		}

		[SharedCommand]
		internal void RegisterMessage(string fbId)
		{
			if (!IsRegistered(fbId))
				State.SentTo.Add(fbId);
		}
	}

	[MessagePackObject]
	public class MessagesModuleState
	{
		[Key(0)] public List<string> SentTo = new List<string>();
	}
}
