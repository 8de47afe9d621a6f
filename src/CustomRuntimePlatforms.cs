/// <summary>
/// The platforms the game tells apart, each a separate flag bit.
/// </summary>
[System.Flags]
public enum CustomRuntimePlatforms
{
	Standalone = 1,
	XBox = 2,
	PS4 = 4
}
