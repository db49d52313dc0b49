/// <summary>
/// Fixed values the Game class uses: world layers, the separator characters of the purchase and
/// gift lists kept in SharedState, and the locale prefixes and texts of the Twitter status
/// update. The layer numbers, the event letter and the status update texts are left at their
/// defaults.
/// </summary>
public static class Constants
{
    public static class Layer
    {
        public static readonly int BG_STARS;
        public static readonly int CORE_TEXT;
        public static readonly int CORE_STARS;
    }

    public static class SimpleChars
    {
        public const string Colon = ":";
        public const string Semicolon = ";";
        public const string Comma = ",";
        public const char I_Lowercase = 'i';
        public const char K_Uppercase = 'K';

        /// <summary>
        /// The event letter of a pending purchase notification that pays ChaosCoins.
        /// </summary>
        public static readonly string Earned;
    }

    public static class Locale
    {
        public const string LocaleTurkish = "tr";
        public const string LocaleRussian = "ru";
        public const string LocalePortuguese = "pt";

        public static readonly string LocaleTurkishTweet;
        public static readonly string LocaleRussianTweet;
        public static readonly string LocalePortugueseTweet;
        public static readonly string StatusUpdateTextJP;
        public static readonly string StatusUpdateTextENGlobal1;
        public static readonly string StatusUpdateTextENGlobal2;
    }
}
