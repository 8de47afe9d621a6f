/// <summary>
/// A menu screen: a state of the ScreenManager.
/// </summary>
public class BaseScreen : BaseState
{
}
