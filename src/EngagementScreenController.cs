/// <summary>
/// A static flag shared by the game, false until something sets it.
/// </summary>
public static class EngagementScreenController
{
    public static bool ShouldBeTriggered;
}
