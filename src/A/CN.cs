using UnityEngine;

namespace A
{
	/// <summary>
	/// The device's network state, read by the multiplayer waiting panel (LJ: searching time or
	/// "no connection") and by Battle's reconnect logic. get_C() gives the reachability (VM, in
	/// Unity's order), F() whether the device is online (ActionServerPingSystem.IsOnline).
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

		public static bool F()
		{
			return ActionServerNetwork.ActionServerPingSystem.IsOnline();
		}
	}
}
