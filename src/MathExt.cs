/*
 * Formats race times as minutes and zero-padded seconds with two decimals.
 */
using System.Globalization;

public static class MathExt
{
	// "m:ss.ff": 95.5 gives "1:35.50".
	public static string formatTime(float seconds)
	{
		return string.Format(CultureInfo.InvariantCulture, "{0}:{1:00.00}", (int)seconds / 60, seconds % 60);
	}
}
