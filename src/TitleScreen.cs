/// <summary>
/// The screen ScreenManager enters first, after it has collected its states.
/// </summary>
public class TitleScreen : BaseScreen
{
}
