/// <summary>
/// The match options picked on the menus.
/// </summary>
public static class MatchOptions
{
    public static int GameLives;
    public static int Rounds;
    public static int ScoreToWin;
    public static int GameTimeOption;

    public static bool HasRounds
    {
        get { return Rounds > 1; }
    }
}
