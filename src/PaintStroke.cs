using UnityEngine;
using System.Collections;

/// <summary>
/// Used to a draw across a format (such as text) with a targeted width.
/// </summary>
public class PaintStroke : BasePaintStroke
{
    [SerializeField]
    private float _StrokeTime = .25f;

    [SerializeField]
    private iTween.EaseType _StrokeEaseType = iTween.EaseType.easeInOutExpo;

    [SerializeField]
    private Vector2 _SizeOffset = new Vector2(40, 20);

    private Vector2 _StartingSize;

    protected override void Awake()
    {
        base.Awake();
        CalculateStartingValues();
        // The stroke starts hidden and at zero width until the row is highlighted.
        SetSpriteStates(false);       

        if (_TargetUIWidget != null)
        {
            UILocalize uiLocalize = _TargetUIWidget.GetComponent<UILocalize>();

            if (uiLocalize != null)
            {
                // Relocalising changes the text width, so a highlighted stroke is redrawn to fit
                // the new text.
                uiLocalize.OnLocalized += WidgetOnLocalized;
            }
        }
    }

    private void WidgetOnLocalized()
    {
        OnLocalize();
    }

    private void OnLocalize()
    {
        if (_IsHighlighted)
        {
            StartPaintStrokeAnimation();
        }
    }

    private void CalculateStartingValues()
    {
        // The y offset is halved before being subtracted from the height: a height of 60 with an
        // offset of 20 gives 50.
        _StartingSize = new Vector2(0, _TargetUIWidget.height - _SizeOffset.y / 2);
        SetPaintStrokeSize(_StartingSize);
        DetermineStrokePosition();
    }

    private void DetermineStrokePosition()
    {
        float xPosition = transform.localPosition.x;
        // Any pivot other than these three keeps the current x.
        switch (_TargetUIWidget.pivot)
        {
            case UIWidget.Pivot.Center:
                xPosition = _TargetUIWidget.transform.localPosition.x - _TargetUIWidget.width / 2f - _SizeOffset.x;
                break;
            case UIWidget.Pivot.Right:
                xPosition = _TargetUIWidget.transform.localPosition.x - _TargetUIWidget.width - _SizeOffset.x;
                break;
            case UIWidget.Pivot.Left:
                xPosition = _TargetUIWidget.transform.localPosition.x - _SizeOffset.x;
                break;
        }
        // Only x is multiplied by the local scale; y is copied unscaled from the target.
        transform.localPosition = new Vector3(xPosition * transform.localScale.x, _TargetUIWidget.transform.localPosition.y, transform.localPosition.z);
    }

    /// <summary>
    /// Starts the process of drawing a paint stroke across a targeted width.
    /// </summary>
    private void OnHighlight()
    {
        _IsHighlighted = true;
        StartPaintStrokeAnimation();
    }

    /// <summary>
    /// Does initial setup, and then starts the process of drawing a paint stroke across a targeted width.
    /// </summary>
    private void StartPaintStrokeAnimation()
    {
        DetermineStrokePosition();
        SetSpriteStates(true);
        SetPaintStrokeSize(_StartingSize);
        // The stroke spans the text plus the x offset on both sides: a width of 200 with an offset
        // of 40 gives 280.
        SetWidgetToSize(_TargetUIWidget.localSize.x + (_SizeOffset.x * 2));
        TintSprites();
        TweenTintWidget();
    }

    private void OnDisable()
    {
        SetPaintStrokeSize(_StartingSize);
        TintWidget(Color.white);
    }

    private float GetPaintStrokeWidth()
    {
        return _TargetUIWidget.localSize.x + (_SizeOffset.x * 2);
    }


    /// <summary>
    /// Ends the current paintstroke operation and resets the drawn width for the next operation.
    /// </summary>
    private void OnUnhighlight()
    {
        Reset();  
    }

    /// <summary>
    /// Resets the drawn width for the next paint stroke operation.
    /// </summary>
    public void Reset()
    {
        _IsHighlighted = false;
        TintWidget(Color.white);
        SetPaintStrokeSize(_StartingSize);
        SetSpriteStates(false);
        iTween.Stop(gameObject);
    }

    /// <summary>
    /// Increases the draw size of the current paint stroke operation until it reaches a target width.
    /// </summary>
    /// <param name="targetWidth">The targeted width for stroke drawing completion.</param>
    private void SetWidgetToSize(float targetWidth)
    {
        // Ignoring the time scale keeps the animation running while the game is paused.
        Hashtable hashtable = iTween.Hash("from", 0, "to", targetWidth, "time", _StrokeTime, "easetype", _StrokeEaseType, "onupdate", "PaintStrokeSizeUpdate", "ignoretimescale", true);
        iTween.ValueTo(gameObject, hashtable);
    }

    private void PaintStrokeSizeUpdate(float newWidth)
    {
        SetPaintStrokeWidth(newWidth);
    }

    private void SetPaintStrokeWidth(float targetWidth)
    {
        SetPaintStrokeSize(new Vector2(targetWidth, _StartingSize.y));
    }

    private void SetPaintStrokeSize(Vector2 targetSize)
    {
        if (_PaintStrokeWidget == null)
        {
            return;
        }
           // The size is truncated to int pixels.
           _PaintStrokeWidget.SetDimensions((int)(targetSize.x), (int)(targetSize.y));
    }

    /// <summary>
    /// Called when a button is unhighlighted, or the paint stroke should in some other way be reset to it's original size.
    /// </summary>
    private void OnReset()
    {
        SetPaintStrokeSize(_StartingSize);
        SetSpriteStates(false);
    }

    public void Hide()
    {
        OnReset();
    }
}
