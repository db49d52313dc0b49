// Stand-in for Prime31's Twitter plug-in for Android: TwitterAndroid. The device is offline and not
// logged in: isLoggedIn is false, a login attempt ends in TwitterManager.loginFailedEvent, and status
// updates and requests are not sent. The consumer key and secret are not kept.
using System.Collections.Generic;

public static class TwitterAndroid
{
    public static void init(string consumerKey, string consumerSecret)
    {
    }

    public static bool isLoggedIn()
    {
        return false;
    }

    public static void showLoginDialog()
    {
        TwitterManager.RaiseLoginFailed("Unable to connect to Twitter");
    }

    public static void postStatusUpdate(string status)
    {
    }

    public static void performRequest(string methodType, string path, Dictionary<string, string> parameters)
    {
    }
}
