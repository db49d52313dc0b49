/// <summary>
/// Names of the server events Game reports (currency changes for achievement rewards) and the
/// parts of the scene name it builds for a multiplayer return. Only Game uses them; their values
/// stay at the defaults.
/// </summary>
public static class EventProperties
{
    public static readonly string EventID_ModifyCurrency;
    public static readonly string Arg01_Award_Achievement;
    public static readonly string ReferenceID_Client_App;
    public static readonly string CurrencyCode_Order;
    public static readonly string CurrencyCode_Kaizen;

    public static readonly string EventName_EnterReadWrite;
    public static readonly string EventVersionSingle;
    public static readonly string EventTypePlaySingle;
}
