/*
 * A three-component vector of XP values. Most geometry (angle, cross, lerp, slerp, smoothing,
 * projection) converts to a Unity Vector3, calls the Unity method and converts the float result
 * back through C(Vector3). Component arithmetic, the length G and normalization dfo stay on XP
 * values and the raw cmg field instead. Because AQ is a struct, the static helpers change and
 * return their by-value copy, while dfo, dfq and C(x, y, z) change the instance they are called
 * on. Many overloads share the names C and D, so the argument types decide whether a call
 * converts, normalizes, compares or formats.
 */
using UnityEngine;
using System;

namespace A
{
	public partial struct AQ
	{
		/// <summary>
		/// Threshold for dfo: a length must pass XP.H against this value before the components are
		/// divided by it.
		/// </summary>
		public static readonly XP cmt = XP.C (XP.cml, XP.D (VQ.C (71514)));
		public XP cmu;
		public XP cmv;
		public XP cmw;

		public AQ (XP x, XP y)
		{
			cmu = x;
			cmv = y;
			// The third component comes from a VQ constant, not from the caller; ZP.C(ZP) builds
			// its AQ through this constructor.
			cmw = XP.D (VQ.C (71510));
		}
		
		public AQ (XP x, XP y, XP z)
		{
			cmu = x;
			cmv = y;
			cmw = z;
		}
		
		public Vector3 C ()
		{
			return new Vector3 (cmu.dfh (), cmv.dfh (), cmw.dfh ());
		}
		
		public Vector3 D ()
		{
			// Unlike C(), the third component goes into the Vector3's y slot and the second into
			// z, so (1, 2, 3) becomes Vector3(1, 3, 2).
			return new Vector3 (cmu.dfh (), cmw.dfh (), cmv.dfh ());
		}

		public static AQ Back {
			get { return C (Vector3.back); }
		}
		
		public static AQ Down {
			get { return C (Vector3.down); }
		}
		
		public static AQ Forward {
			get { return C (Vector3.forward); }
		}
		
		public static AQ Left {
			get { return C (Vector3.left); }
		}

		public AQ Normalized {
			get {
				// The struct is copied first, so only the copy is normalized and the vector the
				// getter is read on keeps its length.
				var result = this;
				result.dfo ();
				return result;
			}
		}

		/// <summary>
		/// Same as Normalized (Global.Helper.FindRotationVertical reads a unit
		/// direction from it).
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public AQ get_G () {
			return Normalized;
		}
		
		public static AQ One {
			get { return C (Vector3.one); }
		}
		
		public static AQ Right {
			get { return C (Vector3.right); }
		}
		
		public static AQ Up {
			get { return C (Vector3.up); }
		}
		
		public static AQ Zero {
			get { return C (Vector3.zero); }
		}

		public XP this [int index] {
			get {
				// Index 0, 1 and 2 address cmu, cmv and cmw; any other index, negatives included,
				// throws.
				switch (index) {
				case 0:
					return cmu;
				case 1:
					return cmv;
				case 2:
					return cmw;
				default:
					throw new IndexOutOfRangeException ();
				}
			}
			set {
				switch (index) {
				case 0:
					cmu = value;
					break;
				case 1:
					cmv = value;
					break;
				case 2:
					cmw = value;
					break;
				default:
					throw new IndexOutOfRangeException ();
				}
			}
		}

		public static XP dfp (AQ from, AQ to)
		{
			// Unity's Vector3.Angle reports degrees, so the result is an angle in degrees
			// converted back to XP.
			return XP.D (Vector3.Angle (from.C (), to.C ()));
		}

		public static AQ D (AQ vector, XP maxLength)
		{
			// A vector longer than maxLength is scaled down to that length and keeps its
			// direction: (3, 4, 0) with maxLength 2 becomes (1.2, 1.6, 0). Shorter vectors come
			// back unchanged apart from the float round trip.
			return C (Vector3.ClampMagnitude (vector.C (), maxLength.dfh ()));
		}

		public static AQ L (AQ lhs, AQ rhs)
		{
			return C (Vector3.Cross (lhs.C (), rhs.C ()));
		}
		
		public static XP E (AQ from, AQ to)
		{
			return XP.D (Vector3.Distance (from.C (), to.C ()));
		}

