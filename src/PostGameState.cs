/// <summary>The state after a match's score screens.</summary>
public class PostGameState : BaseScreen
{
}
