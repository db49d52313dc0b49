using A;
using UnityEngine;
using Xunit;

// The platform factory (QM.PM, PlatformFactory.Instance): each platform gets its own bridge,
// Open Graph and Twitter wrapper; the desktop and the editor get the no-op ones.
public class PlatformTests
{
    [Fact]
    public void FactoryPicksThePlatformsWrappers()
    {
        RuntimePlatform saved = Application.platform;
        try
        {
            Application.platform = RuntimePlatform.LinuxPlayer;
            Assert.IsType<HQ>(QM.PM.Instance.GetJnGWrapperClientBridge());
            Assert.IsType<HH>(QM.PM.Instance.GetOpenGraph());
            Assert.IsType<IQ>(QM.PM.Instance.GetTwitterWrapper());

            Application.platform = RuntimePlatform.WindowsEditor;
            Assert.IsType<HQ>(QM.PM.C());
            Assert.IsType<HH>(QM.PM.daq());

            Application.platform = RuntimePlatform.Android;
            Assert.IsType<EQ>(QM.PM.dar());
            Application.platform = RuntimePlatform.IPhonePlayer;
            Assert.IsType<KQ>(QM.PM.dar());
        }
        finally
        {
            Application.platform = saved;
        }
    }
}
