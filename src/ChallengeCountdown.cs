using UnityEngine;
using System.Collections;

/// <summary>
/// Starts the countdown objects when the level loads and learns from the reporting one when the level may start.
/// </summary>
public class ChallengeCountdown : MonoBehaviour
{
    [SerializeField]
    private CountdownObject[] countdownObjects;

    /// <summary>
    /// True once the countdown has finished and the level may start.
    /// </summary>
    public bool IsComplete { get; set; }

    private void Start()
    {
        foreach (CountdownObject countdownObject in countdownObjects)
        {
            countdownObject.CountdownController = this;
            countdownObject.BeginSequence();
        }
    }

    private void ReadyAnimationComplete()
    {
        IsComplete = true;
        Debug.Log("Countdown complete: level may start");
    }
}
