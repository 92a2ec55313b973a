/// <summary>
/// Adds nothing to BaseScreen: shown and hidden by inherited methods.
/// </summary>
public class StartScreen : BaseScreen
{
}
