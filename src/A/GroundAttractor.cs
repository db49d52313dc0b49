namespace A
{
	//-----------------------------------------------------------------------
    /// <summary>
    /// The ground attractor class.
    /// </summary>
	public class GroundAttractor : K
	{
		//-------------------------------------------------------------------
        // Methods.

		public GroundAttractor() : base()
		{
			set_L(VQ.C(2412));
		}
	}
} // namespace A
