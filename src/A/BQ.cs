/*
 * Holds an int without storing it directly. The bits of the value and of a fresh key are split
 * across first and second according to a per-instance mask, and dfr puts them back together. Every
 * write through D draws a new key, so the stored pair changes even when the value does not. All
 * the named methods forward to dfr, D, E and F.
 */
using UnityEngine;

namespace A
{
	public sealed class BQ
	{
		protected uint mask;
		protected uint first;
		protected uint second;

		public BQ ()
		{
			Initialize (VQ.C (71522));
		}

		public BQ (int value)
		{
			Initialize (value);
		}

		/// <summary>
		/// Shared by every instance: each NextKey call from any BQ multiplies it by a VQ constant,
		/// with unchecked wraparound.
		/// </summary>
		protected static uint keySeed = (uint)VQ.C (71526);

		protected void Initialize (int value)
		{
			mask = NextKey ();
			D (value);
		}
		
		protected uint NextKey ()
		{
			keySeed = unchecked((keySeed) * (uint)VQ.C (71518));
			return keySeed;
		}

		public int dfr ()
		{
			// mask picks the value's bits out of first and ~mask picks them out of second. With an
			// 8-bit mask of 11110000, value 10100101 and key 00111100, first is 10101100 and
			// second is 00110101, and 10100000 + 00000101 gives back 10100101.
			uint result = unchecked((mask & first) + (~mask & second));
			return (int)result;
		}

		public void D (int value)
		{
			uint raw = (uint)value;
			uint key = NextKey ();
			first = unchecked((mask & raw) + (~mask & key));
			second = unchecked((mask & key) + (~mask & raw));
		}

		public void E (int amount)
		{
			D (dfr () + amount);
		}

		public void F (int amount)
		{
			D (dfr () - amount);
		}

		/// <summary>
		/// Game's name for dfr.
		/// </summary>
		public int GetValue ()
		{
			return dfr ();
		}

		// GuiController's names: GetAmount = dfr, Add = E, Remove = F.

		public int GetAmount ()
		{
			return dfr ();
		}

		public void Add (int amount)
		{
			E (amount);
		}

		public void Remove (int amount)
		{
			F (amount);
		}

		// EndGame's names: Get = dfr, Set = D, Subtract = F.

		public int Get ()
		{
			return dfr ();
		}

		public void Set (int value)
		{
			D (value);
		}

		public void Subtract (int amount)
		{
			F (amount);
		}

		// GameplayGUI's names: Increase = E, Decrease = F.

		public void Increase (int amount)
		{
			E (amount);
		}

		public void Decrease (int amount)
		{
			F (amount);
		}
	}
}
