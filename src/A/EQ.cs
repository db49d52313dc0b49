/*
 * Implements GQ by passing each call, with its arguments unchanged, to the matching static
 * TwitterAndroid method; C returns that library's login state and the other methods return
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed class EQ:GQ
	{
		public EQ()
		{
		}
		
		// Both
		public bool C()
		{
			return TwitterAndroid.isLoggedIn();
		}

		// Sharing/Posting
		public void D( string message )
		{
			TwitterAndroid.postStatusUpdate( message );
		}
		
		// API
		public void E()
		{
			TwitterAndroid.showLoginDialog();
		}

		public void F( string consumerKey, string consumerSecret )
		{
			TwitterAndroid.init( consumerKey, consumerSecret );
		}

		public void G( string httpMethod, string requestURL, Dictionary<string, string> parameters )
		{
			TwitterAndroid.performRequest( httpMethod, requestURL, parameters );
		}
	}
}
