// Raised by buttons, cleared by whoever acts on them.
public static class UniversalInput
{
	public static bool PauseKey;
	public static bool ResetKey;
}
