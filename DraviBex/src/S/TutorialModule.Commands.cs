/*
 * Argument records of the TutorialModule commands; only SetStep carries a value, a TutorialStep
 * from the global namespace.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class TutorialModule_NextStep
	{
	}

	[MessagePackObject()]
	public class TutorialModule_SetStep
	{
		[Key(1)]
		public global::TutorialStep step { get; set; }
	}

	[MessagePackObject()]
	public class TutorialModule_SetTutorialMissionFinished
	{
	}
}
