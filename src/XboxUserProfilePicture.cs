using System;
using DataPlatform;
using UnityEngine;
using System.Runtime.InteropServices;
using Users;

public class XboxUserProfilePicture : MonoBehaviour 
{
	public UITexture uiTexture;
	public UILabel uiLabel;
	public static Texture2D userPicture;

	/// <summary>
	/// The picture is requested again every second.
	/// </summary>
	float testCountdown = 1.0f;

    [DllImport("DirectXTex", EntryPoint = "InitializePlugin")]
	public static extern int InitializePlugin(int creationFlags);

    private int currentUserPictureID = -1;

	// Use this for initialization
	void Start () 
    {
		Debug.Log("Initializing plugin for xbox user profile picture");
		InitializePlugin(0);

		GetUserPicture(XboxOnePrep.ActiveUserID);
	}
	
	// Update is called once per frame
	void Update ()
    {
		testCountdown -= Time.deltaTime;
		if (testCountdown <= 0)
		{
			GetUserPicture(XboxOnePrep.ActiveUserID);
			testCountdown = 1.0f;
		}
	}

	void OnEnable()
	{
		GetUserPicture(XboxOnePrep.ActiveUserID);
	}

	void GetUserPicture(int id)
	{
		UsersManager.RequestUserPicture(id, OnUserPictureReturned);
	}

	void OnUserPictureReturned(uint hresult, IntPtr texture, int userId)
	{
		// On failure (e.g. no such user) the picture on show stays.
		if (hresult != 0) return;
		currentUserPictureID = userId;
		Debug.Log("Got user picture");
		
		// The returned native texture becomes userPicture, which is shown.
		userPicture = Texture2D.CreateExternalTexture(UsersManager.PictureSize, UsersManager.PictureSize, TextureFormat.BGRA32, false, false, texture);
		uiTexture.mainTexture = userPicture;
	}
}
