// Stand-in for the P31IAPWrapper in-app purchase helper: IfIosVersion tells whether the device runs
// an iOS version that supports the store. This device is not one, so it answers false.

public static class P31IAPWrapper
{
    public static bool IfIosVersion()
    {
        return false;
    }
}
