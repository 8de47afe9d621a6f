/*
 * Stores the chosen option's integer as MatchOptions.ScoreToWin, then passes the change to the
 * base selector.
 */
using UnityEngine;

public class ScoreSelector : HorizontalIntSelector
{
    [SerializeField]
    private MatchType _ScoreMatchType;

    protected override void SelectedItemChanged(Tuple<object, string> selectedItem)
    {     
        MatchOptions.ScoreToWin = (int)selectedItem.Item1;
        base.SelectedItemChanged(selectedItem);
    }
}
