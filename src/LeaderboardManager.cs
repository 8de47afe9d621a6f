using UnityEngine;

public class LeaderboardManager : MonoBehaviour
{
    /// <summary>
    /// Typed as the base class, unlike the two console fields, and used for every platform that is
    /// neither PS4 nor XBox.
    /// </summary>
    [SerializeField] private LeaderboardBase _SteamLeaderboard = null;
    [SerializeField] private PSLeaderboard _PSLeaderboard = null;
    [SerializeField] private XboxOneLeaderboard _XBOLeaderboard = null;

    private void Awake()
    {
        CustomRuntimePlatforms platform = PlatformController.GetCurrentPlatform();
        // Runs in Awake so that exactly one platform board is handed to Leaderboard before any
        // Start method in the scene runs.
        Leaderboard.Initialize(platform == CustomRuntimePlatforms.PS4 ? _PSLeaderboard
            : platform == CustomRuntimePlatforms.XBox ? _XBOLeaderboard : _SteamLeaderboard);
    }
}
