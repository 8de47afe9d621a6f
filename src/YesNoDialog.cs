/// <summary>
/// A dialog that closes with Yes or No, depending on the button clicked.
/// </summary>
public class YesNoDialog : ModalDialog
{
	public void OnYesClicked() { Close(DialogEventArgs.Answer.Yes); }
	public void OnNoClicked() { Close(DialogEventArgs.Answer.No); }
}
