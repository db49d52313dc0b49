/*
 * Raises event handlers and actions without failing on null: each C overload invokes its delegate
 * only when it is non-null, and the Notify and FireEventAsync names forward to C.
 */
using System;

namespace A
{
	public static class CM
	{
		public static void C(this EventHandler handler, object sender)
		{
			C(handler, sender, EventArgs.Empty);
		}

		public static void C(this EventHandler handler, object sender, EventArgs args)
		{
			// The handler is a parameter, so a listener that unsubscribes between the null check
			// and the call cannot make it null here.
			if (handler != null) handler(sender, args);
		}

		public static void C<TArgs>(this EventHandler<TArgs> handler, object sender, TArgs args) where TArgs : EventArgs
		{
			if (handler != null) handler(sender, args);
		}

		public static void C(this Action action)
		{
			if (action != null) action();
		}

		public static void C<T>(this Action<T> action, T arg)
		{
			if (action != null) action(arg);
		}

		public static void C<T1, T2>(this Action<T1, T2> action, T1 arg1, T2 arg2)
		{
			if (action != null) action(arg1, arg2);
		}

		// Readable callers (Stage, UIManager) raise events by the name Notify.

		public static void Notify(this EventHandler handler, object sender)
		{
			C(handler, sender);
		}

		public static void Notify(this EventHandler handler, object sender, EventArgs args)
		{
			C(handler, sender, args);
		}

		// GuiController raises its events by the name FireEventAsync (it calls this class Utils).

		public static void FireEventAsync(EventHandler handler, object sender)
		{
			// Runs the handlers synchronously on the calling thread.
			C(handler, sender);
		}
	}
}
