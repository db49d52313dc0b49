/*
 * Implements FQ with members that have no effect. None of them calls native code: void members
 * return immediately, string members give string.Empty and R gives a VQ.C constant. The class has
 * no fields, so instances hold no state.
 */
namespace A
{
	public sealed class JQ:FQ
	{
		public JQ()
		{
		}

		public void C ()
		{
		}

		public void D ()
		{
		}

		public void E ()
		{
		}

		public void F ()
		{
		}

		public void G (int requestType, string message)
		{
		}

		public void H (int requestType, string message)
		{
		}

		public void I ()
		{
		}

		public void J ()
		{
		}

		public void K ()
		{
		}

		public void L ()
		{
		}

		public void M ()
		{
		}

		public void N ()
		{
		}

		public void O ()
		{
		}

		public void P (int status)
		{
		}

		public void Q (int achType)
		{
		}

		public int R ()
		{
			// A constant from VQ.C(71910), independent of the argument HQ.R uses; nothing is
			// requested from the platform.
			return VQ.C(71910);
		}

		public void S (string message)
		{
		}

		public void T (string gameStoreId)
		{
		}

		public string U ()
		{
			// Every string member here, including both W overloads and FB, returns string.Empty
			// rather than null.
			return string.Empty;
		}

		public string V ()
		{
			return string.Empty;
		}

		public string W (string extraKey)
		{
			return string.Empty;
		}

		public string W (int requestId)
		{
			return string.Empty;
		}

		public string Z (int code)
		{
			return string.Empty;
		}

		public string AB ()
		{
			return string.Empty;
		}

		public void BB ()
		{
		}

		public void CB (string requestId)
		{
		}

		public void DB ()
		{
		}

		public string EB ()
		{
			return string.Empty;
		}

		public string FB (string requestId, string targetId)
		{
			return string.Empty;
		}

		public void GB (string requestId)
		{
		}

		public void HB ()
		{
		}

		public void IB ()
		{
		}

		public void JB ()
		{
		}

		public void KB ()
		{
		}

		public void LB ()
		{
		}

		public void MB (int alignment, int position, bool adSizeBannerFlag, bool isTesting)
		{
		}

		public void NB (string category, string action, XP value, int quantity, bool isFlagged)
		{
		}

		public void OB (int position, bool hasTestModeEnabled)
		{
		}

		public void PB (int position, bool automatedPlacement)
		{
		}

		public void QB (string trackPageScreenName)
		{
		}

		public void RB (string url, string referralCode, string customEventString, string itemName)
		{
		}

		public void SB ()
		{
		}

		/// <summary>
		/// Unlike DQ.TB, no dispatch time is cached, so every call does nothing in the same way.
		/// </summary>
		public void TB (int dispatchTime)
		{
		}

		public void UB (string trackingId)
		{
		}

		public void VB (bool enabled)
		{
		}
	}
}
