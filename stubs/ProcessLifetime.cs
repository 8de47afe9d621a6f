// Stand-in for the console's process lifetime: suspend, resume and resource availability, on the host's word.
using System;

public static class ProcessLifetime
{
    public static event Action Suspending;
    public static event Action<double> Resuming;
    public static event Action<bool> ResourceAvailabilityChanged;

    public static void Suspend() => Suspending?.Invoke();
    public static void Resume(double secondsSuspended) => Resuming?.Invoke(secondsSuspended);
    public static void ChangeResourceAvailability(bool constrained) => ResourceAvailabilityChanged?.Invoke(constrained);

    public static void ResetDevice()
    {
        Suspending = null;
        Resuming = null;
        ResourceAvailabilityChanged = null;
    }
}
