/// <summary>
/// The current MatchTypeBase, null until some code sets it.
/// </summary>
public static class MatchTypeController
{
	public static MatchTypeBase CurrentMatchType { get; set; }
}