		public static XP F (AQ lhs, AQ rhs)
		{
			return XP.D (Vector3.Dot (lhs.C (), rhs.C ()));
		}

		public override bool Equals (object obj)
		{
			if (obj is AQ) {
				// Two AQs are compared with the component-wise XP.IsEqual test in D(AQ, AQ), the
				// same test the == operator uses.
				return D ((AQ)obj, this);
			}
			return VQ.C (71418) != 0;
		}

		public static AQ M (AQ excludeThis, AQ fromThat)
		{
			return C (Vector3.Exclude (excludeThis.C (), fromThat.C ()));
		}
		
		public override int GetHashCode ()
		{
			int hash = VQ.C (71422);
			hash = hash ^ this.cmu.GetHashCode ();
			hash = hash ^ this.cmv.GetHashCode ();
			hash = hash ^ this.cmw.GetHashCode ();
			return hash;
		}

		public static AQ C (AQ from, AQ to, XP t)
		{
			// Vector3.Lerp clamps t to the range 0 to 1, so t = 1.5 returns to and t = -1 returns
			// from.
			return C (Vector3.Lerp (from.C (), to.C (), t.dfh ()));
		}

		public XP G ()
		{
			// The length is taken on the raw cmg values in long arithmetic. The root of x² + y² +
			// z² is on the same scale as the raw components, so raws 3, 4 and 0 give a raw root of
			// 5. The int cast truncates the double root toward zero before it is wrapped in a new
			// XP with the VQ flag.
			long x = cmu.cmg;
			long y = cmv.cmg;
			long z = cmw.cmg;
			long sumOfSquares = ((x * x) + (y * y)) + (z * z);
			int root = (int)System.Math.Sqrt ((double)sumOfSquares);
			return new XP (root, VQ.C (71426) != 0);
		}

		public XP H ()
		{
			long x = cmu.cmg;
			long y = cmv.cmg;
			long z = cmw.cmg;
			// Unlike G, no root is taken here: the sum of squared raw values is shifted right by
			// XP.cmh masked with a VQ constant, then cast to int.
			long sumOfSquares = (((x * x) + (y * y)) + (z * z)) >> (XP.cmh & VQ.C (71430));
			return new XP ((int)sumOfSquares, VQ.C (71434) != 0);
		}

		public static AQ N (AQ lhs, AQ rhs)
		{
			// Each component takes CQ.C of its pair on its own, the call CQ's Max alias forwards
			// to, so the result can mix components from both inputs.
			lhs.cmu = CQ.C (lhs.cmu, rhs.cmu);
			lhs.cmv = CQ.C (lhs.cmv, rhs.cmv);
			lhs.cmw = CQ.C (lhs.cmw, rhs.cmw);
			return lhs;
		}

		public static AQ O (AQ lhs, AQ rhs)
		{
			// Component-wise CQ.D, the call behind CQ's Min alias.
			lhs.cmu = CQ.D (lhs.cmu, rhs.cmu);
			lhs.cmv = CQ.D (lhs.cmv, rhs.cmv);
			lhs.cmw = CQ.D (lhs.cmw, rhs.cmw);
			return lhs;
		}

		public static AQ D (AQ current, AQ target, XP maxDistanceDelta)
		{
			return C (Vector3.MoveTowards (current.C (), target.C (), maxDistanceDelta.dfh ()));
		}
		
		public void dfo ()
		{
			XP length = G ();
			// Every component is divided by G's length only when XP.H(length, cmt) holds.
			// Otherwise the vector is left exactly as it was and no division happens.
			if (XP.H (length, cmt)) {
				cmu = XP.D (cmu, length);
				cmv = XP.D (cmv, length);
				cmw = XP.D (cmw, length);
			}
		}

		public static AQ C (AQ vector)
		{
			// The argument is a copy, so the caller's vector is not changed. This overload is
			// picked only for an AQ argument; a Vector3 argument picks the plain conversion
			// C(Vector3).
			vector.dfo ();
			return vector;
		}
		
		public static void D (ref AQ normal, ref AQ tangent)
		{
			Vector3 normalVector = normal.C ();
			Vector3 tangentVector = tangent.C ();
			// Both references are overwritten with Unity's orthonormalized results. The C calls
			// here take Vector3, so they only convert and do not run dfo again.
			Vector3.OrthoNormalize (ref normalVector, ref tangentVector);
			normal = C (normalVector);
			tangent = C (tangentVector);
		}
		
