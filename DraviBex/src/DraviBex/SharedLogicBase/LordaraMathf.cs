using System;

namespace DraviBex.SharedLogicBase
{
	/// <summary>The engine-free maths that shared logic uses.</summary>
	public static class LordaraMathf
	{
		public static float Min(float a, float b)
		{
			return Math.Min(a, b);
		}

		public static int RoundToInt(float value)
		{
			return (int) Math.Round(value, MidpointRounding.ToEven);
		}
	}
}
