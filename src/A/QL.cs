namespace A
{
	/// <summary>
	/// Why DeviceLocationRefresher could not find the device location.
	/// </summary>
	public enum QL
	{
		/// <summary>The player has not allowed location services.</summary>
		Denied,

		/// <summary>The location service failed to start.</summary>
		Failed,

		/// <summary>The location service gave no fix within the lookup time.</summary>
		TimedOut,

		/// <summary>The fix could not be turned into a country and city.</summary>
		Unresolved,
	}
}
