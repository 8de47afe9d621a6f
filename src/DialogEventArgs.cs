/// <summary>The context a dialog was shown for and the answer it closed with.</summary>
public class DialogEventArgs
{
	public enum Answer { Yes, No, Ok }

	public DialogEventArgs(string context) { DialogContext = context; }

	public string DialogContext { get; private set; }
	public Answer EventType { get; set; }
}
