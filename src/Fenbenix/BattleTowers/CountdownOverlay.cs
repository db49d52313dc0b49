namespace Fenbenix.BattleTowers
{
  using System;

  /// <summary>
  /// Countdown shown over the battle before play (re)starts, for example after the supercharged
  /// offer panel closes. The GUI sets State and then calls OnStateChanged itself, since setting
  /// State alone raises nothing; Finished is raised when the countdown reaches its end state.
  /// </summary>
  public sealed class CountdownOverlay
  {
    private Battle m_battle;
    private World m_world;
    private int m_depth;
    private CountdownState m_state;

    public event EventHandler Finished;

    public CountdownState State
    {
      get { return m_state; }
      set { m_state = value; }
    }

    public void Setup(Battle battle, World world, int depth)
    {
      m_battle = battle;
      m_world = world;
      m_depth = depth;
    }

    public void OnStateChanged(object sender, EventArgs args)
    {
      if (m_state == CountdownState.Finished && Finished != null)
      {
        Finished(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Callers only cast table values to this type; the names here are readable labels for the
    /// three phases.
    /// </summary>
    public enum CountdownState
    {
      Hidden,
      Counting,
      Finished
    }
  }
}
