/*
 * Scalar helpers on XP. Min, max and clamping work through XP comparisons or the raw cmg field,
 * and the interpolation F stays in XP arithmetic. The rest (roots, rounding, trigonometry, powers,
 * wrapping) convert to float or double, call Math or Mathf, and convert back with XP.D. The
 * readable aliases at the end only forward to these members.
 */
using UnityEngine;
using System;

namespace A
{
	public static class CQ
	{
		public static readonly XP cnb = XP.D (VQ.cte (71558));
		public static readonly XP cnc = XP.D (VQ.cte (71562));
		public static readonly XP cnd = XP.D (VQ.cte (71566));

		public static XP C (XP lhs, XP rhs)
		{
			// Returns lhs when XP.H(lhs, rhs) holds and rhs whenever that test fails.
			return !XP.H (lhs, rhs) ? rhs : lhs;
		}

		public static XP D (XP lhs, XP rhs)
		{
			return !XP.G (lhs, rhs) ? rhs : lhs;
		}
		
		public static XP C (XP value)
		{
			return XP.D (System.Math.Sqrt (value.dfi ()));
		}
		
		public static int dfs (XP value)
		{
			return Mathf.FloorToInt (value.dfh ());
		}
		
		public static int D (XP value)
		{
			return Mathf.CeilToInt (value.dfh ());
		}
		
		public static int E (XP value)
		{
			// Mathf.RoundToInt rounds halves to the even integer, so 2.5 gives 2 and 3.5 gives 4.
			return Mathf.RoundToInt (value.dfh ());
		}

		public static XP dft (XP value)
		{
			// Clamps the raw cmg directly between VQ.C(71530) and XP.cmi, without converting to
			// float.
			value.cmg = System.Math.Min (System.Math.Max (VQ.C (71530), value.cmg), XP.cmi);
			return value;
		}

		public static XP E (XP value, XP min, XP max)
		{
			// This clamp also works on raw values, and Min is applied last, so if min exceeds max
			// the result is max. Raws min 10, max 5 and value 7 give Max(10, 7) = 10, then Min(10,
			// 5) = 5.
			value.cmg = System.Math.Min (System.Math.Max (min.cmg, value.cmg), max.cmg);
			return value;
		}
		
		public static XP F (XP from, XP to, XP t)
		{
			// Computes from + (to - from) * t with XP.E, XP.F and XP.C, the calls behind the
			// vector +, - and * operators; t is first passed through dft.
			return XP.E (from, XP.C (XP.F (to, from), dft (t)));
		}
		
		public static XP E (XP value, XP power)
		{
			return XP.D (Mathf.Pow (value.dfh (), power.dfh ()));
		}
		
		public static XP F (XP value, XP length)
		{
			// Mathf.Repeat wraps into the range from 0 up to length: 7 with length 3 gives 1, and
			// -1 gives 2.
			return XP.D (Mathf.Repeat (value.dfh (), length.dfh ()));
		}
		
		public static XP G (XP value)
		{
			return XP.D (Mathf.Sin (value.dfh ()));
		}

		public static XP H (XP value)
		{
			return XP.D (Mathf.Cos (value.dfh ()));
		}

		public static XP I (XP value)
		{
			// Values that pass XP.H against the VQ constant are returned as they are; the rest go
			// through the one-argument XP.D.
			return !XP.H (value, XP.D (VQ.C (71534))) ? XP.D (value) : value;
		}
		
		public static XP J (XP from, XP to, XP value)
		{
			return XP.D (Mathf.InverseLerp (from.dfh (), to.dfh (), value.dfh ()));
		}
		
		public static XP K (XP from, XP to, XP t)
		{
			return XP.D (Mathf.LerpAngle (from.dfh (), to.dfh (), t.dfh ()));
		}
		
		public static XP L (XP value)
		{
			return XP.D (Mathf.Atan (value.dfh ()));
		}
		
		public static XP G (XP y, XP x)
		{
			// The argument order is y before x, as in Mathf.Atan2; the one-argument G is the sine.
			return XP.D (Mathf.Atan2 (y.dfh (), x.dfh ()));
		}
		
		public static XP M (XP value)
		{
			return XP.D (Mathf.Tan (value.dfh ()));
		}
		
		public static XP N (XP value)
		{
			// Chooses one of three VQ constants. The XP.G test is checked first, then XP.H against
			// a second constant, and a value that passes neither gets the third.
			return XP.D (!XP.G (value, XP.D (VQ.C (71538))) ? (!XP.H (value, XP.D (VQ.C (71546))) ? VQ.C (71554) : VQ.C (71550)) : VQ.C (71542));
		}

		// The readable names (FixedMath, FixMath, MathEx) callers use for the members above.
		public static XP Pi { get { return cnb; } }
		public static XP PI { get { return cnb; } }
		public static XP Max (XP lhs, XP rhs) { return C (lhs, rhs); }
		public static XP Min (XP lhs, XP rhs) { return D (lhs, rhs); }
		public static XP Abs (XP value) { return I (value); }
		public static XP Sin (XP value) { return G (value); }
		public static XP Cos (XP value) { return H (value); }
		public static XP Pow (XP value, XP power) { return E (value, power); }
		public static XP Lerp (XP from, XP to, XP t) { return F (from, to, t); }
		public static XP Clamp (XP value, XP min, XP max) { return E (value, min, max); }
		public static XP Saturate (XP value) { return dft (value); }
		public static int Floor (XP value) { return dfs (value); }
		public static int RoundToInt (XP value) { return E (value); }
		public static int ToInt (XP value) { return value.ToInt (); }
	}
}
