namespace PrimateTowerDefense.App
{
    /// <summary>
    /// Whether the store page of the game can be opened (GuiController's "more games" button,
    /// FQ.OpenAppStorePage). Only the Android and iPhone clients have a store page; the page
    /// itself is chosen by the platform client for the device's locale.
    /// </summary>
    public static class LocalizedAppStorePage
    {
        public static bool IsAppStorePageAvailable(Game game)
        {
            return Game.Wrappers != null && (Platform.Platform.IsUnityAndroid || Platform.Platform.IsUnityIPhone);
        }
    }
}
