// Stand-in for Prime31's Twitter plug-in: TwitterManager, the events through which Twitter answers
// TwitterAndroid's calls. The device is offline and not logged in, so only loginFailedEvent is
// ever raised (at once, inside TwitterAndroid.showLoginDialog).
using System;

public static class TwitterManager
{
    public static event Action<string> loginSucceededEvent;
    public static event Action<string> loginFailedEvent;

    internal static void RaiseLoginFailed(string error) { loginFailedEvent?.Invoke(error); }
}
