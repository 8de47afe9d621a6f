using UnityEngine;
using System.Collections;

/// <summary>
/// The shared part of a paint stroke: its widgets, the showing of its sprites and the tint of its target.
/// </summary>
public class BasePaintStroke : MonoBehaviour
{
    [SerializeField]
    protected UIWidget _TargetUIWidget;

    [SerializeField]
    protected UIWidget _PaintStrokeWidget;

    [SerializeField]
    private Color _SpriteTint = Color.white;

    [SerializeField]
    private Color _HighlightTint = Color.white;

    [SerializeField]
    private float _TintTime = .25f;

    protected bool _IsHighlighted;

    protected virtual void Awake()
    {
    }

    /// <summary>
    /// Shows or hides the stroke's sprites.
    /// </summary>
    protected void SetSpriteStates(bool state)
    {
        foreach (UISprite sprite in GetComponentsInChildren<UISprite>(true))
        {
            sprite.enabled = state;
        }
    }

    protected void TintSprites()
    {
        foreach (UISprite sprite in GetComponentsInChildren<UISprite>(true))
        {
            sprite.color = _SpriteTint;
        }
    }

    /// <summary>
    /// Tweens the target widget's colour to the highlight tint.
    /// </summary>
    protected void TweenTintWidget()
    {
        Hashtable hashtable = iTween.Hash("from", _TargetUIWidget.color, "to", _HighlightTint, "time", _TintTime, "onupdate", "TintWidget", "ignoretimescale", true);
        iTween.ValueTo(gameObject, hashtable);
    }

    protected void TintWidget(Color color)
    {
        _TargetUIWidget.color = color;
    }
}
