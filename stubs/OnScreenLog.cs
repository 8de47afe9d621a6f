// Stand-in for the console's on-screen log: Add prints the line to the log.
public static class OnScreenLog
{
    public static void Add(string text) => UnityEngine.Debug.Log(text);
}
