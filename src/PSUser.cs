/*
 * Handles PSN sign-in and caches the signed-in user's profile. Awake subscribes to the User
 * events, and OnDestroy removes the same handlers. The static SignIn starts sign-in. A signed-in
 * event then starts a coroutine that waits until the profile service is free and requests the
 * profile. When the profile arrives, it is stored in a static field. Errors are only logged.
 */
using System.Collections;
using Sony.NP;

public class PSUser: UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Null until the first profile arrives. Each later profile overwrites it, and sign-out does
    /// not clear it.
    /// </summary>
    private static User.UserProfile cachedUserProfile;
    public static User.UserProfile CachedUserProfile
    {
        get
        {
            return cachedUserProfile;
        }
    }

    public static System.Action OnUnderageAccountSignedIn;

	// Use this for initialization
	private void Awake()
    {
        PSUserLog("Beginning PS4User");

        User.OnSignedIn += OnSignedIn;
        User.OnSignedOut += OnSignedOut;
        User.OnSignInError += OnSignInError;
        User.OnGotUserProfile += OnGotUserProfile;
        User.OnUserProfileError += OnUserProfileError;
    }

    /// <summary>
    /// The User events are static, so without this they would keep calling handlers on a destroyed
    /// object.
    /// </summary>
    private void OnDestroy()
    {
        User.OnSignedIn -= OnSignedIn;
        User.OnSignedOut -= OnSignedOut;
        User.OnSignInError -= OnSignInError;
        User.OnGotUserProfile -= OnGotUserProfile;
        User.OnUserProfileError -= OnUserProfileError;
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {

    }

    void OnSignedIn(Messages.PluginMessage msg)
    {
        PSUserLog("got OnSignedIn event");
        StartCoroutine(GetUserProfile());
    }

    void OnSignedOut(Messages.PluginMessage msg)
    {
        PSUserLog("got OnSignedOut event");
    }

    void OnSignInError(Messages.PluginMessage msg)
    {
        PSUserLog("Got sign in error...");

        ResultCode lastError;
        User.GetLastSignInError(out lastError);

        // The SCE error code is printed as eight hex digits.
        PSUserLog(lastError.className + ": " + lastError.lastError + ", sce error 0x" + lastError.lastErrorSCE.ToString("X8"));
    }
    
    private IEnumerator GetUserProfile()
    {
        PSUserLog("in GetUserProfile");
        // Checks once per frame until the profile service is no longer busy.
        while (User.IsUserProfileBusy)
        {
            yield return null;
        }
        // This only sends the request. The "completed" log below means the request was sent, not
        // that a profile arrived.
        User.RequestUserProfile();
        // On success this will generate an OnGotUserProfile event or call back.
        PSUserLog("completed GetUserProfile");
    }


    void OnGotUserProfile(Messages.PluginMessage msg)
    {
        PSUserLog("in OnGotUserProfile");
        cachedUserProfile = User.GetProfile();
    }

    public static void SignIn()
    {
        PSUserLog("Begin sign in.");

        ErrorCode result = User.SignIn();        
        if (result != ErrorCode.SCE_OK)
        {
            PSUserLog("Error w/ SignIn(): " + result.ToString());
        }
    }

    void OnUserProfileError(Messages.PluginMessage msg)
    {
        PSUserLog("in OnUserProfileError");

        ResultCode lastError;
        User.GetLastUserProfileError(out lastError);

        UnityEngine.Debug.Log("OnUserProfileError: " + lastError.className + ": " + lastError.lastError + ", sce error: " + lastError.lastErrorSCE.ToString("X8"));
    }

    private static void PSUserLog(string message)
    {
        UnityEngine.Debug.Log("*PSUser* " + message);
    }

    public static bool SignedIntoPSN(int userID)
    {
        PSUserLog("in SignedIntoPSN");
        byte[] userPortrait;

        int signIn = User.GetUserSigninStatus(userID, out userPortrait);
        PSUserLog("Checking PSN sign-in status: " + signIn);

        // Only a status of 2 counts as signed in. Every other value returns false.
        return signIn == 2;
    }
}
