using UnityEngine;

namespace A
{
	/// <summary>
	/// Connectivity check used before store, Twitter and server actions.
	/// </summary>
	public static class LO
	{
		/// <summary>
		/// Whether the device has a network connection, by carrier data or by local network.
		/// </summary>
		public static bool C(Game game)
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		// EndGame calls it Connectivity, GameplayGUI SocialNetworks.

		public static bool IsThereInternetConnectionAvailable(Game game)
		{
			return C(game);
		}

		public static bool IsAvailable(Game game)
		{
			return C(game);
		}
	}
}
