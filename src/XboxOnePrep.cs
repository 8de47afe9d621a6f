/*
 * Sets up the Xbox plugins when the object wakes: storage, plugin logging, users, data platform
 * and the event manager. It also hooks the user, online-state and presence events. The static
 * ActiveUserID drives per-user setup: setting it to any id other than -1 loads that user's save
 * data, leaderboard, achievements and a "menu" presence. A users-changed event can make the added
 * user active, and the last user signing out resets the id to -1. Presence is set asynchronously,
 * and its result is only logged.
 */
using System;
using DataPlatform;
using Storage;
using UnityAOT;
using UnityEngine;
using Users;
using ConsoleUtils;
using UnityPluginLog;
using TextSystems;

public class XboxOnePrep : MonoBehaviour
{
    private bool haveRequestedSignIn = false;
    public static ConsoleUtils.XboxOneOnlineState OnlineState; 
    public static Guid GameSessionId = Guid.NewGuid();
    /// <summary>
    /// -1 means there is no active user. StarwhalUser's Xbox sign-in check depends on this value.
    /// </summary>
    private static int activeUserID = -1;

    public static int ActiveUserID //after we have initialized things, this is the active user.
    {
        get {return activeUserID; }
        // Every assignment other than -1 reloads the user settings, even when the id has not
        // changed.
        set 
        {
            activeUserID = value;
            Debug.Log("setting active user ID to " + activeUserID);

            if (activeUserID != -1)
                LoadActiveUserSettings();
        }
    }

    private void Awake()
    {
        Debug.Log("***XboxOnePrep*** Starting up Xbox PluginLogManager, UsersManager, StorageManager");
        StorageManager.Create();
        PluginLogManager.Create(string.Empty);
        PluginLogManager.OnLog += OnLog;
        UsersManager.Create(0);

        ConsoleUtilsManager.OnOnlineStateChanged += ConsoleUtilsManager_OnOnlineStateChanged;
        UsersManager.OnUserSignIn += UsersManager_OnUserSignIn;
        UsersManager.OnUserSignOut += UsersManager_OnUserSignOut;
        UsersManager.OnSignInComplete += UsersManager_OnSignInComplete;
        UsersManager.OnUsersChanged += UsersManager_OnUsersChanged;
        UsersManager.OnControllerPairingChanged += UsersManager_OnControllerPairingChanged;
        TextSystemsManager.OnPresenceSet += OnPresenceSet;

        // This is only the starting value. Later changes arrive through
        // ConsoleUtilsManager_OnOnlineStateChanged.
        OnlineState = ConsoleUtilsManager.GetOnlineState();
        Debug.Log("setting online state to " + OnlineState);
        DataPlatformPlugin.InitializePlugin(0);
        EventManager.Create("G:\\Data\\StreamingAssets\\Starwhal.man");
    }

    void UsersManager_OnControllerPairingChanged(string controllerType, ulong controllerId, User previousUser, User user)
    {
    }

    void OnPresenceSet(bool setOk, int resultCode)
    {
        OnScreenLog.Add("Presence: [" + (setOk ? "Ok" : "Failed") + "] resultCode: [" + resultCode + "]");
    }

    void OnLog(LogChannels channels, string message)
    {
        // Only Dashboard and GameRuntime messages are logged. Other channels are dropped.
        if (channels == LogChannels.Dashboard || channels == LogChannels.GameRuntime) 
        {
            Debug.Log("***XboxOnePrep*** We got an Xbox error: " + message);
        }
    }

    void UsersManager_OnUsersChanged(int id, bool wasAdded)
    {
        Debug.Log("***XBOX ONE PREP*** Got user changed with id " + id + ". Was added? " + wasAdded + ". We now have " + UsersManager.Users.Count + " users");
        // With one user, an added user's id becomes the active user; a removed user's never does.
        if (wasAdded && UsersManager.Users.Count <= 1)
        {
            ActiveUserID = id;
        }
    }

    void UsersManager_OnSignInComplete(int resultType, int userId)
    {
        Debug.Log("***XBOX ONE PREP*** Got sign in complete with result " + resultType + " and user - " + userId);
    }

    void UsersManager_OnUserSignOut(int id)
    {
        Debug.Log("***XBOX ONE PREP*** Got user signed out - " + id);

        // The id is reset only when no users remain. If a sign-out leaves other users, the active
        // id stays as it is.
        if (UsersManager.Users.Count == 0)
        {
            ActiveUserID = -1;
        }
    }

    void UsersManager_OnUserSignIn(int id)
    {
        Debug.Log("***XBOX ONE PREP*** Got user signed in - " + id + ". There are now currently " + UsersManager.Users.Count + " users");
    }

    /// <summary>
    /// Reads the activeUserID field directly. The steps run in this order: save data, leaderboard,
    /// achievements, then presence.
    /// </summary>
    public static void LoadActiveUserSettings()
    {
        Debug.Log("got command to load a new active user for user id: " + activeUserID);
        UserSaving.InitializeUser(activeUserID);
        Leaderboard.SetLeaderboardUser(activeUserID);
        AchievementsController.SetAchievementUser(activeUserID);
        SetPresence("menu", activeUserID);
    }

    private static void OnPresenceDataSet(UnityPlugin.AsyncStatus status, ActionAsyncOp op)
    {
        if (!op.Success)
        {
            // The failure result is printed in hex.
            Debug.Log("Failed to set presence string return code: [0x" + op.Result.ToString("X") + "]");
        }
        else
        {
            Debug.Log("Attempt to set presence string succeeded. Remember rendering this presence string can still fail if require statistics are not defined.");
        }
    }

    private void ConsoleUtilsManager_OnOnlineStateChanged(XboxOneOnlineState state)
    {
        OnlineState = state;
    }

    public static void SetPresence(string presenceString, int userID = -1) //it'll use -1 to get the current user
    {
        // If there is still no active user, -1 is passed on to the presence service.
        if (userID == -1)
            userID = ActiveUserID;

        PresenceData data = PresenceService.CreatePresenceData(ConsoleUtilsManager.PrimaryServiceConfigId(), presenceString, null);
        // Returns before the service answers. OnPresenceDataSet logs the outcome later.
        PresenceService.SetPresenceAsync(userID, true, data, OnPresenceDataSet);
        Debug.Log("setting presence for user id" + userID + " to " + presenceString);
    }
}
