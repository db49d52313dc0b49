using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// Значение Get-а по умолчанию делаем регулируемой (ака задаваемой) величиной.
	/// </summary>
	public static class BM
	{
		/// <summary>
		/// A missing key returns fallback without inserting it.
		/// </summary>
		public static TValue C<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue fallback)
		{
			return dictionary.ContainsKey(key) ? dictionary[key] : fallback;
		}

		/// <summary>
		/// The amount is added to an existing count, or stored as the first count for a new key.
		/// </summary>
		public static void C<TKey>(this Dictionary<TKey, int> dictionary, TKey key, int amount)
		{
			if (dictionary.ContainsKey(key)) dictionary[key] = dictionary[key] + amount;
			else dictionary.Add(key, amount);
		}
	}
}
