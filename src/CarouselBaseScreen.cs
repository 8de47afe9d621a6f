/*
 * Keeps one of its scene-set rows highlighted and talks to the rows only through SendMessage. Up
 * and down move the highlight and wrap around at the ends, while left and right are passed to the
 * highlighted row as OnKey. Rows learn of each change through OnUnhighlight and OnHighlight.
 */
using UnityEngine;

/// <summary>
/// A screen of option rows: up and down move the highlight, left and right go to the highlighted row.
/// </summary>
public class CarouselBaseScreen : BaseScreen
{
    [SerializeField]
    private GameObject[] _Rows;

    private int _HighlightedRow;

    public override void Enter()
    {
        HighlightRow(0);
    }

    public override void Exit()
    {
        _Rows[_HighlightedRow].SendMessage("OnUnhighlight");
    }

    public override void UpdateState()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
            HighlightRow(_HighlightedRow + _Rows.Length - 1);
        if (Input.GetKeyDown(KeyCode.DownArrow))
            HighlightRow(_HighlightedRow + 1);
        foreach (KeyCode key in new[] { KeyCode.LeftArrow, KeyCode.RightArrow })
        {
            if (Input.GetKeyDown(key))
                _Rows[_HighlightedRow].SendMessage("OnKey", key);
        }
    }

    private void HighlightRow(int row)
    {
        // The old row is unhighlighted before the index moves; on Enter that is the row last
        // highlighted, or row 0 the first time.
        _Rows[_HighlightedRow].SendMessage("OnUnhighlight");
        _HighlightedRow = row % _Rows.Length;
        _Rows[_HighlightedRow].SendMessage("OnHighlight");
    }

    public void ResetOptionsSelector()
    {
        foreach (HorizontalIntSelector selector in GetComponentsInChildren<HorizontalIntSelector>(true))
            selector.SelectFirstOption();
    }
}
