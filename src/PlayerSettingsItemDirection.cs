/// <summary>
/// A direction for a player settings item: left, right or none.
/// </summary>
public enum PlayerSettingsItemDirection
{
    Left,
    Right,
    None
}