		public static void C (ref AQ normal, ref AQ tangent, ref AQ binormal)
		{
			Vector3 normalVector = normal.C ();
			Vector3 tangentVector = tangent.C ();
			Vector3 binormalVector = binormal.C ();
			Vector3.OrthoNormalize (ref normalVector, ref tangentVector, ref binormalVector);
			normal = C (normalVector);
			tangent = C (tangentVector);
			binormal = C (binormalVector);
		}

		public static AQ P (AQ vector, AQ onNormal)
		{
			return C (Vector3.Project (vector.C (), onNormal.C ()));
		}

		public static AQ Q (AQ direction, AQ normal)
		{
			return C (Vector3.Reflect (direction.C (), normal.C ()));
		}

		public static AQ R (AQ current, AQ target, XP maxRadiansDelta, XP maxMagnitudeDelta)
		{
			// maxRadiansDelta is in radians, as RotateTowards expects, while dfp reports degrees.
			return C (Vector3.RotateTowards (current.C (), target.C (), maxRadiansDelta.dfh (), maxMagnitudeDelta.dfh ()));
		}

		public void dfq (AQ scale)
		{
			// Multiplies component by component in place; it is the instance counterpart of the
			// static S.
			cmu = XP.C (cmu, scale.cmu);
			cmv = XP.C (cmv, scale.cmv);
			cmw = XP.C (cmw, scale.cmw);
		}

		public static AQ S (AQ lhs, AQ rhs)
		{
			lhs.cmu = XP.C (lhs.cmu, rhs.cmu);
			lhs.cmv = XP.C (lhs.cmv, rhs.cmv);
			lhs.cmw = XP.C (lhs.cmw, rhs.cmw);
			return lhs;
		}

		public void C (XP x, XP y, XP z)
		{
			cmu = x;
			cmv = y;
			cmw = z;
		}

		public static AQ E (AQ from, AQ to, XP t)
		{
			return C (Vector3.Slerp (from.C (), to.C (), t.dfh ()));
		}

		public static AQ C (AQ current, AQ target, ref AQ velocity, XP smoothTime)
		{
			// velocity is read, updated by SmoothDamp and written back through the ref. Callers
			// must therefore keep the same AQ between calls for the smoothing to carry over.
			var velocityVector = velocity.C ();
			// With no deltaTime argument, Unity uses its own frame delta time; the D overload
			// below passes one explicitly.
			var result = Vector3.SmoothDamp (current.C (), target.C (), ref velocityVector, smoothTime.dfh ());
			velocity = C (velocityVector);
			return C (result);
		}
		
		public static AQ C (AQ current, AQ target, ref AQ velocity, XP smoothTime, XP maxSpeed)
		{
			var velocityVector = velocity.C ();
			var result = Vector3.SmoothDamp (current.C (), target.C (), ref velocityVector, smoothTime.dfh (), maxSpeed.dfh ());
			velocity = C (velocityVector);
			return C (result);
		}
		
		public static AQ D (AQ current, AQ target, ref AQ velocity, XP smoothTime, XP maxSpeed, XP deltaTime)
		{
			var velocityVector = velocity.C ();
			var result = Vector3.SmoothDamp (current.C (), target.C (), ref velocityVector, smoothTime.dfh (), maxSpeed.dfh (), deltaTime.dfh ());
			velocity = C (velocityVector);
			return C (result);
		}
		
		public override string ToString ()
		{
			// The components are joined with UQ.C(30005) between each pair and framed by
			// UQ.C(271335) and UQ.C(7540).
			return string.Concat (
				UQ.C (271335),
				cmu.ToString (),
				UQ.C (30005),
				cmv.ToString (),
				UQ.C (30005),
				cmw.ToString (),
				UQ.C (7540));
		}

		public string D (string format)
		{
			// Same layout as ToString, but each component is formatted through XP.C(format).
			return string.Concat (
				UQ.C (271335),
				cmu.C (format),
				UQ.C (30005),
				cmv.C (format),
				UQ.C (30005),
				cmw.C (format),
				UQ.C (7540));
		}

		public static AQ E (AQ value)
		{
			// Applies the one-argument XP.D to each component, the call CQ.I makes on values that
			// fail its XP.H test.
			value.cmu = XP.D (value.cmu);
			value.cmv = XP.D (value.cmv);
			value.cmw = XP.D (value.cmw);
			return value;
		}

