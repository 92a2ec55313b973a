/// <summary>
/// A screen with only BaseScreen's show and hide behaviour.
/// </summary>
public class ReadyScreen : BaseScreen
{
}
