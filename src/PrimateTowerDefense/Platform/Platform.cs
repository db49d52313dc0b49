/*
 * Answers which platform the game runs on by comparing Application.platform with the engine's
 * RuntimePlatform values, one property per platform family. The editor, web player and Metro
 * properties accept more than one value. LocalizedAppStorePage combines IsUnityAndroid and
 * IsUnityIPhone to decide whether a store page exists.
 */
using UnityEngine;

namespace PrimateTowerDefense.Platform
{
    /// <summary>
    /// Which platform the game runs on, read from Application.platform on each use.
    /// </summary>
    public static class Platform
    {
        /// <summary>
        /// True only on the Windows and macOS editors, so an editor run makes IsUnityAndroid and
        /// IsUnityIPhone false and LocalizedAppStorePage offers no store page.
        /// </summary>
        public static bool IsUnityEditor
        {
            get
            {
                return Application.platform == RuntimePlatform.WindowsEditor
                    || Application.platform == RuntimePlatform.OSXEditor;
            }
        }

        public static bool IsUnityAndroid
        {
            get { return Application.platform == RuntimePlatform.Android; }
        }

        public static bool IsUnityIPhone
        {
            get { return Application.platform == RuntimePlatform.IPhonePlayer; }
        }

        public static bool IsUnityStandaloneWin
        {
            get { return Application.platform == RuntimePlatform.WindowsPlayer; }
        }

        public static bool IsUnityWebPlayer
        {
            get
            {
                return Application.platform == RuntimePlatform.WindowsWebPlayer
                    || Application.platform == RuntimePlatform.OSXWebPlayer;
            }
        }

        /// <summary>
        /// True for any of the three Metro processor kinds: x86, x64 and ARM.
        /// </summary>
        public static bool IsUnityMetro
        {
            get
            {
                return Application.platform == RuntimePlatform.MetroPlayerX86
                    || Application.platform == RuntimePlatform.MetroPlayerX64
                    || Application.platform == RuntimePlatform.MetroPlayerARM;
            }
        }

        /// <summary>
        /// WP8Player is not one of the values IsUnityMetro checks, so on a Windows Phone 8 device
        /// IsUnityMetro is false.
        /// </summary>
        public static bool IsUnityWP8
        {
            get { return Application.platform == RuntimePlatform.WP8Player; }
        }
    }
}
