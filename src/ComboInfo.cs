/// <summary>
/// One option of a HorizontalIntSelector, set in the scene.
/// </summary>
[System.Serializable]
public class ComboInfo
{
    public bool _IncludeValueInDisplay;
    public string _DisplayInfoKey;
    public int _Value;

    public object Value
    {
        get { return _Value; }
    }
}
