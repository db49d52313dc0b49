using System;
using System.Collections;
using A;
using UnityEngine;

/// <summary>
/// Finds where the device is, through the device's location service, for the global game's
/// country and city scores (SF, CampaignMap, EndGame; SF calls it NL). A lookup runs as a
/// coroutine on the Game object and counts down its time limit; a refresh asked for with a delay
/// counts that delay down first. Listeners hear the countdowns (C, D: lookup; E, F: delay), the
/// location found (G) or the failure (H).
/// The coordinates of a fix are kept in SharedState.LastKnownDeviceCoordinates. The service gives
/// no country or city for them, so a fix is reported with the country and city last kept in
/// SharedState (source SL.D); with none kept, the lookup fails as QL.Unresolved.
/// </summary>
public class DeviceLocationRefresher
{
    /// <summary>Seconds a lookup waits for the location service to give a fix.</summary>
    private const int LookupSeconds = 20;

    private readonly Game game;

    private bool running;

    private DateTime lastFixTime = DateTime.MinValue;

    /// <summary>A lookup started; the argument is its time limit in seconds.</summary>
    public event Action<XP> C;

    /// <summary>A lookup is still waiting; the argument is the seconds left.</summary>
    public event Action<XP> D;

    /// <summary>A delayed refresh started; the argument is the delay in seconds.</summary>
    public event Action<XP> E;

    /// <summary>A delayed refresh is still waiting; the argument is the seconds left.</summary>
    public event Action<XP> F;

    /// <summary>The location was found.</summary>
    public event Action<UL, SL> G;

    /// <summary>The lookup failed; the text says why.</summary>
    public event Action<QL, string> H;

    public DeviceLocationRefresher(Game game)
    {
        this.game = game;
    }

    /// <summary>
    /// CampaignMap listens for the location found under this name.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public void add_C(Action<UL, SL> handler)
    {
        G += handler;
    }

    /// <summary>
    /// Looks the location up again after the delay, in seconds. Asked while a lookup or another
    /// delay runs, it does nothing.
    /// </summary>
    public void Refresh(XP delay)
    {
        if (running)
        {
            return;
        }
        running = true;
        game.StartCoroutine(RefreshRoutine(delay));
    }

    /// <summary>
    /// Looks the location up now when no fix was found in the last maxAge seconds.
    /// </summary>
    public void RefreshLocationIfNeeded(XP maxAge)
    {
        TimeSpan age = DateTime.Now - lastFixTime;
        if (age.TotalSeconds >= maxAge.ToDouble())
        {
            Refresh(new XP(0));
        }
    }

    private IEnumerator RefreshRoutine(XP delay)
    {
        if (delay > new XP(0))
        {
            XP left = delay;
            Raise(E, left);
            while (left > new XP(0))
            {
                yield return new WaitForSeconds(1f);
                left = left - new XP(1);
                Raise(F, left);
            }
        }
        IEnumerator lookup = LookupRoutine();
        while (lookup.MoveNext())
        {
            yield return lookup.Current;
        }
    }

    private IEnumerator LookupRoutine()
    {
        if (!Input.location.isEnabledByUser)
        {
            Fail(QL.Denied, "location services are off");
            yield break;
        }

        Input.location.Start();
        XP left = new XP(LookupSeconds);
        Raise(C, left);
        while (Input.location.status == LocationServiceStatus.Initializing && left > new XP(0))
        {
            yield return new WaitForSeconds(1f);
            left = left - new XP(1);
            Raise(D, left);
        }

        if (Input.location.status == LocationServiceStatus.Initializing)
        {
            Input.location.Stop();
            Fail(QL.TimedOut, "no fix within " + LookupSeconds + " seconds");
            yield break;
        }
        if (Input.location.status != LocationServiceStatus.Running)
        {
            Input.location.Stop();
            Fail(QL.Failed, "the location service failed");
            yield break;
        }

        LocationInfo fix = Input.location.lastData;
        Input.location.Stop();
        SharedState state = game.SharedState;
        state.LastKnownDeviceCoordinates = new XL(new XP(fix.latitude), new XP(fix.longitude));
        lastFixTime = DateTime.Now;

        UL location = state.LastKnownDeviceLocation;
        if (string.IsNullOrEmpty(location.C))
        {
            Fail(QL.Unresolved, "no country and city known for the fix");
            yield break;
        }
        // The lookup is over before listeners hear of it, so a listener may ask for the next one.
        running = false;
        if (G != null)
        {
            G(location, SL.D);
        }
    }

    private void Fail(QL error, string reason)
    {
        running = false;
        if (H != null)
        {
            H(error, reason);
        }
    }

    private static void Raise(Action<XP> listeners, XP seconds)
    {
        if (listeners != null)
        {
            listeners(seconds);
        }
    }
}
