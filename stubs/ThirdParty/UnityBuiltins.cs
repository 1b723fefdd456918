// Stand-in for the UnityScript runtime: UnityScript.Lang.UnityBuiltins.parseInt / parseFloat (invariant culture).
using System;
using System.Globalization;

namespace UnityScript.Lang
{
	public class UnityBuiltins
	{
		// "12.7" gives 12; text that is not a number gives 0.
		public static int parseInt(string value)
		{
			int i;
			if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
				return i;
			double d;
			if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				return (int)d;
			return 0;
		}

		// Text that is not a number gives 0.
		public static float parseFloat(string value)
		{
			float f;
			return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
		}
	}
}
