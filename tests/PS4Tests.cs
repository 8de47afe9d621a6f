/*
 * Runs the PS4 start-up against simulated plugin devices. It covers network plugin set-up and
 * connection tracking, sign-in and the profile cache, the saving of games and ghosts, and the
 * error logging for sign-in and profile failures. Each test calls StartPS4 first. Most results
 * arrive only after frames run, so the tests advance frames before asserting.
 */
using System.Linq;
using Sony.PS4.SavedGame;
using UnityEngine;
using NP = Sony.NP;

public class PS4Tests : EngineTest
{
	/// <summary>
	/// Uses the editor-style platform choice, then adds GameStart, which starts the platform
	/// services.
	/// </summary>
	private static void StartPS4()
	{
		UsePlatform(CustomRuntimePlatforms.PS4);
		EngineHost.Create<GameStart>();
	}

	[Fact]
	public void NPPrepStartsThePluginAndKeepsTheConnectionState()
	{
		StartPS4();
		EngineHost.RunFrame();
		Assert.Contains("*NPPrep* OnNPInitialized", EngineHost.Logs);
		Assert.Contains("*NPPrep* Trophies are available.", EngineHost.Logs);
		// Connection changes reach NPPrep.IsConnected only on the next frame.
		NP.Main.SetConnection(false);
		EngineHost.RunFrame();
		Assert.False(NPPrep.IsConnected);
		NP.Main.SetConnection(true);
		EngineHost.RunFrame();
		Assert.True(NPPrep.IsConnected);
	}

	[Fact]
	public void PSUserSignsInAndTakesTheProfile()
	{
		StartPS4();
		// Sign-in is not complete right after start-up. It finishes within three frames.
		Assert.False(PSUser.SignedIntoPSN(0));
		EngineHost.RunFrames(3);
		Assert.True(PSUser.SignedIntoPSN(0));
		Assert.NotNull(NP.User.GetProfile());
		Assert.Same(NP.User.GetProfile(), PSUser.CachedUserProfile);
	}

	[Fact]
	public void PS4SavesAndGhostsLoadBackThroughUserSaving()
	{
		StartPS4();
		EngineHost.RunFrame();
		IUserSaving saver = UserSaving.Saver;
		Assert.False(saver.DoesSaveExist());
		SaveData written = UserSaving.GameSaveData;
		// High scores are stored in milliseconds, so 90500 reads back below as 90.5 seconds for
		// level 2.
		written.HighScores[1] = 50000;
		written.HighScores[2] = 90500;
		saver.SaveGhost(1, new byte[] { 7 }, written);
		EngineHost.RunFrame();
		Assert.True(saver.DoesSaveExist());
		Assert.Equal(new byte[] { 7 }, saver.LoadGhost(1).Single().ghostData);

		saver.Load();
		EngineHost.RunFrame();
		// Load replaces the save data object with the one read back, and the scores written
		// earlier survive.
		Assert.NotSame(written, UserSaving.GameSaveData);
		Assert.Equal(50000, UserSaving.GameSaveData.HighScores[1]);
		Assert.Equal(90.5f, ChallengeScoreController.Instance.GetLevelScore(2));
		Assert.Equal(new byte[] { 7 }, saver.LoadGhost(1).Single().ghostData);
		// Only level 1 has a ghost, so level 2 gives an empty list.
		Assert.Empty(saver.LoadGhost(2));
	}

	[Theory]
	[InlineData(NP.System.EnumConnectionStatus.Connected, true)]
	[InlineData(NP.System.EnumConnectionStatus.Connecting, false)]
	[InlineData(null, false)]
	public void NetInfoOrItsErrorSetsTheConnectionState(NP.System.EnumConnectionStatus? status, bool connected)
	{
		StartPS4();
		// Starts from the opposite value so the assertion shows that the net info, or its error
		// when the status is null, set the value.
		NPPrep.IsConnected = !connected;
		NP.Main.SetNetInfo(status);
		EngineHost.RunFrame();
		Assert.Equal(connected, NPPrep.IsConnected);
	}

	[Theory]
	[InlineData(false, "*PSUser* User: NP_ERR_FAILED, sce error 0x8055000F")]
	[InlineData(true, "OnUserProfileError: User: NP_ERR_FAILED, sce error: 8055000F")]
	public void SignInAndProfileErrorsAreLoggedWithTheirCodes(bool profile, string line)
	{
		if (profile)
			NP.Main.FailUserProfile(0x8055000F);
		else
			NP.Main.FailSignIn(0x8055000F);
		StartPS4();
		EngineHost.RunFrames(3);
		Assert.Contains(line, EngineHost.Logs);
		// A profile failure still leaves the user signed in. A sign-in failure does not.
		Assert.Equal(profile, PSUser.SignedIntoPSN(0));
	}

	[Theory]
	[InlineData(true, false)]
	[InlineData(false, true)]
	[InlineData(false, false)]
	public void ADamagedLoadWritesDefaultsACancelledOrFailedSaveKeepsTheSave(bool damaged, bool cancelled)
	{
		StartPS4();
		UserSaving.GameSaveData.HighScores[1] = 50000;
		UserSaving.Save();
		EngineHost.RunFrames(2);
		if (damaged)
		{
			// Loading a damaged save deletes it and writes defaults, which leaves no high scores.
			// A cancelled or failed save keeps the earlier save with its one score.
			Main.DamageSave();
			UserSaving.Saver.Load();
		}
		else
		{
			if (cancelled)
				Main.CancelNext();
			else
				Main.FailNextSave();
			UserSaving.Save();
		}
		EngineHost.RunFrames(5);
		UserSaving.Saver.Load();
		EngineHost.RunFrames(2);
		Assert.Equal(damaged, EngineHost.Logs.Contains("[Saving] : Game deleted!"));
		Assert.Equal(damaged ? 0 : 1, UserSaving.GameSaveData.HighScores.Count);
		Assert.True(UserSaving.Saver.DoesSaveExist());

		// Delete takes effect within two frames, so afterwards no save exists.
		UserSaving.Saver.Delete();
		EngineHost.RunFrames(2);
		Assert.False(UserSaving.Saver.DoesSaveExist());
	}
}
