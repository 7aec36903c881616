using MessagePack;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>
	/// Random numbers drawn from a seed kept in the state, so that client and server draw the same.
	/// </summary>
	public class RandomModule : SharedLogicModule<RandomModuleState>
	{
		public int RandomInt(int max)
		{
			return RandomInt(0, max);
		}

		public int RandomInt(int min, int max)
		{
			State.Seed = unchecked(State.Seed * 6364136223846793005L + 1442695040888963407L);
			var value = (int) ((ulong) State.Seed >> 33);
			return max <= min ? min : min + value % (max - min);
		}
	}

	[MessagePackObject]
	public class RandomModuleState
	{
		[Key(0)] public long Seed = 1;
	}
}
