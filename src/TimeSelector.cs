/*
 * Records the chosen time option in MatchOptions.GameTimeOption and builds the text shown for each
 * option.
 */
using UnityEngine;
using System.Text;

public class TimeSelector : HorizontalIntSelector
{
    protected override void SelectedItemChanged(Tuple<object, string> selectedItem)
    {
        int timeChosen = (int)selectedItem.Item1;
        MatchOptions.GameTimeOption = timeChosen;
        base.SelectedItemChanged(selectedItem);
    }

    protected override string GetDisplayText(ComboInfo option)
    {
        StringBuilder renderedString = new StringBuilder();

        if (option._IncludeValueInDisplay)
        {
            // The value is divided by 60 and rounded up. For example, 90 gives 1.5, which becomes
            // 2, so the text starts with "2 " and the localized text follows.
            renderedString.Append((Mathf.CeilToInt(((int)option.Value) / 60f) + " "));
        }

        if (!string.IsNullOrEmpty(option._DisplayInfoKey))
        {
            renderedString.Append(Localization.Get(option._DisplayInfoKey));
        }        

        return renderedString.ToString();
    }
}
