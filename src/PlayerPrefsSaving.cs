/*
 * Keeps settings and high scores as separate PlayerPrefs keys, with booleans going through
 * PlayerPrefsX. Save writes each SaveData field and then raises OnSaved. Load builds a new
 * SaveData from the keys, using a default for any missing key, and hands it only to OnLoaded
 * subscribers. Delete wipes all PlayerPrefs and raises OnDeleted. Ghost saving does nothing here.
 */
using System.Collections.Generic;

public class PlayerPrefsSaving : IUserSaving
{

	public event System.Action<SaveData> OnLoaded;

	public event System.Action OnSaved;
	public event System.Action OnDeleted;


	public void Initialize()
	{
	}

	public void Update() { }

    public void InitializeUser(int UserID)
    {

    }
    
	public void Save(SaveData saveData)
	{
		PlayerPrefsX.SetBool("AllowPause", saveData.AllowPause);
		PlayerPrefsX.SetBool("AllowSlowmo", saveData.AllowSlowmo);
		PlayerPrefsX.SetBool("AllowCameraShake", saveData.AllowCameraShake);
		PlayerPrefsX.SetBool("AllowScreenEffects", saveData.AllowScreenEffects);
		PlayerPrefsX.SetBool("AllowGhosts", saveData.AllowGhosts);
        PlayerPrefsX.SetBool("IsFullScreen", saveData.IsFullScreen);
        PlayerPrefsX.SetBool("EnableXInput", saveData.EnableXInput);

		UnityEngine.PlayerPrefs.SetInt("InGameGUILayout", saveData.InGameGUILayout);

		UnityEngine.PlayerPrefs.SetFloat("MusicVolume", saveData.MusicVolume);
		UnityEngine.PlayerPrefs.SetFloat("SFXVolume", saveData.SFXVolume);

		UnityEngine.PlayerPrefs.SetInt("DisplayLanguage", (int)saveData.Language);

		UnityEngine.PlayerPrefs.SetFloat("GhostAlpha", saveData.GhostAlpha);

		// Each score is stored under its level's system name after multiplying the value by 0.001,
		// so 12345 is stored as 12.345. The level's version goes under systemName + "_version".
		foreach (var score in saveData.HighScores)
		{
			var levelData = ChallengeLevelManager.GetLevelFromID(score.Key);
			UnityEngine.PlayerPrefs.SetFloat(levelData.systemName, score.Value * 0.001f);
			UnityEngine.PlayerPrefs.SetInt(levelData.systemName + "_version", levelData.version);
		}
		if (OnSaved != null)
			OnSaved();
	}

	public void Load()
	{
		// Load starts from a fresh SaveData, and each key read below has its own fallback for when
		// it was never saved.
		var loadedData = new SaveData();

		loadedData.AllowPause = PlayerPrefsX.GetBool("AllowPause", true);
		loadedData.AllowSlowmo = PlayerPrefsX.GetBool("AllowSlowmo", true);
		loadedData.AllowCameraShake = PlayerPrefsX.GetBool("AllowCameraShake", true);
		loadedData.AllowScreenEffects = PlayerPrefsX.GetBool("AllowScreenEffects", true);
		loadedData.AllowGhosts = PlayerPrefsX.GetBool("AllowGhosts", true);
        loadedData.IsFullScreen = PlayerPrefsX.GetBool("IsFullScreen", true);
        loadedData.EnableXInput = PlayerPrefsX.GetBool("EnableXInput", false);

		loadedData.InGameGUILayout = UnityEngine.PlayerPrefs.GetInt("InGameGUILayout", 0);

		loadedData.MusicVolume = UnityEngine.PlayerPrefs.GetFloat("MusicVolume", 1);
		loadedData.SFXVolume = UnityEngine.PlayerPrefs.GetFloat("SFXVolume", 1);

		loadedData.Language = (InterfaceLanguage)UnityEngine.PlayerPrefs.GetInt("DisplayLanguage", (int)InterfaceLanguage.English);

		loadedData.GhostAlpha = UnityEngine.PlayerPrefs.GetFloat("GhostAlpha", 0.3f);

		// Load reverses the scaling: a stored 12.345 becomes Round(12345.0) = 12345. A level with
		// no stored score reads -1 and becomes -1000, and its version becomes -1. Dictionary.Add
		// throws if two system names resolve to the same level id.
		foreach (string systemName in ChallengeLevelManager.GetAllLevelSystemNames())
		{
			var levelData = ChallengeLevelManager.GetLevelFromSysName(systemName);
			loadedData.HighScores.Add(levelData.id, (int)System.Math.Round(UnityEngine.PlayerPrefs.GetFloat(systemName, -1) * 1000f));
			loadedData.LevelVersions.Add(levelData.id, UnityEngine.PlayerPrefs.GetInt(systemName + "_version", -1));
		}

		// The loaded data is never returned, so it is lost if nothing subscribes to OnLoaded.
		if (OnLoaded != null)
			OnLoaded(loadedData);
	}
	
	public void Delete()
	{
		ResetSave();
		if (OnDeleted != null)
			OnDeleted();
	}

	/// <summary>
	/// Ghosts are not kept in PlayerPrefs: SaveGhost does nothing and LoadGhost always returns an
	/// empty list.
	/// </summary>
	public virtual void SaveGhost( int levelID, byte[] ghostData, SaveData newSave = null )
	{
		
	}

	public virtual List<GhostData> LoadGhost( int levelID )
	{
		return new List<GhostData>();
	}
	
	public bool DoesSaveExist()
	{
		//We'll use PlayerPrefs, so yes, it always exists.
		return true;
	}

	public void ResetSave()
	{
		// DeleteAll removes every PlayerPrefs key in the game, not only the keys written by Save.
		UnityEngine.PlayerPrefs.DeleteAll();
    }
}
