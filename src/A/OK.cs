namespace A
{
	/// <summary>
	/// Holds five value and count pairs plus an item array; the pairs are kept as separate fields,
	/// not as an indexed list.
	/// </summary>
	public sealed class OK<TItem> where TItem : W
	{
		public sealed class MK
		{
			public int C;

			public W ble;

			public W D;
		}

		protected XP firstValue;

		protected XP secondValue;

		protected XP thirdValue;

		protected XP fourthValue;

		protected XP fifthValue;

		protected int firstCount;

		protected int secondCount;

		protected int thirdCount;

		protected int fourthCount;

		protected int fifthCount;

		protected W[] items;
	}
}
