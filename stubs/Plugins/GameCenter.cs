// Stand-in for the Game Center service (player sign-in and leaderboards). The device is offline
// and the player is not signed in: Login does not sign in, and scores are not sent.

public static class GameCenter
{
    public static void Login()
    {
    }

    public static void UpdateLeaderboards(int score)
    {
    }
}
