/*
 * A two-component XP vector built like AQ. Geometry goes through Unity's Vector2 and back, while
 * component arithmetic, the length G and normalization dfl work on XP values and raw cmg fields.
 * Conversions to and from AQ, Vector2 and Vector3 drop or supply the third component. The
 * operators +, - and * forward to L, K and J, so those are the bodies to change. Because C and D
 * are heavily overloaded, the argument types decide which conversion, comparison or arithmetic a
 * call gets.
 */
using UnityEngine;
using System;

namespace A
{
	public partial struct ZP
	{
		/// <summary>
		/// Threshold for dfl, built the same way as AQ.cmt but with its own VQ constant.
		/// </summary>
		public static readonly XP cmq = XP.C (XP.cml, XP.D (VQ.C (71414)));
		public XP cmr;
		public XP cms;

		public ZP (XP x, XP y)
		{
			cmr = x;
			cms = y;
		}
		
		public Vector2 C ()
		{
			return new Vector2 (cmr.dfh (), cms.dfh ());
		}

		public ZP Normalized {
			get {
				var result = this;
				result.dfl ();
				return result;
			}
		}

		public static ZP One {
			get { return D (Vector2.one); }
		}
		
		public static ZP Right {
			get { return D (Vector2.right); }
		}
		
		public static ZP Up {
			get { return D (Vector2.up); }
		}
		
		public static ZP Zero {
			get { return D (Vector2.zero); }
		}

		public XP this [int index] {
			get {
				if (index == 0) {
					return cmr;
				}
				// Index 0 reads cmr, and only the index equal to VQ.C(71326) reads cms; every
				// other index throws.
				if (index == VQ.C (71326)) {
					return cms;
				}
				throw new IndexOutOfRangeException ();
			}
			set {
				if (index == 0) {
					cmr = value;
					return;
				}
				if (index == VQ.C (71330)) {
					cms = value;
					return;
				}
				throw new IndexOutOfRangeException ();
			}
		}

		public static XP dfm (ZP from, ZP to)
		{
			return XP.D (Vector2.Angle (from.C (), to.C ()));
		}

		public static ZP D (ZP vector, XP maxLength)
		{
			// Same clamping as AQ.D(AQ, XP), done through Vector2.ClampMagnitude.
			return D (Vector2.ClampMagnitude (vector.C (), maxLength.dfh ()));
		}

		public static XP E (ZP from, ZP to)
		{
			return XP.D (Vector2.Distance (from.C (), to.C ()));
		}

		public static XP F (ZP lhs, ZP rhs)
		{
			return XP.D (Vector2.Dot (lhs.C (), rhs.C ()));
		}

		public override bool Equals (object obj)
		{
			if (obj is ZP) {
				return D ((ZP)obj, this);
			}
			return VQ.C (71334) != 0;
		}
		
		public override int GetHashCode ()
		{
			int hash = VQ.C (71338);
			hash = hash ^ this.cmr.GetHashCode ();
			hash = hash ^ this.cms.GetHashCode ();
			return hash;
		}

		public static ZP C (ZP from, ZP to, XP t)
		{
			return D (Vector2.Lerp (from.C (), to.C (), t.dfh ()));
		}

		public static ZP H (ZP lhs, ZP rhs)
		{
			// Component-wise CQ.C, as in AQ.N.
			lhs.cmr = CQ.C (lhs.cmr, rhs.cmr);
			lhs.cms = CQ.C (lhs.cms, rhs.cms);
			return lhs;
		}

		public static ZP I (ZP lhs, ZP rhs)
		{
			// Component-wise CQ.D, as in AQ.O.
			lhs.cmr = CQ.D (lhs.cmr, rhs.cmr);
			lhs.cms = CQ.D (lhs.cms, rhs.cms);
			return lhs;
		}

		public static ZP D (ZP current, ZP target, XP maxDistanceDelta)
		{
			// Moves at most maxDistanceDelta toward target. A step longer than the remaining
			// distance lands on target, apart from the float round trip.
			return D (Vector2.MoveTowards (current.C (), target.C (), maxDistanceDelta.dfh ()));
		}
		
		public void dfl ()
		{
			XP length = G ();
			// As in AQ.dfo, the components are divided only when XP.H(length, cmq) holds;
			// otherwise the vector is unchanged.
			if (XP.H (length, cmq)) {
				cmr = XP.D (cmr, length);
				cms = XP.D (cms, length);
			}
		}
		
		public void dfn (ZP scale)
		{
			cmr = XP.C (cmr, scale.cmr);
			cms = XP.C (cms, scale.cms);
		}

		public static ZP J (ZP lhs, ZP rhs)
		{
			lhs.cmr = XP.C (lhs.cmr, rhs.cmr);
			lhs.cms = XP.C (lhs.cms, rhs.cms);
			return lhs;
		}
		
		public void D (XP x, XP y)
		{
			cmr = x;
			cms = y;
		}

		public XP G ()
		{
			// Length on raw values: raws 6 and 8 give a root of 100, which is 10, on the same
			// scale as the components. Long products keep each square from overflowing int.
			long x = cmr.cmg;
			long y = cms.cmg;
			long sumOfSquares = (x * x) + (y * y);
			int root = (int)System.Math.Sqrt ((double)sumOfSquares);
			return new XP (root, VQ.C (71342) != 0);
		}

