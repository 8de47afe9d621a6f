/// <summary>
/// Lets the base selector handle the change first, then sets team mode from the chosen integer
/// through GetBoolFromInt.
/// </summary>
public class VersusTypeSelector : HorizontalIntSelector
{
    protected override void SelectedItemChanged(Tuple<object, string> selectedItem)
    {
        base.SelectedItemChanged(selectedItem); 
        int selectedIntOption = (int)selectedItem.Item1;
        PlayerSettingsContainer.IsInTeamMode = GetBoolFromInt(selectedIntOption);
    }
}
