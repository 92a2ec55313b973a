public static class Globals
{
	public static int level;
	public static bool loadingFrontScreen;
	public static bool introCameraView;
	public static bool musicEnabled = true;
	public static bool paused;

	public static void unpause(bool unpaused)
	{
		paused = !unpaused;
	}

	// The values of one race go back to their start for the next.
	public static void resetValues()
	{
		introCameraView = false;
		paused = false;
	}
}
