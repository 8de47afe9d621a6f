/// <summary>
/// Writes the chosen lives count to MatchOptions.GameLives, then lets the base selector handle the
/// change.
/// </summary>
public class LivesSelector : HorizontalIntSelector
{
    protected override void SelectedItemChanged(Tuple<object, string> selectedItem)
    {
        int livesOption = (int)selectedItem.Item1;
        MatchOptions.GameLives = livesOption;
        base.SelectedItemChanged(selectedItem);
    }
}
