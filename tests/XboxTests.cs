/*
 * Tests the Xbox platform layer through the engine test host. The constructor switches to the Xbox
 * platform, wires a leaderboard manager, starts the game and runs one frame, so every test begins
 * with no user signed in. Tests then drive sign-in, sign-out, online state, presence,
 * suspend/resume and the profile picture, and check state or logged lines.
 */
using ConsoleUtils;
using DataPlatform;
using UnityEngine;
using Users;

public class XboxTests : EngineTest
{
	public XboxTests()
	{
		UsePlatform(CustomRuntimePlatforms.XBox);
		// Created inactive so its private leaderboard field is set before the object is switched
		// on.
		var leaderboards = EngineHost.Create<LeaderboardManager>(active: false);
		EngineHost.SetField(leaderboards, "_XBOLeaderboard", EngineHost.Create<XboxOneLeaderboard>());
		leaderboards.gameObject.SetActive(true);
		EngineHost.Create<GameStart>();
		EngineHost.RunFrame();
	}

	[Fact]
	public void SignedInUserBecomesActiveWithItsServicesAndPresence()
	{
		UsersManager.SignIn(5);
		Assert.Equal(5, XboxOnePrep.ActiveUserID);
		Assert.Equal(5, Leaderboard.Service.UserID);
		Assert.Equal(5, AchievementsController.AchievementUser);
		Assert.Contains("got command to load a new active user for user id: 5", EngineHost.Logs);
		Assert.Equal("menu", PresenceService.GetPresence(5));
		Assert.Contains("Presence: [Ok] resultCode: [0]", EngineHost.Logs);
	}

	[Fact]
	public void ActiveUserStaysUntilTheLastSignsOut()
	{
		UsersManager.SignIn(1);
		UsersManager.SignIn(2);
		// The first signed-in user stays active when a second signs in; -1 marks no active user.
		Assert.Equal(1, XboxOnePrep.ActiveUserID);
		UsersManager.SignOut(2);
		Assert.Equal(1, XboxOnePrep.ActiveUserID);
		UsersManager.SignOut(1);
		Assert.Equal(-1, XboxOnePrep.ActiveUserID);
	}

	[Fact]
	public void OnlineStateChangeIsKept()
	{
		ConsoleUtilsManager.SetOnlineState(XboxOneOnlineState.Offline);
		Assert.Equal(XboxOneOnlineState.Offline, XboxOnePrep.OnlineState);
	}

	[Theory]
	[InlineData(-1, 1)]
	[InlineData(2, 2)]
	public void PresenceGoesToTheGivenOrActiveUser(int userArg, int user)
	{
		UsersManager.SignIn(1);
		UsersManager.SignIn(2);
		XboxOnePrep.SetPresence("racing", userArg);
		Assert.Equal("racing", PresenceService.GetPresence(user));
	}

	[Fact]
	public void PresenceWithNoUserFails()
	{
		XboxOnePrep.SetPresence("racing");
		// With nobody signed in there is no user to take the presence, so only the failure line is
		// logged.
		Assert.Contains("Failed to set presence string return code: [0x8007000D]", EngineHost.Logs);
	}

	[Fact]
	public void SuspendAndResumeAreLogged()
	{
		ProcessLifetime.Suspend();
		ProcessLifetime.Resume(90);
		Assert.Contains("Suspending game", EngineHost.Logs);
		// 90 seconds suspended is written as 00:01:30.
		Assert.Contains("FromC#: Resuming: Time Suspended = 00:01:30", EngineHost.Logs);
	}

	[Fact]
	public void PictureShowsTheActiveUsers()
	{
		// Created inactive so uiTexture is assigned before the component starts.
		var picture = EngineHost.Create<XboxUserProfilePicture>(active: false);
		picture.uiTexture = EngineHost.Create<UITexture>();
		picture.gameObject.SetActive(true);
		EngineHost.RunFrame();
		Assert.Null(picture.uiTexture.mainTexture);
		UsersManager.SignIn(1);
		// The picture is only updated after time passes, so one frame is not enough.
		EngineHost.RunSeconds(1.1f);
		Assert.Equal(UsersManager.Users[0].Picture, ((Texture2D)picture.uiTexture.mainTexture).GetNativeTexturePtr());
		UsersManager.SignOut(1);
		UsersManager.SignIn(2);
		EngineHost.RunSeconds(1.1f);
		Assert.Equal(UsersManager.Users[0].Picture, ((Texture2D)picture.uiTexture.mainTexture).GetNativeTexturePtr());
	}
}
