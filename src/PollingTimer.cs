using A;

/// <summary>
/// Lets a repeated poll through at most once per interval of game time. Game uses it so the
/// platform's purchase result is asked for once a second rather than every frame.
/// </summary>
public class PollingTimer
{
    private readonly XP interval;
    private XP elapsed;

    public PollingTimer()
    {
        interval = new XP(1);
        elapsed = new XP(0);
    }

    /// <summary>
    /// Adds the frame time and answers true once a whole interval has gathered; the gathered time
    /// then starts again from zero.
    /// </summary>
    public bool EnoughTimeHasPassed(XP deltaTime)
    {
        elapsed = elapsed + deltaTime;
        if (elapsed >= interval)
        {
            elapsed = new XP(0);
            return true;
        }
        return false;
    }
}
