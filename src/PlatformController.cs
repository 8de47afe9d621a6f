using UnityEngine;

/// <summary>
/// Used to test against different platforms, regardless of how you run it. Simply change the platform from this GameObject
/// within the editor. Can ignore entirely if you wish.
/// </summary>
public class PlatformController : MonoBehaviour 
{
	[SerializeField]
	private CustomRuntimePlatforms _DebugPlatform = CustomRuntimePlatforms.Standalone;

	/// <summary>
	/// Static so GetCurrentPlatform can answer without an instance; it stays Standalone until Awake
	/// copies the inspector value.
	/// </summary>
	private static CustomRuntimePlatforms _DebugRuntimePlatform = CustomRuntimePlatforms.Standalone;

	private void Awake()
	{
		_DebugRuntimePlatform = _DebugPlatform;
	}

	public static CustomRuntimePlatforms GetCurrentPlatform()
	{
		if (Application.isEditor && Debug.isDebugBuild)
			return _DebugRuntimePlatform;
		return EnvironmentVariableChecker.GetPlatformFromCommandLine();
	}

	public static bool IsItemOnPlatform(CustomRuntimePlatforms platform)
	{
		// True when every bit of the current platform is also set in platform, so a combined value
		// matches each platform it contains.
		return ((platform & GetCurrentPlatform()) == GetCurrentPlatform());
	}
}
