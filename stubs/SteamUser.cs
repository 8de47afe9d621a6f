// Stand-in for the Steam user service: the logged-on state and players' names, both set by the host.
using System.Collections.Generic;

public static class SteamUser
{
	public static bool LoggedOn;
	public static readonly Dictionary<ulong, string> Names = new Dictionary<ulong, string>();

	public static bool IsOnline()
	{
		return LoggedOn;
	}

	public static string GetUserNickname(ulong userID)
	{
		string name;
		return Names.TryGetValue(userID, out name) ? name : string.Empty;
	}
}
