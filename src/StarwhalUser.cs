using UnityAOT;
using UnityEngine;
using Users;

public static class StarwhalUser
{
    public static bool IsSignedIn
    {
        get
        {
            // Always false, whatever the platform state.
            return false;
        }
    }

    // Userinfo
    public static bool IsOnline()
    {        
        return SteamUser.IsOnline(); 
    }

    public static string GetUsername(ulong userID)
    {
        return SteamUser.GetUserNickname(userID);
    }
}
