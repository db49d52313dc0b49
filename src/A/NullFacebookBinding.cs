namespace A
{
	/// <summary>
	/// Facebook on platforms without the plug-in (editor, desktop): there is never a session.
	/// </summary>
	public sealed class NullFacebookBinding : IFacebookBinding
	{
		public void Init()
		{
		}

		public void Login()
		{
		}

		public bool IsSessionValid()
		{
			return false;
		}
	}
}
