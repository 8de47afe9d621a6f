/*
 * Drives three UI animations through the engine host and checks their results frame by frame: a
 * paint stroke under a label, a sprite tween that resizes and moves, and a countdown mover that
 * visits four points. The Stroke, Resized and Countdown helpers build each scene through Scene<T>
 * and store the sprite, label, callback counter and countdown in this class's fields. The test
 * methods then assert on those fields, so each test must call its helper before reading them.
 */
using UnityEngine;
using static UnityEngine.EngineHost;

public class AnimationTests : EngineTest
{
	/// <summary>
	/// Receives the start and complete messages from the resize tween and counts them, so a test
	/// can check that each run reports exactly one start and at most one completion.
	/// </summary>
	private class Callbacks : MonoBehaviour
	{
		public int Starts, Completes;
		private void OnResizedSpriteStart() => Starts++;
		private void OnResizedSpriteComplete() => Completes++;
	}

	/// <summary>
	/// The countdown mover's four waypoints, in the order it visits them: the origin, then the
	/// corners of a 10 by 10 square.
	/// </summary>
	private static readonly Vector3[] Points = { new(), new(10, 0), new(10, 10), new(0, 10) };
	private static readonly Color Red = new(1, 0, 0), Blue = new(0, 0, 1);
	private UILabel label;
	private UISprite sprite;
	private Callbacks calls;
	private ChallengeCountdown countdown;

