/// <summary>
/// The game's achievements, mapped to each platform's IDs by AchievementMapper.
/// </summary>
public enum AchievementName
{
}
