using System.Collections.Generic;

public static class PlayerManager
{
	/// <summary>The match's players, set by the match.</summary>
	public static List<Player> ActiveAndDefeatedPlayers = new List<Player>();
}
