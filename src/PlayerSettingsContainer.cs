/// <summary>
/// Whether players are grouped into teams; false by default.
/// </summary>
public static class PlayerSettingsContainer
{
    public static bool IsInTeamMode;
}
