using UnityEngine;

namespace A
{
	/// <summary>
	/// The device's network state, read by the multiplayer waiting panel (LJ: searching time or
	/// "no connection") and by Battle's reconnect logic: get_C() gives
	/// the reachability (VM, in Unity's order), IsOnline() whether any network can be reached
	/// (Battle's bool use of get_C, LJ's F).
	/// </summary>
	public static class CN
	{
		public enum VM
		{
			C,
			D,
			E
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static VM get_C()
		{
			return (VM)(int)Application.internetReachability;
		}

		public static bool IsOnline()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		public static bool F()
		{
			return IsOnline();
		}
	}
}
