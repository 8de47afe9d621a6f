/*
 * Answers user questions across platforms. IsSignedIn picks its check by the current platform,
 * while IsOnline and GetUsername always ask Steam.
 */
using UnityAOT;
using UnityEngine;
using Users;

public static class StarwhalUser
{
    public static bool IsSignedIn
    {
        get
        {
            switch (PlatformController.GetCurrentPlatform())
            {
                // On Xbox, a user counts as signed in whenever XboxOnePrep holds an active user id
                // other than -1.
                case CustomRuntimePlatforms.XBox: return XboxOnePrep.ActiveUserID != -1;
                case CustomRuntimePlatforms.PS4: return Sony.NP.User.IsSignedIn;
                default: return SteamUser.IsOnline();
            }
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
