using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// Twitter access (Game.TwitterWrapper). EQ passes through to the TwitterAndroid plug-in, KQ
	/// (iPhone) and IQ (other platforms) do nothing. QM.PM.dar() picks one.
	/// </summary>
	public interface GQ
	{
		/// <summary>Whether the player is logged in to Twitter.</summary>
		bool C();

		/// <summary>Posts a status update.</summary>
		void D(string message);

		/// <summary>Shows the login dialog.</summary>
		void E();

		/// <summary>Sets the consumer key and secret; call before logging in.</summary>
		void F(string consumerKey, string consumerSecret);

		/// <summary>Performs a request on the Twitter API.</summary>
		void G(string httpMethod, string requestURL, Dictionary<string, string> parameters);

		// Game, GameplayGUI and EndGame call these by their readable names.

		bool IsAuthenticated()
		{
			return C();
		}

		bool IsLoggedIn()
		{
			return C();
		}

		void Authenticate()
		{
			E();
		}

		void Login()
		{
			E();
		}

		void SayTweet(string message)
		{
			D(message);
		}

		void SetAuthHandler(string consumerKey, string consumerSecret)
		{
			F(consumerKey, consumerSecret);
		}

		void StatusUpdate(string httpMethod, string requestURL, Dictionary<string, string> parameters)
		{
			G(httpMethod, requestURL, parameters);
		}
	}
}
