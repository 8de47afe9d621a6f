/// <summary>
/// Which buttons a dialog offers: yes and no, or ok alone.
/// </summary>
public enum ModalDialogType
{
	YesNo,
	Ok
}
