// The host's part: builds the first scene in code as the scene file would, runs a few seconds of frames and prints the log.
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		EngineHost.NewScene();

		var leaderboards = EngineHost.Create<LeaderboardManager>(active: false);
		EngineHost.SetField(leaderboards, "_SteamLeaderboard", EngineHost.Create<LeaderboardBase>("SteamLeaderboard"));
		EngineHost.SetField(leaderboards, "_PSLeaderboard", EngineHost.Create<PSLeaderboard>());
		EngineHost.SetField(leaderboards, "_XBOLeaderboard", EngineHost.Create<XboxOneLeaderboard>());
		leaderboards.gameObject.SetActive(true);

		EngineHost.Create<GameStart>();
		EngineHost.RunFrame();

		if (PlatformController.GetCurrentPlatform() == CustomRuntimePlatforms.XBox)
		{
			// A person at the console signs in.
			Users.UsersManager.SignIn(1);
		}

		EngineHost.RunSeconds(3);
		Debug.Log("Started on " + PlatformController.GetCurrentPlatform() + "; saved settings loaded: " + (UserSaving.GameSaveData != null));
		return 0;
	}
}
