/// <summary>
/// The PS4 leaderboard service.
/// </summary>
public class PSLeaderboard : LeaderboardBase
{
}