		public XP H ()
		{
			long x = cmr.cmg;
			long y = cms.cmg;
			// Squared length with no root, shifted right by XP.cmh masked with a VQ constant and
			// then truncated to int.
			long sumOfSquares = ((x * x) + (y * y)) >> (XP.cmh & VQ.C (71346));
			return new XP ((int)sumOfSquares, VQ.C (71350) != 0);
		}
		
		public override string ToString ()
		{
			// Uses the same framing strings as AQ.ToString, with one separator between the two
			// components.
			return string.Concat (
				UQ.C (271335),
				cmr.ToString (),
				UQ.C (30005),
				cms.ToString (),
				UQ.C (7540));
		}

		public string C (string format)
		{
			return string.Concat (
				UQ.C (271335),
				cmr.C (format),
				UQ.C (30005),
				cms.C (format),
				UQ.C (7540));
		}

		public static ZP D (ZP value)
		{
			// Applies the one-argument XP.D to each component, like AQ.E(AQ).
			value.cmr = XP.D (value.cmr);
			value.cms = XP.D (value.cms);
			return value;
		}

		public static ZP K (ZP lhs, ZP rhs)
		{
			lhs.cmr = XP.F (lhs.cmr, rhs.cmr);
			lhs.cms = XP.F (lhs.cms, rhs.cms);
			return lhs;
		}

		public static ZP I (XP scale, ZP value)
		{
			value.cmr = XP.C (value.cmr, scale);
			value.cms = XP.C (value.cms, scale);
			return value;
		}

		public static ZP J (ZP value, XP scale)
		{
			value.cmr = XP.C (value.cmr, scale);
			value.cms = XP.C (value.cms, scale);
			return value;
		}

		public static ZP K (ZP value, XP divisor)
		{
			value.cmr = XP.D (value.cmr, divisor);
			value.cms = XP.D (value.cms, divisor);
			return value;
		}

		public static ZP L (ZP lhs, ZP rhs)
		{
			lhs.cmr = XP.E (lhs.cmr, rhs.cmr);
			lhs.cms = XP.E (lhs.cms, rhs.cms);
			return lhs;
		}

		public static AQ C (ZP vector)
		{
			// The two-argument AQ constructor supplies z from its own VQ constant, so converting
			// to AQ and back with D(AQ) keeps x and y unchanged.
			return new AQ (vector.cmr, vector.cms);
		}
		
		public static ZP D (AQ vector)
		{
			// Drops cmw; the explicit cast from AQ uses this overload.
			return new ZP (vector.cmu, vector.cmv);
		}

		public static Vector3 ToVector3 (ZP vector)
		{
			// z is the float VQ.cte(71410); D(Vector3) ignores z on the way back.
			return new Vector3 (vector.cmr.dfh (), vector.cms.dfh (), VQ.cte (71410));
		}

		public static ZP D (Vector3 vector)
		{
			return new ZP (XP.D (vector.x), XP.D (vector.y));
		}
		
		public static Vector2 ToVector2 (ZP vector)
		{
			return new Vector2 (vector.cmr.dfh (), vector.cms.dfh ());
		}
		
		public static ZP D (Vector2 vector)
		{
			return new ZP (XP.D (vector.x), XP.D (vector.y));
		}

		// C and D on two ZPs compare: Equals
		// above calls D for equality, and callers test C for "is not".
		public static bool C (ZP lhs, ZP rhs)
		{
			return !D (lhs, rhs);
		}

		public static bool D (ZP lhs, ZP rhs)
		{
			return XP.IsEqual (lhs.cmr, rhs.cmr) && XP.IsEqual (lhs.cms, rhs.cms);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static ZP get_G ()
		{
			return Zero;
		}

		// The readable names (FixedVector2, Vec2, PosVector) callers use.
		public XP X {
			get { return cmr; }
			set { cmr = value; }
		}

		public XP Y {
			get { return cms; }
			set { cms = value; }
		}

		public static ZP Add (ZP lhs, ZP rhs)
		{
			return L (lhs, rhs);
		}

		public static ZP Lerp (ZP from, ZP to, XP t)
		{
			return C (from, to, t);
		}

		public static ZP operator + (ZP lhs, ZP rhs)
		{
			// Both + and Add forward to L, so a change in L reaches both.
			return L (lhs, rhs);
		}

		public static ZP operator - (ZP lhs, ZP rhs)
		{
			return K (lhs, rhs);
		}

		public static ZP operator * (ZP value, XP scale)
		{
			return J (value, scale);
		}

		public static explicit operator AQ (ZP vector)
		{
			return C (vector);
		}

		// The names the tutorial and GameplayGUI use: lower-case components, the
		// "no position" value (the zero vector) and the conversions written as casts.
		public XP x {
			get { return cmr; }
			set { cmr = value; }
		}

		public XP y {
			get { return cms; }
			set { cms = value; }
		}

		public static ZP None {
			get { return Zero; }
		}

		public static explicit operator ZP (Vector2 vector)
		{
			return D (vector);
		}

		public static explicit operator ZP (AQ vector)
		{
			return D (vector);
		}

		/// <summary>
		/// EndGame's test that a panel has settled on the screen: the point lies inside the
		/// screen rectangle (left and top edges inside, right and bottom outside).
		/// </summary>
		public bool IsOnScreen ()
		{
			// Stage.ScreenWidth and Stage.ScreenHeight are converted with XP.D on every call, and
			// the tests use XP's >= and < operators.
			return cmr >= XP.D (0) && cmr < XP.D (Stage.ScreenWidth) && cms >= XP.D (0) && cms < XP.D (Stage.ScreenHeight);
		}
	}
}
