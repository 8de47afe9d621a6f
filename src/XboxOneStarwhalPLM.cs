/*
 * Subscribes in Start to the process-lifetime suspend, resume and resource-availability events.
 * The suspend and resume handlers only log, and the resource handler does nothing.
 */
using System;

public class XboxOneStarwhalPLM : UnityEngine.MonoBehaviour
{
    void Start()
    {
        ProcessLifetime.Suspending += Suspending;
        ProcessLifetime.Resuming += Resuming;
        ProcessLifetime.ResourceAvailabilityChanged += ResourceAvailabilityChangedEvent;
    }

    void ResourceAvailabilityChangedEvent(bool amConstrained)
    {
    }

    void Update()
    {
    }

    void Suspending()
    {
        UnityEngine.Debug.Log("Suspending game");
    }

    //This function is invoked when Windows decides to resume our app.  
    void Resuming(double span)
    {
        // The span is read as seconds. For example, 90.5 is logged as 00:01:30.5000000.
        TimeSpan timeSpan = TimeSpan.FromSeconds(span);
        UnityEngine.Debug.Log("FromC#: Resuming: Time Suspended = " + timeSpan.ToString());
    }
}
