/// <summary>
/// The title, text, kind and context for showing one dialog.
/// </summary>
public class ModalDialogInfo
{
	public string Title { get; set; }
	public string Description { get; set; }
	public ModalDialogType DialogType { get; set; }
	public string Context { get; set; }
}
