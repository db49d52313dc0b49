/// <summary>
/// Holds the mode of the battle AI (Battle.AI.Controller); the tutorial turns the AI on and off
/// through CurrentMode.
/// </summary>
public sealed class AIController
{
    public enum Mode
    {
        Enabled,
        Disabled
    }

    private Mode currentMode = Mode.Enabled;

    public Mode CurrentMode
    {
        get { return currentMode; }
        set { currentMode = value; }
    }
}