	/// <summary>
	/// Fields come as name and value pairs, so an odd-length list throws. The owner stays inactive
	/// while the component is added and its fields are set, so the component's Awake and OnEnable
	/// run only on activation, after every field is in place.
	/// </summary>
	private static T Scene<T>(GameObject owner, params object[] fields) where T : Component
	{
		owner.SetActive(false);
		var component = owner.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2)
			SetField(component, (string)fields[i], fields[i + 1]);
		owner.SetActive(true);
		return component;
	}

	private PaintStroke Stroke(UIWidget.Pivot pivot)
	{
		// Places a label 200 wide and 60 high at x = 100. Its pivot sets where the text's left
		// edge falls, and StrokeStartsLeftOfTheTextByPivot checks the result.
		label = Scene<UILabel>(new GameObject(), "width", 200, "height", 60, "pivot", pivot);
		label.transform.localPosition = new Vector3(100, 30);
		// Localizing the label gives it real text, and a later language change makes the stroke
		// redraw.
		Scene<UILocalize>(label.gameObject, "key", "OptionRounds");
		sprite = Create<UISprite>(parent: new GameObject().transform);
		// The PaintStroke sits on the sprite's parent, so moving the stroke object moves the
		// sprite with it.
		return Scene<PaintStroke>(sprite.transform.parent.gameObject, "_TargetUIWidget", label, "_PaintStrokeWidget", sprite,
			"_SpriteTint", Red, "_HighlightTint", Blue);
	}

	private TweenResizedSprite Resized(bool useSpeed)
	{
		sprite = Scene<UISprite>(new GameObject(), "width", 10, "height", 10);
		// The tween grows the sprite from 10 to 160 wide and moves it to (30, 40). useSpeed
		// chooses between the timed run and the speed-based one compared in
		// ResizeTakesTimeOrDistanceOverSpeed.
		var resized = Scene<TweenResizedSprite>(sprite.gameObject, "_TargetSize", new Vector2(160, 10), "_TargetPosition", new Vector2(30, 40), "_UseSpeed", useSpeed);
		resized.StartCallbackObject = (calls = Create<Callbacks>()).gameObject;
		// One frame lets the tween start before a test calls ScaleToTargetSize or
		// ScaleToOriginalSize.
		RunFrame();
		return resized;
	}

	private CountdownObject Countdown(bool report)
	{
		// The mover's three parts take .5, .25 and .5 seconds, so it should reach the last
		// waypoint 1.25 seconds after it starts.
		var mover = Scene<CountdownObject>(new GameObject { transform = { position = new Vector3(50, 50) } },
			"reportWhenComplete", report, "part1Time", .5f, "part2Time", .25f, "part3Time", .5f);
		for (int i = 0; i < 4; i++)
			SetField(mover, "tweenPosition" + (i + 1), new GameObject { transform = { position = Points[i] } }.transform);
		countdown = Scene<ChallengeCountdown>(new GameObject(), "countdownObjects", new[] { mover });
		return mover;
	}

	[Fact]
	public void HighlightDrawsStrokeAndRelocalizeRedrawsIt()
	{
		var stroke = Stroke(UIWidget.Pivot.Center);
		stroke.SendMessage("OnHighlight");
		RunSeconds(.25f);
		// The stroke is 80 wider than the label: 200 gives 280 here, and 300 gives 380 below.
		Assert.Equal((280, 50, true, Red, Blue), (sprite.width, sprite.height, sprite.enabled, sprite.color, label.color));

		label.width = 300;
		Localization.language = "French";
		// A language change clears the stroke to width 0 at once. It is then drawn again over the
		// next quarter second.
		Assert.Equal(("Manches", 0), (label.text, sprite.width));
		RunSeconds(.25f);
		Assert.Equal(380, sprite.width);
		Localization.language = "English";

		stroke.SendMessage("OnUnhighlight");
		RunFrame();
		Assert.Equal((0, false, Color.white), (sprite.width, sprite.enabled, label.color));
	}

	[Fact]
	public void ResizeGrowsAndShrinksWithOneCallbackEach()
	{
		var resized = Resized(false);
		resized.ScaleToTargetSize();
		RunFrames(40);
		Assert.Equal((160, new Vector3(30, 40), 1, 1), (sprite.width, sprite.transform.localPosition, calls.Starts, calls.Completes));
		resized.ScaleToOriginalSize();
		RunFrames(40);
		Assert.Equal((10, Vector3.zero, 2, 2), (sprite.width, sprite.transform.localPosition, calls.Starts, calls.Completes));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void CountdownPassesItsPointsThenReportsOrHides(bool report)
	{
		var mover = Countdown(report);
		RunFrame();
		Assert.Equal(Points[0], mover.transform.position);
		RunSeconds(.25f);
		// Halfway through part 1 (.25 of .5 seconds), the mover is halfway from (0,0) to (10,0).
		Assert.Equal(new Vector3(5, 0), mover.transform.position);
		foreach (int point in new[] { 1, 2, 3 })
		{
			// Parts 1 and 2 each need another .25 seconds to reach their point. Part 3 takes the
			// full .5 seconds.
			RunSeconds(point == 3 ? .5f : .25f);
			Assert.Equal(Points[point], mover.transform.position);
		}
		// With reporting on, the countdown completes, logs its message and leaves the mover
		// active. With reporting off, the mover is hidden and nothing is reported.
		Assert.Equal((report, report, report), (countdown.IsComplete, mover.gameObject.activeSelf, Logs.Contains("Countdown complete: level may start")));
	}

	[Fact]
	public void StopEndsRunningTweens()
	{
		var resized = Resized(false);
		resized.ScaleToTargetSize();
		RunFrames(15);
		// Reversing the tween 15 frames in gives two starts but only one completion, so the
		// interrupted run never reports finishing.
		resized.ScaleToOriginalSize();
		RunFrames(40);
		Assert.Equal((10, 2, 1), (sprite.width, calls.Starts, calls.Completes));

		var mover = Countdown(true);
		RunSeconds(.75f);
		// After Reset, two more seconds pass without movement, and the mover stays at the first
		// point.
		mover.Reset();
		RunSeconds(2);
		Assert.Equal((Points[0], false), (mover.transform.position, countdown.IsComplete));
	}

	[Theory]
	[InlineData(UIWidget.Pivot.Left, 60)]
	[InlineData(UIWidget.Pivot.Center, -40)]
	[InlineData(UIWidget.Pivot.Right, -140)]
	public void StrokeStartsLeftOfTheTextByPivot(UIWidget.Pivot pivot, float x)
	{
		// The stroke starts 40 left of the text's left edge. With the label at x = 100 and 200
		// wide, Left gives 100 - 40 = 60, Center gives 0 - 40 = -40 and Right gives -100 - 40 =
		// -140.
		Assert.Equal(new Vector3(x, 30), Stroke(pivot).transform.localPosition);
	}

	[Theory]
	[InlineData(false, 30)]
	[InlineData(true, 120)]
	public void ResizeTakesTimeOrDistanceOverSpeed(bool useSpeed, int frames)
	{
		// The timed run ends on frame 31 and the speed run on frame 121. One frame earlier, the
		// width is still just short of 160.
		Resized(useSpeed).ScaleToTargetSize();
		RunFrames(frames);
		Assert.InRange(sprite.width, 150, 159);
		RunFrame();
		Assert.Equal(160, sprite.width);
	}
}
