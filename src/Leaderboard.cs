/// <summary>
/// The game's way to the current platform's leaderboard service.
/// </summary>
public static class Leaderboard
{
    public static LeaderboardBase Service { get; private set; }

    public static void Initialize(LeaderboardBase service)
    {
        Service = service;
    }

    public static void SetLeaderboardUser(int userID)
    {
        // A scene may have no leaderboard service.
        if (Service != null)
            Service.UserID = userID;
    }
}
