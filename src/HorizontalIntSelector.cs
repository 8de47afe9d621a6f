/*
 * Cycles through scene-set ComboInfo options on OnKey messages, such as those CarouselBaseScreen
 * sends to its highlighted row, and writes the chosen option's text to its label. The first option
 * is chosen at Start and again whenever SelectFirstOption is called.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// Picks one of its scene-set int options with the left and right keys, wrapping at the ends.
/// </summary>
public class HorizontalIntSelector : HorizontalSelector
{
    [SerializeField]
    private List<ComboInfo> _Options;

    [SerializeField]
    private UILabel _Label;

    private int _Index;

    private void Start()
    {
        SelectFirstOption();
    }

    private void OnKey(KeyCode key)
    {
        if (key != KeyCode.LeftArrow && key != KeyCode.RightArrow)
            return;
        SetArrowHighlightState(key, Color.white);
        // Left adds Count - 1 so the index stays non-negative: with 4 options, left from 0 gives
        // (0 + 3) % 4 = 3, and right from 3 gives 4 % 4 = 0.
        SelectOption((_Index + (key == KeyCode.LeftArrow ? _Options.Count - 1 : 1)) % _Options.Count);
    }

    public void SelectFirstOption()
    {
        SelectOption(0);
    }

    private void SelectOption(int index)
    {
        _Index = index;
        ComboInfo option = _Options[index];
        SelectedItemChanged(Tuple.Create<object, string>(option.Value, GetDisplayText(option)));
    }

    protected virtual void SelectedItemChanged(Tuple<object, string> selectedItem)
    {
        _Label.text = selectedItem.Item2;
    }

    protected virtual string GetDisplayText(ComboInfo option)
    {
        StringBuilder renderedString = new StringBuilder();

        // With value 3 and both parts set, the text is "3 " followed by the localized key; with
        // neither set, it is empty.
        if (option._IncludeValueInDisplay)
            renderedString.Append(option.Value + " ");

        if (!string.IsNullOrEmpty(option._DisplayInfoKey))
            renderedString.Append(Localization.Get(option._DisplayInfoKey));

        return renderedString.ToString();
    }

    protected bool GetBoolFromInt(int value)
    {
        return value != 0;
    }
}
