/// <summary>
/// The interface languages a SaveData can hold; English is its default.
/// </summary>
public enum InterfaceLanguage
{
	English
}
