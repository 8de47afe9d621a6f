using UnityEngine;

public class LeaderboardManager : MonoBehaviour
{
    [SerializeField] private LeaderboardBase _SteamLeaderboard = null;
    [SerializeField] private PSLeaderboard _PSLeaderboard = null;
    [SerializeField] private XboxOneLeaderboard _XBOLeaderboard = null;

    private void Awake()
    {
        // Runs in Awake so the service is set before any Start.
        Leaderboard.Initialize(_SteamLeaderboard);
    }
}
