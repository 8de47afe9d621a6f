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

    /// <summary>
    /// The stored value is in seconds and is shown as whole minutes.
    /// </summary>
    protected override string GetDisplayText(ComboInfo option)
    {
        StringBuilder renderedString = new StringBuilder();

        if (option._IncludeValueInDisplay)
        {
            // Integer division runs before CeilToInt, so the value is truncated, not rounded up:
            // 90 shows as 1 and 150 as 2.
            renderedString.Append((Mathf.CeilToInt(((int)option.Value) / 60) + " "));
        }

        if (!string.IsNullOrEmpty(option._DisplayInfoKey))
        {
            renderedString.Append(Localization.Get(option._DisplayInfoKey));
        }        

        return renderedString.ToString();
    }
}
