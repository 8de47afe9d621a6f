using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>A console saver's base: the save as bytes, and the loaded save.</summary>
public class SystemSaving
{
	private SaveData loadedData = new SaveData();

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
		loadedData = data;
		if (loadedCallback != null)
			loadedCallback(data);
	}

	protected void SavingLog(string message)
	{
		Debug.Log("[Saving] " + message);
	}

	/// <summary>The loaded save's ghosts of that level.</summary>
	public List<GhostData> LoadGhost(int levelID)
	{
		return loadedData.Ghosts.FindAll(ghost => ghost.levelID == levelID);
	}
}
