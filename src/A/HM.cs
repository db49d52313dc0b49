namespace A
{
	/// <summary>
	/// A log writer: C logs a message, D an error and E a warning. The writers are in MM (null,
	/// Unity console, Global.Log, multiplex) and NM (in-memory). Readable callers name it Log and
	/// use Log.Instance (MM.F), Message (C) and Error (D).
	/// </summary>
	public interface HM
	{
		void C(object message);

		void D(object message);

		void E(object message);

		static HM Instance
		{
			get { return MM.F; }
		}

		void Message(object message)
		{
			C(message);
		}

		void Error(object message)
		{
			D(message);
		}
	}
}
