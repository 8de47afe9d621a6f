using UnityEngine;

/// <summary>The game's save: the platform's saver, and the data it loaded.</summary>
public static class UserSaving
{
	public static SaveData GameSaveData { get; private set; }
	public static IUserSaving Saver { get; private set; }

	/// <summary>Starts from defaults (a first start has no save), picks the platform's saver and loads.</summary>
	public static void Initialize()
	{
		OnLoaded(new SaveData());
		if (PlatformController.GetCurrentPlatform() == CustomRuntimePlatforms.PS4)
			Saver = new PS4UserSaving();
		else
			Saver = new PlayerPrefsSaving();
		Saver.OnLoaded += OnLoaded;
		Saver.OnSaved += () => Debug.Log("Game saved");
		PS4UserSaving.ResetUserSave -= OnResetUserSave;
		PS4UserSaving.ResetUserSave += OnResetUserSave;
		Saver.Initialize();
		Saver.Load();
	}

	public static void Update()
	{
		Saver.Update();
	}

	public static void Save()
	{
		Saver.Save(GameSaveData);
	}

	public static void InitializeUser(int userID)
	{
		Saver.InitializeUser(userID);
	}

	private static void OnLoaded(SaveData data)
	{
		GameSaveData = data;
		ChallengeScoreController scores = ChallengeScoreController.Instance;
		scores.Initialize();
		scores.CacheChallengeModeTimes();
	}

	/// <summary>A damaged save is deleted; the saver then writes defaults and loads them.</summary>
	private static void OnResetUserSave()
	{
		Saver.Delete();
	}
}
