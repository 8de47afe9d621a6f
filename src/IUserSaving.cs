/*
 * The calls UserSaving makes on a platform's saver. Loaded data arrives through OnLoaded rather
 * than as a return value from Load.
 */
using System.Collections.Generic;

/// <summary>A platform's saver, as UserSaving drives it.</summary>
public interface IUserSaving
{
	event Action<SaveData> OnLoaded;
	event Action OnSaved;

	void Initialize();
	void Update();
	void InitializeUser(int UserID);
	void Save(SaveData saveData);
	void Load();
	void Delete();
	void SaveGhost(int levelID, byte[] ghostData, SaveData newSave);
	List<GhostData> LoadGhost(int levelID);
	bool DoesSaveExist();
}
