// Stands in for the PS4 network plugin (Sony.NP): a device whose calls queue answers that Main.Update delivers.
using System;
using System.Collections.Generic;

namespace Sony.NP
{
	public enum ErrorCode { SCE_OK, NP_ERR_FAILED }

	public class ResultCode { public string className; public ErrorCode lastError; public uint lastErrorSCE; }

	public static class Messages
	{
		public class PluginMessage { public string type, Text; }
	}

	public static class Main
	{
		public const int kNpToolkitCreate_CacheTrophyIcons = 1;
		public static event Action<Messages.PluginMessage> OnNPInitialized, OnLog, OnLogWarning, OnLogError;
		static readonly Queue<Action> answers = new Queue<Action>();
		internal static bool initialized;

		internal static void Post(Action answer) { answers.Enqueue(answer); }

		public static void Initialize(int flags)
		{
			Post(() => { initialized = true; OnNPInitialized?.Invoke(new Messages.PluginMessage { type = "NPInitialized" }); });
		}

		/// Delivers the answers queued before this call.
		public static void Update()
		{
			for (int n = answers.Count; n > 0; n--) answers.Dequeue()();
		}

		// Host controls: what the network or a person would do.
		public static void SetConnection(bool up)
		{
			System.connected = up;
			System.Raise(up ? "ConnectionUp" : "ConnectionDown");
		}

		/// Net info arrives with this status; null makes the request fail.
		public static void SetNetInfo(System.EnumConnectionStatus? status)
		{
			if (status != null) System.status = status.Value;
			System.Raise(status != null ? "GotNetInfo" : "NetInfoError");
		}

		public static void FailSignIn(uint sce) { User.signInError = sce; }
		public static void FailUserProfile(uint sce) { User.profileError = sce; }

		public static void ResetDevice()
		{
			answers.Clear();
			initialized = false;
			OnNPInitialized = OnLog = OnLogWarning = OnLogError = null;
			System.Reset();
			User.Reset();
		}
	}

	public static class System
	{
		public enum EnumConnectionStatus { Disconnected, Connecting, Connected }
		public class NetInfoBasic { public EnumConnectionStatus connectionStatus; }

		public static event Action<Messages.PluginMessage> OnConnectionUp, OnConnectionDown, OnSysResume, OnSysNpMessageArrived,
			OnSysStorePurchase, OnSysStoreRedemption, OnSysEvent, OnGotNetInfo, OnNetInfoError;
		internal static bool connected = true;
		internal static EnumConnectionStatus status = EnumConnectionStatus.Connected;

		public static bool IsConnected => connected;
		public static NetInfoBasic GetNetInfo() => new NetInfoBasic { connectionStatus = status };

		internal static void Raise(string type)
		{
			var msg = new Messages.PluginMessage { type = type };
			Main.Post(() => (type switch
			{
				"ConnectionUp" => OnConnectionUp,
				"ConnectionDown" => OnConnectionDown,
				"GotNetInfo" => OnGotNetInfo,
				_ => OnNetInfoError,
			})?.Invoke(msg));
		}

		internal static void Reset()
		{
			OnConnectionUp = OnConnectionDown = OnSysResume = OnSysNpMessageArrived = OnSysStorePurchase = OnSysStoreRedemption =
				OnSysEvent = OnGotNetInfo = OnNetInfoError = null;
			connected = true;
			status = EnumConnectionStatus.Connected;
		}
	}

	public static class User
	{
		public class UserProfile { public string onlineID; }

		public static event Action<Messages.PluginMessage> OnSignedIn, OnSignedOut, OnSignInError, OnGotUserProfile, OnUserProfileError;
		internal static uint signInError, profileError;
		static ResultCode lastSignInError = new ResultCode(), lastProfileError = new ResultCode();
		static UserProfile profile;

		public static bool IsSignedIn { get; private set; }
		public static bool IsUserProfileBusy { get; private set; }

		public static ErrorCode SignIn()
		{
			uint sce = signInError;
			Main.Post(() =>
			{
				IsSignedIn = sce == 0;
				if (IsSignedIn) OnSignedIn?.Invoke(new Messages.PluginMessage { type = "SignedIn" });
				else
				{
					lastSignInError = new ResultCode { className = "User", lastError = ErrorCode.NP_ERR_FAILED, lastErrorSCE = sce };
					OnSignInError?.Invoke(new Messages.PluginMessage { type = "SignInError" });
				}
			});
			return ErrorCode.SCE_OK;
		}

		public static ErrorCode RequestUserProfile()
		{
			IsUserProfileBusy = true;
			uint sce = profileError;
			Main.Post(() =>
			{
				IsUserProfileBusy = false;
				if (sce == 0)
				{
					// This stub always gives the fixed online ID "player1", while the real service
					// returns the signed-in user's own ID.
					profile = new UserProfile { onlineID = "player1" };
					OnGotUserProfile?.Invoke(new Messages.PluginMessage { type = "GotUserProfile" });
				}
				else
				{
					lastProfileError = new ResultCode { className = "User", lastError = ErrorCode.NP_ERR_FAILED, lastErrorSCE = sce };
					OnUserProfileError?.Invoke(new Messages.PluginMessage { type = "UserProfileError" });
				}
			});
			return ErrorCode.SCE_OK;
		}

		/// The profile the last request got (null before one arrives).
		public static UserProfile GetProfile() => profile;

		public static void GetLastSignInError(out ResultCode result) { result = lastSignInError; }
		public static void GetLastUserProfileError(out ResultCode result) { result = lastProfileError; }

		/// 2 when signed in, 1 when not.
		public static int GetUserSigninStatus(int userId, out byte[] portrait)
		{
			portrait = new byte[0];
			return IsSignedIn ? 2 : 1;
		}

		internal static void Reset()
		{
			OnSignedIn = OnSignedOut = OnSignInError = OnGotUserProfile = OnUserProfileError = null;
			signInError = profileError = 0;
			lastSignInError = new ResultCode();
			lastProfileError = new ResultCode();
			profile = null;
			IsSignedIn = IsUserProfileBusy = false;
		}
	}

	public static class Trophies
	{
		public static bool TrophiesAreAvailable => Main.initialized;
		public static ErrorCode RequestTrophyInfo() => TrophiesAreAvailable ? ErrorCode.SCE_OK : ErrorCode.NP_ERR_FAILED;
	}
}
