/// <summary>The text and sprite of a score screen row.</summary>
public class BaseScoreDetailArgs
{
	public BaseScoreDetailArgs(string displayText, string sprite)
	{
		DisplayText = displayText;
		Sprite = sprite;
	}

	public string DisplayText { get; private set; }
	public string Sprite { get; private set; }
}
