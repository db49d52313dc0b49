/// <summary>
/// The player's multiplayer battle as the game server holds it
/// (MainServerCommunications.GetCurrentBattle).
/// </summary>
public class ServerBattle
{
    /// <summary>The password of a private battle.</summary>
    public string Password { get; set; }
}
