using Prime31;

namespace A
{
	/// <summary>
	/// Facebook on Android, through Prime31's FacebookAndroid plug-in.
	/// </summary>
	public sealed class FacebookAndroidBinding : IFacebookBinding
	{
		public void Init()
		{
			FacebookAndroid.init();
		}

		public void Login()
		{
			FacebookAndroid.login();
		}

		public bool IsSessionValid()
		{
			return FacebookAndroid.isSessionValid();
		}
	}
}
