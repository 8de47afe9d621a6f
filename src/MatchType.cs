/// <summary>
/// An enum with no declared members, so it holds only zero.
/// </summary>
public enum MatchType
{
}
