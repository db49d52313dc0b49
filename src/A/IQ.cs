/*
 * Implements GQ with no effects: C returns whether a VQ.C constant is nonzero, and D, E, F and G
 * ignore their arguments and do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed class IQ:GQ
	{
		public IQ ()
		{
		}
		
		// Both
		public bool C ()
		{
			return ( VQ.C(71906) ) != 0;
		}

		// Sharing/Posting
		public void D ( string message )
		{

		}
		
		// API
		public void E ()
		{
			
		}

		public void F ( string consumerKey, string consumerSecret )
		{

		}

		public void G( string httpMethod, string requestURL, Dictionary<string, string> parameters )
		{

		}
	}
}
