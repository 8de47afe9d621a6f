/// <summary>
/// Takes the states among its children, inactive ones too, and enters the title screen.
/// </summary>
public class ScreenManager : BaseStateManager
{
	protected override void Start()
	{
		SetStates(GetComponentsInChildren<BaseState>(true));
		ChangeState<TitleScreen>();
	}
}
