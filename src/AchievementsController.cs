/// <summary>
/// Awards the game's achievements to one user.
/// </summary>
public static class AchievementsController
{
    public static int AchievementUser { get; private set; } = -1;

    public static void SetAchievementUser(int userID)
    {
        AchievementUser = userID;
    }
}
