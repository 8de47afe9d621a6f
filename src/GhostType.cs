/// <summary>
/// The kind a stored GhostData carries; it has a single value.
/// </summary>
public enum GhostType
{
	Me
}
