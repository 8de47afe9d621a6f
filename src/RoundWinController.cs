/// <summary>The match's scores per player index, set by the match.</summary>
public static class RoundWinController
{
	public static int[] PrimaryScores = new int[4];
	public static int[] SecondaryScores = new int[4];
	public static int[] RoundsWon = new int[4];

	public static int GetPrimaryScore(int playerIndex) { return PrimaryScores[playerIndex]; }
	public static int GetSecondaryScore(int playerIndex) { return SecondaryScores[playerIndex]; }
	public static int GetRoundsWon(int playerIndex) { return RoundsWon[playerIndex]; }
}
