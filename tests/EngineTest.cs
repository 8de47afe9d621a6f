using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, cleared PlayerPrefs and devices with no one signed in.
/// </summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		XboxOnePrep.ActiveUserID = -1;
		EngineHost.NewScene();
		PlayerPrefs.DeleteAll();
		SteamUser.LoggedOn = false;
		SteamUser.Names.Clear();
		Sony.NP.Main.ResetDevice();
		Sony.PS4.SavedGame.Main.ResetDevice();
		Users.UsersManager.ResetDevice();
		ProcessLifetime.ResetDevice();
	}

	/// <summary>Runs as the given platform, the editor's way: a PlatformController set in the scene.</summary>
	protected static void UsePlatform(CustomRuntimePlatforms platform)
	{
		Application.isEditor = true;
		Debug.isDebugBuild = true;
		var controller = EngineHost.Create<PlatformController>(active: false);
		EngineHost.SetField(controller, "_DebugPlatform", platform);
		controller.gameObject.SetActive(true);
	}
}
