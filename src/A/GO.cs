using System;

namespace A
{
	/// <summary>
	/// The scores of all countries for one side could not be fetched.
	/// </summary>
	public sealed class GO : EventArgs
	{
		private readonly ESide side;

		public GO(ESide side)
		{
			this.side = side;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public ESide get_C()
		{
			return side;
		}
	}
}
