namespace A
{
	/// <summary>
	/// Where a location reported by DeviceLocationRefresher comes from: C, a new fix from the
	/// device, or D, the last location kept in SharedState.
	/// </summary>
	public enum SL
	{
		C,
		D,
	}
}
