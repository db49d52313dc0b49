/// <summary>
/// SplashScreen's names for the shared objects' names: Names.World.CommonElements is
/// Global.Consts.Shared.CommonElements.
/// </summary>
public static class Names
{
  public static class World
  {
    public static string CommonElements
    {
      get { return Global.Consts.Shared.CommonElements; }
    }
  }
}
