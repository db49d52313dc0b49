/*
 * Gathers platform-dependent helpers: a debug-build check, the full path of a new time-stamped
 * file, a per-platform string, and PM, which picks service implementations by the Platform flags.
 * PM's instance getters only forward to its static factories, so both routes give the same choice.
 * Each factory other than the purchases one builds a new object on every call.
 */
using System;
using UnityEngine;

namespace A
{
    public static class QM
    {
        public static bool C()
        {
            return Debug.isDebugBuild;
        }

        public static string C(Game game)
        {
            string baseDir = game.SharedState.Texts.C(UQ.C(39965));
            // The file name itself begins with the base directory, so every path below contains
            // it; the current time in the name keeps names apart only as far as the format's
            // precision allows.
            string fileName = baseDir + UQ.C(3527) + DateTime.Now.ToString(UQ.C(41817)) + UQ.C(41856);
            // The editor flag is tested first, so when it is set the Android and iPhone branches
            // are not reached.
            if (Platform.IsUnityEditor || Platform.IsUnityStandaloneWin)
            {
                return Application.persistentDataPath + UQ.C(8164) + fileName;
            }
            if (Platform.IsUnityAndroid)
            {
                return Game.Wrappers.GetFullPath(baseDir, fileName);
            }
            if (Platform.IsUnityIPhone)
            {
                // On iPhone one character of the name is replaced by another before it is
                // appended.
                return Application.persistentDataPath + UQ.C(8164) + fileName.Replace((char)VQ.C(60938), (char)VQ.C(60942));
            }
            return baseDir + UQ.C(8164) + fileName;
        }

        public static string dap()
        {
            if (Platform.IsUnityAndroid)
            {
                return UQ.C(41865);
            }
            if (Platform.IsUnityIPhone)
            {
                if (!OQ.C())
                {
                    return UQ.C(42101);
                }
                return UQ.C(41990);
            }
            // Platforms other than Android and iPhone get an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Picks the platform services. Readable callers reach it as PlatformFactory.Instance and
        /// use the Get* names.
        /// </summary>
        public sealed class PM
        {
            public static readonly PM Instance = new PM();

            public FQ GetJnGWrapperClientBridge()
            {
                return C();
            }

            public GH GetOpenGraph()
            {
                return daq();
            }

            public GQ GetTwitterWrapper()
            {
                return dar();
            }

            public UP GetInAppPurchases(Game game)
            {
                return C(game);
            }

            public IFacebookBinding GetFacebookBinding()
            {
                return das();
            }

            public static FQ C()
            {
                // In the editor the HQ client is returned whatever the target platform.
                if (!Platform.IsUnityEditor)
                {
                    if (Platform.IsUnityAndroid)
                    {
                        return new DQ();
                    }
                    if (Platform.IsUnityIPhone)
                    {
                        return new JQ();
                    }
                }
                return new HQ();
            }

            public static GH daq()
            {
                if ((Platform.IsUnityAndroid || Platform.IsUnityIPhone) && !Platform.IsUnityEditor)
                {
                    return new KH();
                }
                return new HH();
            }

            /// <summary>
            /// Unlike the other factories, this one does not test the editor flag, so its choice
            /// follows only the platform flags.
            /// </summary>
            public static GQ dar()
            {
                if (Platform.IsUnityIPhone)
                {
                    return new KQ();
                }
                if (Platform.IsUnityAndroid)
                {
                    return new EQ();
                }
                return new IQ();
            }

            public static UP C(Game game)
            {
                if (Platform.IsUnityAndroid)
                {
                    return c.G(game);
                }
                if (Platform.IsUnityIPhone)
                {
                    return NQ.G(game);
                }
                return VP.G(game);
            }

            public static IFacebookBinding das()
            {
                IFacebookBinding binding;
                if (Platform.IsUnityAndroid)
                {
                    binding = new FacebookAndroidBinding();
                }
                else if (Platform.IsUnityIPhone)
                {
                    binding = new FacebookiOSBinding();
                }
                else
                {
                    binding = new NullFacebookBinding();
                }
                // Init runs on each new binding, the null one included, before it is returned, so
                // every call creates and initialises a fresh binding.
                binding.Init();
                return binding;
            }
        }
    }

}
