// Stand-in for Prime31's Facebook plug-in for Android: FacebookAndroid. The device is offline and
// not logged in to Facebook: init does nothing, a login attempt does not log in, and the session is
// never valid.

namespace Prime31
{
    public static class FacebookAndroid
    {
        public static void init()
        {
        }

        public static void login()
        {
        }

        public static bool isSessionValid()
        {
            return false;
        }
    }
}
