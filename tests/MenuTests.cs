/*
 * Builds a carousel of five option rows under a screen manager and drives it with key presses and
 * signed-in users. The checks cover the options each row picks, the match settings written from
 * them, the arrow and stroke feedback, and the Xbox cases that reset the options and return to the
 * title. The constructor builds the manager, title screen, carousel, rows, arrows and labels, then
 * runs one frame so the title is current. ToCarousel then switches screens, and OnXbox sets up a
 * signed-in Xbox user.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Users;

public class MenuTests : EngineTest
{
	/// <summary>
	/// The labels shown by default, one per row, built from each row's first option.
	/// </summary>
	private static readonly string[] FirstLabels = { "3 Lives", "1 Rounds", "5 Points", "1 Minutes", "Free for all" };
	private readonly ScreenManager manager;
	private readonly CarouselBaseScreen carousel;
	private readonly HorizontalIntSelector[] rows;
	private readonly List<UISprite[]> arrows = new List<UISprite[]>();
	private readonly List<UILabel> labels = new List<UILabel>();
	private readonly UISprite stroke;

	public MenuTests()
	{
		// Starts from false so a test can see whether an Xbox sign-out or pairing change sets it.
		EngagementScreenController.ShouldBeTriggered = false;
		// The manager stays inactive until every row and field is set up, then activates with the
		// title as its first child screen.
		manager = EngineHost.Create<ScreenManager>(active: false);
		EngineHost.Create<TitleScreen>(parent: manager.transform);
		carousel = EngineHost.Create<CarouselBaseScreen>(parent: manager.transform);
		carousel.gameObject.AddComponent<XboxSignoutEventController>();
		rows = new HorizontalIntSelector[]
		{
			Row<LivesSelector>(Opt(3, "OptionLives"), Opt(5, "OptionLives"), Opt(7, "OptionLives")),
			Row<RoundSelector>(Opt(1, "OptionRounds"), Opt(3, "OptionRounds")),
			Row<ScoreSelector>(Opt(5, "OptionPoints"), Opt(10, "OptionPoints")),
			Row<TimeSelector>(Opt(60, "OptionMinutes"), Opt(90, "OptionMinutes"), Opt(150, "OptionMinutes")),
			Row<VersusTypeSelector>(Opt(0, "OptionFreeForAll", false), Opt(1, "OptionTeams", false)),
		};
		EngineHost.SetField(carousel, "_Rows", rows.Select(r => r.gameObject).ToArray());
		// Only the first row carries a paint stroke. It targets that row's label, sized 200 by 60.
		PaintStroke paint = rows[0].gameObject.AddComponent<PaintStroke>();
		labels[0].SetDimensions(200, 60);
		EngineHost.SetField(paint, "_TargetUIWidget", labels[0]);
		EngineHost.SetField(paint, "_PaintStrokeWidget", stroke = EngineHost.Create<UISprite>(parent: rows[0].transform));
		manager.gameObject.SetActive(true);
		EngineHost.RunFrame();
	}

	/// <summary>
	/// With show false, the label shows only the localized text, as in "Free for all", without the
	/// value.
	/// </summary>
	private static ComboInfo Opt(int value, string key, bool show = true)
	{
		return new ComboInfo { _Value = value, _DisplayInfoKey = key, _IncludeValueInDisplay = show };
	}

	private T Row<T>(params ComboInfo[] options) where T : HorizontalIntSelector
	{
		T row = EngineHost.Create<T>(parent: carousel.transform);
		// Both arrows start at alpha 0.2, so a test can see which row the carousel has selected by
		// its alpha of 1.
		arrows.Add(new[] { "_LeftArrow", "_RightArrow" }.Select(side =>
		{
			UISprite sprite = EngineHost.Create<UISprite>(side, carousel.transform);
			sprite.alpha = 0.2f;
			EngineHost.SetField(row, side, sprite.gameObject);
			return sprite;
		}).ToArray());
		labels.Add(EngineHost.Create<UILabel>(parent: row.transform));
		EngineHost.SetField(row, "_Label", labels.Last());
		EngineHost.SetField(row, "_Options", options.ToList());
		return row;
	}

	private string[] Labels() => labels.Select(l => l.text).ToArray();

	private void ToCarousel()
	{
		manager.ChangeState<CarouselBaseScreen>();
		EngineHost.RunFrame();
	}

	private void OnXbox()
	{
		UsePlatform(CustomRuntimePlatforms.XBox);
		EngineHost.Create<GameStart>();
		UsersManager.SignIn(1);
	}

	[Fact]
	public void ArrowKeysPickTheRowsOptions()
	{
		ToCarousel();
		Assert.Equal(FirstLabels, Labels());
		EngineHost.RunFrame(KeyCode.RightArrow);
		// A right-arrow press greys the right arrow to 0.6 for a moment, then it returns to white
		// after 0.3 seconds.
		Assert.Equal(new Color(0.6f, 0.6f, 0.6f), arrows[0][1].color);
		EngineHost.RunSeconds(0.3f);
		Assert.Equal(Color.white, arrows[0][1].color);
		// On the selected first row, the stroke is 80 wider than the 200-wide label.
		Assert.Equal((280, true), (stroke.width, stroke.enabled));
		// Each down press moves the selection to the next row, then a right press picks that row's
		// second option.
		for (int row = 1; row < rows.Length; row++)
		{
			EngineHost.RunFrame(KeyCode.DownArrow);
			Assert.All(arrows[row - 1], a => Assert.Equal(0.2f, a.alpha));
			Assert.All(arrows[row], a => Assert.Equal(1f, a.alpha));
			EngineHost.RunFrame(KeyCode.RightArrow);
		}
		// Leaving the first row clears and hides its stroke.
		Assert.Equal((0, false), (stroke.width, stroke.enabled));
		// 90 seconds shows as "2 Minutes" because minutes round up: 1.5 becomes 2.
		Assert.Equal(new[] { "5 Lives", "3 Rounds", "10 Points", "2 Minutes", "Teams" }, Labels());
		Assert.Equal((5, 3, true, 10, 90, true), (MatchOptions.GameLives, MatchOptions.Rounds, MatchOptions.HasRounds,
			MatchOptions.ScoreToWin, MatchOptions.GameTimeOption, PlayerSettingsContainer.IsInTeamMode));
		EngineHost.RunFrame(KeyCode.LeftArrow);
		// Pressing left on the last row returns it to free-for-all, which turns team mode off.
		Assert.False(PlayerSettingsContainer.IsInTeamMode);
	}

	[Fact]
	public void ActiveUserSignOutReturnsToTitle()
	{
		OnXbox();
		UsersManager.SignIn(2);
		ToCarousel();
		EngineHost.RunFrame(KeyCode.RightArrow);
		// Signing out user 2, who is not the active user, changes nothing. Signing out active user
		// 1 starts the engagement screen, resets the labels and returns to the title.
		UsersManager.SignOut(2);
		EngineHost.RunFrames(3);
		Assert.Same(carousel, manager.CurrentState);
		Assert.False(EngagementScreenController.ShouldBeTriggered);
		UsersManager.SignOut(1);
		Assert.True(EngagementScreenController.ShouldBeTriggered);
		Assert.Equal(FirstLabels, Labels());
		EngineHost.RunFrames(3);
		Assert.IsType<TitleScreen>(manager.CurrentState);
	}

	[Theory]
	[InlineData(0, 60, "1 Minutes")]
	[InlineData(1, 90, "2 Minutes")]
	[InlineData(2, 150, "3 Minutes")]
	[InlineData(3, 60, "1 Minutes")]
	[InlineData(-1, 150, "3 Minutes")]
	public void TimeWrapsAndRoundsUpMinutes(int presses, int seconds, string text)
	{
		// Each press moves one option with wrapping. Three rights from 60 return to 60, and one
		// left from 60 goes to 150, shown as "3 Minutes".
		for (int i = 0; i < Math.Abs(presses); i++)
			rows[3].SendMessage("OnKey", presses < 0 ? KeyCode.LeftArrow : KeyCode.RightArrow);
		Assert.Equal((seconds, text), (MatchOptions.GameTimeOption, Labels()[3]));
	}

	[Theory]
	[InlineData(KeyCode.None)]
	[InlineData(KeyCode.Q)]
	[InlineData(KeyCode.UpArrow)]
	public void OtherKeysLeaveTheOptions(KeyCode key)
	{
		ToCarousel();
		EngineHost.RunFrame(key);
		rows[0].SendMessage("OnKey", key);
		Assert.Equal(FirstLabels, Labels());
		// The arrows' red channel stays at 1, so none of these keys flashes an arrow.
		Assert.All(arrows[0], a => Assert.Equal(1f, a.color.r));
	}

	[Theory]
	[InlineData("pairing", true)]
	[InlineData("Q", true)]
	[InlineData("signout", false)]
	public void XboxWaysOutActOnlyOnTheCarousel(string trigger, bool onCarousel)
	{
		OnXbox();
		if (onCarousel)
			ToCarousel();
		// The key is sent straight to the row, so the option changes even when the carousel is not
		// the current screen.
		rows[0].SendMessage("OnKey", KeyCode.RightArrow);
		if (trigger == "pairing")
			UsersManager.ChangePairing(7, 1, 2);
		if (trigger == "signout")
			UsersManager.SignOut(1);
		EngineHost.RunFrame(trigger == "Q" ? KeyCode.Q : KeyCode.None);
		EngineHost.RunFrames(3);
		Assert.Equal(onCarousel, EngagementScreenController.ShouldBeTriggered);
		// On the carousel, every way out resets the first row to "3 Lives". On the title, signing
		// out keeps "5 Lives" and does not start the engagement screen.
		Assert.Equal(onCarousel ? "3 Lives" : "5 Lives", Labels()[0]);
		Assert.IsType<TitleScreen>(manager.CurrentState);
	}
}
