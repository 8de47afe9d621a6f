/*
 * Moves its GameObject through four points in three linear iTween legs, each leg's oncomplete
 * callback naming the method that starts the next. The last leg either sends
 * ReadyAnimationComplete to the countdown controller's GameObject or hides this object.
 * BeginSequence starts the chain and Reset stops it and returns to the first point.
 */
using UnityEngine;
using System.Collections;

public class CountdownObject : MonoBehaviour
{
    #region Member Variables and Properties

    [SerializeField]
    private Transform tweenPosition1;
    [SerializeField]
    private Transform tweenPosition2;
    [SerializeField]
    private Transform tweenPosition3;
    [SerializeField]
    private Transform tweenPosition4;

    /// <summary>
    /// Durations of the three legs, passed to iTween as seconds.
    /// </summary>
    [SerializeField]
    private float part1Time;
    [SerializeField]
    private float part2Time;
    [SerializeField]
    private float part3Time;

    /// <summary>
    /// When true, the final leg notifies CountdownController instead of deactivating this object,
    /// so the controller must be set first.
    /// </summary>
    [SerializeField]
    private bool reportWhenComplete;

    private ChallengeCountdown countdownController;


    public ChallengeCountdown CountdownController
    {
        get { return countdownController; }
        set { countdownController = value; }
    }

    public bool ReportWhenComplete
    {
        get { return reportWhenComplete; }
        set { reportWhenComplete = value; }
    }

    #endregion

    #region Public Methods

    public void BeginSequence()
    {
        TweenPart1();
    }

    #endregion

    #region Private Methods

    private void TweenPart1()
    {
        // iTween calls "TweenPart2" by name on this GameObject, so renaming these methods silently
        // breaks the chain.
        StartCoroutine(AddTween(tweenPosition1.position, tweenPosition2.position, part1Time, 
            "TweenPart2", null));
    }

    private void TweenPart2()
    {
        StartCoroutine(AddTween(tweenPosition2.position, tweenPosition3.position, part2Time, 
            "TweenPart3", null));
    }

    private void TweenPart3()
    {
        if (reportWhenComplete)
            StartCoroutine(AddTween(tweenPosition3.position, tweenPosition4.position, part3Time, 
                "ReadyAnimationComplete", this.countdownController.gameObject));
        else
            StartCoroutine(AddTween(tweenPosition3.position, tweenPosition4.position, part3Time, "FullyComplete", null));
    }

    private IEnumerator AddTween(Vector3 position1, Vector3 position2, float time, string onComplete = "", GameObject onCompleteObject = null)
    {
        // Stops any running move so the earlier leg's callback cannot fire into this one.
        iTween.Stop(this.gameObject);

        // Move twice so we start at the correct point
        this.transform.position = position1;
        yield return new WaitForEndOfFrame();

        Hashtable hash = iTween.Hash("position", position2, "time", time, "easetype", iTween.EaseType.linear);
        // An empty name means no callback; without a target, iTween sends the callback to this
        // object.
        if (onComplete != string.Empty)
            hash.Add("oncomplete", onComplete);
        if (onCompleteObject != null)
            hash.Add("oncompletetarget", onCompleteObject);

        iTween.MoveTo(this.gameObject, hash);
    }

    private void FullyComplete()
    {
        // Reached only through the final leg's callback when reportWhenComplete is false.
        gameObject.SetActive(false);
    }

    public void Reset()
    {
        // Stopping the tween also drops its pending callback, so the chain does not continue after
        // the reset.
        iTween.Stop(this.gameObject);
        this.transform.position = this.tweenPosition1.position;
    }
    #endregion

}
