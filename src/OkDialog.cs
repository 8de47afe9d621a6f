/// <summary>
/// A dialog whose one button closes it with the Ok answer.
/// </summary>
public class OkDialog : ModalDialog
{
	public void OnOkClicked() { Close(DialogEventArgs.Answer.Ok); }
}
