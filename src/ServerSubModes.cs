/// <summary>
/// The multiplayer modes the game server opened for the player, with how many players are on
/// each side (MainServerCommunications.GetObtainedSubModes).
/// </summary>
public class ServerSubModes
{
    public int NumberOfPlayerSide0 { get; set; }

    public int NumberOfPlayerSide1 { get; set; }
}
