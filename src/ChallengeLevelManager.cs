/*
 * Reads ChallengeLevels.xml from streaming assets on the first request, under a Levels root, and
 * caches the array. Every lookup by id or system name searches that cached array, and
 * CurrentLevelInformation is set by other code.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>The challenge levels, read once from the shipped levels file.</summary>
public static class ChallengeLevelManager
{
	private static ChallengeLevelStoredData[] levels;

	public static ChallengeLevelStoredData CurrentLevelInformation { get; set; }

	public static ChallengeLevelStoredData[] GetAllLevels()
	{
		// Only the first call reads and parses the file; later calls return the same array.
		if (levels == null)
		{
			using (FileStream file = File.OpenRead(Path.Combine(Application.streamingAssetsPath, "ChallengeLevels.xml")))
				levels = (ChallengeLevelStoredData[])new XmlSerializer(typeof(ChallengeLevelStoredData[]), new XmlRootAttribute("Levels")).Deserialize(file);
		}
		return levels;
	}

	public static string[] GetAllLevelSystemNames()
	{
		return GetAllLevels().Select(level => level.systemName).ToArray();
	}

	public static ChallengeLevelStoredData GetLevelFromID(int id)
	{
		// FirstOrDefault gives null when no level has that id.
		return GetAllLevels().FirstOrDefault(level => level.id == id);
	}

	public static ChallengeLevelStoredData GetLevelFromSysName(string systemName)
	{
		return GetAllLevels().FirstOrDefault(level => level.systemName == systemName);
	}

	public static int GetCurrentLevelID()
	{
		// Throws unless CurrentLevelInformation has been set first.
		return CurrentLevelInformation.id;
	}
}
