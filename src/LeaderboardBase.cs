using UnityEngine;

/// <summary>
/// A platform's leaderboard service; scores go to its user.
/// </summary>
public class LeaderboardBase : MonoBehaviour
{
    public int UserID { get; set; } = -1;
}
