namespace MivirenLabs
{
	public static class IntExtensions
	{
		// A value past either end wraps to the other end.
		public static int GetCount(this int value, int min, int max)
		{
			if (value > max) return min;
			if (value < min) return max;
			return value;
		}
	}

	public class AdSuccessMessage
	{
		public bool WasAdSkipped;
	}

	public class AdErroMessage
	{
	}
}
