namespace A
{
	/// <summary>
	/// The Facebook plug-in of the platform, picked by QM.PM.das() (PlatformFactory
	/// GetFacebookBinding) and kept in MainServerCommunications.FacebookBinding, which logs in and
	/// checks the session through it.
	/// </summary>
	public interface IFacebookBinding
	{
		void Init();

		void Login();

		bool IsSessionValid();
	}
}
