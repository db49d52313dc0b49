using Prime31;

namespace A
{
	/// <summary>
	/// Facebook on iPhone, through Prime31's FacebookBinding plug-in.
	/// </summary>
	public sealed class FacebookiOSBinding : IFacebookBinding
	{
		public void Init()
		{
			FacebookBinding.init();
		}

		public void Login()
		{
			FacebookBinding.login();
		}

		public bool IsSessionValid()
		{
			return FacebookBinding.isSessionValid();
		}
	}
}
