using System.Collections.Generic;
using UnityEngine;

namespace A
{
	/// <summary>
	/// Small helpers the readable files call by these names (UIManager, SplashScreen): a lookup
	/// with a fallback (BM.C), a scene component by side and name (MD.C) and keeping an object
	/// across level loads.
	/// </summary>
	public static class Shortcuts
	{
		public static TValue GetValueForKey<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, TValue fallback)
		{
			return dictionary.C(key, fallback);
		}

		public static T FindObjectByName<T>(string name, ESide side) where T : Component
		{
			return MD.C<T>(name, side);
		}

		public static void SetDontDestroyOnLoad(Object obj)
		{
			Object.DontDestroyOnLoad(obj);
		}
	}
}
