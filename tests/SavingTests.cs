/*
 * Covers how challenge times, settings and ghosts persist, and how medals are awarded. Start adds
 * GameStart and runs a frame to get the score controller. SecondStart builds a fresh scene without
 * clearing PlayerPrefs, so only data the game stored carries across. Medal tests use level 1's
 * limits to check the tier boundaries, the cumulative counts and the percentages. Stored times are
 * in milliseconds and convert to seconds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SavingTests : EngineTest
{
	// Level 1's limits: bronze 90, silver 75, gold 60, platinum 45, prismatic 30.
	private static MedalTimes Limits => ChallengeLevelManager.GetLevelFromID(1).medalTimes;

	private static ChallengeScoreController Start()
	{
		EngineHost.Create<GameStart>();
		EngineHost.RunFrame();
		return ChallengeScoreController.Instance;
	}

	/// <summary>
	/// Unlike the base constructor, this does not call PlayerPrefs.DeleteAll, so saved times and
	/// settings remain.
	/// </summary>
	private static ChallengeScoreController SecondStart()
	{
		EngineHost.NewScene();
		return Start();
	}

	[Fact]
	public void ScoresSurviveASecondStart()
	{
		Start().SetLevelScore(1, 50);
		ChallengeScoreController.Instance.SetLevelScore(2, 65);
		ChallengeScoreController scores = SecondStart();
		Assert.Equal(50, scores.GetLevelScore(1));
		Assert.Equal(65, scores.GetLevelScore(2));
		// Level 1's time of 50 is under its gold limit of 60, so it adds bronze, silver and gold.
		// Level 2's time of 65 adds its own medals by level 2's limits.
		Assert.Equal("Bronze: 2, Silver: 2, Gold: 2, Platinum: 1 Prismatic: 0", scores.CountMedals().ToString());
	}

	[Fact]
	public void SettingsSurviveASecondStart()
	{
		Start();
		UserSaving.GameSaveData.MusicVolume = 0.5f;
		UserSaving.GameSaveData.AllowGhosts = false;
		UserSaving.Save();
		SecondStart();
		Assert.Equal(0.5f, UserSaving.GameSaveData.MusicVolume);
		Assert.False(UserSaving.GameSaveData.AllowGhosts);
	}

	[Fact]
	public void RunTimesAddUp()
	{
		ChallengeScoreController scores = Start();
		ChallengeLevelManager.CurrentLevelInformation = ChallengeLevelManager.GetLevelFromID(1);
		scores.SaveCurrentLevelRunTime(40);
		ChallengeLevelManager.CurrentLevelInformation = ChallengeLevelManager.GetLevelFromID(2);
		scores.SaveCurrentLevelRunTime(30.5f);
		// The current level decides where each time is saved, and the run total is their sum: 40 +
		// 30.5 = 70.5 seconds.
		Assert.Equal(TimeSpan.FromSeconds(70.5), scores.GetThisRunTotalSeconds());
	}

	[Fact]
	public void ClearAllLevelScoresLeavesNoTimes()
	{
		ChallengeScoreController scores = Start();
		scores.SetLevelScore(1, 50);
		scores.SetLevelScore(2, 65);
		scores.ClearAllLevelScores();
		Assert.All(new[] { 1, 2, 3 }, id => Assert.Null(scores.GetLevelScore(id)));
		scores = SecondStart();
		Assert.All(new[] { 1, 2, 3 }, id => Assert.Null(scores.GetLevelScore(id)));
	}

	[Fact]
	public void NeverSavedMinusOneAndUnknownLevelsHaveNoTime()
	{
		ChallengeScoreController scores = Start();
		// A stored -1 counts as no time. Level 1 was never set and level 99 does not exist, so
		// they also give none.
		scores.SetLevelScore(2, -1);
		Assert.Null(scores.GetLevelScore(1));
		Assert.Null(scores.GetLevelScore(2));
		Assert.Null(scores.GetLevelScore(99));
	}

	[Theory]
	[InlineData(5, false)]
	[InlineData(1, true)]
	[InlineData(0, true)]
	public void CheckSaveVersionsDropsTimesOfChangedLevels(int savedVersion, bool kept)
	{
		// Level 1's time is stored with version 5 and level 2's with version 2. Version 5 drops
		// level 1's time, while 0 and 1 keep it, and level 2's time is kept in every case.
		PlayerPrefs.SetFloat("level_a", 50);
		PlayerPrefs.SetInt("level_a_version", savedVersion);
		PlayerPrefs.SetFloat("level_b", 65);
		PlayerPrefs.SetInt("level_b_version", 2);
		ChallengeScoreController scores = Start();
		scores.CheckSaveVersions();
		Assert.Equal(kept ? 50 : null, scores.GetLevelScore(1));
		Assert.Equal(65, scores.GetLevelScore(2));
	}

	[Theory]
	[InlineData(true, 149.9f, true)]
	[InlineData(true, 150f, false)]
	[InlineData(false, 100f, false)]
	public void GhostIsStoredOnlineUnder150Seconds(bool online, float score, bool stored)
	{
		UsePlatform(CustomRuntimePlatforms.PS4);
		ChallengeScoreController scores = Start();
		// The ghost is stored only when Steam is logged on and the time is under 150: 149.9 is
		// stored, 150 is not.
		SteamUser.LoggedOn = online;
		ChallengeLevelManager.CurrentLevelInformation = ChallengeLevelManager.GetLevelFromID(2);
		Transform runner = new GameObject("runner").transform;
		GhostPlayerManager ghost = EngineHost.Create<GhostPlayerManager>();
		EngineHost.SetField(ghost, "_FollowTarget", runner);
		runner.position = new Vector3(1, 2, 3);
		// Each frame records the runner's position, so two frames give two positions.
		EngineHost.RunFrame();
		runner.position = new Vector3(4, 5, 6);
		EngineHost.RunFrame();
		scores.StoreGhostRecord(ghost, score);
		List<GhostData> ghosts = UserSaving.GameSaveData.Ghosts;
		Assert.Equal(stored ? 1 : 0, ghosts.Count);
		if (stored)
		{
			Assert.Equal(2, ghosts[0].levelID);
			// The ghost bytes hold the two positions as six 4-byte floats in order: 1, 2, 3, 4, 5,
			// 6.
			Assert.Equal(new[] { 1f, 2, 3, 4, 5, 6 }, Enumerable.Range(0, 6).Select(i => BitConverter.ToSingle(ghosts[0].ghostData, i * 4)));
		}
	}

	[Theory]
	[InlineData(29.9f, MedalType.prismatic, MedalType.prismatic)]
	[InlineData(30f, MedalType.platinum, MedalType.platinum)]
	[InlineData(44.9f, MedalType.platinum, MedalType.platinum)]
	[InlineData(45f, MedalType.gold, MedalType.gold)]
	[InlineData(59.9f, MedalType.gold, MedalType.gold)]
	[InlineData(60f, MedalType.silver, MedalType.silver)]
	[InlineData(74.9f, MedalType.silver, MedalType.silver)]
	[InlineData(75f, MedalType.bronze, MedalType.bronze)]
	[InlineData(89.9f, MedalType.bronze, MedalType.bronze)]
	[InlineData(90f, MedalType.none, MedalType.none)]
	[InlineData(0f, MedalType.none, MedalType.prismatic)]
	[InlineData(-1f, MedalType.none, MedalType.prismatic)]
	public void MedalTiersAtAndUnderEachLimit(float time, MedalType fromFloat, MedalType fromNullable)
	{
		// A time equal to a limit falls to the next tier down: 30 is platinum, not prismatic.
		// Times of 0 or less give none from the float overload but prismatic from the nullable
		// one.
		Assert.Equal(fromFloat, Limits.GetMedalType(time));
		Assert.Equal(fromNullable, Limits.GetMedalType((float?)time));
		Assert.Equal(MedalType.none, Limits.GetMedalType((float?)null));
	}

	[Theory]
	[InlineData(20f, "Bronze: 1, Silver: 1, Gold: 1, Platinum: 1 Prismatic: 1", 3.90625f)]
	[InlineData(40f, "Bronze: 1, Silver: 1, Gold: 1, Platinum: 1 Prismatic: 0", 3.125f)]
	[InlineData(50f, "Bronze: 1, Silver: 1, Gold: 1, Platinum: 0 Prismatic: 0", 2.34375f)]
	[InlineData(70f, "Bronze: 1, Silver: 1, Gold: 0, Platinum: 0 Prismatic: 0", 1.5625f)]
	[InlineData(80f, "Bronze: 1, Silver: 0, Gold: 0, Platinum: 0 Prismatic: 0", 0.78125f)]
	[InlineData(90f, "Bronze: 0, Silver: 0, Gold: 0, Platinum: 0 Prismatic: 0", 0f)]
	[InlineData(null, "Bronze: 0, Silver: 0, Gold: 0, Platinum: 0 Prismatic: 0", 0f)]
	public void MedalCountsAreCumulative(float? time, string counts, float percentage)
	{
		MedalCount count = new MedalCount();
		// Medals add up through the tiers, so a prismatic time counts all five. Each medal is
		// worth 0.78125 percent, so five give 3.90625.
		Limits.AddMedalCountByTime(time, ref count);
		Assert.Equal(counts, count.ToString());
		Assert.Equal(percentage, count.AsPercentage());
	}

	[Theory]
	[InlineData(12345, 12.345f)]
	[InlineData(500, 0.5f)]
	[InlineData(-1000, -1f)]
	public void MillisecondsToSecondsAndBack(int milliseconds, float seconds)
	{
		SaveData data = new SaveData();
		data.HighScores[1] = milliseconds;
		// 12345 milliseconds read as 12.345 seconds, and converting back gives the same integer,
		// negatives included.
		Assert.Equal(seconds, data.GetHighScoreFloats()[1]);
		data.SetHighScoresFromFloats(new Dictionary<int, float> { [1] = seconds });
		Assert.Equal(milliseconds, data.HighScores[1]);
	}
}
