/*
 * Pairs an aggregation kind with its parameter dictionary; KH queues these and sends one per C(JH)
 * call.
 */
using System.Collections.Generic;

namespace A
{
	public sealed class JH
	{
		public readonly EAggregation C;

		public readonly Dictionary<string, object> atb;

		public JH(EAggregation aggregation, Dictionary<string, object> parameters)
		{
			C = aggregation;
			atb = parameters;
		}
	}
}
