/*
 * Sets up the versus results screen with four result slots, three players and their scores, then
 * checks the ranks, the score rows, the rank sprite animation and the Xbox sign-out path. The
 * constructor writes scores into RoundWinController's shared arrays before activating the manager.
 * Enter then switches to the results screen and runs a frame, so each test can change those arrays
 * or the match options before calling Enter.
 */
using System.Linq;
using UnityEngine;
using static UnityEngine.EngineHost;
using static RoundWinController;

public class ScoreScreenTests : EngineTest
{
	readonly ScreenManager manager;
	readonly PlayerResultsObject[] results;

	public ScoreScreenTests()
	{
		manager = Create<ScreenManager>(active: false);
		New<TitleScreen>(manager);
		var screen = New<VersusWinScreen>(manager);
		// With the default action off, an Xbox sign-out on this screen leads to PostGameState
		// instead, as XboxSignOutGoesToPostGame checks.
		screen.gameObject.AddComponent<XboxSignoutEventController>().UseDefaultAction = false;
		New<PostGameState>(manager);
		SetField(screen, "_ResultObjects", results = Enumerable.Range(1, 4).Select(n => Result(n, screen)).ToArray());
		Set(MatchTypeController.CurrentMatchType = Create<MatchTypeBase>(), "_PrimaryScoreKey", "ScoreText_Kills", "_PrimarySprite", "a", "_SecondaryScoreKey", "ScoreText_Style", "_SecondarySprite", "b");
		// Only three players take part. The fourth result slot stays hidden, and the fourth
		// primary score goes unused.
		PlayerManager.ActiveAndDefeatedPlayers = Enumerable.Range(1, 3).Select(n => new Player { PlayerNumber = n }).ToList();
		PrimaryScores = new[] { 5, 9, 5, 9 };
		SecondaryScores = new[] { 2, 0, 3 };
		RoundsWon = new[] { 1, 2, 0 };
		manager.gameObject.SetActive(true);
		RunFrame();
	}

	/// <summary>
	/// Sets private fields from name and value pairs and returns the target, so the call can be
	/// nested inside others.
	/// </summary>
	static object Set(object target, params object[] fields)
	{
		for (int i = 0; i < fields.Length; i += 2)
			SetField(target, (string)fields[i], fields[i + 1]);
		return target;
	}

	static T New<T>(Component parent) where T : Component => Create<T>(parent: parent.transform);

	static PlayerResultsObject Result(int number, Component screen)
	{
		var result = New<PlayerResultsObject>(screen);
		var rank = New<ScoreScreenRankSprite>(result);
		Set(rank, "_MainSprite", New<UISprite>(rank), "_ShadowSprite", New<UISprite>(rank));
		var details = New<ScoreScreenDetails>(result);
		foreach (string row in new[] { "_PrimaryDetails", "_SecondaryDetails", "_RoundDetails" })
			SetField(details, row, Set(new ScoreScreenDetail(), "_DisplayLabel", New<UILabel>(details), "_DisplayValue", New<UILabel>(details), "_DisplaySprite", New<UISprite>(details)));
		// The shadow's blue channel equals the player number, which lets the test identify each
		// shadow.
		return (PlayerResultsObject)Set(result, "_PlayerNumber", number, "_RankSprite", rank, "_Details", details, "_ShadowColor", new Color(0, 0, number));
	}

	void Enter()
	{
		manager.ChangeState<VersusWinScreen>();
		RunFrame();
	}

	[Fact]
	public void MatchPlayersShowRankedWithSoundUntilExit()
	{
		Enter();
		// Player 2 leads with 9. Players 1 and 3 tie on 5, so the secondary scores split them:
		// player 3 with 3 ranks second and player 1 with 2 ranks third. The hidden fourth slot
		// reads 0.
		Assert.Equal(new[] { 3, 1, 2, 0 }, results.Select(r => r.gameObject.activeSelf ? r.Rank : 0));
		Assert.Contains("Playing sound SFX_UIsummaryPodiumsRise at volume 0.9", Logs);
		manager.ChangeState<TitleScreen>();
		RunFrame();
		Assert.DoesNotContain(results, r => r.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(3, "Kills,5,a,Style,2,b,Rounds won,1,")]
	[InlineData(1, "Kills,5,a,Style,2,b")]
	public void ResultShowsRankScoresAndRoundsIfAny(int rounds, string scores)
	{
		MatchOptions.Rounds = rounds;
		Enter();
		// Player 1 is ranked third, so both rank sprites use the third-place names. The rounds-won
		// row appears only when more than one round is set.
		Assert.Equal("gui_results_3,gui_results_3_shadow," + scores, string.Join(",",
			results[0].GetComponentsInChildren<UIWidget>().Select(w => (w as UILabel)?.text ?? ((UISprite)w).spriteName)));
	}

	[Fact]
	public void RankSpriteTakesShadowColourAndPunches()
	{
		Enter();
		// The second sprite in the result is the rank's shadow. It takes player 2's colour, and
		// within 0.1 seconds its parent grows past scale 2.
		var shadow = results[1].GetComponentsInChildren<UISprite>()[1];
		Assert.Equal(new Color(0, 0, 2), shadow.color);
		RunSeconds(0.1f);
		Assert.True(shadow.transform.parent.localScale.x > 2);
	}

	[Fact]
	public void XboxSignOutGoesToPostGame()
	{
		UsePlatform(CustomRuntimePlatforms.XBox);
		Create<GameStart>();
		Users.UsersManager.SignIn(1);
		Enter();
		Users.UsersManager.SignOut(1);
		RunFrame();
		Assert.IsType<PostGameState>(manager.CurrentState);
	}

	/// <summary>
	/// The primary score decides first: 1, 2, 3 rank 3, 2, 1 even though player 1 has the top
	/// secondary score. A tie on both scores (4 and 2) shares rank 1, and the next player ranks 3.
	/// </summary>
	[Theory]
	[InlineData(new[] { 1, 2, 3, 9 }, new[] { 9, 0, 0 }, new[] { 3, 2, 1 })]
	[InlineData(new[] { 4, 4, 1 }, new[] { 2, 2, 0 }, new[] { 1, 1, 3 })]
	public void PrimaryScoreRanksFirstAndFullTiesShare(int[] primary, int[] secondary, int[] ranks)
	{
		PrimaryScores = primary;
		SecondaryScores = secondary;
		Enter();
		Assert.Equal(ranks, results.Take(3).Select(r => r.Rank));
	}
}
