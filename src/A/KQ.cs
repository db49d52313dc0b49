/*
 * Has the same shape as IQ for GQ: C tests a different VQ.C constant for nonzero, and the other
 * four members ignore their arguments.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed class KQ:GQ
	{
		public KQ()
		{
		}

		public bool C()
		{
			return ( VQ.C(71914) ) != 0;
		}

		public void D( string message )
		{
			
		}

		public void E()
		{
			
		}

		public void F( string consumerKey, string consumerSecret )
		{
			
		}

		public void G( string httpMethod, string requestURL, Dictionary<string, string> parameters )
		{
			
		}
	}
}
