using System.Collections.Generic;
using UnityEngine;
using ConsoleUtils;

/*
 * Initial setup and data storage for mapping the internal achievement enum to platform IDs.
 * Each platform has its own AchievementMapper, which just has a platform and a list of mappings of
 * achievements.
 */

[System.Serializable] //this allows us to view the properties of the mapping in the inspector
public class AchievementIDMapping
{
    public AchievementName achievement;
    /// <summary>
    /// The value is not validated here; each consumer reads it in its own way.
    /// </summary>
    public int achievementID; //either the index or the string as an int... (parsed by the consumer rather than checked here)
}

public class AchievementMapper: MonoBehaviour
{
    [SerializeField]
    private CustomRuntimePlatforms platform;

    [SerializeField]
    private List<AchievementIDMapping> achievementIDs;

    public CustomRuntimePlatforms Platform { get { return platform; } }
    /// <summary>
    /// Each read copies the list into a new array.
    /// </summary>
    public AchievementIDMapping[] AchievementIDs { get { return achievementIDs.ToArray(); } }
}
