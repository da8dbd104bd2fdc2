using System;

namespace Heal
{
	public static class MathHelper
	{
		public const float PI = (float)Math.PI;
	}

	public static class Tool
	{
		public static double DegreeToRadian(double degree)
		{
			return degree * Math.PI / 180.0;
		}
	}

	public static class FloatExtension
	{
		public static float ToRadian(this float degree)
		{
			return degree * MathHelper.PI / 180.0f;
		}
	}
}
