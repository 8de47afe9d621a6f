/*
 * Base behaviour for a selector with a left arrow and a right arrow. It shows or dims both arrows
 * together, and briefly tints one arrow when its direction is chosen. The arrow sprites are looked
 * up in the arrow objects' children the first time they are used, then cached. Each tint starts
 * its own coroutine, which sets both arrows back to white 0.15 seconds later.
 */
using UnityEngine;
using System.Collections;

public class HorizontalSelector : MonoBehaviour
{
    [SerializeField]
    protected GameObject _LeftArrow;

    [SerializeField]
    protected GameObject _RightArrow;

    private UISprite _LeftArrowSprite;
    private UISprite LeftArrowSprite
    {
        // If no UISprite is found, the cache stays null, so `??` searches again on every later
        // access.
        get { return _LeftArrowSprite ?? (_LeftArrowSprite = _LeftArrow.GetComponentInChildren<UISprite>()); }
    }

    private UISprite _RightArrowSprite;
    private UISprite RightArrowSprite
    {
        get { return _RightArrowSprite ?? (_RightArrowSprite = _RightArrow.GetComponentInChildren<UISprite>()); }
    }

    /// <summary>
    /// Both arrows always change together; there is no way to dim just one arrow here.
    /// </summary>
    protected void SetArrowStates(bool isEnabled)
    {
        SetArrowState(RightArrowSprite, isEnabled);
        SetArrowState(LeftArrowSprite, isEnabled);
    }

    protected void SetArrowState(UISprite arrow, bool arrowState)
    {
        // A null sprite is skipped without any error.
        if (arrow != null)
        {
            arrow.alpha = GetArrowAlpha(arrowState);
        }
    }

    private float GetArrowAlpha(bool state)
    {
        // Enabled arrows are fully opaque. Disabled arrows stay visible at 20% alpha.
        return state ? 1 : 0.2f;
    }

    protected void SetArrowHighlightState(PlayerSettingsItemDirection direction, Color targetColor)
    {
        // PlayerSettingsItemDirection.None has no case, so it changes nothing.
        switch (direction)
        {
            case PlayerSettingsItemDirection.Left:
            {
                HighlightArrow(LeftArrowSprite, targetColor);
                }
                break;
            case PlayerSettingsItemDirection.Right:
                {
                    HighlightArrow(RightArrowSprite, targetColor);
                }
                break;
        }
    }

    /// <summary>
    /// Only the LeftArrow and RightArrow keys give a direction. Any other key maps to None, which
    /// the overload above ignores.
    /// </summary>
    protected void SetArrowHighlightState(KeyCode direction, Color targetColor)
    {
        PlayerSettingsItemDirection newDirection;
        switch (direction)
        {
            case KeyCode.LeftArrow:
            {
                newDirection = PlayerSettingsItemDirection.Left;
                }
                break;
            case KeyCode.RightArrow:
                {
                    newDirection = PlayerSettingsItemDirection.Right;
                }
                break;
            default:
                {
                    newDirection = PlayerSettingsItemDirection.None;
                }
                break;
        }

        SetArrowHighlightState(newDirection, targetColor);
    }

    private void HighlightArrow(UIWidget arrow, Color targetColor)
    {
        // The reset colour is white, so a white tint would look like no change. It is replaced
        // with grey (0.6, 0.6, 0.6) so the press still shows.
        if (targetColor == Color.white)
        {
            targetColor = new Color(0.6f, 0.6f, 0.6f);
        }

        if (arrow != null)
        {
            arrow.color = targetColor;
            // Each call schedules its own reset. Pressing quickly queues several coroutines, and
            // each one resets both arrows.
            StartCoroutine(WaitToResetArrowColor());
        }
    }

    private IEnumerator WaitToResetArrowColor()
    {
        // Both arrows are reset, not only the one that was tinted.
        yield return new WaitForSeconds(0.15f);
        LeftArrowSprite.color = Color.white;
        RightArrowSprite.color = Color.white;
    }

    protected virtual void OnHighlight()
    {
        SetArrowStates(true);
    }

    private void OnUnhighlight()
    {
        SetArrowStates(false);
    }
}
