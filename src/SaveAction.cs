/// <summary>
/// The three operations on a save: writing, reading or deleting it.
/// </summary>
public enum SaveAction
{
	Save,
	Load,
	Delete
}