		public static AQ T (AQ lhs, AQ rhs)
		{
			// Component-wise XP.F, the call ZP's minus operator uses, so T(a, b) gives a - b.
			lhs.cmu = XP.F (lhs.cmu, rhs.cmu);
			lhs.cmv = XP.F (lhs.cmv, rhs.cmv);
			lhs.cmw = XP.F (lhs.cmw, rhs.cmw);
			return lhs;
		}

		public static AQ I (XP scale, AQ value)
		{
			value.cmu = XP.C (value.cmu, scale);
			value.cmv = XP.C (value.cmv, scale);
			value.cmw = XP.C (value.cmw, scale);
			return value;
		}

		public static AQ J (AQ value, XP scale)
		{
			value.cmu = XP.C (value.cmu, scale);
			value.cmv = XP.C (value.cmv, scale);
			value.cmw = XP.C (value.cmw, scale);
			return value;
		}

		public static AQ K (AQ value, XP divisor)
		{
			// Each component goes through XP.D with the divisor, the same call dfo uses to divide
			// by the length.
			value.cmu = XP.D (value.cmu, divisor);
			value.cmv = XP.D (value.cmv, divisor);
			value.cmw = XP.D (value.cmw, divisor);
			return value;
		}

		public static AQ U (AQ lhs, AQ rhs)
		{
			// Component-wise XP.E, which the + operator forwards to.
			lhs.cmu = XP.E (lhs.cmu, rhs.cmu);
			lhs.cmv = XP.E (lhs.cmv, rhs.cmv);
			lhs.cmw = XP.E (lhs.cmw, rhs.cmw);
			return lhs;
		}

		public static AQ C (Vector3 vector)
		{
			// The Unity-based helpers call this overload on their results, so it converts each
			// float with XP.D and does not normalize.
			return new AQ (XP.D (vector.x), XP.D (vector.y), XP.D (vector.z));
		}
		
		public static Vector3 D (AQ vector)
		{
			return new Vector3 (vector.cmu.dfh (), vector.cmv.dfh (), vector.cmw.dfh ());
		}

		// C and D on two AQs compare: Equals
		// above calls D for equality, and callers test C for "is not".
		public static bool C (AQ lhs, AQ rhs)
		{
			return !D (lhs, rhs);
		}

		public static bool D (AQ lhs, AQ rhs)
		{
			return XP.IsEqual (lhs.cmu, rhs.cmu) && XP.IsEqual (lhs.cmv, rhs.cmv) && XP.IsEqual (lhs.cmw, rhs.cmw);
		}

		// The readable name (FixedVector3) callers use.
		public static AQ Lerp (AQ from, AQ to, XP t)
		{
			return C (from, to, t);
		}

		// The names the tutorial and the battle intro use: lower-case components,
		// the "no position" value (the zero vector), lengths, + and == and the cast from Vector3.
		public XP x {
			get { return cmu; }
			set { cmu = value; }
		}

		public XP y {
			get { return cmv; }
			set { cmv = value; }
		}

		public XP z {
			get { return cmw; }
			set { cmw = value; }
		}

		public static AQ None {
			get { return Zero; }
		}

		public XP Length ()
		{
			// Length and Magnitude both return G, the length with its root taken, never the
			// unrooted H.
			return G ();
		}

		public XP Magnitude ()
		{
			return G ();
		}

		public static AQ operator + (AQ lhs, AQ rhs)
		{
			return U (lhs, rhs);
		}

		// The battle intro's name for J, as ZP has it.
		public static AQ operator * (AQ value, XP scale)
		{
			return J (value, scale);
		}

		public static bool operator == (AQ lhs, AQ rhs)
		{
			return D (lhs, rhs);
		}

		public static bool operator != (AQ lhs, AQ rhs)
		{
			return C (lhs, rhs);
		}

		public static explicit operator AQ (Vector3 vector)
		{
			// Goes through C(Vector3), converting each float component with XP.D; no normalization
			// happens.
			return C (vector);
		}

		// get_K (SceneObject, Souls, HL, Battle): the zero vector a position starts at.
		[System.Runtime.CompilerServices.SpecialName]
		public static AQ get_K ()
		{
			return Zero;
		}
	}
}
