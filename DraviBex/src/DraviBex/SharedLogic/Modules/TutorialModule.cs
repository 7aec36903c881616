/*
 * Tracks the tutorial step and two completion flags. NextStep moves one step forward and stops at
 * Finished, which relies on the enum's numeric order, while SetStep writes any step directly. The
 * first-battle flag is set through a public method that has no command attribute.
 */
using MessagePack;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	public class TutorialModule : SharedLogicModule<TutorialModuleState>
	{
		public TutorialStep CurrentStep => State.Step;

		public bool FirstBattleFinished => State.FirstBattleFinished;

		public bool TutorialMissionFinished => State.TutorialMissionFinished;

		public void SetFirstBattleFinished()
		{
			State.FirstBattleFinished = true;
		}

		[SharedCommand]
		internal void NextStep()
		{
			if (State.Step < TutorialStep.Finished)
				State.Step++;
		}

		[SharedCommand]
		internal void SetStep(TutorialStep step)
		{
			State.Step = step;
		}

		[SharedCommand]
		internal void SetTutorialMissionFinished()
		{
			State.TutorialMissionFinished = true;
		}
	}

	[MessagePackObject]
	public class TutorialModuleState
	{
		[Key(0)] public TutorialStep Step;
		[Key(1)] public bool FirstBattleFinished;
		[Key(2)] public bool TutorialMissionFinished;
	}
}
