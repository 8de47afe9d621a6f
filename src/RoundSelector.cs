/// <summary>
/// Writes the chosen round count to MatchOptions.Rounds, then lets the base selector handle the
/// change.
/// </summary>
public class RoundSelector : HorizontalIntSelector
{
    protected override void SelectedItemChanged(Tuple<object, string> selectedItem)
    {
        int roundOption = (int)selectedItem.Item1;
        MatchOptions.Rounds = roundOption;
        base.SelectedItemChanged(selectedItem);
    }
}
