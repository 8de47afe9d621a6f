/// <summary>
/// The Xbox One leaderboard service.
/// </summary>
public class XboxOneLeaderboard : LeaderboardBase
{
}
