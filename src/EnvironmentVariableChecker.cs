using System;

public static class EnvironmentVariableChecker
{
	/// <summary>
	/// The platform named after -platform on the command line (-platform PS4), Standalone when none.
	/// </summary>
	public static CustomRuntimePlatforms GetPlatformFromCommandLine()
	{
		string[] args = Environment.GetCommandLineArgs();
		int index = Array.IndexOf(args, "-platform");
		CustomRuntimePlatforms platform;
		if (index >= 0 && index + 1 < args.Length && Enum.TryParse(args[index + 1], true, out platform))
			return platform;
		return CustomRuntimePlatforms.Standalone;
	}
}
