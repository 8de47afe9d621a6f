// Stand-in for the Xbox One plugins: users, console utils, presence, storage, plugin log, text systems.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace UnityPlugin
{
    public enum AsyncStatus { Completed, Error }
}

namespace UnityAOT
{
    public class ActionAsyncOp
    {
        public bool Success;
        public uint Result;
    }
}

namespace Storage
{
    public static class StorageManager
    {
        public static void Create() { }
    }
}

namespace UnityPluginLog
{
    public enum LogChannels { Plugin, Dashboard, GameRuntime }

    public static class PluginLogManager
    {
        public static Action<LogChannels, string> OnLog;
        public static void Create(string logPath) { }
        /// <summary>Host: the plugin writes a log line.</summary>
        public static void Log(LogChannels channels, string message) => OnLog?.Invoke(channels, message);
    }
}

namespace TextSystems
{
    public static class TextSystemsManager
    {
        public static Action<bool, int> OnPresenceSet;
    }
}

namespace ConsoleUtils
{
    public enum XboxOneOnlineState { Online, Offline }

    public static class ConsoleUtilsManager
    {
        static XboxOneOnlineState state;
        public static Action<XboxOneOnlineState> OnOnlineStateChanged;
        public static XboxOneOnlineState GetOnlineState() => state;
        public static string PrimaryServiceConfigId() => "00000000-0000-0000-0000-000000000001";

        /// <summary>Host: the console's network goes on or off line.</summary>
        public static void SetOnlineState(XboxOneOnlineState s)
        {
            state = s;
            OnOnlineStateChanged?.Invoke(s);
        }
    }
}

namespace DataPlatform
{
    using UnityAOT;
    using UnityPlugin;

    public static class DataPlatformPlugin
    {
        public static void InitializePlugin(int flags) { }
    }

    public static class EventManager
    {
        public static void Create(string manifestPath) { }
    }

    public class PresenceData
    {
        public string PresenceId;
    }

    public static class PresenceService
    {
        internal static readonly Dictionary<int, string> Presence = new Dictionary<int, string>();

        public static PresenceData CreatePresenceData(string serviceConfigId, string presenceId, string[] tokens) =>
            new PresenceData { PresenceId = presenceId };

        /// <summary>Keeps the presence of a signed-in user; answers through done and TextSystemsManager.OnPresenceSet.</summary>
        public static void SetPresenceAsync(int userId, bool isUserActive, PresenceData data, Action<AsyncStatus, ActionAsyncOp> done)
        {
            bool ok = Users.UsersManager.Users.Exists(u => u.Id == userId);
            if (ok) Presence[userId] = data.PresenceId;
            var op = new ActionAsyncOp { Success = ok, Result = ok ? 0 : Users.UsersManager.NoSuchUser };
            done(ok ? AsyncStatus.Completed : AsyncStatus.Error, op);
            TextSystems.TextSystemsManager.OnPresenceSet?.Invoke(ok, (int)op.Result);
        }

        /// <summary>Host: the presence kept for a user, or null.</summary>
        public static string GetPresence(int userId) => Presence.TryGetValue(userId, out var p) ? p : null;
    }
}

namespace Users
{
    public class User
    {
        public int Id;
        /// <summary>The user's picture: a native texture of PictureSize square, 4 bytes a pixel.</summary>
        public IntPtr Picture;
    }

    public static class UsersManager
    {
        public const int PictureSize = 64;
        public const uint NoSuchUser = 0x8007000D;
        public static readonly List<User> Users = new List<User>();
        static readonly List<IntPtr> pictures = new List<IntPtr>();
        public static event Action<int> OnUserSignIn, OnUserSignOut;
        public static event Action<int, int> OnSignInComplete;
        public static event Action<int, bool> OnUsersChanged;
        public static event Action<string, ulong, User, User> OnControllerPairingChanged;

        public static void Create(int flags) { }

        /// <summary>Host: a person signs in as user id.</summary>
        public static void SignIn(int id)
        {
            var u = new User { Id = id, Picture = Marshal.AllocHGlobal(PictureSize * PictureSize * 4) };
            pictures.Add(u.Picture);
            Users.Add(u);
            OnUserSignIn?.Invoke(id);
            OnUsersChanged?.Invoke(id, true);
            OnSignInComplete?.Invoke(0, id);
        }

        /// <summary>Host: user id signs out.</summary>
        public static void SignOut(int id)
        {
            Users.RemoveAll(u => u.Id == id);
            OnUsersChanged?.Invoke(id, false);
            OnUserSignOut?.Invoke(id);
        }

        /// <summary>Host: a controller passes from one user to another.</summary>
        public static void ChangePairing(ulong controllerId, int fromUserId, int toUserId) =>
            OnControllerPairingChanged?.Invoke("Gamepad", controllerId, Find(fromUserId), Find(toUserId));

        /// <summary>Asks for user id's picture: answers (0, picture, id), or (NoSuchUser, zero, id) when not signed in.</summary>
        public static void RequestUserPicture(int id, Action<uint, IntPtr, int> onReturned)
        {
            var u = Users.Find(x => x.Id == id);
            onReturned(u == null ? NoSuchUser : 0, u == null ? IntPtr.Zero : u.Picture, id);
        }

        static User Find(int id) => Users.Find(u => u.Id == id) ?? new User { Id = id };

        /// <summary>Host: clears the users, every handler, presence and the online state.</summary>
        public static void ResetDevice()
        {
            Users.Clear();
            pictures.ForEach(Marshal.FreeHGlobal);
            pictures.Clear();
            OnUserSignIn = OnUserSignOut = null;
            OnSignInComplete = null;
            OnUsersChanged = null;
            OnControllerPairingChanged = null;
            DataPlatform.PresenceService.Presence.Clear();
            ConsoleUtils.ConsoleUtilsManager.OnOnlineStateChanged = null;
            ConsoleUtils.ConsoleUtilsManager.SetOnlineState(default);
            UnityPluginLog.PluginLogManager.OnLog = null;
            TextSystems.TextSystemsManager.OnPresenceSet = null;
        }
    }
}
