/*
 * Covers the screen state machine, the platform flag checks, objects that remove themselves on the
 * wrong platform, the spherical coordinate conversion, and the example program run as a child
 * process. The screen test keeps the order of a state change: the change is only queued, and the
 * next frame applies it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public class CoreTests : EngineTest
{
	/// <summary>
	/// Records each lifecycle call in order, so tests can check which calls the manager made and in
	/// what order.
	/// </summary>
	private class OtherScreen : BaseScreen
	{
		public readonly List<string> Calls = new List<string>();
		public override void Enter() { Calls.Add("Enter"); }
		public override void Exit() { Calls.Add("Exit"); }
		public override void Suspended() { Calls.Add("Suspended"); }
		public override void Resumed() { Calls.Add("Resumed"); }
	}

	[Fact]
	public void ScreenManagerTakesItsChildStatesAndChangesAtTheEndOfTheFrame()
	{
		var manager = EngineHost.Create<ScreenManager>();
		// The title screen is created inactive, yet after the first frame the manager has made it
		// current and active.
		var title = EngineHost.Create<TitleScreen>(parent: manager.transform, active: false);
		var other = EngineHost.Create<OtherScreen>(parent: manager.transform);
		EngineHost.RunFrame();
		Assert.Same(title, manager.CurrentState);
		Assert.True(title.gameObject.activeSelf);

		EngineHost.RunFrames(30);
		Assert.True(manager.TotalTimeInState > 0.4f);
		// ChangeState only queues the change, so the current state stays the same until the next
		// frame runs.
		manager.ChangeState<OtherScreen>();
		Assert.Same(title, manager.CurrentState);
		EngineHost.RunFrame();
		Assert.Same(other, manager.CurrentState);
		Assert.Equal(new[] { "Enter" }, other.Calls);
		// The state timer restarts when a new state is entered.
		Assert.True(manager.TotalTimeInState < 0.001f);

		// An unknown state name is logged, and the current state is left as it was.
		manager.ChangeState("NoSuchScreen");
		EngineHost.RunFrame();
		Assert.Same(other, manager.CurrentState);
		Assert.Contains(EngineHost.Logs, l => l.Contains("There was no state named (NoSuchScreen)"));

		// The current screen gets Suspended and Resumed even though the type arguments name other
		// screens.
		manager.SuspendState<TitleScreen>();
		manager.ResumeState<OtherScreen>();
		Assert.Equal(new[] { "Enter", "Suspended", "Resumed" }, other.Calls);
		Assert.Same(other, manager.CurrentState);
	}

	[Theory]
	[InlineData(CustomRuntimePlatforms.PS4, CustomRuntimePlatforms.PS4, true)]
	[InlineData(CustomRuntimePlatforms.PS4, CustomRuntimePlatforms.XBox, false)]
	[InlineData(CustomRuntimePlatforms.XBox, CustomRuntimePlatforms.XBox | CustomRuntimePlatforms.Standalone, true)]
	[InlineData(CustomRuntimePlatforms.PS4, CustomRuntimePlatforms.XBox | CustomRuntimePlatforms.Standalone, false)]
	public void ItemIsOnPlatformWhenItsFlagsHoldTheCurrentOne(CustomRuntimePlatforms current, CustomRuntimePlatforms item, bool expected)
	{
		// Matches when the item's flags include the current platform, as in XBox within XBox |
		// Standalone. PS4 is not in XBox | Standalone, so that case fails.
		UsePlatform(current);
		Assert.Equal(expected, PlatformController.IsItemOnPlatform(item));
	}

	[Fact]
	public void WindowsOnlyItemAndWiiUCameraAreGoneAfterAFrame()
	{
		var item = EngineHost.Create<WindowsOnlyItem>();
		var camera = EngineHost.Create<WiiUMatchCamera>();
		EngineHost.RunFrame();
		Assert.Null(UnityEngine.Object.FindObjectOfType<WindowsOnlyItem>());
		Assert.Null(UnityEngine.Object.FindObjectOfType<WiiUMatchCamera>());
	}

	[Fact]
	public void CartesianCoordinatesOfAPointOffEveryAxis()
	{
		// Radius 2, with π/4 as the second argument and π/6 as the third, gives y = 2·sin(π/6) = 1
		// and x = z = 2·cos(π/6)·cos(π/4) ≈ 1.2247.
		Vector3 point = new SphericalCoordinates(2, (float)Math.PI / 4, (float)Math.PI / 6).GetCartesianCoordinates();
		Assert.Equal(new Vector3(1.2247449f, 1f, 1.2247449f), point);
	}

	[Theory]
	[InlineData("", "Started on Standalone")]
	[InlineData("-platform PS4", "*PSUser* in OnGotUserProfile")]
	[InlineData("-platform XBox", "setting active user ID to 1")]
	public void ExampleStartsThePlatformNamedOnTheCommandLine(string arguments, string expectedLine)
	{
		// Runs the built example with dotnet from the test output folder. The test then reads all
		// of its standard output before waiting for it to exit.
		var start = new ProcessStartInfo("dotnet", "Example.dll " + arguments)
		{
			WorkingDirectory = AppContext.BaseDirectory,
			RedirectStandardOutput = true,
		};
		using (Process example = Process.Start(start))
		{
			string output = example.StandardOutput.ReadToEnd();
			example.WaitForExit();
			Assert.Equal(0, example.ExitCode);
			Assert.Contains(expectedLine, output);
		}
	}
}
