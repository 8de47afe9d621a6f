using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>A console saver's base: the save as bytes.</summary>
public class SystemSaving
{
	protected byte[] WriteToBuffer(SaveData data)
	{
		return JsonSerializer.SerializeToUtf8Bytes(data, SaveData.Json);
	}

	protected SaveData ReadFromBuffer(byte[] buffer)
	{
		return JsonSerializer.Deserialize<SaveData>(buffer, SaveData.Json);
	}

	protected void SetData(SaveData data, Action<SaveData> loadedCallback)
	{
		if (loadedCallback != null)
			loadedCallback(data);
	}

	protected void SavingLog(string message)
	{
		Debug.Log("[Saving] " + message);
	}

	/// <summary>The game's save's ghosts of that level: SaveGhost stores them there.</summary>
	public List<GhostData> LoadGhost(int levelID)
	{
		return UserSaving.GameSaveData.Ghosts.FindAll(ghost => ghost.levelID == levelID);
	}
}
