using UnityEngine;
using System.Collections;

/// <summary>
/// Used to handle the behaviour of spirites starting in a really small sixe, then growing to a larger size.
/// </summary>
public class TweenResizedSprite : MonoBehaviour
{
    [SerializeField]
    private float _Time = .5f;

    [SerializeField]
    private float _Speed = 75f;

    [SerializeField]
    private Vector2 _TargetSize;

    [SerializeField]
    private Vector2 _TargetPosition;

    [SerializeField]
    private iTween.EaseType _EaseType = iTween.EaseType.easeInOutQuad;

    [SerializeField]
    private bool _UseSpeed;

    /// <summary>
    /// Delay before doing tween movements.
    /// </summary>
    [HideInInspector]
    public float Delay;

    /// <summary>
    /// Call side that should trigger tween events.
    /// </summary>
    [HideInInspector]
    public GameObject StartCallbackObject;

    private Vector2 _OriginalSize;
    private Vector3 _OriginalPosition;
    private Vector2 _CurrentSize;
    private Vector3 _CurrentPosition;
    private UIWidget _InternalWidget;
    private bool _HasSetOriginalPositions;

    /// <summary>
    /// Size the sprite will target when increasing.
    /// </summary>
    public Vector2 TargetSize
    {
        get { return _TargetSize; }
        set { _TargetSize = value; }
    }

    /// <summary>
    /// Tween time the sprite will target when increasing.
    /// </summary>
    public float TweenTime
    {
        get { return _Time; }
        set { _Time = value; }
    }

    private void Awake()
    {
        _InternalWidget = GetComponent<UIWidget>();
    }

    private void Start()
    {
        Initialize();
    }

    public void Initialize()
    {
        _OriginalSize = _InternalWidget.localSize;
        _OriginalPosition = _InternalWidget.transform.localPosition;
        _HasSetOriginalPositions = true;
    }


    /// <summary>
    /// Starts increasing the size of this sprite to the target specified.
    /// </summary>
    public void ScaleToTargetSize()
    {
        // The tween runs from the original values to the target. Call Initialize first, or the
        // start values are still zero.
        StartTweenScale(_TargetSize, _TargetPosition, _OriginalSize, _OriginalPosition, StartCallbackObject, Delay
            );
    }

    /// <summary>
    /// Starts decreasing the size of this sprite to the original sprite size.
    /// </summary>
    public void ScaleToOriginalSize()
    {
        // Without a recorded original there is nothing to shrink back to.
        if (!_HasSetOriginalPositions)
        {
            return;
        }

        StartTweenScale(_OriginalSize, _OriginalPosition, _TargetSize, _TargetPosition, StartCallbackObject, Delay);
    }

    private void StartTweenScale(Vector2 targetSize, Vector3 targetPosition, Vector2 previousSize, Vector3 previousPosition, GameObject OnStartCallbackObject = null, float delay = 0)
    {
        // Any running tween is stopped first, so a new scale always replaces the old one instead
        // of fighting it.
        iTween.Stop(gameObject);
        Hashtable tweenHash1 = iTween.Hash("to", targetSize, "from", previousSize, "easetype", _EaseType, "onupdate", "SizeTweenUpdate", "delay", delay);
        Hashtable tweenHash2 = iTween.Hash("to", targetPosition, "from", previousPosition, "easetype", _EaseType, "onupdate", "PositionTweenUpdate", "delay", delay);

        // Speed and time are exclusive ways of setting the duration, so only one is added.
        if (_UseSpeed)
        {
            tweenHash1.Add("speed", _Speed);
            tweenHash2.Add("speed", _Speed);
        }
        else
        {
            tweenHash1.Add("time", _Time);
            tweenHash2.Add("time", _Time);
        }        

        if (OnStartCallbackObject != null)
        {
            // Only the size tween carries the callbacks, so the callback target gets one start and
            // one complete per scale.
            tweenHash1.Add("onstart", "OnResizedSpriteStart");
            tweenHash1.Add("onstarttarget", OnStartCallbackObject);
            tweenHash1.Add("oncomplete", "OnResizedSpriteComplete");
            tweenHash1.Add("oncompletetarget", OnStartCallbackObject);
        }

        StartCoroutine(DelayStartTween(tweenHash1, tweenHash2));       
    }

    private IEnumerator DelayStartTween(Hashtable itweenHash1, Hashtable itweenHash2)
    {
        // Starting the tweens at end of frame lets iTween.Stop finish clearing the old tweens
        // before the new ones are added.
        yield return new WaitForEndOfFrame();
        iTween.ValueTo(gameObject, itweenHash1);
        iTween.ValueTo(gameObject, itweenHash2);
    }


    /// <summary>
    /// Resets the widgets local size to its original size, and ends any current TWeenScale/TweenPaintstroke operations.
    /// </summary>
    public void Reset()
    {
        iTween.Stop(gameObject);

        if (_HasSetOriginalPositions)
        {
            // Dimensions are truncated to int, so fractional sizes are lost.
            _InternalWidget.SetDimensions((int)(_OriginalSize.x), (int)(_OriginalSize.y));
            _InternalWidget.transform.localPosition = _OriginalPosition;
        }
    }

    private void SizeTweenUpdate(Vector2 targetSize)
    {
        _InternalWidget.SetDimensions((int)(targetSize.x), (int)(targetSize.y));
     }

    private void PositionTweenUpdate(Vector3 targetPosition)
    {
        transform.localPosition = targetPosition;
    }
}
