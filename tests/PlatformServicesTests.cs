/*
 * Checks that services follow the chosen platform. The leaderboard manager picks the platform's
 * leaderboard, and sign-in state comes from that platform's users. Online state and user names
 * come from the simulated Steam user, and the achievement mapper exposes the mappings set in its
 * fields. Each platform test calls UsePlatform and adds GameStart before checking.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlatformServicesTests : EngineTest
{
	[Theory]
	[InlineData(CustomRuntimePlatforms.Standalone, typeof(LeaderboardBase))]
	[InlineData(CustomRuntimePlatforms.PS4, typeof(PSLeaderboard))]
	[InlineData(CustomRuntimePlatforms.XBox, typeof(XboxOneLeaderboard))]
	public void LeaderboardGetsThePlatformsService(CustomRuntimePlatforms platform, Type service)
	{
		UsePlatform(platform);
		// The manager stays inactive until all three leaderboard fields are set. GameStart and one
		// frame then let it choose the service.
		var manager = EngineHost.Create<LeaderboardManager>(active: false);
		EngineHost.SetField(manager, "_SteamLeaderboard", EngineHost.Create<LeaderboardBase>());
		EngineHost.SetField(manager, "_PSLeaderboard", EngineHost.Create<PSLeaderboard>());
		EngineHost.SetField(manager, "_XBOLeaderboard", EngineHost.Create<XboxOneLeaderboard>());
		manager.gameObject.SetActive(true);
		EngineHost.Create<GameStart>();
		EngineHost.RunFrame();
		// The user ID given here is passed on to whichever service is active.
		Leaderboard.SetLeaderboardUser(7);
		Assert.IsType(service, Leaderboard.Service);
		Assert.Equal(7, Leaderboard.Service.UserID);
	}

	[Theory]
	[InlineData(CustomRuntimePlatforms.Standalone)]
	[InlineData(CustomRuntimePlatforms.PS4)]
	[InlineData(CustomRuntimePlatforms.XBox)]
	public void IsSignedInFollowsThePlatformsUsers(CustomRuntimePlatforms platform)
	{
		UsePlatform(platform);
		EngineHost.Create<GameStart>();
		// No one is signed in at first. Xbox needs user 1 signed in and Standalone needs Steam
		// logged on, while PS4 signs in by itself within the two frames.
		Assert.False(StarwhalUser.IsSignedIn);
		if (platform == CustomRuntimePlatforms.XBox)
			Users.UsersManager.SignIn(1);
		if (platform == CustomRuntimePlatforms.Standalone)
			SteamUser.LoggedOn = true;
		EngineHost.RunFrames(2);
		Assert.True(StarwhalUser.IsSignedIn);
	}

	[Fact]
	public void OnlineStateAndNamesComeFromSteam()
	{
		// Needs no platform or GameStart: these calls read the Steam state directly.
		Assert.False(StarwhalUser.IsOnline());
		SteamUser.LoggedOn = true;
		SteamUser.Names[42] = "Ann";
		Assert.True(StarwhalUser.IsOnline());
		Assert.Equal("Ann", StarwhalUser.GetUsername(42));
	}

	[Fact]
	public void MapperGivesTheScenesMappings()
	{
		var mapper = EngineHost.Create<AchievementMapper>();
		var mapping = new AchievementIDMapping { achievement = (AchievementName)2, achievementID = 12 };
		// The mapper's properties return exactly the values placed in its private fields, the same
		// list entry included.
		EngineHost.SetField(mapper, "platform", CustomRuntimePlatforms.PS4);
		EngineHost.SetField(mapper, "achievementIDs", new List<AchievementIDMapping> { mapping });
		Assert.Equal(CustomRuntimePlatforms.PS4, mapper.Platform);
		Assert.Same(mapping, Assert.Single(mapper.AchievementIDs));
	}
}
