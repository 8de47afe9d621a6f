using UnityEngine;

/// <summary>
/// The first scene's start: the current platform's services, then the saves, pumped each frame.
/// </summary>
public class GameStart : MonoBehaviour
{
	private void Awake()
	{
		switch (PlatformController.GetCurrentPlatform())
		{
			case CustomRuntimePlatforms.PS4:
				gameObject.AddComponent<NPPrep>();
				gameObject.AddComponent<PSUser>();
				break;
			case CustomRuntimePlatforms.XBox:
				gameObject.AddComponent<XboxOnePrep>();
				gameObject.AddComponent<XboxOneStarwhalPLM>();
				break;
		}
		UserSaving.Initialize();
	}

	private void Update()
	{
		UserSaving.Update();
	}
}
