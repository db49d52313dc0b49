/*
 * Gathers the game's shared static helpers and tuning values into one static class. Log messages
 * go to the Unity console, an Android wrapper or an appended file, depending on platform flags.
 * NetRandom keeps its own seed between UnityEngine.Random calls, so its draws form one sequence
 * that can be repeated. Math and Helper hold conversions for positions, angles, colours, text
 * assets, textures, checksums and strings. Consts is a tree of nested static classes whose values
 * are read from VQ and UQ when each class is first touched, so the order of initialization inside
 * a class, and between classes that refer to each other, decides what a field holds.
 */
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.IO;

using UnityEngine;

using A;
using System;

/// <summary>
/// Every member is static, and each nested class is a separate type with its own field initializers
/// and static constructor, run the first time that class is used. Reading one group of constants
/// therefore does not trigger the VQ and UQ reads of another group.
/// </summary>
public static class Global
{
	/// <summary>
	/// Routes by platform flag, and the editor check comes first, so it wins over the Android
	/// check. An Android build outside the editor goes through LogOnAndroid. On every other
	/// platform the message is dropped.
	/// </summary>
	public static void Log(string strMessage)
	{
		if (Platform.IsUnityEditor)
		{
			Debug.Log(strMessage);
		}
		else if (Platform.IsUnityAndroid)
		{
			LogOnAndroid(strMessage);
		}
	}

	public static void LogExceptionInfo(System.Exception exception, string strPlace)
	{
	}

	/// <summary>
	/// Game.Wrappers is filled on demand: when it is null, Game.N() is called and the field is read
	/// again. Only if it is still null does the message fall back to Debug.Log, so a message that
	/// reaches this method is written one way or the other.
	/// </summary>
	private static void LogOnAndroid(string strMessage)
	{
		if (Game.Wrappers == null)
		{
			Game.N();
		}
		if (Game.Wrappers != null)
		{
			Game.Wrappers.DebugText(strMessage);
		}
		else
		{
			Debug.Log(strMessage);
		}
	}

	/// <summary>
	/// Writes one timestamped line per call. Metro and web player builds skip the whole body, so
	/// nothing is written there and no file-access exception can come from this method on those
	/// platforms.
	/// </summary>
	public static void LogToFile(string strInfo)
	{
		if (!Platform.IsUnityMetro && !Platform.IsUnityWebPlayer)
		{
			// The condition gives the editor UQ.C(40827) even when the Android flag is set. Only
			// an Android build outside the editor takes UQ.C(40784); every other platform also
			// uses UQ.C(40827).
			string strPath = (!Platform.IsUnityAndroid || Platform.IsUnityEditor) ? UQ.C(40827) : UQ.C(40784);
			// The time is taken in UTC at each call, formatted with UQ.C(40872), and joined to
			// strInfo with nothing in between. Any gap between the time and the text must come
			// from that format or from strInfo itself.
			string strTime = System.DateTime.UtcNow.ToString(UQ.C(40872));
			// AppendAllText opens the file, creates it if it is missing, appends and closes it
			// again on every call. Nothing here catches errors, so a missing directory, a locked
			// file or a full disk throws out to the caller.
			File.AppendAllText(strPath, strTime + strInfo + UQ.C(12732));
		}
	}

	/// <summary>
	/// Writes five separate lines through LogToFile: the framing line UQ.C(40927), the place and
	/// message, the source, the stack trace, and the framing line again. Each line gets its own
	/// timestamp and follows the same platform skip. A null exception throws NullReferenceException
	/// after the first framing line has already been written.
	/// </summary>
	public static void LogExceptionInfoToFile(System.Exception exception, string strPlace)
	{
		LogToFile(UQ.C(40927));
		LogToFile(strPlace + UQ.C(8297) + exception.Message);
		LogToFile(UQ.C(41081) + exception.Source);
		LogToFile(UQ.C(41098) + exception.StackTrace);
		LogToFile(UQ.C(40927));
	}

	public static class Defines
	{
		/// <summary>
		/// Evaluated on every read. VQ.C(54188) is called each time and any nonzero result makes
		/// the property true, so nothing is cached.
		/// </summary>
		public static bool IsBattleTowers1 { get { return VQ.C(54188) != 0; } }

		// Offsets into the store's currency packs (UIManager), left at the defaults.
		public static readonly int PurchaseDefinesFR;
		public static readonly int PurchaseDefinesHC;
		public static readonly int PurchaseDefinesHT;
		public static readonly int PurchaseDefinesWC;
	}

	// The members below, down to Consts, are used by the start's stages (OSLogo, SplashScreen)
	// and stay at the defaults.

	/// <summary>
	/// Names of the stage objects the logo stage moves on to.
	/// </summary>
	public static class StageNames
	{
		public static readonly string IntroStage;
		public static readonly string PreviewStage;
		public static readonly string StartupStage;
		public static readonly string FontTuner;
	}

	/// <summary>
	/// Resource paths of the splash and loading textures (FastTexture.Init).
	/// </summary>
	public static class Addresses
	{
		public static readonly string TexOSLogo;
		public static readonly string TexSplashScreen;
		public static readonly string TexSplashScreenGILogo;
		public static readonly string TexSplashScreenOSLogo;
		public static readonly string TexBattleTowersLogo;
		public static readonly string TexLoading;
	}

	/// <summary>
	/// Drawing depths of the splash screens' elements.
	/// </summary>
	public static class Depths
	{
		public static readonly int Background;
		public static readonly int Default;
		public static readonly int Fader;
	}

	/// <summary>
	/// Keeps its own generator state in ms_seed, apart from whatever other code does with
	/// UnityEngine.Random. Every draw takes the same three steps: load ms_seed into
	/// UnityEngine.Random.seed, draw once, and store the generator's seed back. Setting seed to the
	/// same value and then making the same calls in the same order is what lets a sequence of draws
	/// be repeated.
	/// </summary>
	public static class NetRandom
	{
		/// <summary>
		/// Shared by all four draw methods and by the seed property; it is zero until seed is set.
		/// Each draw reloads it first, so draws made by other code between NetRandom calls do not
		/// shift this sequence.
		/// </summary>
		private static int ms_seed;
		/// <summary>
		/// Writing seed restarts the sequence from that value. Reading it returns what the latest
		/// draw stored, which can be kept and written back later to resume from the same point.
		/// </summary>
		public static int seed
		{
		get
		{
			return ms_seed;
		}
		set
		{
			ms_seed = value;
		}
		}
		public static XP GetValue(string strReason)
		{
			// Loading ms_seed before the draw makes the result depend only on this sequence, not
			// on calls other code has made to UnityEngine.Random. The value read back after the
			// draw is what the next NetRandom call loads.
			UnityEngine.Random.seed = ms_seed;
			// Random.value is a float from 0 to 1 with both ends possible. It is passed through
			// XP.D before being returned.
			var fResult = XP.D(UnityEngine.Random.value);
			ms_seed = UnityEngine.Random.seed;
			return fResult;
		}
		public static Vector3 GetVector3OnUnitSphere(string strReason)
		{
			UnityEngine.Random.seed = ms_seed;
			// onUnitSphere gives a Vector3 at distance 1 from the origin. Unlike the other draws,
			// it is returned as a plain Vector3 and does not pass through XP.
			var vResult = UnityEngine.Random.onUnitSphere;
			ms_seed = UnityEngine.Random.seed;
			return vResult;
		}
		public static int Range(int nRange1, int nRange2, string strReason)
		{
			UnityEngine.Random.seed = ms_seed;
			// The int overload of Random.Range includes nRange1 and excludes nRange2, so Range(0,
			// 4, …) returns 0, 1, 2 or 3. When the two bounds are equal, that value is returned.
			var fResult = UnityEngine.Random.Range(nRange1,nRange2);
			ms_seed = UnityEngine.Random.seed;
			return fResult;
		}
		public static XP Range(XP fRange1, XP fRange2, string strReason)
		{
			UnityEngine.Random.seed = ms_seed;
			// The bounds are read with dfh() and passed to the float overload of Random.Range,
			// where both ends can be returned, unlike the int overload above. The float result
			// goes back through XP.D.
			var fResult = XP.D(UnityEngine.Random.Range(fRange1.dfh(),fRange2.dfh()));
			ms_seed = UnityEngine.Random.seed;
			return fResult;
		}
	}
	/// <summary>
	/// Position, angle and colour helpers. Where a step needs float maths (Atan, Color, magnitude,
	/// Random), values cross over with dfh() or XP.D; everything else stays in XP, ZP, AQ and CQ
	/// calls.
	/// </summary>
	public static class Math
	{
		/// <summary>
		/// The result takes the input's two components in swapped order: cms, passed through XP.D,
		/// becomes the first component and cmr the second. A new ZP is built and returned.
		/// </summary>
		public static ZP GetPerpendicularLeft(ZP vector)
		{
			return new ZP(XP.D(vector.cms),vector.cmr);
		}
		public static int Get16bitIntFromPosFixedPoint(XP fValue)
		{
			// fValue is combined with XP.D(VQ.cte(54192)) by XP.E, that result with
			// XP.D(VQ.C(54196)) by XP.C, and CQ.E turns it into the int. The encoder and
			// GetPositionXYHashCode both go through this method, so one coordinate always yields
			// the same int in both.
			var Result = CQ.E(XP.C(XP.E(fValue, XP.D(VQ.cte(54192))), XP.D(VQ.C(54196))));
			return Result;
		}
		public static XP GetPosFixedPointFrom16bitInt(int nInt16)
		{
			// Runs in float: the int is divided by VQ.cte(54200), VQ.cte(54204) is subtracted, and
			// only then does XP.D see the value. The decoded coordinate therefore has the
			// precision of a float division.
			var Result = XP.D(((float)nInt16 / VQ.cte(54200)) - VQ.cte(54204));
			return Result;
		}
		/// <summary>
		/// Writes only cmu and cmv, each through Get16bitIntFromPosFixedPoint; cmw is not stored,
		/// so decoding the text gives back a two-component ZP. The text is the X number, then
		/// UQ.C(41123), then the Y number, both in default int formatting.
		/// </summary>
		public static string GetEncodedPositionTo16bitInt(AQ vPos)
		{
			int nX = Get16bitIntFromPosFixedPoint(vPos.cmu);
			int nY = Get16bitIntFromPosFixedPoint(vPos.cmv);
			var Result = "" + nX + UQ.C(41123)+ nY;
			return Result;
		}
		public static ZP GetDecodedPositionFrom16bitInt(string strEncodedPos)
		{
			// IndexOf scans from the start, so the split is at the first occurrence of the char
			// VQ.C(54208). If that char is absent, the index is -1 and the Substring calls below
			// throw ArgumentOutOfRangeException.
			var nIndexOfSecondMinus = strEncodedPos.IndexOf((char)VQ.C(54208));
			// The second Substring argument is a length, so X is read from VQ.C(54212) for
			// nIndexOfSecondMinus characters. Y starts VQ.C(54216) characters past the split, with
			// a length reduced by VQ.C(54220). Text that is not a valid int makes int.Parse throw
			// FormatException.
			int nX = int.Parse(strEncodedPos.Substring(VQ.C(54212),nIndexOfSecondMinus));
			int nY = int.Parse(strEncodedPos.Substring(nIndexOfSecondMinus + VQ.C(54216),strEncodedPos.Length - nIndexOfSecondMinus - VQ.C(54220)));

			XP x = GetPosFixedPointFrom16bitInt(nX);
			XP y = GetPosFixedPointFrom16bitInt(nY);
			ZP vResult = new ZP(x,y);
			return vResult;
		}
		public static int GetPositionXYHashCode(AQ vPosition)
		{
			// X's int is shifted left by VQ.C(54224) bits and Y's int is added, so any two
			// positions that map to the same pair of ints share a code; cmw plays no part. A left
			// shift on int keeps only the low 32 bits, so high bits of X's value are dropped.
			int n = (Get16bitIntFromPosFixedPoint(vPosition.cmu) << VQ.C(54224)) + Get16bitIntFromPosFixedPoint(vPosition.cmv);
			return n;
		}
		public static int ClampI(int nValue, int nMin, int nMax)
		{
			// Applies the upper bound first, then the lower one. ClampI(15, 0, 10) gives Min(15,
			// 10) = 10, then Max(10, 0) = 10. ClampI(-3, 0, 10) gives -3, then 0. If nMin exceeds
			// nMax, the lower bound wins: ClampI(5, 10, 0) gives Min(5, 0) = 0, then Max(0, 10) =
			// 10.
			return Mathf.Max(Mathf.Min(nValue, nMax), nMin);
		}
		public static XP ClampF(XP fValue, XP fMin, XP fMax)
		{
			// Same nesting as ClampI: CQ.D against fMax sits inside and CQ.C against fMin outside,
			// so the fMax step is applied first.
			return CQ.C(CQ.D(fValue,fMax),fMin);
		}
		public static Color Lerp(Color from, Color to, XP fMix)
		{
			// All four channels use one pattern. From's channel is combined by XP.C with
			// XP.F(XP.D(VQ.cte(…)), fMix), to's channel is combined by XP.C with fMix, and XP.E
			// joins the two. Each channel reads its own VQ key. Alpha is blended like the colour
			// channels, and the four results reach the float Color constructor through dfh().
			XP r=XP.E(XP.C(XP.D(from.r),XP.F(XP.D(VQ.cte(54228)),fMix)),XP.C(XP.D(to.r),fMix));
			XP g=XP.E(XP.C(XP.D(from.g),XP.F(XP.D(VQ.cte(54232)),fMix)),XP.C(XP.D(to.g),fMix));
			XP b=XP.E(XP.C(XP.D(from.b),XP.F(XP.D(VQ.cte(54236)),fMix)),XP.C(XP.D(to.b),fMix));
			XP a=XP.E(XP.C(XP.D(from.a),XP.F(XP.D(VQ.cte(54240)),fMix)),XP.C(XP.D(to.a),fMix));

			return new Color(r.dfh(),g.dfh(),b.dfh(),a.dfh());
		}
		public static Color32 Dim(Color32 color, XP fPhase)
		{
			// Each of r, g, b and a is widened to int, passed through XP.D, combined with fPhase
			// by XP.C, passed through a one-argument XP.C and cast to byte. Alpha goes through the
			// same steps as the colour channels.
			return new Color32((byte)XP.C(XP.C(XP.D((int)color.r),fPhase)),(byte)XP.C(XP.C(XP.D((int)color.g),fPhase)),(byte)XP.C(XP.C(XP.D((int)color.b),fPhase)),(byte)XP.C(XP.C(XP.D((int)color.a),fPhase)));
		}
		public static int Lerp(int nFrom, int nTo, XP fMix)
		{
			// nTo − nFrom is computed in int before XP sees it, so in the default unchecked
			// context it wraps when the two are very far apart, for example int.MinValue and
			// int.MaxValue. CQ.E turns the scaled difference into an int, which is then added to
			// nFrom.
			var nResult = nFrom + CQ.E(XP.C(XP.D(nTo - nFrom),fMix));
			return nResult;
		}
		public static bool ApproxEqual(XP a, XP b)
		{
			// XP.F(a, b) goes through CQ.I and is compared by XP.G with the fixed threshold
			// XP.D(VQ.cte(54244)). The threshold is not scaled by the size of a or b.
			return XP.G(CQ.I(XP.F(a,b)),XP.D(VQ.cte(54244)));
		}
		/// <summary>
		/// Mathf.Atan only returns angles between −π/2 and π/2, so it cannot tell a direction from
		/// its opposite. The reverse flag (from cmr) and the neg flag (from cms) decide whether
		/// XP.E joins CQ.cnb after or before the angle, which brings in the other half-plane. Both
		/// FindRotation methods call this method.
		/// </summary>
		public static XP CalcHeading(ZP direction)
		{
			// cmr is first scaled with VQ.C(54288) through XP.C and written back; both the Atan
			// below and the reverse flag read the new value.
			direction.cmr=XP.C(direction.cmr,XP.D(VQ.C(54288)));
			// The division runs on the dfh() values in floating point. A zero cmr gives an
			// infinity, for which Atan returns ±π/2; with a zero cms as well it gives NaN, which
			// Atan passes through.
			var heading = XP.D(Mathf.Atan(direction.cms.dfh() / direction.cmr.dfh()));
			bool reverse = XP.G(direction.cmr,XP.D(VQ.C(54292))),neg = XP.G(direction.cms,XP.D(VQ.C(54296)));
			// neg && reverse != false means the same as neg && reverse. The case with both flags
			// set is tested first, and reverse alone takes the else branch. When reverse is false,
			// the Atan result is returned unchanged whatever neg is.
			if (neg && reverse != false)
			{
				heading=XP.E(heading,CQ.cnb);
			}
			else if (reverse)
			{
				heading=XP.E(CQ.cnb,heading);
			}
			return heading;
		}
		public static XP FindRotationAroundZ(AQ vCenterPos, AQ vLookAtPos)
		{
			// The direction is built from XP.F of lookAt and center on cmu and cmv only. cmw plays
			// no part, so the height of either position does not change the result.
			var direction = new ZP(
				XP.F(vLookAtPos.cmu,vCenterPos.cmu),
				XP.F(vLookAtPos.cmv,vCenterPos.cmv)
			);
			XP heading=CalcHeading(direction);
			// After CalcHeading, XP.E joins the angle with XP.D(CQ.cnb, XP.D(VQ.C(54300))), and
			// XP.C then combines it with CQ.cnc. If the two positions coincide, the direction is
			// zero and the float division inside CalcHeading decides the outcome.
			heading=XP.E(heading,XP.D(CQ.cnb,XP.D(VQ.C(54300))));
			var result = XP.C(heading,CQ.cnc);
			return result;
		}
		public static XP FindRotationVertical(AQ vCenterPos, AQ vLookAtPos)
		{
			// Only cmw of AQ.T(lookAt, center).get_G() is used. It forms the first component, and
			// CQ.C of XP.F(XP.D(VQ.C(54304)), cmw combined with itself by XP.C) forms the second.
			// The angle then gets the same post-processing as in FindRotationAroundZ, but with
			// VQ.C(54308).
			var vDircetionHor = AQ.T(vLookAtPos, vCenterPos).get_G();
			var vDircetion = new ZP(XP.D(vDircetionHor.cmw),XP.D(CQ.C(XP.F(XP.D(VQ.C(54304)),XP.C(vDircetionHor.cmw,vDircetionHor.cmw)))));
			var heading=CalcHeading(vDircetion);
			heading=XP.E(heading,XP.D(CQ.cnb,XP.D(VQ.C(54308))));
			var result = XP.C(heading,CQ.cnc);
			return result;
		}
		/// <summary>
		/// Mirrors the float overload below step by step, with XP.C, XP.F and XP.E where that
		/// overload uses *, − and +. Its two factors are read with VQ.C(54312) and VQ.C(54316)
		/// rather than VQ.cte, so the two overloads need not use the same factors.
		/// </summary>
		public static XP GetSpline(XP f0,XP f1,XP f2,XP f3,XP t)
		{
			XP a, b;
			var e = XP.C(XP.D(VQ.C(54312)),XP.F(f1,f0));
			b = XP.F(XP.C(XP.D(VQ.C(54316)),XP.F(f2,f1)),e);
			a = XP.F(XP.F(XP.F(f3,f0),e),b);
			return XP.E(XP.E(XP.E(XP.C(XP.C(XP.C(a,t),t),t),XP.C(XP.C(b,t),t)),XP.C(e,t)),f0);
		}
		/// <summary>
		/// Evaluates the cubic a·t³ + b·t² + e·t + f0. At t = 0 it returns f0. At t = 1 it returns
		/// a + b + e + f0, and since a is f3 − f0 − e − b, that sum is f3 whatever the two VQ
		/// factors are. So f0 = 2 and f3 = 10 give 2 at t = 0 and 10 at t = 1, while f1 and f2
		/// shape the curve in between only through e and b.
		/// </summary>
		public static float GetSpline(float f0,float f1,float f2,float f3,float t)
		{
			float a, b;
			var e = VQ.cte(54320) * (f1 - f0);
			b = VQ.cte(54324) * (f2 - f1) - e;
			a = f3 - f0 - e - b;
			return a * t * t * t + b * t * t + e * t + f0;
		}
		public static XP GetDistance(Vector2 vPos1, Vector2 vPos2)
		{
			// Plain Euclidean length of the float difference, square root included, handed to XP.D
			// at the end. Both points are ordinary Vector2 values, so nothing is in XP before that
			// final step.
			return XP.D((vPos2 - vPos1).magnitude);
		}
		/// <summary>
		/// Compares squared lengths of the offsets ZP.K(pos, target), using each component's long
		/// cmg, so no square root is needed and the test is exact. A tie returns false: offsets (3,
		/// 4) and (5, 0) both give 25. The squares and their sum fit in a long only while each
		/// component's magnitude stays below about 2.1e9.
		/// </summary>
		public static bool IsPos1CloserToTargetPos(ZP vPos1, ZP vPos2, ZP vTargetPos)
		{
			var Pos1RelToTarget = ZP.K(vPos1,vTargetPos);
			var Pos2RelToTarget = ZP.K(vPos2,vTargetPos);
			long llX1 = Pos1RelToTarget.cmr.cmg, llY1 = Pos1RelToTarget.cms.cmg,
				llX2 = Pos2RelToTarget.cmr.cmg, llY2 = Pos2RelToTarget.cms.cmg;

			long dist1NoSqrt= llX1*llX1+llY1*llY1;
			long dist2NoSqrt= llX2*llX2+llY2*llY2;
			return dist1NoSqrt < dist2NoSqrt;
		}
		/// <summary>
		/// Takes AQ.T of each position with the target and compares the H() of the two results with
		/// XP.G. This overload works through XP calls, not through long integer maths like the ZP
		/// overload.
		/// </summary>
		public static bool IsPos1CloserToTargetPos(AQ vPos1, AQ vPos2, AQ vTargetPos)
		{
			var Pos1RelToTarget = AQ.T(vPos1,vTargetPos);
			var Pos2RelToTarget = AQ.T(vPos2,vTargetPos);
			return XP.G(Pos1RelToTarget.H(),Pos2RelToTarget.H());
		}

		public static AQ SnapGroundPos(AQ vGroundPos)
		{
			// cmu and cmv each go through CQ.dfs and then XP.D; cmw is carried over unchanged. A
			// new AQ is returned, so the argument is left as it was.
			return new AQ(XP.D(CQ.dfs(vGroundPos.cmu)),XP.D(CQ.dfs(vGroundPos.cmv)),vGroundPos.cmw);
		}

		/// <summary>
		/// The result is the least of the start value VQ.C(54328) and every element; an element
		/// equal to the current minimum changes nothing. An empty sequence returns the start value,
		/// and a null one returns VQ.C(54332) without enumerating. The sequence is enumerated once.
		/// </summary>
		public static int Min(IEnumerable<int> list)
		{
			if (list == null)
				return VQ.C(54332);

			int nMin = VQ.C(54328);

			foreach (int i in list)
			{
				if (i < nMin)
					nMin = i;
			}
			return nMin;
		}

		/// <summary>
		/// Mirror of Min. The result is the greatest of the start value VQ.C(54336) and every
		/// element, VQ.C(54340) for null, and the start value for an empty sequence.
		/// </summary>
		public static int Max(IEnumerable<int> list)
		{
			if (list == null)
				return VQ.C(54340);

			int nMax = VQ.C(54336);

			foreach (int i in list)
			{
				if (i > nMax)
					nMax = i;
			}
			return nMax;
		}
		public static double GetUnixTimestamp()
		{
			// The base moment is built as UTC and turned into local time by ToLocalTime, then
			// subtracted from DateTime.Now, which is also local. DateTime subtraction ignores
			// Kind, so both sides are compared as local clock readings. The span is returned in
			// seconds as a double, fraction included.
			var dtBase = new System.DateTime(VQ.C(54344),VQ.C(54348),VQ.C(54352),VQ.C(54356),VQ.C(54360),VQ.C(54364),VQ.C(54368),System.DateTimeKind.Utc).ToLocalTime();
			var ts = System.DateTime.Now - dtBase;
			var tsTimestamp = ts.TotalSeconds;
			return tsTimestamp;
		}

		public static System.DateTime UnixTimestampToDateTime(double unixTimestamp)
		{
			// The reverse of GetUnixTimestamp: the seconds are added to a local-time base built
			// the same way, so the DateTime returned is local. TimeSpan.FromSeconds throws
			// OverflowException for values beyond TimeSpan's range and ArgumentException for NaN.
			var dtBase = new System.DateTime(VQ.C(54372),VQ.C(54376),VQ.C(54380),VQ.C(54384),VQ.C(54388),VQ.C(54392),VQ.C(54396),DateTimeKind.Utc).ToLocalTime();
			var tsTimestamp = System.TimeSpan.FromSeconds(unixTimestamp);
			var dtTimestamp = dtBase + tsTimestamp;
			return dtTimestamp;
		}
	}

	/// <summary>
	/// Text, texture, checksum and UI helpers, plus the cached system language. The texture loaders
	/// read image files stored as TextAssets through Resources.Load, and several build a blank or
	/// fallback texture instead of returning null.
	/// </summary>
	public static class Helper
	{
		private static char ZeroWidthNonBreakingSpace;

		/// <summary>
		/// While this flag is true, the next GetCurrentGameLocale call reads
		/// Application.systemLanguage into ms_systemLanguage and then sets the flag from
		/// VQ.C(54544). Its starting value comes from VQ.C(55028).
		/// </summary>
		public static bool ms_bInitSystemLanguage = VQ.C(55028) != 0;
		/// <summary>
		/// Public, so code that writes it changes what GetCurrentGameLocale returns, as long as the
		/// flag above does not force a fresh read first.
		/// </summary>
		public static SystemLanguage ms_systemLanguage;

		public static string GetUnicodeString(string str)
		{
			// Encoding.Unicode is UTF-16 little-endian, so the array holds two bytes per char, and
			// four for a surrogate pair. For example, "A" gives the bytes 0x41 and 0x00.
			byte[] utf8Bytes = System.Text.Encoding.Unicode.GetBytes(str);

			string str2 = string.Empty;
			foreach (byte b in utf8Bytes)
			{
				// Each byte becomes one piece: UQ.C(41139) and the byte formatted with UQ.C(41144)
				// are placed into the format UQ.C(41126). The pieces are joined with +=, which
				// builds a new string for every byte.
				str2 += string.Format(UQ.C(41126), UQ.C(41139), b.ToString(UQ.C(41144)));
			}

			return str2;
		}

		public static TextAsset GetTextAsset(string strPath)
		{
			// Resources.Load returns null for an unknown path, and the as cast returns null when
			// the asset found is not a TextAsset. Callers get null in both cases rather than an
			// exception.
			return Resources.Load(strPath, typeof(TextAsset)) as TextAsset;
		}

		/// <summary>
		/// Walks strText from its end toward its start and rebuilds it, inserting the char
		/// VQ.C(54408) inside runs of characters that fall between VQ.C(54420) and VQ.C(54424).
		/// Because counting starts at the right end of each run, groups are measured from the last
		/// character of a run, not the first.
		/// </summary>
		public static string GetSeparatedNumbers(string strText)
		{
			var strSeparated = string.Empty + (char)VQ.C(54408);
			string strResult = string.Empty;
			int nDigits = VQ.C(54412);

			for (int i = strText.Length-VQ.C(54416); i >= VQ.C(54448); i-=VQ.C(54444))
			{
				char c = strText[i];

				if (c >=VQ.C(54420) && c <= VQ.C(54424))
				{
					// The counter is raised inside the condition. Once it passes VQ.C(54432), it
					// is set to VQ.C(54436), and the separator goes between this character and the
					// part already built to its right.
					if ((nDigits += VQ.C(54428)) > VQ.C(54432))
					{
						nDigits = VQ.C(54436);
						strResult = c + strSeparated + strResult;
					}
					else
						strResult = c + strResult;
				}
				else
				{
					// A character outside the range resets the counter to VQ.C(54440). Each run is
					// therefore grouped on its own, and text between runs is copied unchanged.
					nDigits = VQ.C(54440);
					strResult = c + strResult;
				}
			}

			return strResult;
		}

		public static List<string> GetUnicodeTextFields(TextAsset textAsset)
		{
			// Decodes as UTF-16 little-endian, starting at VQ.C(54452) with the full array length
			// as the count. GetString throws ArgumentOutOfRangeException if start plus count
			// passes the end of the array.
			var strText = System.Text.Encoding.Unicode.GetString(textAsset.bytes,VQ.C(54452),textAsset.bytes.Length);

			// The leading-character check runs on the decoded text before it is split, so the
			// checked character is dealt with before the first field is cut out.
			strText = RemoveByteOrderMarkIfPresent(strText);

			return GetTextFields(strText);
		}
		/// <summary>
		/// Returns the text unchanged when it has no more than VQ.C(54456) characters or when the
		/// character at VQ.C(54460) is not VQ.C(54464); only otherwise is everything from
		/// VQ.C(54468) on returned. The length test comes first, so the index read below it cannot
		/// fall outside the string.
		/// </summary>
		private static string RemoveByteOrderMarkIfPresent(string strText)
		{
			if (strText.Length <= VQ.C(54456))
				return strText;
			else if (strText[VQ.C(54460)] != VQ.C(54464))
				return strText;
			else
				return strText.Substring(VQ.C(54468));
		}

		public static List<string> GetUTF8TextFields(TextAsset textAsset)
		{
			// Same path as the UTF-16 reader, but decoded as UTF-8 and without the
			// leading-character check. Whatever Encoding.UTF8.GetString puts at the start of the
			// text reaches the first field as it is.
			string strText = System.Text.Encoding.UTF8.GetString(textAsset.bytes,VQ.C(54472),textAsset.bytes.Length);
			return GetTextFields(strText);
		}
		private static List<string> GetTextFields(string strText)
		{
			var fields = new List<string>();
			// Lines are split on either UQ.C(41147) or UQ.C(12732); the second is also the line
			// end that LogToFile writes. The split options come from VQ.C(54488) through a cast.
			string[] lines = strText.Split(new string[] {UQ.C(41147),UQ.C(12732)},(System.StringSplitOptions)VQ.C(54488));

			// Fields of every line are appended to one flat list in line order. The result keeps
			// no record of where a line ended, so a caller that needs fields grouped per line must
			// know how many fields each line has.
			foreach (string line in lines)
			{
				var lineFields = ExtractFieldsFromLine(line);
				fields.AddRange(lineFields);
			}
			return fields;
		}
		private static string[] ExtractFieldsFromLine(string strLine)
		{
			// Splits at UQ.C(12720) with options from VQ.C(54508). The element at VQ.C(54512) is
			// then set from the element at VQ.C(54516) with its first VQ.C(54520) characters
			// dropped. That element must be at least that long, or Substring throws
			// ArgumentOutOfRangeException.
			string[] fields = strLine.Split(new string[] { UQ.C(12720) },(System.StringSplitOptions)VQ.C(54508));
			fields[VQ.C(54512)] = fields[VQ.C(54516)].Substring(VQ.C(54520));
			// Only when there are more than VQ.C(54524) fields is the last one (at Length −
			// VQ.C(54528)) shortened by VQ.C(54532) characters at its end. A last field shorter
			// than that makes Remove throw ArgumentOutOfRangeException.
			if (fields.Length > VQ.C(54524))
			{
				int nLastFieldIndex = fields.Length - VQ.C(54528);
				fields[nLastFieldIndex] = fields[nLastFieldIndex].Remove(fields[nLastFieldIndex].Length - VQ.C(54532));
			}
			return fields;
		}

		/// <summary>
		/// Acts only in the editor. It writes UQ.C(41152) to the console once per pass of a loop
		/// that runs from VQ.C(54536) up to nLagMultiplier, so the time spent in Debug.Log grows
		/// with the argument. Outside the editor the call returns at once.
		/// </summary>
		public static void MakeLag(int nLagMultiplier)
		{
			if (Platform.IsUnityEditor)
			{
				for (int i = VQ.C(54536); i < nLagMultiplier; i+=VQ.C(54540))
				{
					Debug.Log(UQ.C(41152));
				}
			}
		}

		/// <summary>
		/// Reads Application.systemLanguage only while ms_bInitSystemLanguage is true, and
		/// otherwise works from the cached ms_systemLanguage. Only SystemLanguage.ChineseSimplified
		/// maps to EGameLocale.ChineseSimplified. The listed cases, including plain Chinese, and
		/// the default all return EGameLocale.English.
		/// </summary>
		public static EGameLocale GetCurrentGameLocale()
		{
			if (ms_bInitSystemLanguage)
			{
				Global.Helper.ms_systemLanguage = Application.systemLanguage;
				ms_bInitSystemLanguage = VQ.C(54544) != 0;
			}

			switch(Global.Helper.ms_systemLanguage)
			{
			case SystemLanguage.Polish:
			case SystemLanguage.Russian:
			case SystemLanguage.English:
			case SystemLanguage.German:
            case SystemLanguage.Chinese:
				return EGameLocale.English;

            case SystemLanguage.ChineseSimplified:
                return EGameLocale.ChineseSimplified;

            default:
				return EGameLocale.English;
			}
		}

		public static bool ColoursAreDifferent(Color c1, Color c2)
		{
			// Each colour is folded into one number: r, g and b, each weighted by its own VQ
			// factor, plus a. The two numbers are compared with float ==, and the resulting 1 or 0
			// is compared with VQ.C(54632). Float == is exact, so sums that differ only in the
			// last bit count as unequal in the inner test.
			return (c1.r*VQ.cte(54608)+c1.g*VQ.cte(54612)+c1.b*VQ.cte(54616)+c1.a == c2.r*VQ.cte(54620)+c2.g*VQ.cte(54624)+c2.b*VQ.cte(54628)+c2.a ? 1 : 0) == VQ.C(54632);
		}

		public static Texture2D CreateSmallDebugCheckersTexture()
		{
			// Size, format and mip flag come from VQ. GetPixels32 returns an array whose length
			// matches the size set here.
			Texture2D texDebug = new Texture2D(VQ.C(54636), VQ.C(54640), (TextureFormat)VQ.C(54644), VQ.C(54648) != 0);
			Color32[] pixels = texDebug.GetPixels32();
			// The loop bound is VQ.C(54712), not pixels.Length, so the texture created above must
			// hold at least that many pixels, or the index goes out of range.
			for (int i = VQ.C(54652); i < VQ.C(54712); i+=VQ.C(54708))
			{
				// For each index, the XOR of a remainder test (i % VQ.C(54656)) and a quotient
				// test ((i / VQ.C(54664)) % VQ.C(54668)) picks one of two Color32 values built
				// from VQ bytes.
				pixels[i] = ((i % VQ.C(54656) == VQ.C(54660) ^ (i / VQ.C(54664) % VQ.C(54668)) == VQ.C(54672)) ? new Color32((byte)VQ.C(54676), (byte)VQ.C(54680), (byte)VQ.C(54684), (byte)VQ.C(54688)) : new Color32((byte)VQ.C(54692), (byte)VQ.C(54696), (byte)VQ.C(54700), (byte)VQ.C(54704)));
			}
			texDebug.SetPixels32(pixels);
			// SetPixels32 only changes the CPU-side copy. Apply uploads it; without Apply, the
			// texture would still draw with its old content.
			texDebug.Apply();
			return texDebug;
		}

		/// <summary>
		/// Loads an encoded image stored as a TextAsset. When the resource is missing, the texture
		/// from CreateSmallDebugCheckersTexture is returned instead, so callers always get a
		/// texture, named after strTextureResName either way.
		/// </summary>
		public static Texture2D LoadRGBTextureFromResources(string strTextureResName)
		{
			Texture2D tex = null;
			TextAsset texAsset = (TextAsset)Resources.Load(strTextureResName, typeof(TextAsset));
			if (texAsset != null)
			{
				// The size passed here is only a starting value; LoadImage replaces it with the
				// size of the image in the bytes.
				tex = new Texture2D(VQ.C(54716), VQ.C(54720), (TextureFormat)VQ.C(54724), VQ.C(54728) != 0, VQ.C(54732) != 0);
				tex.LoadImage(texAsset.bytes);
			}
			// The fallback runs only when the resource was not found. Once the texture exists, it
			// is kept and returned whatever LoadImage did with the bytes.
			if (tex == null)
			{
				tex = CreateSmallDebugCheckersTexture();
			}
			tex.name = strTextureResName;
			return tex;
		}

		public static Texture2D LoadDualCompressionTexture(string strBaseName)
		{
			// Builds the two resource names from one base with the suffixes UQ.C(41159) and
			// UQ.C(41172), then passes them to the two-string overload in RGB-then-alpha order.
			// Swapping the arguments there would swap the roles of the two images.
			string strAlphaFileName= strBaseName+UQ.C(41159);
			string strRGBFileName = strBaseName + UQ.C(41172);
			return LoadDualCompressionTexture(strRGBFileName,strAlphaFileName);
		}

		/// <summary>
		/// Takes colour from the RGB resource and alpha from an existing texture. If the RGB
		/// resource is missing, texRGB keeps the size and content it was created with, and that
		/// content is merged instead.
		/// </summary>
		public static Texture2D LoadDualCompressionTexture(string strRGBFileName, Texture2D alphaTexture)
		{
			TextAsset texAssetRGB = (TextAsset)Resources.Load(strRGBFileName, typeof(TextAsset));
			var texRGB = new Texture2D(VQ.C(54736), VQ.C(54740), (TextureFormat)VQ.C(54744), VQ.C(54748) != 0, VQ.C(54752) != 0);
			if (texAssetRGB != null)
			{
				texRGB.LoadImage(texAssetRGB.bytes);
			}
			var alphaPixels = alphaTexture.GetPixels32(VQ.C(54756));
			var rgbdPixels = texRGB.GetPixels32(VQ.C(54760));
			// Each pass copies r, g and b at one index from the RGB array into the alpha array and
			// leaves that pixel's a as it was read from alphaTexture. The index runs over the RGB
			// array, so the RGB image must not have more pixels than alphaTexture, or the write
			// goes out of range.
			for (int i = VQ.C(54764); i < rgbdPixels.Length; i += VQ.C(54768))
			{
				alphaPixels[i].r = rgbdPixels[i].r;
				alphaPixels[i].g = rgbdPixels[i].g;
				alphaPixels[i].b = rgbdPixels[i].b;
			}
			// The result is a new texture sized like alphaTexture and named after the RGB file. It
			// is filled with the merged array and uploaded with Apply; no pixels of alphaTexture
			// are set here.
			var texRes = new Texture2D(alphaTexture.width,alphaTexture.height, (TextureFormat)VQ.C(54772),VQ.C(54776) != 0, VQ.C(54780) != 0);
			texRes.name = strRGBFileName;
			texRes.SetPixels32(alphaPixels);
			texRes.Apply();
			return texRes;
		}

		/// <summary>
		/// If the resource is missing, the texture is returned at the size it was created with, not
		/// as null, so a null test cannot detect a missing file.
		/// </summary>
		public static Texture2D LoadAlphaTexture(string strAlphaFileName)
		{
			TextAsset texAssetAlpha = (TextAsset)Resources.Load(strAlphaFileName, typeof(TextAsset));
			var texAlpha = new Texture2D(VQ.C(54784), VQ.C(54788), (TextureFormat)VQ.C(54792), VQ.C(54796) != 0, VQ.C(54800) != 0);
			if (texAssetAlpha != null)
			{
				texAlpha.LoadImage(texAssetAlpha.bytes);
			}
			return texAlpha;
		}


		/// <summary>
		/// Same merge as the Texture2D overload, but both images come from resources. A missing
		/// resource leaves its texture at the size and content it was created with.
		/// </summary>
		public static Texture2D LoadDualCompressionTexture(string strRGBFileName, string strAlphaFileName)
		{
			TextAsset texAssetAlpha = (TextAsset)Resources.Load(strAlphaFileName, typeof(TextAsset));
			var texAlpha = new Texture2D(VQ.C(54804), VQ.C(54808), (TextureFormat)VQ.C(54812), VQ.C(54816) != 0, VQ.C(54820) != 0);
			if (texAssetAlpha != null)
			{
				texAlpha.LoadImage(texAssetAlpha.bytes);
			}

			TextAsset texAssetRGB = (TextAsset)Resources.Load(strRGBFileName, typeof(TextAsset));
			var texRGB = new Texture2D(VQ.C(54824), VQ.C(54828), (TextureFormat)VQ.C(54832), VQ.C(54836) != 0, VQ.C(54840) != 0);
			if (texAssetRGB != null)
			{
				texRGB.LoadImage(texAssetRGB.bytes);
			}

			// Pixels are read after both loads, so each array has its loaded image's length; the
			// RGB array must not be longer than the alpha one.
			var alphaPixels = texAlpha.GetPixels32(VQ.C(54844));
			var rgbdPixels = texRGB.GetPixels32(VQ.C(54848));
			for (int i = VQ.C(54852); i < rgbdPixels.Length; i += VQ.C(54856)) {
				alphaPixels[i].r = rgbdPixels[i].r;
				alphaPixels[i].g = rgbdPixels[i].g;
				alphaPixels[i].b = rgbdPixels[i].b;
			}

			// The merged pixels are written back into texAlpha and uploaded with Apply, and
			// texAlpha itself is returned. Unlike the Texture2D overload, this overload sets no
			// name.
			texAlpha.SetPixels32(alphaPixels);
			texAlpha.Apply();

			return texAlpha;
		}

		/// <summary>
		/// Swaps cmv and cmw through ref, so the caller's value changes; calling it twice restores
		/// the original.
		/// </summary>
		public static void SwapYZ(ref AQ vPosition)
		{
			XP nSwapper=vPosition.cmw;
			vPosition.cmw=vPosition.cmv;
			vPosition.cmv=nSwapper;
		}
		/// <summary>
		/// Same swap for a Unity Vector3, exchanging y and z. Vector3 is a struct, so the ref is
		/// what lets the change reach the caller.
		/// </summary>
		public static void SwapYZ(ref Vector3 vPosition)
		{
			float swapper = vPosition.z;
			vPosition.z = vPosition.y;
			vPosition.y = swapper;
		}

		/// <summary>
		/// Hashes the UTF-8 bytes of the text with MD5, which gives a 16-byte digest. Each byte is
		/// written in base VQ.C(54864) and padded on the left to VQ.C(54868) characters with the
		/// char VQ.C(54872), so every byte takes the same width. AddChecksumToString and
		/// FailedChecksumCheck both call this method, so any change here makes sums stored earlier
		/// fail the check.
		/// </summary>
		public static string GetMd5Sum(string strToEncrypt)
		{
			UTF8Encoding ue = new UTF8Encoding();
			byte[] bytes = ue.GetBytes(strToEncrypt);

			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
			byte[] hashBytes = md5.ComputeHash(bytes);

			string strHashString = string.Empty;

			for (int i = VQ.C(54860); i < hashBytes.Length; i+=VQ.C(54876))
			{
				// Convert.ToString(byte, int) accepts only the bases 2, 8, 10 and 16 and throws
				// ArgumentException for any other.
				strHashString += System.Convert.ToString(hashBytes[i], VQ.C(54864)).PadLeft(VQ.C(54868), (char)VQ.C(54872));
			}

			// PadLeft adds characters only when the string is shorter than VQ.C(54880); a longer
			// string is returned as it is.
			return strHashString.PadLeft(VQ.C(54880), (char)VQ.C(54884));
		}

		/// <summary>
		/// Writes the prefix UQ.C(41181), then each UTF-16 code unit as a number formatted with
		/// UQ.C(41190). A character outside the basic plane is written as its two surrogate code
		/// units.
		/// </summary>
		public static string ConvertStringToHex(string strStr)
		{
			var sb = new StringBuilder();
			sb.Append(UQ.C(41181));

			string strStr2 = strStr;
			for (int i = VQ.C(54888); i < strStr2.Length; i+=VQ.C(54892))
			{
				char c = strStr2[i];
				sb.Append(System.Convert.ToUInt16(c).ToString(UQ.C(41190)));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Accepts text that starts with the prefix UQ.C(41181), as ConvertStringToHex writes it,
		/// and text without it; the two loops differ only in their VQ start, step, width and end
		/// values. Each piece is parsed as a number in the given base and becomes one char. A round
		/// trip works only if the piece width read here matches the width the format UQ.C(41190)
		/// writes.
		/// </summary>
		public static string ConvertHexToString(string strHex)
		{
			if (strHex.StartsWith(UQ.C(41181)))
			{
				var sb = new StringBuilder();
				for (int i = VQ.C(54896); i < strHex.Length-VQ.C(54912); i+=VQ.C(54908))
				{
					// Convert.ToUInt16(string, base) throws FormatException for characters that
					// are not digits in that base, and Substring throws
					// ArgumentOutOfRangeException when a piece runs past the end.
					sb.Append(System.Convert.ToChar(System.Convert.ToUInt16(strHex.Substring(i,VQ.C(54900)), VQ.C(54904))));
				}
				return sb.ToString();
			}

			var sb2 = new StringBuilder();
			for (int i = VQ.C(54916); i < strHex.Length-VQ.C(54932); i+=VQ.C(54928))
			{
				sb2.Append(System.Convert.ToChar(System.Convert.ToUInt16(strHex.Substring(i,VQ.C(54920)), VQ.C(54924))));
			}
			return sb2.ToString();
		}

		/// <summary>
		/// Expects text in the form message, separator UQ.C(31127), sum, as AddChecksumToString
		/// writes it. LastIndexOf finds the final separator, so the message may contain the
		/// separator too, as long as the sum does not. Returns true when the stored sum and a
		/// freshly computed one differ; strMessage gets the message part either way.
		/// </summary>
		public static bool FailedChecksumCheck(string strData, out string strMessage)
		{
			strMessage = string.Empty;
			int d = strData.LastIndexOf(UQ.C(31127));
			// Exits early when the separator is missing (d is -1) or too little text follows it.
			// strMessage is then empty and the result is VQ.C(54944) != 0.
			if (d<VQ.C(54936) || strData.Length<d+VQ.C(54940))
			{
				return VQ.C(54944) != 0;
			}
			string lastMd5Sum = strData.Substring(d+VQ.C(54948));

			// Substring(start, d) takes d characters, so with start VQ.C(54952) this is the text
			// before the separator, the same string AddChecksumToString hashed.
			strMessage = strData.Substring(VQ.C(54952),d);
			string newMd5Sum = Global.Helper.GetMd5Sum(strMessage);

			return lastMd5Sum != newMd5Sum;
		}
		public static string AddChecksumToString(string strMessage)
		{
			// Appends the separator and the message's sum. FailedChecksumCheck splits at the last
			// such separator and recomputes the sum over the same message, so an unchanged string
			// gives two matching sums.
			return strMessage + UQ.C(31127) + Global.Helper.GetMd5Sum(strMessage);
		}
		public static string GetTimeInMinutes(int nSeconds)
		{
			// Whole minutes come from integer division by VQ.C(54956), and the rest from %
			// VQ.C(54960), formatted with UQ.C(41195). Both operators truncate toward zero, so a
			// negative nSeconds gives a negative quotient and a negative remainder.
			return "" + nSeconds/VQ.C(54956) + UQ.C(9592) + (nSeconds%VQ.C(54960)).ToString(UQ.C(41195));
		}

		/// <summary>
		/// Creates a WB through world.Elements.C&lt;WB&gt;(), sets the font and the text from
		/// texts.C(UQ.C(10377)), then calls Q(), all before get_H() is read for the width term.
		/// </summary>
		public static WB CreateLoadingText(DC world, UM texts, TO font, ESide eSide, XP fAlpha, int nDepth)
		{
			var loadingText = world.Elements.C<WB>();
			loadingText.set_L(font);
			loadingText.set_L(texts.C(UQ.C(10377)));
			loadingText.Q();

			// The first component is Stage.ScreenWidth less get_H() scaled by VQ.cte(54964), all
			// through XP calls, so this offset follows the value get_H() reports for the text.
			var fWidth = XP.F(XP.D(Stage.ScreenWidth),XP.C(loadingText.get_H(),XP.D(VQ.cte(54964))));
			// The height and the colour below are chosen by two separate tests of eSide, against
			// VQ.C(54968) and against VQ.C(54980). Both heights are scaled by the same Stage
			// value.
			var fSignedHeight = ((int)eSide == VQ.C(54968)) ? (XP.C(XP.D(VQ.cte(54972)), Stage.FixY)) : (XP.C(XP.D(VQ.cte(54976)), Stage.FixY));
			loadingText.set_D(new ZP(fWidth,fSignedHeight));
			loadingText.set_F(((int)eSide != VQ.C(54980)) ? Global.Consts.UI.FontColour.RageRes : Global.Consts.UI.FontColour.FaithResForOrder);
			loadingText.set_E(nDepth);
			loadingText.set_G(XP.D(VQ.cte(54984)));
			loadingText.set_C(fAlpha);
			loadingText.set_J(XP.D(VQ.cte(54988)));
			return loadingText;
		}

		/// <summary>
		/// Creates a TB for texLogo, calls N(), and then passes set_D a ZP: Stage.ScreenWidth less
		/// one VQ value scaled by a Stage value, and a second VQ value scaled by another Stage
		/// value. set_G, depth and alpha follow.
		/// </summary>
		public static TB CreateLoadingLogo(DC world, FastTexture texLogo, XP fAlpha, int nDepth)
		{
			var ui2d = world.Elements.C<TB>();
			ui2d.set_L(texLogo);
			ui2d.N();
			var fDownLogoPosY = XP.C(XP.D(VQ.C(54992)), Stage.FixX);
			var fDownLogoPosX = XP.C(XP.D(VQ.C(54996)), Stage.FixY);
			ui2d.set_D(new ZP(XP.F(XP.D(Stage.ScreenWidth),fDownLogoPosY),fDownLogoPosX));
			ui2d.set_G(XP.D(VQ.cte(55000)));
			ui2d.set_E(nDepth);
			ui2d.set_C(fAlpha);
			return ui2d;
		}

		public static TB CreateSplashLogo(DC world, FastTexture texLogo, XP fAlpha, int nDepth)
		{
			var ui2d = world.Elements.C<TB>();
			ui2d.set_L(texLogo);
			ui2d.N();
			// Unlike the other creators, this one uses Screen.width, divided by VQ.C(55004) in
			// integer division so any remainder is dropped, and makes no set_G call.
			ui2d.set_D(new ZP(XP.D(Screen.width/VQ.C(55004)), XP.C(XP.D(VQ.C(55008)), Stage.FixY)));
			ui2d.set_E(nDepth);
			ui2d.set_C(fAlpha);
			return ui2d;
		}

		/// <summary>
		/// Returns the enum's value boxed as its underlying integral type; an enum declared as
		/// short with value 3 returns a boxed short 3. The cast through object to Enum throws
		/// InvalidCastException when TEnum is not an enum.
		/// </summary>
		public static object GetEnumIntegralValue<TEnum>(TEnum eValue)
		{
			var eObj = System.Convert.ChangeType(eValue,((Enum)((object)eValue)).GetTypeCode());
			return eObj;
		}

		/// <summary>
		/// Pairs with DateTimeToBinaryString. long.Parse throws FormatException for text that is
		/// not a whole number, and DateTime.FromBinary throws ArgumentException for a value outside
		/// DateTime's range.
		/// </summary>
		public static DateTime BinaryStringToDateTime(string strString)
		{
			return DateTime.FromBinary(long.Parse(strString));
		}
		/// <summary>
		/// ToBinary keeps the Kind with the ticks. A Local value is stored so that FromBinary
		/// restores it as local time in the time zone of the machine that reads it.
		/// </summary>
		public static string DateTimeToBinaryString(DateTime dateTime)
		{
			return dateTime.ToBinary().ToString();
		}

		public static string Truncate(string strValue, int nMaxLength)
		{
			// A null value skips the length test and takes its flag from VQ.C(55012). A non-null
			// value is cut only when it is longer than nMaxLength, keeping nMaxLength characters
			// from VQ.C(55016). A negative nMaxLength makes Substring throw
			// ArgumentOutOfRangeException.
			bool bNeedToTruncate = (strValue == null) ? VQ.C(55012) != 0 : strValue.Length > nMaxLength;
			return (!bNeedToTruncate) ? strValue : strValue.Substring(VQ.C(55016), nMaxLength);
		}

		/// <summary>
		/// Keeps all items of array1 followed by all items of array2, duplicates included. A null
		/// argument makes AddRange throw ArgumentNullException.
		/// </summary>
		public static T[] CombineToArray<T>(IEnumerable<T> array1, IEnumerable<T> array2)
		{
			List<T> list = new List<T>();
			list.AddRange(array1);
			list.AddRange(array2);
			return list.ToArray();
		}

		/// <summary>
		/// Trims every string in place, so the caller's list changes; a null element throws
		/// NullReferenceException.
		/// </summary>
		public static void TrimAll(List<string> list)
		{
			for (int i = VQ.C(55020); i < list.Count; i += VQ.C(55024))
			{
				list[i] = list[i].Trim();
			}
		}

	}


	/// <summary>
	/// Tuning values grouped by area. Within each class, field initializers run in textual order
	/// before that class's static constructor, so a field built from another field must come after
	/// it. Fields that are not readonly can be changed at run time by any code, and every later
	/// reader sees the change.
	/// </summary>
	public static class Consts
	{
		/// <summary>
		/// Has no initializer. The static constructor at the end of this class sets it from
		/// UQ.C(41200) after all the field initializers above have run.
		/// </summary>
		public static string Version;

		/// <summary>
		/// These three are mutable, so a value changed at run time is seen by every later reader.
		/// </summary>
		public static int NewVersionAvailableMessageCooldown = VQ.C(55032);
		public static int CheckForRewardsAndUpdatesCooldown = VQ.C(55036);
		public static int SpecialOfferMessageCooldown = VQ.C(55040);

		// Used by Game (local notifications, the delayed exit) and XP.ToString; left at the
		// defaults.
		public static readonly int LocalNotificationsInterval;
		public static readonly int LocalNotificationsIntervalBetween2AndAll;
		public static readonly int LocalNotificationsOrderItemRemaining;
		public static readonly int LocalNotificationsChaosItemRemaining;
		public static readonly int LocalNotificationsMinimumItemsRemaining;
		public static readonly int LocalnotificationsMinimumIntervalTime;
		public static readonly float CheckForRewardsAndUpdates;
		public static readonly string FloatPointDigitCountPattern;

		// Used by ChooseSide and EndCampaignScreen; left at the defaults.

		public static class Shared
		{
			/// <summary>Name of the shared CommonElements object.</summary>
			public static readonly string CommonElements;
		}

		/// <summary>Text keys of the two sides' names.</summary>
		public static class Iphegans
		{
			public static readonly string Order;
			public static readonly string Chaos;
		}

		/// <summary>Resource paths of EndCampaignScreen's textures.</summary>
		public static class Asset
		{
			public static readonly string backgrounds4Png;
			public static readonly string backgrounds5Png;
			public static readonly string generalFallbackStemForLoadingscreenroundPng;
			public static readonly string generalMasterLogoPng;
			public static readonly string upbuttonWhitePng;
		}

		public static class Stage
		{
			public static class ChooseSide
			{
				public static readonly string StagePrefix;
				public static readonly string ChoosYourSideBoxText;
				public static readonly float BackgroundTextureScale;
				public static readonly float ChooseYourSideBoxTextureScale;
				public static readonly float OrderTextureScale;
				public static readonly float ChaosTextureScale;
				public static readonly float PinOrderTextureScale;
				public static readonly float PinChaosTextureScale;
				public static readonly float BackgroundDivisor;
				public static readonly float BoxTopOffset;
				public static readonly float ChooseYouSideBoxWidth;
				public static readonly float ChooseYouSideBoxHeight;
				public static readonly float OrderBoxWidth;
				public static readonly float ChaosBoxWidth;
				public static readonly float OrderTextBoxOffsetX;
				public static readonly float ChaosTextBoxOffsetX;
				public static readonly float InkTextBoxOffsetY;
				public static readonly float ChaosInkTextBoxOffsetY;
				public static readonly float PinIconWidth;
				public static readonly float PinIconHeight;
				public static readonly float PinOrderOffsetX;
				public static readonly float PinOrderOffsetY;
				public static readonly float PinChaosOffsetX;
				public static readonly float PinChaosOffsetY;
				public static readonly int TextBGBackgroundZIndex;
				public static readonly int ChoosYourSideBoxZIndex;
				public static readonly int OrderInkBoxZIndex;
				public static readonly int ChaosInkBoxZIndex;
				public static readonly int PinOrderElementsZIndex;
				public static readonly int PinChaosElementsZIndex;
			}

			public static class EndCampaignScreen
			{
				public static readonly string TextReturnToTitle;
				public static readonly float TextOffsetY1;
				public static readonly float TextOffsetY2;
				public static readonly float TextOffsetY3;
				public static readonly float TextOffsetY4;
				public static readonly float FadeAlpha;
				public static readonly float MinTextWidth;
				public static readonly float TextScale;
				public static readonly float DefaultTextOffsetX;
				public static readonly float ScreenWidthFactor;
				public static readonly float TextLineDelay;
				public static readonly float TextScreenDivisor;
				public static readonly float ShadowColourR;
				public static readonly float ShadowColourG;
				public static readonly float ShadowColourB;
				public static readonly float ShadowColourA;
				public static readonly float ShadowOffsetX;
				public static readonly float ShadowOffsetY;
				public static readonly float DoneButtonTextScale;
				public static readonly float DoneButtonScreenDivisor;
				public static readonly float DoneButtonOffsetY;
				public static readonly float DonButtonOffserty;
				public static readonly float DoneButtonPressedSize;
				public static readonly float LoadingTextWidth;
				public static readonly float BattleTowersLogoOffsetY;
				public static readonly int LoadingFadeMillis;
				public static readonly int BackgroundZIndex;
				public static readonly int FadeZIndex;
				public static readonly int WorldTextLayer;
				public static readonly int ShadowTextLayer;
				public static readonly int LastRegularTextIndex;
				public static readonly int DoneButtonEmptyTextureIndex;
				public static readonly int ButtonbackToMainMenuZindex;
				public static readonly int LoadingTextZIndex;
				public static readonly int BattleTowersLogoZIndex;
			}
		}

		public static XP SplashScreenDelay = XP.D(VQ.cte(55044));

		public static XP DefaultBrightnessBoost = XP.D(VQ.cte(55048));

		/// <summary>
		/// Read once, when Consts is first used; any nonzero VQ result makes it true.
		/// </summary>
		public static bool DetailedLogs = VQ.C(55052) != 0;

		/// <summary>
		/// The delays are XP values built by XP.D from VQ.cte; MessagesSeparator is the only text
		/// value in this group.
		/// </summary>
		public static class MainServerCommunications
		{
			public static XP MessageCheckDelay = XP.D(VQ.cte(55056));
			public static XP DelayBeforePing = XP.D(VQ.cte(55060));
			public static XP DelayForServerError = XP.D(VQ.cte(55064));
			public static string MessagesSeparator = UQ.C(41207);
			public static XP DelayBetweenOpenGraphChecks = XP.D(VQ.cte(55068));
			public static XP DelayFacebookLoginChecks = XP.D(VQ.cte(55072));
			public static XP ExtraDelayForFacebookLogin = XP.D(VQ.cte(55076));
			public static XP OpenGraphDeliveryTimeOut = XP.D(VQ.cte(55080));
			public static XP ActionServerInfoFirstGetDelay = XP.D(VQ.cte(55084));
			public static XP ActionServerInfoRefetchDelay = XP.D(VQ.cte(55088));
		}
		/// <summary>
		/// The float fields here come straight from VQ.cte without XP.D, while the XP ones go
		/// through XP.D, so code that mixes the two groups has to convert.
		/// </summary>
		public static class ActionServer
		{
			public static string DebugServerIP = UQ.C(41218);
			public static int PortTCP = VQ.C(55092);
			public static int PortUDP = VQ.C(55096);
			public static float IncreaseReservedMovieTimeMult = VQ.cte(55100);
			public static float DecreaseReservedMovieTimeMult = VQ.cte(55104);
			public static float ReservedMovieTimeLimit = VQ.cte(55108);
			public static float MaxPhysicsSpeedAtTime = VQ.cte(55112);
			public static XP MaxPhysicsSpeedTimeMult = XP.D(VQ.cte(55116));
			public static XP MinPhysicsSpeedTimeMult = XP.D(VQ.cte(55120));
			public static XP LowMovieReserveTimeMult = XP.D(VQ.cte(55124));
			public static int NumberOfConnectionAttempts = VQ.C(55128);
			public static float GetActionServerInfoDelay = VQ.cte(55132);
			public static float DelayToRequestAgainActionServerInfo = VQ.cte(55136);
			public static float MaxDelayToSendPing = VQ.cte(55140);
			public static float MaxTimeBetweenPings = VQ.cte(55144);
			public static float TimeSinceLastPingToRestartConnection = VQ.cte(55148);
			public static float ForcedDelayToRestartConnection = VQ.cte(55152);
			public static float LockCancelDuration = VQ.cte(55156);
			public static float UDPResendMultiplierForSmallMessages = VQ.cte(55160);
			public static float UDPResendMultiplierForFragmentedMessages = VQ.cte(55164);

			// Used by AActionServer. The wrapper size comes from the setting the relay reads
			// (ActionServerSettings.WrapperSize); the connection number is 0 (numbering starts after
			// it, as the relay's does). Neither reads the table.
			public static int UDPWrapperSize { get { return ActionServerSettings.WrapperSize; } }
			public const int UDPDefaultConnectionNumber = 0;
		}

		/// <summary>
		/// The characters of the action server's message framing (ActionServerUDPMessage). Its
		/// printer and its parser both read them here, so the two ends agree:
		/// "query$#number{text" (message), "query$#number:index/total{text" (fragment),
		/// "query$[number" and "query$[number:index/total" (confirms). '#' and '[' are the
		/// command characters the printer writes.
		/// </summary>
		public static class Character
		{
			/// <summary>
			/// As const fields, these values are copied into every place that uses them when that
			/// code is compiled, so a change takes effect only where users are rebuilt.
			/// </summary>
			public const char DOLLAR = '$';
			public const char UDP_COMMAND_BASIC = '#';
			public const char UDP_COMMAND_CONFIRM = '[';
			public const char CURLY_BRACE_BEGIN = '{';
			public const char COLON = ':';
			public const char SLASH = '/';
		}

		public static class DailyRewards
		{   // count of days after which rewards cycle is repeated
			public static int DayCount = VQ.C(55168);

			public static int DiamondsDayNum = VQ.C(55172); //which day diamonds are given

			/// <summary>
			/// One field per day rather than an array, so changing DayCount adds or removes no
			/// reward amounts.
			/// </summary>
			public static int DayOneGold = VQ.C(55176);
			public static int DayTwoGold = VQ.C(55180);
			public static int DayThreeGold = VQ.C(55184);
			public static int DayFourGold = VQ.C(55188);
			public static int DayFiveDiamonds = VQ.C(55192);
		}

		public static class OneTimeOffers
		{
			/// <summary>
			/// The fields of this class are readonly, set once by their initializers and not
			/// assignable from other code, unlike most groups here.
			/// </summary>
			public static readonly int DiamondMinCountToTriggerOffer = VQ.C(55196);

			/// <summary>
			/// TimeSpan.FromHours turns the VQ.ctf hour count into a span, and TotalSeconds reads
			/// it back in seconds, so 1.5 hours gives 5400. The result is then passed to XP.D.
			/// </summary>
			public static readonly XP OfferDuration = XP.D(TimeSpan.FromHours(VQ.ctf(55200)).TotalSeconds);


			public static readonly XP PriceUSD = XP.D(VQ.cte(55208));

			public static readonly int RewardDiamonds = VQ.C(55212);
		}

		public static class SocialBonuses
		{
			public static int FacebookPostDiamonds = VQ.C(55216);
			public static int TwitterPostDiamonds = VQ.C(55220);

			public static int FacebookLoginDiamonds = VQ.C(55224);
			public static int FacebookLoginGold = VQ.C(55228);
			public static int TwitterLoginDiamonds = VQ.C(55232);
			public static int TwitterLoginGold = VQ.C(55236);

			public static XP IconsScale = XP.D(VQ.cte(55240));

			public static XP LoginPanelCloseTime = XP.D(VQ.cte(55244)); // seconds
		}

		public static class SuperOfferPanel
		{
			public static int MinMapToShowOrder = VQ.C(55248);
			public static int MinMapToShowChaos = VQ.C(55252);
			public static int PriceDiamonds = VQ.C(55256);
			public static XP MinChanceToShow = XP.D(VQ.cte(55260));
		}

		public static class Tutorial
		{
			/// <summary>
			/// Three angles here and two in the list below, each built with XP.D from a
			/// whole-number VQ.C value. The arrays are mutable, so an element that other code
			/// changes stays changed.
			/// </summary>
			public static XP[] DefaultSpawningAnglesOrder = new XP[]
			{
				XP.D(VQ.C(55272)),
				XP.D(VQ.C(55280)),
				XP.D(VQ.C(55288)),
			};
			public static XP[] DefaultSpawningAnglesChaos = new XP[]
			{
				XP.D(VQ.C(55300)),
				XP.D(VQ.C(55308)),
			};
			public static XP FastFwdTimeMult = XP.D(VQ.C(55312));
			public static int GoblinAttackerCount = VQ.C(55316);

			public static XP SuggestionDelay = XP.D(VQ.cte(55320));

			public static XP TextDelayBase = XP.D(VQ.cte(55324));
			public static XP TextDelayMult = XP.D(VQ.cte(55328));

			public static XP IgnoreClicksDuration = XP.D(VQ.cte(55332));

			public static XP DefaultWait = XP.D(VQ.cte(55336));
			public static XP CameraTimeDiv = XP.D(VQ.cte(55340));
			public static XP BasicOverlayAlpha = XP.D(VQ.cte(55344));
			public static XP SpecialOverlayAlpha = XP.D(VQ.cte(55348));
			public static XP ContinueFlashDuration = XP.D(VQ.cte(55352));
			public static XP ContinueFlashMinAlpha = XP.D(VQ.cte(55356));

			public static XP MarketItemDistFomSides = XP.D(VQ.cte(55360));
			public static XP GlowPhaseMultiplier = XP.D(VQ.cte(55364));
			public static XP MaxWarriorDragDistY = XP.D(VQ.C(55368));

			/// <summary>
			/// A plain float Vector3, not XP, built from three VQ.cte values.
			/// </summary>
			public static Vector3 CameraOffset = new Vector3(VQ.cte(55372), VQ.cte(55376), VQ.cte(55380));
			public static XP MechanicalTimeToComplete = XP.D(VQ.cte(55384));
			public static class TimeMult
			{
				public static XP CastleAttack = XP.D(VQ.cte(55388));
				public static XP Default = XP.D(VQ.cte(55392));
			}
			public static class CinematicStrips
			{
				public static XP ProgressBarBorderSize = XP.D(VQ.cte(55396));
				public static XP StripToScreenHeightRatio = XP.D(VQ.cte(55400));
				public static XP Alpha = XP.D(VQ.cte(55404)); 
				public static XP ShowDuration = XP.D(VQ.cte(55408)); 
				public static XP HideDuration = XP.D(VQ.cte(55412)); 
			}
			public static class Demo
			{
				public static XP SkipDuration = XP.D(VQ.cte(55416));
				public static XP NormalDuration = XP.D(VQ.cte(55420));
				public static XP PickDuration = XP.D(VQ.cte(55424));
				public static XP ReleaseDuration = XP.D(VQ.cte(55428));
				public static XP MinFrames = XP.D(VQ.cte(55432));
			}
			public static class Basic
			{
				public static int CottagesToPurchase = VQ.C(55436);
				public static int WarriorsToPurchase = VQ.C(55440);
				public static XP DistanceToScroll = XP.D(VQ.cte(55444));
				public static XP ScrollDelay = XP.D(VQ.cte(55448));
			}
			public static class Position
			{
				public static Vector2 Left = new Vector2(VQ.cte(55452), VQ.cte(55456));
				public static Vector2 LeftCenter = new Vector2(VQ.cte(55460), VQ.cte(55464));
				public static Vector2 Center = new Vector2(VQ.cte(55468), VQ.cte(55472));
				public static Vector2 RightCenter = new Vector2(VQ.cte(55476), VQ.cte(55480));
				public static Vector2 Right = new Vector2(VQ.cte(55484), VQ.cte(55488));
			}
			public static class Narrator
			{
				public static XP PlayerSuggestionDelay = XP.D(VQ.cte(55492));
				public static XP FadeInDuration = XP.D(VQ.cte(55496));
				public static class Scale
				{
					public static XP LinearMin = XP.D(VQ.cte(55500));
					public static XP LinearMax = XP.D(VQ.cte(55504));
					public static XP SinMult = XP.D(VQ.cte(55508));
					public static XP Final = XP.D(VQ.cte(55512));
				}
			}
			public static class TextBox
			{
				public static XP StartPhase = XP.D(VQ.cte(55516));
				public static XP FadeInDuration = XP.D(VQ.cte(55520));
				public static class Scale
				{
					public static XP Min = XP.D(VQ.cte(55524));
					public static XP Final = XP.D(VQ.C(55528));
					public static XP Text = XP.D(VQ.cte(55532));
					public static XP Ratio;
					/// <summary>
					/// Runs after the three field initializers above, so Ratio is built from Text
					/// and Final once they are set. A field initializer for Ratio placed above them
					/// would read their default values instead.
					/// </summary>
					static Scale()
					{
						Ratio = XP.D(Text, Final);
					}
				}
			}
			public static class Arrow
			{
				public static XP AlphaVisible = XP.D(VQ.cte(55536));
				public static XP AlphaHidden = XP.D(VQ.cte(55540));
				public static XP OrderScale = XP.D(VQ.cte(55544));
				public static XP ChaosScale = XP.D(VQ.cte(55548));
				public static XP Movement = XP.D(VQ.cte(55552));
				public static XP MovementMultiplier = XP.D(VQ.cte(55556));
				public static XP AnimationDuration = XP.D(VQ.cte(55560));
				public static int Count = VQ.C(55564);
				public static XP StartPhase = XP.D(VQ.cte(55568));
				public static XP FadeInDuration = XP.D(VQ.cte(55572));
			}
			public static class Enchantment
			{
				/// <summary>
				/// No initializer, so it reads 0 until other code assigns it.
				/// </summary>
				public static int TemplesToPurchase;
			}
		}

		public static class Story
		{
			public static class TextWindow
			{
				public static class StartX
				{
					public static XP Chaos = XP.D(VQ.cte(55576));
					public static XP Order = XP.D(VQ.cte(55580));
				}
				public static class StartY
				{
					public static XP Chaos = XP.D(VQ.cte(55584));
					public static XP Order = XP.D(VQ.cte(55588));
				}
				public static class EndX
				{
					public static XP Chaos = XP.D(VQ.cte(55592));
					public static XP Order = XP.D(VQ.cte(55596));
				}
				public static class NextLineOffsetY
				{
					public static XP Chaos = XP.D(VQ.cte(55600));
					public static XP Order = XP.D(VQ.cte(55604));
				}

				public static class RowsMax
				{
					public static int Default = VQ.C(55608);
				}
			}
			public static class Letters
			{
				public static class FadeInDelay
				{
					public static XP Default = XP.D(VQ.cte(55612));
				}
				public static class FadeOutDelay
				{
					public static XP Default = XP.D(VQ.cte(55616));
				}
				public static class JumpDelay
				{
					public static XP Default = XP.D(VQ.cte(55620));
				}
				public static class BottomJumpMult
				{
					public static XP Default = XP.D(VQ.cte(55624));
				}
				public static class TopJumpMult
				{
					public static XP Default = XP.D(VQ.cte(55628));
				}
				public static class SpawnDelay
				{
					public static XP Default = XP.D(VQ.cte(55632));
					public static XP Space = XP.D(VQ.cte(55636));
					public static XP Comma = XP.D(VQ.cte(55640));
					public static XP Sentence = XP.D(VQ.cte(55644));
					public static XP InitialDelay = XP.D(VQ.cte(55648));
				}
			}
		}
		public static class Campaign
		{
			/// <summary>
			/// Every field directly in Campaign is readonly and set once, when Campaign is first
			/// used.
			/// </summary>
			public static readonly int MaxStars = VQ.C(55652);
			public static readonly int MaxPowerups = VQ.C(55656);
			public static readonly int DiamondsToUnlockChaos = VQ.C(55660);
			public static readonly int DiamondsToTryChaos = VQ.C(55664);
			public static readonly int LowestMapNumForSpecialOffers = VQ.C(55668);
			public static readonly XP ServerTimeCheckPeriod = XP.D(VQ.cte(55672));

			public static class CurrencyBox
			{
				public static int StarsLimit = VQ.C(55676);
				public static XP ValueChangeUpAnimationDuration = XP.D(VQ.cte(55680)); 
				public static XP ValueChangeDownAnimationDuration = XP.D(VQ.cte(55684)); 
				public static XP SensitivityAreaHeightMult = XP.D(VQ.cte(55688)); 
				public static XP SensitivityAreaWidthMult = XP.D(VQ.cte(55692)); 
				public static class Buttons
				{
					public static class MaxScale
					{
						public static XP Default = XP.D(VQ.cte(55696)); 
						public static XP Upgrades = XP.D(VQ.cte(55700)); 
					}
				}
			}
			public static class ShopButton
			{
				public static class Shining
				{
					public static XP TotalAnimationTime = XP.D(VQ.cte(55704));
					public static XP ShiningTime = XP.D(VQ.cte(55708)); 
					public static XP Angle = XP.D(VQ.cte(55712)); 
					public static XP RadiusMult = XP.D(VQ.cte(55716)); 
				}
			}
			public static class BattleMap
			{
				public static int LastMapIndex = VQ.C(55720);
				public static int FirstMapIndex = VQ.C(55724);
				/// <summary>
				/// Computed from the two fields above during the same initialization. Static
				/// initializers run in textual order, so moving Count above them would read both as
				/// 0.
				/// </summary>
				public static int Count = LastMapIndex - FirstMapIndex + VQ.C(55728);

				public static XP Width = XP.D(VQ.C(55732));
				public static XP Height = XP.D(VQ.C(55736));
				public static Vector2 MapOffset = new Vector2(VQ.cte(55740), VQ.cte(55744));

				public static XP DimmingDuration = XP.D(VQ.cte(55748));
				public static XP LightingUpDuration = XP.D(VQ.cte(55752));

				/// <summary>
				/// The three-argument Color constructor sets alpha to 1.
				/// </summary>
				public static Color LightColor = new Color(VQ.cte(55756), VQ.cte(55760), VQ.cte(55764));
				public static Color DimmedColor = new Color(VQ.cte(55768), VQ.cte(55772), VQ.cte(55776));

				public static class Zoom
				{
					public static XP Min = XP.D(VQ.cte(55780));
					public static XP Max = XP.D(VQ.cte(55784));
					public static XP MouseWheelMult = XP.D(VQ.cte(55788));
				}
				public static class Marker
				{
					public static Color OrderColdColor = new Color(VQ.cte(55792), VQ.cte(55796), VQ.cte(55800));
					public static Color OrderHotColor = new Color(VQ.cte(55804), VQ.cte(55808), VQ.cte(55812));
				}
				public static class Spline
				{
					public static int FragmentsCount = VQ.C(55816);
					public static XP DotSpacing = XP.D(VQ.cte(55820));
					public static XP DotMovementSpeed = XP.D(VQ.cte(55824));
				}
			}
			public static class Arrow
			{
				public static XP AlphaVisible = XP.D(VQ.cte(55828));
				public static XP AlphaHidden = XP.D(VQ.cte(55832));
				public static XP OrderScale = XP.D(VQ.cte(55836));
				public static XP ChaosScale = XP.D(VQ.cte(55840));
				public static XP Movement = XP.D(VQ.cte(55844));
				public static XP AnimationDuration = XP.D(VQ.cte(55848));
			}
			public static class TapHere
			{
				public static XP FlashDuration = XP.D(VQ.cte(55852));
				public static XP ShowDuration = XP.D(VQ.cte(55856));
				public static XP HideDuration = XP.D(VQ.cte(55860));
			}
			public static class Buttons
			{
				public static XP ShowDuration = XP.D(VQ.cte(55864));
				public static XP HideDuration = XP.D(VQ.cte(55868));
			}
			public static class Panel
			{
				public static XP ShowDurationNormal = XP.D(VQ.cte(55872));
				public static XP ShowDurationFast = XP.D(VQ.cte(55876));
				public static XP HideDuration = XP.D(VQ.cte(55880));
			}
			public static class MissionsPanel
			{
				public static XP AlphaVisible = XP.D(VQ.cte(55884));
				public static XP AlphaHidden = XP.D(VQ.cte(55888));
				public static XP FinalPosY = XP.D(VQ.cte(55892));
				public static XP LockedMissionAlpha = XP.D(VQ.cte(55896));
				public static XP MissionDescriptionFontScale = XP.D(VQ.cte(55900));
				public static XP RewardFontScale = XP.D(VQ.cte(55904));
			}
			public static class HonoursPanel
			{
				public static XP AlphaVisible = XP.D(VQ.cte(55908));
				public static XP AlphaHidden = XP.D(VQ.cte(55912));
				public static XP FinalPosY = XP.D(VQ.cte(55916));
			}
			public static class PowerupsPanel
			{
				public static XP DiamondsIconScale;
				public static XP DiamondsTextScale;
				public static XP GoldIconScale;
				public static XP GoldTextScale;
				public static XP StarsRequiredTextScale;
				public static XP SpellTextScale;
				public static XP SpellTextMaxWidth;
				public static Vector2[] PowerupsPos;
				/// <summary>
				/// Every field is assigned here rather than by initializers; the values are filled
				/// the first time PowerupsPanel is used.
				/// </summary>
				static PowerupsPanel()
				{
					DiamondsIconScale = XP.D(VQ.cte(55920));
					DiamondsTextScale = XP.D(VQ.cte(55924));
					GoldIconScale = XP.D(VQ.cte(55928));
					GoldTextScale = XP.D(VQ.cte(55932));
					StarsRequiredTextScale = XP.D(VQ.cte(55936));
					SpellTextScale = XP.D(VQ.cte(55940));
					SpellTextMaxWidth = XP.D(VQ.C(55944));
					// Eight positions, each a float Vector2 made from two VQ.cte values.
					PowerupsPos = new Vector2[]
					{
						new Vector2(VQ.cte(55956), VQ.cte(55960)),
						new Vector2(VQ.cte(55968), VQ.cte(55972)),
						new Vector2(VQ.cte(55980), VQ.cte(55984)),
						new Vector2(VQ.cte(55992), VQ.cte(55996)),
						new Vector2(VQ.cte(56004), VQ.cte(56008)),
						new Vector2(VQ.cte(56016), VQ.cte(56020)),
						new Vector2(VQ.cte(56028), VQ.cte(56032)),
						new Vector2(VQ.cte(56040), VQ.cte(56044))
					};
				}
			}
			public static class PurchasePanel
			{
				public static int[] GoldOptions;
				/// <summary>
				/// The four text arrays and the two price arrays each hold six entries, so any
				/// index from 0 to 5 is valid in all of them.
				/// </summary>
				public static string[] GoldTexts = new string[]
				{
					UQ.C(41245),
					UQ.C(41276),
					UQ.C(41305),
					UQ.C(41334),
					UQ.C(41361),
					UQ.C(41386)
				};
				public static string[] GoldSpecialTexts = new string[] { UQ.C(41397), UQ.C(41430), UQ.C(41461), UQ.C(41492), UQ.C(41521), UQ.C(41548) };
				public static int[] DiamondOptions;
				public static string[] DiamondTexts = new string[]
				{
					UQ.C(41575),
					UQ.C(41596),
					UQ.C(41613),
					UQ.C(41630),
					UQ.C(41647),
					UQ.C(41660)
				};
				public static string[] DiamondSpecialTexts = new string[] { UQ.C(41665), UQ.C(41688), UQ.C(41707), UQ.C(41726), UQ.C(41745), UQ.C(41760) };
				public static XP[] PricesUSD = new XP[]
				{
					XP.D(VQ.cte(56226)),
					XP.D(VQ.cte(56234)),
					XP.D(VQ.cte(56242)),
					XP.D(VQ.cte(56250)),
					XP.D(VQ.cte(56258)),
					XP.D(VQ.cte(56266))
				};
				public static XP[] PricesHKD = new XP[]
				{
					XP.D(VQ.cte(56278)),
					XP.D(VQ.cte(56286)),
					XP.D(VQ.cte(56294)),
					XP.D(VQ.cte(56302)),
					XP.D(VQ.cte(56310)),
					XP.D(VQ.cte(56318))
				};
				public static XP GoldButtonWidthMult = XP.D(VQ.cte(56322));
				public static XP DiamondButtonWidthMult = XP.D(VQ.cte(56326));
				/// <summary>
				/// Runs after the field initializers above. The two option arrays are sized from VQ
				/// and then handed, with a second number, to VQ.C; before this constructor runs,
				/// they are null.
				/// </summary>
				static PurchasePanel()
				{
					GoldOptions = new int[VQ.C(56048)];
					VQ.C(GoldOptions, 56052);
					DiamondOptions = new int[VQ.C(56133)];
					VQ.C(DiamondOptions, 56137);
				}
			}
			public static class HonourScroll
			{
				public static XP maxScrollY = XP.D(VQ.cte(56330));
				public static XP singleBannerOffsetY = XP.D(VQ.cte(56334));
			}
			public static class AvailableItems
			{
				public static int Count = VQ.C(56338);
				public static XP Scale = XP.D(VQ.cte(56342));
				public static XP AlphaEnabled = XP.D(VQ.cte(56346));
				public static XP AlphaDisabled = XP.D(VQ.cte(56350));
			}
		}

		public static class Multiplayer
		{
			/// <summary>
			/// A plain int with no initializer, so it reads 0 until it is assigned.
			/// </summary>
			public static int ShortBattleMaxDuration;

			// global game info:
			public static class GlobalGame
			{
				/// <summary>
				/// The four ints in this class have no initializer and read 0 until other code
				/// assigns them; only the two readonly fields below get values here.
				/// </summary>
				public static int CostInDiamonds;

				public static int PlayerDiamondsReward;

				public static int CountryAndCityOfPlayerDiamondsReward;

				public static int LocationRefreshDistanceInMeters;

				public static readonly XP DelayBeforeLocationRefreshRetry = XP.D(VQ.C(56354));

				/// <summary>
				/// TimeSpan.FromMinutes turns the VQ.ctf value into a span, so a value of 90 would
				/// mean an hour and a half.
				/// </summary>
				public static readonly TimeSpan ScoreDataCachingDuration = TimeSpan.FromMinutes(VQ.ctf(56358));
			}
		}

		public static class Shop
		{
			/// <summary>
			/// No initializers, so both counts start at 0.
			/// </summary>
			public static int StatsCount;
			public static int StatsLvlCount;

			public static XP FadeAlpha = XP.D(VQ.cte(56366));
			public static XP StatsSelectorWidthMult = XP.D(VQ.cte(56370));
			public static XP NavigationDotSpacing = XP.D(VQ.C(56374));

			public static class Panel
			{
				public static XP ShowDelay = XP.D(VQ.cte(56378));
				public static XP ShowDuration = XP.D(VQ.cte(56382));
				public static XP HideDuration = XP.D(VQ.cte(56386));
				public static XP AlphaVisible = XP.D(VQ.cte(56390));
				public static XP AlphaHidden = XP.D(VQ.cte(56394));
				public static XP FinalPosY = XP.D(VQ.cte(56398));
			}
		}

		public static class Battle
		{
			public static XP SignificantBattleDuration = XP.D(VQ.cte(56402));
			public static XP StatisticsUpdateInterval = XP.D(VQ.C(56406));

			public static class SuperchargedOffer
			{
				public static int CostDiamonds = VQ.C(56410);
			}

			public static class InGamePurchases
			{
				public static int SpellTryPrice = VQ.C(56414);
				public static int SpellEnablePrice = VQ.C(56418);
				public static XP TryPriceMultiplier = XP.D(VQ.cte(56422));

				public static class OrderFood
				{
					public static int Units1 = VQ.C(56426);
					public static int Price1 = VQ.C(56430);

					public static int Units2 = VQ.C(56434);
					public static int Price2 = VQ.C(56438);
				}
				public static class ChaosFood
				{
					public static int Units1 = VQ.C(56442);
					public static int Price1 = VQ.C(56446);

					public static int Units2 = VQ.C(56450);
					public static int Price2 = VQ.C(56454);
				}
				public static class Faith
				{
					public static int Units1 = VQ.C(56458);
					public static int Price1 = VQ.C(56462);

					public static int Units2 = VQ.C(56466);
					public static int Price2 = VQ.C(56470);
				}
				public static class Rage
				{
					public static int Units1 = VQ.C(56474);
					public static int Price1 = VQ.C(56478);

					public static int Units2 = VQ.C(56482);
					public static int Price2 = VQ.C(56486);
				}
			}

			public static class Achievements
			{
				public static int Count = VQ.C(56490);
				public static int TermometerIndex = VQ.C(56494);
			}

			public static class Missions
			{
				public static int MissionsPerBattle = VQ.C(56498);

				public static int DestroyFastMissionTimer = VQ.C(56502);

				public static int EasyMissions = VQ.C(56506);
				public static int HardMissions = VQ.C(56510);
				public static int UnfairMissions = VQ.C(56514);
			}

			public static class DifficultyMods
			{
				/// <summary>
				/// Twelve factors, one per side, early or late phase and difficulty, plus the two
				/// additions below, all XP values from VQ.cte.
				/// </summary>
				public static XP OrderEarlyEasy = XP.D(VQ.cte(56518));
				public static XP OrderEarlyHard = XP.D(VQ.cte(56522));
				public static XP OrderEarlyUnfair = XP.D(VQ.cte(56526));

				public static XP OrderLateEasy = XP.D(VQ.cte(56530));
				public static XP OrderLateHard = XP.D(VQ.cte(56534));
				public static XP OrderLateUnfair = XP.D(VQ.cte(56538));

				public static XP ChaosEarlyEasy = XP.D(VQ.cte(56542));
				public static XP ChaosEarlyHard = XP.D(VQ.cte(56546));
				public static XP ChaosEarlyUnfair = XP.D(VQ.cte(56550));

				public static XP ChaosLateEasy = XP.D(VQ.cte(56554));
				public static XP ChaosLateHard = XP.D(VQ.cte(56558));
				public static XP ChaosLateUnfair = XP.D(VQ.cte(56562));

				public static XP BossLevelDifficultyAdd = XP.D(VQ.cte(56566));

				public static XP ImpossibleDifficultyAdd = XP.D(VQ.cte(56570));
			}

			public static class StartBonuses
			{
				public static class Better
				{
					public static int PriceDiamonds = VQ.C(56574);
					public static int OrderFood = VQ.C(56578);
					public static int Faith = VQ.C(56582);
					public static int ChaosFood = VQ.C(56586);
					public static int Rage = VQ.C(56590);
				}

				public static class Best
				{
					/// <summary>
					/// Faith and Rage have no initializer, so they read 0 until assigned, while the
					/// other fields of this class come from VQ.
					/// </summary>
					public static int Faith;
					public static int Rage;
					public static int PriceDiamonds = VQ.C(56594);
					public static int OrderFood = VQ.C(56598);
					public static int Knights = VQ.C(56602);
					public static int ChaosFood = VQ.C(56606);
					public static int Orcs = VQ.C(56610);
				}

				public static class Easy
				{
					public static int PlayerFoodBonus = VQ.C(56614);

					public static int PlayerSpiritualBonus = VQ.C(56618);
				}

				public static class Hard
				{
					public static int PlayerFoodBonus = VQ.C(56622);

					public static int PlayerSpiritualBonus = VQ.C(56626);
				}

				public static class Impossible
				{
					public static int Orcs = VQ.C(56630);
					public static int Knights = VQ.C(56634);

					public static int OrderFoodStart = VQ.C(56638);
					public static int OrderFoodPerMap = VQ.C(56642);

					public static int FaithStart = VQ.C(56646);
					public static int FaithPerMap = VQ.C(56650);

					public static int ChaosFoodStart = VQ.C(56654);
					public static int ChaosFoodPerMap = VQ.C(56658);

					public static int RageStart = VQ.C(56662);
					public static int RagePerMap = VQ.C(56666);
				}
			}

			public static class Marketplace
			{
				public static XP AutoScrollUpdateFrequency = XP.D(VQ.cte(56670));
				public static XP PurchaseItemAlpha = XP.D(VQ.cte(56674));
				public static XP PanelScrollAddY = XP.D(VQ.cte(56678));
				public static XP MaxTutorialScrollSpeed = XP.D(VQ.C(56682));
				public static XP MinTutorialScrollSpeed = XP.D(VQ.C(56686));
				/// <summary>
				/// Casting an int to an enum does not check that the value names a defined member,
				/// so each entry is whatever VQ.C returns. This list has five entries; the Chaos
				/// list below has three.
				/// </summary>
				public static EMarketplaceItem[] OrderDefaultItems = new EMarketplaceItem[]
				{
					(EMarketplaceItem)VQ.C(56698),
					(EMarketplaceItem)VQ.C(56706),
					(EMarketplaceItem)VQ.C(56714),
					(EMarketplaceItem)VQ.C(56722),
					(EMarketplaceItem)VQ.C(56730)
				};
				public static EMarketplaceItem[] ChaosDefaultItems = new EMarketplaceItem[]
				{
					(EMarketplaceItem)VQ.C(56742),
					(EMarketplaceItem)VQ.C(56750),
					(EMarketplaceItem)VQ.C(56758)
				};
			}

			public static class Physics
			{
				public static XP GravityForProjectiles = XP.D(VQ.cte(56762));
				public static XP RunningWarriorAimAheadMult = XP.D(VQ.cte(56766));
				public static XP TowerFireRadiusMult = XP.D(VQ.cte(56770));
				public static XP TowerFireHeightMult = XP.D(VQ.cte(56774));
				public static XP WarriorLookAtTargetUpdateDelay = XP.D(VQ.cte(56778));

				public static XP UpdateTimeMax = XP.D(VQ.cte(56782));

				public static class WarriorHitRadiusAdd
				{
					public static XP Targeted = XP.D(VQ.cte(56786));
					public static XP Normal = XP.D(VQ.cte(56790));
				}

				/// <summary>
				/// Four step lengths, each an XP value from VQ.cte.
				/// </summary>
				public static class FixedUpdateStep
				{
					public static XP Default = XP.D(VQ.cte(56794));
					public static XP MultiplayerMovieFrames = XP.D(VQ.cte(56798));
					public static XP Movie = XP.D(VQ.cte(56802));
					public static XP Slow = XP.D(VQ.cte(56806));
				}
			}
			public static class OtherObjects
			{
				public static class BuildingPlace
				{
					public static XP Scale = XP.D(VQ.cte(56810));
					public static XP PosZ = XP.D(VQ.cte(56814));
				}

				public static class BuildingSelectMarker
				{
					public static XP Scale = XP.D(VQ.cte(56818));
					public static XP PosZ = XP.D(VQ.cte(56822));
				}

				public static class TargetingMarker
				{
					public static XP Scale = XP.D(VQ.cte(56826));
					public static XP PosZ = XP.D(VQ.cte(56830));
					public static XP SizeAnimationDuration = XP.D(VQ.cte(56834));
					public static XP SizeAnimationScale = XP.D(VQ.cte(56838));
					public static XP RotationSpeed = XP.D(VQ.cte(56842));
				}

				public static class TowerRangeMarker
				{
					public static XP Scale = XP.D(VQ.cte(56846));
					public static XP PosZ = XP.D(VQ.cte(56850));
				}

				public static class DropTargetMarker
				{
					public static XP Scale = XP.D(VQ.cte(56854));
					public static XP PosZ = XP.D(VQ.cte(56858));
					public static XP AppearingDelay = XP.D(VQ.cte(56862));
					/// <summary>
					/// These two use the four-argument Color constructor, so alpha also comes from
					/// VQ.
					/// </summary>
					public static Color ValidColour = new Color(VQ.cte(56866), VQ.cte(56870), VQ.cte(56874), VQ.cte(56878));
					public static Color InvalidColour = new Color(VQ.cte(56882), VQ.cte(56886), VQ.cte(56890), VQ.cte(56894));
				}
			}

			public static class LevelObjs
			{
				public static XP SpawnHealthMult = XP.D(VQ.cte(56898));
				public static XP SellMult = XP.D(VQ.cte(56902));

				public static XP CollapseMult = XP.D(VQ.cte(56906));
				public static XP CollapsedScaleUp = XP.D(VQ.cte(56910));
				public static XP CollapsedScaleSides = XP.D(VQ.cte(56914));

				public static int MaxCountPerSide = VQ.C(56918);

				public static XP PosZ = XP.D(VQ.cte(56922));

				public static XP NoSellAfterHitTime = XP.D(VQ.cte(56926));

				public static XP OrderFaithOnDestructionCostMult = XP.D(VQ.cte(56930));
				public static XP FoodOnDestructionCostMult = XP.D(VQ.cte(56934));

				public static XP MinDistanceToOtherObjects = XP.D(VQ.cte(56938));
				public static XP MaxOrderBuildingRadius = XP.D(VQ.cte(56942));
				public static XP MaxChaosBuildingRadius = XP.D(VQ.cte(56946));
				public static XP DefaultRadius = XP.D(VQ.cte(56950));

				public static XP ProductivityPenaltyDamageAdd = XP.D(VQ.cte(56954));
				public static XP ProductivityPenaltyMult = XP.D(VQ.cte(56958));

				public static class Colour
				{
					public static Color Collapsed = new Color(VQ.cte(56962), VQ.cte(56966), VQ.cte(56970), VQ.cte(56974));
					public static Color Damage = new Color(VQ.cte(56978), VQ.cte(56982), VQ.cte(56986), VQ.cte(56990));
				}
				public static class LevelUp
				{
					public static int LevelCap = VQ.C(56994);
					public static XP HealthMaxMult = XP.D(VQ.cte(56998));
					public static XP ScaleMult = XP.D(VQ.cte(57002));
					public static XP DamageMult = XP.D(VQ.cte(57006));
					public static XP ProductionAdd = XP.D(VQ.cte(57010));
					public static XP IconDropDistance = XP.D(VQ.cte(57014));
				}
				public static class Spawning
				{
					public static XP RaiseScaleUpMult = XP.D(VQ.cte(57018));
					public static XP RaiseScaleSidesMult = XP.D(VQ.cte(57022));
					public static XP RaiseToTime = XP.D(VQ.cte(57026));
					public static XP JumpToTime = XP.D(VQ.cte(57030));
					public static XP JumpHeight = XP.D(VQ.cte(57034));
					public static XP BounceMax = XP.D(VQ.cte(57038));
				}
				public static class Damage
				{
					public static class SingleShakeDuration
					{
						public static XP Default = XP.D(VQ.cte(57042));
					}
				}
				public static class BuildTime
				{
					public static XP SlavesCage = XP.D(VQ.cte(57046));
					public static XP Slaughterhouse = XP.D(VQ.cte(57050));
					public static XP ScoutTower = XP.D(VQ.cte(57054));
					public static XP PoisonTower = XP.D(VQ.cte(57058));
					public static XP Cottage = XP.D(VQ.cte(57062));
					public static XP Temple = XP.D(VQ.cte(57066));
					public static XP GuardTower = XP.D(VQ.cte(57070));
					public static XP CanonTower = XP.D(VQ.cte(57074));
					public static XP Default = XP.D(VQ.cte(57078));
				}
				public static class Height
				{
					public static XP Default = XP.D(VQ.cte(57082));
					public static XP BuildingPlace = XP.D(VQ.cte(57086));
					public static XP MainCamp = XP.D(VQ.cte(57090));
					public static XP SlavesCage = XP.D(VQ.cte(57094));
					public static XP Slaughterhouse = XP.D(VQ.cte(57098));
					public static XP ScoutTower = XP.D(VQ.cte(57102));
					public static XP PoisonTower = XP.D(VQ.cte(57106));
					public static XP Castle = XP.D(VQ.cte(57110));
					public static XP Cottage = XP.D(VQ.cte(57114));
					public static XP Temple = XP.D(VQ.cte(57118));
					public static XP GuardTower = XP.D(VQ.cte(57122));
					public static XP CannonTower = XP.D(VQ.cte(57126));
				}
				public static class HP
				{
					public static XP Castle = XP.D(VQ.cte(57130));
					public static XP Cottage = XP.D(VQ.cte(57134));
					public static XP Temple = XP.D(VQ.cte(57138));
					public static XP GuardTower = XP.D(VQ.cte(57142));
					public static XP CannonTower = XP.D(VQ.cte(57146));
					public static XP MainCamp = XP.D(VQ.cte(57150));
					public static XP SlavesCage = XP.D(VQ.cte(57154));
					public static XP Slaughterhouse = XP.D(VQ.cte(57158));
					public static XP ScoutTower = XP.D(VQ.cte(57162));
					public static XP PoisonTower = XP.D(VQ.cte(57166));
					public static XP Prop = XP.D(VQ.cte(57170));
					public static XP Default = XP.D(VQ.C(57174));
				}
				public static class Cost
				{
					public static int Castle = VQ.C(57178);
					public static int Cottage = VQ.C(57182);
					public static int Temple = VQ.C(57186);
					public static int GuardTower = VQ.C(57190);
					public static int CannonTower = VQ.C(57194);
					public static int MainCamp = VQ.C(57198);
					public static int SlavesCage = VQ.C(57202);
					public static int Slaughterhouse = VQ.C(57206);
					public static int ScoutTower = VQ.C(57210);
					public static int PoisonTower = VQ.C(57214);
				}
				public static class Production
				{
					public static XP DamageSlowDownMax = XP.D(VQ.cte(57218));
					public static class ResourceProductionTime
					{
						public static XP MainCamp = XP.D(VQ.cte(57222));
						public static XP Slaughterhouse = XP.D(VQ.cte(57226));
						public static XP SlavesCage = XP.D(VQ.cte(57230));
						public static XP Castle = XP.D(VQ.cte(57234));
						public static XP Cottage = XP.D(VQ.cte(57238));
						public static XP Temple = XP.D(VQ.cte(57242));
					}
					public static class OrderFood
					{
						public static int Castle = VQ.C(57246);
						public static int Cottage = VQ.C(57250);
					}
					public static class Faith
					{
						public static int Temple = VQ.C(57254);
					}
					public static class ChaosFood
					{
						public static int MainCamp = VQ.C(57258);
						public static int Slaughterhouse = VQ.C(57262);
					}
					public static class Rage
					{
						public static int SlavesCageNoPrisoner = VQ.C(57266);
						public static XP SlavesCageWithPrisonerMult = XP.D(VQ.cte(57270));
					}
				}
				public static class Weapons
				{
					public static XP AimingTimeMax = XP.D(VQ.cte(57274));
					public static XP SlavesCageTortureDelay = XP.D(VQ.cte(57278));
					public static XP DamageSlowDownReloadMax = XP.D(VQ.cte(57282));
					public static class Damage
					{
						public static XP CastleMin = XP.D(VQ.cte(57286));
						public static XP CastleMax = XP.D(VQ.cte(57290));
						public static XP GuardTowerMin = XP.D(VQ.cte(57294));
						public static XP GuardTowerMax = XP.D(VQ.cte(57298));
						public static XP CannonTowerMin = XP.D(VQ.cte(57302));
						public static XP CannonTowerMax = XP.D(VQ.cte(57306));
						public static XP MainCampMin = XP.D(VQ.cte(57310));
						public static XP MainCampMax = XP.D(VQ.cte(57314));
						public static XP ScoutTowerMin = XP.D(VQ.cte(57318));
						public static XP ScoutTowerMax = XP.D(VQ.cte(57322));
						public static XP PoisonTowerMin = XP.D(VQ.cte(57326));
						public static XP PoisonTowerMax = XP.D(VQ.cte(57330));
						public static XP SlavesCageMin = XP.D(VQ.cte(57334));
						public static XP SlavesCageMax = XP.D(VQ.cte(57338));
					}
					public static class Range
					{
						public static XP Castle = XP.D(VQ.cte(57342));
						public static XP GuardTower = XP.D(VQ.cte(57346));
						public static XP CannonTower = XP.D(VQ.cte(57350));
						public static XP MainCamp = XP.D(VQ.cte(57354));
						public static XP ScoutTower = XP.D(VQ.cte(57358));
						public static XP PoisonTower = XP.D(VQ.cte(57362));
					}
					public static class ReloadTime
					{
						public static XP Castle = XP.D(VQ.cte(57366));
						public static XP GuardTower = XP.D(VQ.cte(57370));
						public static XP CannonTower = XP.D(VQ.cte(57374));
						public static XP MainCamp = XP.D(VQ.cte(57378));
						public static XP ScoutTower = XP.D(VQ.cte(57382));
						public static XP PoisonTower = XP.D(VQ.cte(57386));
						public static XP RapidReload = XP.D(VQ.cte(57390));
					}
					public static class ProjectileSpeed
					{
						public static XP Castle = XP.D(VQ.cte(57394));
						public static XP GuardTower = XP.D(VQ.cte(57398));
						public static XP CannonTower = XP.D(VQ.cte(57402));
						public static XP MainCamp = XP.D(VQ.cte(57406));
						public static XP ScoutTower = XP.D(VQ.cte(57410));
						public static XP PoisonTower = XP.D(VQ.cte(57414));
					}
				}
			}

			public static class Warriors
			{
				/// <summary>
				/// Used by XI to size its warrior counts; left at its default (null).
				/// </summary>
				public static readonly System.Collections.Generic.Dictionary<EWarrior, int> MaximumCounts;

				public static XP HealDelay = XP.D(VQ.cte(57418));
				public static XP SpawnDelay = XP.D(VQ.cte(57422));
				public static XP GettingColderAfterDeathDuration = XP.D(VQ.cte(57426));
				public static XP DyingDuration = XP.D(VQ.cte(57430));
				public static XP ReleaseSoulDelay = XP.D(VQ.cte(57434));
				public static XP BodyBlackOutTime = XP.D(VQ.cte(57438));
				public static XP DescentToGraveDuration = XP.D(VQ.cte(57442));
				public static XP GraveDepth = XP.D(VQ.cte(57446));
				public static XP NormalPushImpulseMult = XP.D(VQ.cte(57450));
				public static XP OnDeathPushImpulseMult = XP.D(VQ.cte(57454));
				public static XP PushForceEffectMult = XP.D(VQ.cte(57458));
				public static XP PoisonPerDartDamage = XP.D(VQ.cte(57462));
				public static XP PoisonDamageLost = XP.D(VQ.cte(57466));
				public static XP PoisonRunSpeedMult = XP.D(VQ.cte(57470));
				public static XP ApplyPoisonDamageDelay = XP.D(VQ.cte(57474));
				public static Color SprintColour = new Color(VQ.cte(57478), VQ.cte(57482), VQ.cte(57486));
				public static Color BerserkerColour = new Color(VQ.cte(57490), VQ.cte(57494), VQ.cte(57498));
				public static Color PoisonedColourLight = new Color(VQ.cte(57502), VQ.cte(57506), VQ.cte(57510));
				public static Color PoisonedColourDark = new Color(VQ.cte(57514), VQ.cte(57518), VQ.cte(57522));
				public static Color BlackOutBodyColour = new Color(VQ.cte(57526), VQ.cte(57530), VQ.cte(57534));
				public static XP PoisonedBlinkingDuration = XP.D(VQ.cte(57538));
				public static XP PoisonSlowDownStrengthPow = XP.D(VQ.cte(57542));
				public static int MaxCountPerType = VQ.C(57546);
				/// <summary>
				/// Built from MaxCountPerType during the same initialization, so it must stay below
				/// that field; static initializers run in textual order, and an earlier read would
				/// see 0.
				/// </summary>
				public static int MaxCountPerSide = MaxCountPerType * VQ.C(57550);
				public static XP MaxHitDistanceMult = XP.D(VQ.cte(57554));
				public static XP MaxSlpashDamageDistanceMult = XP.D(VQ.cte(57558));
				public static XP CloseToTargetDistanceMult = XP.D(VQ.cte(57562));
				public static XP AttackTargetChanceMult = XP.D(VQ.cte(57566));
				public static XP HealOnSpawn = XP.D(VQ.cte(57570));
				public static int LevelCap = VQ.C(57574);
				public static XP EnemyWarriorSightRangeNormal = XP.D(VQ.cte(57578));
				public static XP EnemyWarriorSightRangeAdd = XP.D(VQ.cte(57582));
				public static XP TargetBuildingSightRange = XP.D(VQ.cte(57586));
				public static XP CheckForTargetedBuildingDelay = XP.D(VQ.cte(57590));
				public static XP WoundedRunSpeedSlowest = XP.D(VQ.cte(57594));
				public static XP StuckCheckDelay = XP.D(VQ.cte(57598));
				public static XP NoStuckDistanceMult = XP.D(VQ.cte(57602));
				public static int MaxWarriorsAttackOneWarrior = VQ.C(57606);
				public static XP RunSpeedWorstTimeMult = XP.D(VQ.cte(57610));
				public static XP RunSpeedBestTimeMult = XP.D(VQ.cte(57614));
				public static XP AttackSpeedWorstTimeMult = XP.D(VQ.cte(57618));
				public static XP AttackSpeedBestTimeMult = XP.D(VQ.cte(57622));
				public static XP TakeDamageWorstTimeMult = XP.D(VQ.cte(57626));
				public static XP TakeDamageBestTimeMult = XP.D(VQ.cte(57630));
				public static XP ScaleWorstTimeMult = XP.D(VQ.cte(57634));
				public static XP ScaleBestTimeMult = XP.D(VQ.cte(57638));
				public static XP ScaleLeftPow = XP.D(VQ.cte(57642));
				/// <summary>
				/// A float among XP fields, so readers must convert it before combining it with the
				/// XP values.
				/// </summary>
				public static float AllWarriorsHealHP = VQ.cte(57646);
				public static XP AllWarriorsHealDelay = XP.D(VQ.cte(57650));
				public static XP DeathType2Chance = XP.D(VQ.cte(57654));
				public static XP AttackType2Chance = XP.D(VQ.cte(57658));
				public static XP DeathReleaseAnimationSpeed = XP.D(VQ.cte(57662));
				public static XP RetreatDamageMult = XP.D(VQ.cte(57666));
				public static class Souls
				{
					public static XP AvgFlyingSpeed = XP.D(VQ.cte(57670));
					public static XP OrderSoulSpeedMult = XP.D(VQ.cte(57674));
					public static XP ChaosSoulSpeedMult = XP.D(VQ.cte(57678));
					public static XP MainBuildingLevelUpSpeedMult = XP.D(VQ.cte(57682));
					public static XP FlyingHeightMin = XP.D(VQ.cte(57686));
					public static XP FlyingHeightMax = XP.D(VQ.cte(57690));
					public static XP FlyingUpDuration = XP.D(VQ.cte(57694));
					public static XP FlyingAccelerationEffect = XP.D(VQ.cte(57698));
					public static XP ScalePulsingScaleMin = XP.D(VQ.cte(57702));
					public static XP ScalePulsingScaleMax = XP.D(VQ.cte(57706));
					public static XP ShakeAmplitudeMin = XP.D(VQ.cte(57710));
					public static XP ShakeAmplitudeMax = XP.D(VQ.cte(57714));
					public static XP ShakeDurationMin = XP.D(VQ.cte(57718));
					public static XP ShakeDurationMax = XP.D(VQ.cte(57722));
					public static XP PosUpdateDelay = XP.D(VQ.cte(57726));
					public static XP SizeUpdateDelay = XP.D(VQ.cte(57730));
					public static XP ScalePhase1Duration = XP.D(VQ.cte(57734));
					public static XP ScalePhase2Duration = XP.D(VQ.cte(57738));
					public static XP CloseToTargetDist = XP.D(VQ.cte(57742));
					public static class UpdateDelay
					{
						public static XP Combat = XP.D(VQ.cte(57746));
						public static XP Attack = XP.D(VQ.cte(57750));
						public static XP Default = XP.D(VQ.cte(57754));
						public static XP BackToDefault = XP.D(VQ.cte(57758));
					}
				}
				public static class LookForEnemyWarriors
				{
					public static XP WhenTargetingBuilding = XP.D(VQ.cte(57762));
					public static XP WhenTargetingWarrior = XP.D(VQ.cte(57766));
				}
				public static class ResurrectTime
				{
					public static XP Mercenary = XP.D(VQ.cte(57770));
					public static XP Knight = XP.D(VQ.cte(57774));
					public static XP Paladin = XP.D(VQ.cte(57778));
					public static XP Goblin = XP.D(VQ.cte(57782));
					public static XP Orc = XP.D(VQ.cte(57786));
					public static XP Mutant = XP.D(VQ.cte(57790));
				}
				public static class LevelUp
				{
					public static XP DamageMult = XP.D(VQ.cte(57794));
					public static XP AttackSpeedMult = XP.D(VQ.cte(57798));
					public static XP HealthMaxMult = XP.D(VQ.cte(57802));
					public static XP ExperienceMaxMult = XP.D(VQ.cte(57806));
					public static XP ScaleMult = XP.D(VQ.cte(57810));
					public static XP RunSpeedMult = XP.D(VQ.cte(57814));
					public static XP DeathRewardMult = XP.D(VQ.cte(57818));
					public static XP ResurrectTimeMult = XP.D(VQ.cte(57822));
				}
				public static class Scale
				{
					public static XP Mercenary = XP.D(VQ.cte(57826));
					public static XP Knight = XP.D(VQ.cte(57830));
					public static XP Paladin = XP.D(VQ.cte(57834));
					public static XP ChiefPaladin = XP.D(VQ.cte(57838));
					public static XP Goblin = XP.D(VQ.cte(57842));
					public static XP Orc = XP.D(VQ.cte(57846));
					public static XP Mutant = XP.D(VQ.cte(57850));
					public static XP SuperMutant = XP.D(VQ.cte(57854));
				}
				public static class Speed
				{
					public static XP Mercenary = XP.D(VQ.cte(57858));
					public static XP Knight = XP.D(VQ.cte(57862));
					public static XP Paladin = XP.D(VQ.cte(57866));
					public static XP ChiefPaladin = XP.D(VQ.cte(57870));
					public static XP Goblin = XP.D(VQ.cte(57874));
					public static XP Orc = XP.D(VQ.cte(57878));
					public static XP Mutant = XP.D(VQ.cte(57882));
					public static XP SuperMutant = XP.D(VQ.cte(57886));
					public static XP MAX = XP.D(VQ.cte(57890));
				}
				public static class Radius
				{
					public static XP Mercenary = XP.D(VQ.cte(57894));
					public static XP Knight = XP.D(VQ.cte(57898));
					public static XP Paladin = XP.D(VQ.cte(57902));
					public static XP ChiefPaladin = XP.D(VQ.cte(57906));
					public static XP Goblin = XP.D(VQ.cte(57910));
					public static XP Orc = XP.D(VQ.cte(57914));
					public static XP Mutant = XP.D(VQ.cte(57918));
					public static XP SuperMutant = XP.D(VQ.cte(57922));
				}
				public static class Height
				{
					public static XP Mercenary = XP.D(VQ.cte(57926));
					public static XP Knight = XP.D(VQ.cte(57930));
					public static XP Paladin = XP.D(VQ.cte(57934));
					public static XP ChiefPaladin = XP.D(VQ.cte(57938));
					public static XP Goblin = XP.D(VQ.cte(57942));
					public static XP Orc = XP.D(VQ.cte(57946));
					public static XP Mutant = XP.D(VQ.cte(57950));
					public static XP SuperMutant = XP.D(VQ.cte(57954));
					public static XP Max = XP.D(VQ.cte(57958));
				}
				public static class Mass
				{
					public static XP Mercenary = XP.D(VQ.cte(57962));
					public static XP Knight = XP.D(VQ.cte(57966));
					public static XP Paladin = XP.D(VQ.cte(57970));
					public static XP ChiefPaladin = XP.D(VQ.cte(57974));
					public static XP Goblin = XP.D(VQ.cte(57978));
					public static XP Orc = XP.D(VQ.cte(57982));
					public static XP Mutant = XP.D(VQ.cte(57986));
					public static XP SuperMutant = XP.D(VQ.cte(57990));
				}
				public static class NormalChangeTargetChance
				{
					public static XP Mercenary = XP.D(VQ.cte(57994));
					public static XP Knight = XP.D(VQ.cte(57998));
					public static XP Paladin = XP.D(VQ.cte(58002));
					public static XP ChiefPaladin = XP.D(VQ.cte(58006));
					public static XP Goblin = XP.D(VQ.cte(58010));
					public static XP Orc = XP.D(VQ.cte(58014));
					public static XP Mutant = XP.D(VQ.cte(58018));
					public static XP SuperMutant = XP.D(VQ.cte(58022));
				}
				public static class LevelUpExperience
				{
					public static int Mercenary = VQ.C(58026);
					public static int Knight = VQ.C(58030);
					public static int Paladin = VQ.C(58034);
					public static int Goblin = VQ.C(58038);
					public static int Orc = VQ.C(58042);
					public static int Mutant = VQ.C(58046);
					public static int Default = VQ.C(58050);
				}
				public static class HP
				{
					public static XP Mercenary = XP.D(VQ.cte(58054));
					public static XP Knight = XP.D(VQ.cte(58058));
					public static XP Paladin = XP.D(VQ.cte(58062));
					public static XP ChiefPaladin = XP.D(VQ.cte(58066));
					public static XP Goblin = XP.D(VQ.cte(58070));
					public static XP Orc = XP.D(VQ.cte(58074));
					public static XP Mutant = XP.D(VQ.cte(58078));
					public static XP SuperMutant = XP.D(VQ.cte(58082));
				}
				public static class Cost
				{
					public static int Mercenary = VQ.C(58086);
					public static int Knight = VQ.C(58090);
					public static int Paladin = VQ.C(58094);
					public static int ChiefPaladin = VQ.C(58098);
					public static int Goblin = VQ.C(58102);
					public static int Orc = VQ.C(58106);
					public static int Mutant = VQ.C(58110);
					public static int SuperMutant = VQ.C(58114);
				}
				public static class Weapons
				{
					public static XP RareHitProbability = XP.D(VQ.cte(58118));
					public static XP RareHitDamageMult = XP.D(VQ.cte(58122));
					public static XP AttackSpeedMultHealthBest = XP.D(VQ.cte(58126));
					public static XP AttackSpeedMultHealthWorst = XP.D(VQ.cte(58130));
					public static class Damage
					{
						public static XP MercenaryMin = XP.D(VQ.cte(58134));
						public static XP MercenaryMax = XP.D(VQ.cte(58138));
						public static XP KnightMin = XP.D(VQ.cte(58142));
						public static XP KnightMax = XP.D(VQ.cte(58146));
						public static XP PaladinMin = XP.D(VQ.cte(58150));
						public static XP PaladinMax = XP.D(VQ.cte(58154));
						public static XP ChiefPaladinMin = XP.D(VQ.cte(58158));
						public static XP ChiefPaladinMax = XP.D(VQ.cte(58162));
						public static XP GoblinMin = XP.D(VQ.cte(58166));
						public static XP GoblinMax = XP.D(VQ.cte(58170));
						public static XP OrcMin = XP.D(VQ.cte(58174));
						public static XP OrcMax = XP.D(VQ.cte(58178));
						public static XP MutantMin = XP.D(VQ.cte(58182));
						public static XP MutantMax = XP.D(VQ.cte(58186));
						public static XP SuperMutantMin = XP.D(VQ.cte(58190));
						public static XP SuperMutantMax = XP.D(VQ.cte(58194));
					}
					public static class NormalAttackDuration1
					{
						public static XP Mercenary = XP.D(VQ.cte(58198));
						public static XP Knight = XP.D(VQ.cte(58202));
						public static XP Paladin = XP.D(VQ.cte(58206));
						public static XP ChiefPaladin = XP.D(VQ.cte(58210));
						public static XP Goblin = XP.D(VQ.cte(58214));
						public static XP Orc = XP.D(VQ.cte(58218));
						public static XP Mutant = XP.D(VQ.cte(58222));
						public static XP SuperMutant = XP.D(VQ.cte(58226));
					}
					public static class NormalAttackDuration2
					{
						public static XP Mercenary = XP.D(VQ.cte(58230));
						public static XP Knight = XP.D(VQ.cte(58234));
						public static XP Paladin = XP.D(VQ.cte(58238));
						public static XP ChiefPaladin = XP.D(VQ.cte(58242));
						public static XP Goblin = XP.D(VQ.cte(58246));
						public static XP Orc = XP.D(VQ.cte(58250));
						public static XP Mutant = XP.D(VQ.cte(58254));
						public static XP SuperMutant = XP.D(VQ.cte(58258));
					}

					public static class RareAttackDuration
					{
						public static XP Mercenary = XP.D(VQ.cte(58262));
						public static XP Knight = XP.D(VQ.cte(58266));
						public static XP Paladin = XP.D(VQ.cte(58270));
						public static XP ChiefPaladin = XP.D(VQ.cte(58274));
						public static XP Goblin = XP.D(VQ.cte(58278));
						public static XP Orc = XP.D(VQ.cte(58282));
						public static XP Mutant = XP.D(VQ.cte(58286));
						public static XP SuperMutant = XP.D(VQ.cte(58290));
					}
					public static class NormalHitAtPhase1
					{
						public static XP Mercenary = XP.D(VQ.cte(58294));
						public static XP Knight = XP.D(VQ.cte(58298));
						public static XP Paladin = XP.D(VQ.cte(58302));
						public static XP ChiefPaladin = XP.D(VQ.cte(58306));
						public static XP Goblin = XP.D(VQ.cte(58310));
						public static XP Orc = XP.D(VQ.cte(58314));
						public static XP Orc2 = XP.D(VQ.cte(58318));
						public static XP Mutant = XP.D(VQ.cte(58322));
						public static XP Mutant2 = XP.D(VQ.cte(58326));
						public static XP SuperMutant = XP.D(VQ.cte(58330));
						public static XP SuperMutant2 = XP.D(VQ.cte(58334));
					}

					public static class NormalHitAtPhase2
					{
						public static XP Mercenary = XP.D(VQ.cte(58338));
						public static XP Knight = XP.D(VQ.cte(58342));
						public static XP Knight2 = XP.D(VQ.cte(58346));
						public static XP Paladin = XP.D(VQ.cte(58350));
						public static XP ChiefPaladin = XP.D(VQ.cte(58354));
						public static XP Goblin = XP.D(VQ.cte(58358));
						public static XP Orc = XP.D(VQ.cte(58362));
						public static XP Mutant = XP.D(VQ.cte(58366));
						public static XP SuperMutant = XP.D(VQ.cte(58370));
					}

					public static class RareHitAtPhase
					{
						public static XP Mercenary = XP.D(VQ.cte(58374));
						public static XP Knight = XP.D(VQ.cte(58378));
						public static XP Paladin = XP.D(VQ.cte(58382));
						public static XP ChiefPaladin = XP.D(VQ.cte(58386));
						public static XP Goblin = XP.D(VQ.cte(58390));
						public static XP Goblin2 = XP.D(VQ.cte(58394));
						public static XP Orc = XP.D(VQ.cte(58398));
						public static XP Mutant = XP.D(VQ.cte(58402));
						public static XP SuperMutant = XP.D(VQ.cte(58406));
					}
				}
				public static class FaithOnKill
				{
					/// <summary>
					/// No initializer, so Default reads 0, while the per-warrior fields below come
					/// from VQ.
					/// </summary>
					public static int Default;
					public static int Goblin = VQ.C(58410);
					public static int Orc = VQ.C(58414);
					public static int Mutant = VQ.C(58418);
				}
				public static class ChaosFoodOnKill
				{
					public static int Default;
					public static int Mercenary = VQ.C(58422);
					public static int Knight = VQ.C(58426);
					public static int Paladin = VQ.C(58430);
				}
				public static class OrderFoodOnKill
				{
					/// <summary>
					/// All four fields lack initializers and read 0 until they are assigned.
					/// </summary>
					public static int Goblin;
					public static int Orc;
					public static int Mutant;
					public static int Default;
				}
				public static class Specials
				{
					public static XP OrcDashTime = XP.D(VQ.cte(58434));
					public static XP OrcDashSpeedMult = XP.D(VQ.cte(58438));
					public static XP MutantsSplashDamageMult = XP.D(VQ.cte(58442));
					public static XP PaladinsExtraDamageToBuildingsMult = XP.D(VQ.cte(58446));
					public static XP SuperWarriorsAttackMainBuildingDamageMult = XP.D(VQ.cte(58450));
				}
			}

			public static class Resources
			{
				public static XP DamageToBloodMult = XP.D(VQ.cte(58454));

				public static class MaxLimit
				{
					public static int Production = VQ.C(58458);
					public static int Divine = VQ.C(58462);

					public static XP FlashDuration = XP.D(VQ.cte(58466));
					public static XP FlashMinAlpha = XP.D(VQ.cte(58470));
				}
			}

			public static class Time
			{
				/// <summary>
				/// The cast from VQ.C does not check that the value is a defined EDayTime member.
				/// </summary>
				public static EDayTime DefaultDayTime = (EDayTime)VQ.C(58474);
				public static XP DayTimeDuration = XP.D(VQ.cte(58478));
				public static int DayTimesPerDay = VQ.C(58482);

				public static XP AverageDamageMin = XP.D(VQ.cte(58486));
				public static XP AverageDamageMax = XP.D(VQ.cte(58490));

				public static XP CombatEffectivenessLow = XP.D(VQ.cte(58494));
				public static XP CombatEffectivenessHigh = XP.D(VQ.cte(58498));
			}

			public static class Camera
			{
				public static XP MoveToLookAtFirstDestroyedBuilding = XP.D(VQ.cte(58502));  // seconds
				public static XP MoveToLookAtMainBuildingInTheEndTime = XP.D(VQ.cte(58506));	// seconds
				/// <summary>
				/// Rect.MinMaxRect takes xMin, yMin, xMax and yMax and returns a Rect, which the
				/// Rect copy constructor then copies, so the width is xMax − xMin and the height is
				/// yMax − yMin.
				/// </summary>
				public static Rect CameraBordersLowZoom = new Rect(Rect.MinMaxRect(VQ.cte(58510),VQ.cte(58514),VQ.cte(58518),VQ.cte(58522)));
				public static Rect CameraBordersHighZoom = new Rect(Rect.MinMaxRect(VQ.cte(58526),VQ.cte(58530),VQ.cte(58534),VQ.cte(58538)));
				public static float DistanceToLookAtMin = VQ.cte(58542);
				public static float DistanceToLookAtMax = VQ.cte(58546);
				public static XP GUINearFadeStart = XP.D(VQ.cte(58550));
				public static XP GUINearFadeEnd = XP.D(VQ.cte(58554));
				public static XP GUIFarFadeStart = XP.D(VQ.cte(58558));
				public static XP GUIFarFadeEnd = XP.D(VQ.cte(58562));
				public static XP TimeBetweenTapsForReset = XP.D(VQ.cte(58566));
				public static float ZoomDistance1 = VQ.cte(58570);
				public static float ZoomDistance2 = VQ.cte(58574);
				public static float SlowZoomInTime = VQ.cte(58578);
				public static float SlowZoomOutTime = VQ.cte(58582);
				public static float MouseWheelZoomTime = VQ.cte(58586);
				public static float MouseWheelMoveMult = VQ.cte(58590);
				public static float RotationSpeedAvg = VQ.cte(58594);  // degree/sec
				public static float MoveSpeedAvg = VQ.cte(58598);      // meter/sec
				public static float ZoomSpeedAvg = VQ.cte(58602);      // meter/sec
				public static XP InertialMovementUpdateFrequency = XP.D(VQ.cte(58606));
				public static float ZoomMinAngleRad = VQ.cte(58610);
				public static float ZoomMaxAngleRad = VQ.cte(58614);
				public static float ZoomAcceleration = VQ.cte(58618);
			}
			public static class Powerups
			{
				public static class Colour
				{
					public static Color ForceNoEffect = new Color(VQ.cte(58622), VQ.cte(58626), VQ.cte(58630), VQ.cte(58634));
					public static Color PotentialDropTargetOrder = new Color(VQ.cte(58638), VQ.cte(58642), VQ.cte(58646), VQ.cte(58650));
					public static Color ActualDropTargetOrder = new Color(VQ.cte(58654), VQ.cte(58658), VQ.cte(58662), VQ.cte(58666));
					public static Color PotentialDropTargetChaos = new Color(VQ.cte(58670), VQ.cte(58674), VQ.cte(58678), VQ.cte(58682));
					public static Color ActualDropTargetChaos = new Color(VQ.cte(58686), VQ.cte(58690), VQ.cte(58694), VQ.cte(58698));
				}
			}
			public static class Enchantments
			{
				public static class Range
				{
					public static XP Armour = XP.D(VQ.cte(58702));
					public static XP Repair = XP.D(VQ.cte(58706));
					public static XP Explosives = XP.D(VQ.cte(58710));
					public static XP DoubleEffort = XP.D(VQ.cte(58714));
					public static XP PatchUp = XP.D(VQ.cte(58718));
					public static XP Fear = XP.D(VQ.cte(58722));
					public static XP Overwork = XP.D(VQ.cte(58726));
					public static XP Spikes = XP.D(VQ.cte(58730));
				}
				public static class Duration
				{
					public static XP Armour = XP.D(VQ.cte(58734));
					public static XP Repair = XP.D(VQ.cte(58738));
					public static XP Explosives = XP.D(VQ.cte(58742));
					public static XP DoubleEffort = XP.D(VQ.cte(58746));
					public static XP PatchUp = XP.D(VQ.cte(58750));
					public static XP Fear = XP.D(VQ.cte(58754));
					public static XP Overwork = XP.D(VQ.cte(58758));
					public static XP Spikes = XP.D(VQ.cte(58762));
				}
				public static class Cost
				{
					public static int Armour = VQ.C(58766);
					public static int Repair = VQ.C(58770);
					public static int Explosives = VQ.C(58774);
					public static int DoubleEffort = VQ.C(58778);
					public static int PatchUp = VQ.C(58782);
					public static int Fear = VQ.C(58786);
					public static int Spikes = VQ.C(58790);
					public static int Overwork = VQ.C(58794);
				}
				public static class Effect
				{
					public static XP Armour = XP.D(VQ.cte(58798));
					public static XP RepairNormal = XP.D(VQ.cte(58802));
					public static XP RepairCastle = XP.D(VQ.cte(58806));
					public static XP ExplosivesDamageMult = XP.D(VQ.cte(58810));
					public static XP ExplosivesRadiusMult = XP.D(VQ.cte(58814));
					public static XP DoubleEffortConstructionSpeedMult = XP.D(VQ.cte(58818));
					public static XP DoubleEffortTimeMult = XP.D(VQ.cte(58822));
					public static XP DoubleEffortReloadMult = XP.D(VQ.cte(58826));
					public static XP PatchUpNormal = XP.D(VQ.cte(58830));
					public static XP PatchUpMainCamp = XP.D(VQ.cte(58834));
					public static XP Fear = XP.D(VQ.cte(58838));
					public static XP SpikesDamageToWarriorsMult = XP.D(VQ.cte(58842));
					public static XP SpikesDamageToBuildingMult = XP.D(VQ.cte(58846));
					public static XP OverworkDamageMult = XP.D(VQ.cte(58850));
					public static XP OverworkEffortTimeMult = XP.D(VQ.cte(58854));
					/// <summary>
					/// Takes OverworkEffortTimeMult's value during initialization, so it must stay
					/// declared after that field.
					/// </summary>
					public static XP OverworkReloadMult = OverworkEffortTimeMult;
					public static XP OverworkConstructionSpeedMult = XP.D(VQ.cte(58858));
				}
			}
			public static class Spells
			{
				public static XP ApplyEffectDelay = XP.D(VQ.cte(58862));
				public static class Glow
				{
					public static XP PosZ;
					public static Color32 OrderColour;
					public static Color32 ChaosColour;
					public static XP AlphaStart;
					public static XP AlphaFinish;
					public static XP ScaleStart;
					public static XP ScaleFinish;
					public static XP SineShiftIntensity;
					public static XP RotationSpeed;
					public static XP FinalScaleMult;
					public static XP FinalAlphaMult;
					public static XP SineIntensityScaleMult;
					public static XP AlphaPulseImportance;
					public static XP CoreAlphaSineIntensity;
					/// <summary>
					/// Sets every field in order. The Color32 channels are cast from int to byte,
					/// which in the default unchecked context keeps only the low 8 bits of each VQ
					/// value.
					/// </summary>
					static Glow()
					{
						PosZ = XP.D(VQ.cte(58866));
						OrderColour = new Color32((byte)VQ.C(58870), (byte)VQ.C(58874), (byte)VQ.C(58878), (byte)VQ.C(58882));
						ChaosColour = new Color32((byte)VQ.C(58886), (byte)VQ.C(58890), (byte)VQ.C(58894), (byte)VQ.C(58898));
						AlphaStart = XP.D(VQ.cte(58902));
						AlphaFinish = XP.D(VQ.cte(58906));
						ScaleStart = XP.D(VQ.cte(58910));
						ScaleFinish = XP.D(VQ.cte(58914));
						SineShiftIntensity = XP.D(VQ.cte(58918));
						RotationSpeed = XP.D(VQ.cte(58922));
						FinalScaleMult = XP.D(VQ.cte(58926));
						FinalAlphaMult = XP.D(VQ.cte(58930));
						SineIntensityScaleMult = XP.D(VQ.cte(58934));
						AlphaPulseImportance = XP.D(VQ.cte(58938));
						CoreAlphaSineIntensity = XP.D(VQ.cte(58942));
					}
				}
				public static class Duration
				{
					public static XP Heal = XP.D(VQ.cte(58946));
					public static XP Sprint = XP.D(VQ.cte(58950));
					public static XP Might = XP.D(VQ.cte(58954));
					public static XP Duplicate = XP.D(VQ.cte(58958));
					public static XP Berserker = XP.D(VQ.cte(58962));
					public static XP StoneSkin = XP.D(VQ.cte(58966));
					public static XP Reanimate = XP.D(VQ.cte(58970));
					public static XP Invisibility = XP.D(VQ.cte(58974));
				}
				public static class Range
				{
					public static XP Heal = XP.D(VQ.cte(58978));
					public static XP Sprint = XP.D(VQ.cte(58982));
					public static XP Might = XP.D(VQ.cte(58986));
					public static XP Duplicate = XP.D(VQ.cte(58990));
					public static XP Berserker = XP.D(VQ.cte(58994));
					public static XP StoneSkin = XP.D(VQ.cte(58998));
					public static XP Reanimate = XP.D(VQ.cte(59002));
					public static XP Invisibility = XP.D(VQ.cte(59006));
				}
				public static class Cost
				{
					public static int Heal = VQ.C(59010);
					public static int Sprint = VQ.C(59014);
					public static int Might = VQ.C(59018);
					public static int Duplicate = VQ.C(59022);
					public static int Berserker = VQ.C(59026);
					public static int StoneSkin = VQ.C(59030);
					public static int Reanimate = VQ.C(59034);
					public static int Invisibility = VQ.C(59038);
				}
				public static class Effect
				{
					public static XP Heal = XP.D(VQ.cte(59042));
					public static XP SprintRunSpeedMult = XP.D(VQ.cte(59046));
					public static XP SprintTowerDamageMult = XP.D(VQ.cte(59050));
					public static XP MightScaleMult = XP.D(VQ.cte(59054));
					public static XP MightDamageDealtMult = XP.D(VQ.cte(59058));
					public static XP MightDamageReceivedMult = XP.D(VQ.cte(59062));
					public static XP MightMassMult = XP.D(VQ.cte(59066));
					public static XP MightRunSpeedMult = XP.D(VQ.cte(59070));
					public static XP MightAttackSpeedMult = XP.D(VQ.cte(59074));
					public static XP DuplicateHeathLoss = XP.D(VQ.cte(59078));
					public static XP BerserkerDamageDealtMult = XP.D(VQ.cte(59082));
					public static XP BerserkerDamageReceivedMult = XP.D(VQ.cte(59086));
					public static XP BerserkerRunSpeedMult = XP.D(VQ.cte(59090));
					public static XP BerserkerAttackSpeedMult = XP.D(VQ.cte(59094));
					public static XP StoneSkinScaleMult = XP.D(VQ.cte(59098));
					public static XP StoneSkinDamageDealtMult = XP.D(VQ.cte(59102));
					public static XP StoneSkinDamageReceivedMult = XP.D(VQ.cte(59106));
					public static XP StoneSkinMassMult = XP.D(VQ.cte(59110));
					public static XP StoneSkinRunSpeedMult = XP.D(VQ.cte(59114));
					public static XP StoneSkinAttackSpeedMult = XP.D(VQ.cte(59118));
					public static XP ReanimateAttackSpeedMult = XP.D(VQ.cte(59122));
					public static XP ReanimateDamageMult = XP.D(VQ.cte(59126));
					public static XP ReanimateRunSpeedMult = XP.D(VQ.cte(59130));
				}
			}
			public static class Pause
			{
				public static XP PanelShowDuration = XP.D(VQ.cte(59134));
				public static XP PanelHideDuration = XP.D(VQ.cte(59138));
			}
			public static class Difficulty
			{
				public static XP DamageMin = XP.D(VQ.cte(59142));
				public static XP DamageMax = XP.D(VQ.cte(59146));
			}
			public static class Targeting
			{
				public static class EnabledInCampaignMap
				{
					public static int Order = VQ.C(59150);
					public static int Chaos = VQ.C(59154);
				}
			}
			public static class AI
			{
				/// <summary>
				/// A uint with no initializer, so it reads 0 until it is assigned.
				/// </summary>
				public static uint WayQueueAllocSize;
				public static class Tactician
				{
					public static XP InitialDelay = XP.D(VQ.cte(59158));
					public static XP ActionDelayMin = XP.D(VQ.cte(59162));
					public static XP ActionDelayMax = XP.D(VQ.cte(59166));
					public static XP DamageDoneToRetreatLow = XP.D(VQ.cte(59170));
					public static XP DamageDoneToRetreatHigh = XP.D(VQ.cte(59174));
					public static XP DamageDoneToRetreatDefault = XP.D(VQ.cte(59178));
					public static XP MinHPForHealthyWarrior = XP.D(VQ.cte(59182));
					public static XP HomeLowOnHP = XP.D(VQ.cte(59186));
				}
				public static class Improver
				{
					public static XP IndecisivenessValue = XP.D(VQ.cte(59190));
					public static XP ReduceEnchantRange = XP.D(VQ.cte(59194));
					public static XP EnchantProbingAngleStepDeg = XP.D(VQ.cte(59198));
				}
			}
			public static class Particles
			{
				public static class ProjectilesTail
				{
					public static int Quads = VQ.C(59202);
					/// <summary>
					/// These three are derived from Quads during the same initialization and must
					/// stay below it. Each uses its own VQ factor, so a change to Quads changes all
					/// three.
					/// </summary>
					public static int PathPositions = Quads + VQ.C(59206);
					public static int Vertices = VQ.C(59210) + Quads * VQ.C(59214);
					public static int TrianglePoints = Quads * VQ.C(59218);
					public static XP TailStartDist = XP.D(VQ.cte(59222));
					public static XP TailSecondDist = XP.D(VQ.cte(59226));
					public static XP TailNextQuadsLen = XP.D(VQ.cte(59230));
					public static XP MaxAlpha = XP.D(VQ.cte(59234));
					public static XP BrightnessMin = XP.D(VQ.cte(59238));
				}
			}
		}

		public static class Fade
		{
			public static class FadeInTime
			{
				public static XP Default = XP.D(VQ.cte(59242));
				public static XP SplashScreen = XP.D(VQ.cte(59246));
				public static XP FastSplashScreen = XP.D(VQ.cte(59250));
				public static XP Story = XP.D(VQ.cte(59254));
			}
			public static class FadeOutTime
			{
				public static XP Default = XP.D(VQ.cte(59258));
				public static XP SplashScreen = XP.D(VQ.cte(59262));
				public static XP FastSplashScreen = XP.D(VQ.cte(59266));
			}
			public static class MusicFadeInTime
			{
				public static XP Default = XP.D(VQ.cte(59270));
			}
			public static class MusicFadeOutTime
			{
				public static XP Default = XP.D(VQ.cte(59274));
			}
			public static class Colours
			{
				/// <summary>
				/// Three-argument constructors, so every fade colour has alpha 1.
				/// </summary>
				public static Color Neutral = new Color(VQ.cte(59278), VQ.cte(59282), VQ.cte(59286));
				public static Color Chaos = new Color(VQ.cte(59290), VQ.cte(59294), VQ.cte(59298));
				public static Color Order = new Color(VQ.cte(59302), VQ.cte(59306), VQ.cte(59310));
			}
			public static class LoadingScreen
			{
				public static XP ImageFadePercentage = XP.D(VQ.cte(59314));
			}
		}

		public static class Audio
		{
			public static int InvalidSourceID = VQ.C(59318);
			public static XP GameplayMusicOverlapDuration = XP.D(VQ.cte(59322));
			public static class Volume
			{
				public static XP DefaultMasterSound = XP.D(VQ.cte(59326));
				public static XP DefaultMasterMusic = XP.D(VQ.cte(59330));
				public static XP DefaultTutorialMusic = XP.D(VQ.cte(59334));
				public static XP DefaultPauseMusic = XP.D(VQ.cte(59338));
				public static XP DefaultMusic = XP.D(VQ.cte(59342));
				public static XP WarriorHitEffectsWeak = XP.D(VQ.cte(59346));
				public static XP WarriorHitEffectsMedium = XP.D(VQ.cte(59350));
				public static XP WarriorHitEffectsLaud = XP.D(VQ.cte(59354));
				public static XP BuildingDamageEffectsMin = XP.D(VQ.cte(59358));
				public static XP BuildingDamageEffectsMax = XP.D(VQ.cte(59362));
				public static XP BuildingDamageForEffectsMin = XP.D(VQ.cte(59366));
				public static XP BuildingDamageForEffectsMax = XP.D(VQ.cte(59370));
				public static XP BuildingFireEffects = XP.D(VQ.cte(59374));
			}
		}

		public static class UI
		{
			public static class Helper
			{
				public static XP ItemHoldDuration = XP.D(VQ.cte(59378));
				public static XP AnimationDuration = XP.D(VQ.cte(59382));

				public static XP BottomGUIHeight = XP.D(VQ.cte(59386));

				public static XP SideOffset = XP.D(VQ.cte(59390));
				public static Vector2 ShadowOffset = new Vector2(VQ.cte(59394), VQ.cte(59398));

				public static int TextRowCount = VQ.C(59402);

				public static class MessageBox
				{
					public static XP OffsetDownIfAbove = XP.D(VQ.cte(59406));
					public static XP OffsetUp = XP.D(VQ.cte(59410));
					public static XP OffsetDown = XP.D(VQ.cte(59414));
				}
				public static class Scale
				{
					public static XP LinearMin;
					public static XP LinearMax;
					public static XP SinMult;

					public static XP BoxStart;
					public static XP HeaderStart;
					public static XP OrderDescStart;
					public static XP ChaosDescStart;
					public static XP BoxFinal;
					public static XP HeaderFinal;
					public static XP OrderDescFinal;
					public static XP ChaosDescFinal;
					public static XP OrderRatio;
					public static XP ChaosRatio;

					/// <summary>
					/// Assigns in order, and the two ratios come last, built from the Final values
					/// set just before them; moving the ratios earlier would read default values.
					/// </summary>
					static Scale()
					{
						LinearMin = XP.D(VQ.cte(59418));
						LinearMax = XP.D(VQ.cte(59422));
						SinMult = XP.D(VQ.cte(59426));
						BoxStart = XP.D(VQ.cte(59430));
						HeaderStart = XP.D(VQ.cte(59434));
						OrderDescStart = XP.D(VQ.cte(59438));
						ChaosDescStart = XP.D(VQ.cte(59442));
						BoxFinal = XP.D(VQ.cte(59446));
						HeaderFinal = XP.D(VQ.cte(59450));
						OrderDescFinal = XP.D(VQ.cte(59454));
						ChaosDescFinal = XP.D(VQ.cte(59458));
						OrderRatio = XP.D(OrderDescFinal, BoxFinal);
						ChaosRatio = XP.D(ChaosDescFinal, BoxFinal);
					}
				}
				public static class Alpha
				{
					public static XP LinearMin = XP.D(VQ.cte(59462));
					public static XP LinearMax = XP.D(VQ.cte(59466));
					public static XP SinMult = XP.D(VQ.cte(59470));
					public static XP Start = XP.D(VQ.cte(59474));
					public static XP Final = XP.D(VQ.cte(59478));
					public static XP Shadow = XP.D(VQ.cte(59482));
				}
				public static class Marketplace
				{
					public static int FirstTipTapCount = VQ.C(59486);
					public static int NextTipTapCount = VQ.C(59490);
				}
			}

			public static class Panel
			{
				public static XP TitleScale = XP.D(VQ.cte(59494));
			}

			public static class AchievementBanner
			{
				public static XP ShowDelay = XP.D(VQ.cte(59498));
				public static XP ShowDuration = XP.D(VQ.cte(59502));
				public static XP HideDuration = XP.D(VQ.cte(59506));
				public static XP AlphaVisible = XP.D(VQ.cte(59510));
				public static XP AlphaHidden = XP.D(VQ.cte(59514));
				public static XP FinalPosX = XP.D(VQ.cte(59518));
				public static XP ShowTime = XP.D(VQ.cte(59522));
			}

			public static class ObjectivePanel
			{
				public static XP MaxOffset = XP.D(VQ.cte(59526));
				public static XP BumpOffset = XP.D(VQ.cte(59530));
				public static XP ExtractPhase = XP.D(VQ.cte(59534));
				public static XP ShowTimeOrder = XP.D(VQ.cte(59538));
				public static XP HideTimeOrder = XP.D(VQ.cte(59542));
			}

			public static class Drag
			{
				public static XP ActivationDistance = XP.D(VQ.cte(59546));
				public static XP WaitForClickTime = XP.D(VQ.cte(59550));
			}
			public static class DoubleTap
			{
				public static XP ActivationDistance = XP.D(VQ.cte(59554));
			}

			public static class Button
			{
				public static XP LargerSensitiveAreaScale = XP.D(VQ.cte(59558));
				public static class HoldDownToSelectTime
				{
					public static XP Default = XP.D(VQ.cte(59562));
					public static XP ChooseSide = XP.D(VQ.cte(59566));
				}
				public static class InitializationAnimTime
				{
					public static XP Default = XP.D(VQ.cte(59570));
					public static XP ChooseSide = XP.D(VQ.cte(59574));
					public static XP MainMenu = XP.D(VQ.cte(59578));
				}
				public static class GoingDownAnimTime
				{
					public static XP Default = XP.D(VQ.cte(59582));
					public static XP ChooseSide = XP.D(VQ.cte(59586));
				}
				public static class FinalizationAnimTime
				{
					public static XP Default = XP.D(VQ.cte(59590));
					public static XP ChooseSide = XP.D(VQ.cte(59594));
				}
				public static class NormalizationAnimTime
				{
					public static XP Default = XP.D(VQ.cte(59598));
					public static XP ChooseSide = XP.D(VQ.cte(59602));
				}
				public static class CycledMovement
				{
					public static class CycleTime
					{
						public static XP Default = XP.D(VQ.cte(59606));
					}
					public static class AmplitudeIncrementTime
					{
						public static XP Default = XP.D(VQ.cte(59610));
					}
				}
				public static class DelayBeforeAppearing
				{
					public static XP PayPalButton = XP.D(VQ.cte(59614));
					public static XP HelpNextPrev = XP.D(VQ.cte(59618));
					public static XP HelpBackPlaySlow = XP.D(VQ.cte(59622));
					public static XP HelpBackPlayFast = XP.D(VQ.cte(59626));
					public static XP LoadingToPlay = XP.D(VQ.cte(59630));
				}
			}
			public static class Pictures
			{
				public static class SwitchTime
				{
					public static XP Default = XP.D(VQ.cte(59634));
					public static XP LevelSelect = XP.D(VQ.cte(59638));
					public static XP DifficultySelect = XP.D(VQ.cte(59642));
				}
			}
			public static class Resources
			{
				public static class ResourcesOffsetMax
				{
					public static int Default = VQ.C(59646);
				}
				public static class ResourcesHalfOffsetAmount
				{
					public static int Default = VQ.C(59650);
				}
			}
			public static class FontColour
			{
				public static Color LimitedTimeOffer = new Color(VQ.cte(59654), VQ.cte(59658), VQ.cte(59662));
				public static Color DefaultOrder = new Color(VQ.cte(59666), VQ.cte(59670), VQ.cte(59674), VQ.cte(59678));
				public static Color ErrorOrder = new Color(VQ.cte(59682), VQ.cte(59686), VQ.cte(59690), VQ.cte(59694));
				public static Color CantAffordOrder = new Color(VQ.cte(59698), VQ.cte(59702), VQ.cte(59706), VQ.cte(59710));
				public static Color DarkerOrder = new Color(VQ.cte(59714), VQ.cte(59718), VQ.cte(59722), VQ.cte(59726));
				public static Color DefaultChaos = new Color(VQ.cte(59730), VQ.cte(59734), VQ.cte(59738), VQ.cte(59742));
				public static Color CantAffordChaos = new Color(VQ.cte(59746), VQ.cte(59750), VQ.cte(59754), VQ.cte(59758));
				public static Color FaithResForOrder = new Color(VQ.cte(59762), VQ.cte(59766), VQ.cte(59770), VQ.cte(59774));
				public static Color FaithResForChaos = new Color(VQ.cte(59778), VQ.cte(59782), VQ.cte(59786), VQ.cte(59790));
				public static Color RageRes = new Color(VQ.cte(59794), VQ.cte(59798), VQ.cte(59802), VQ.cte(59806));
				public static Color LevelUpOrder = new Color(VQ.cte(59810), VQ.cte(59814), VQ.cte(59818), VQ.cte(59822));
				public static Color LevelUpChaos = new Color(VQ.cte(59826), VQ.cte(59830), VQ.cte(59834), VQ.cte(59838));
				public static Color EndGameOrderWon = new Color(VQ.cte(59842), VQ.cte(59846), VQ.cte(59850), VQ.cte(59854));
				public static Color EndGameOrderLost = new Color(VQ.cte(59858), VQ.cte(59862), VQ.cte(59866), VQ.cte(59870));
				public static Color EndGameChaosWon = new Color(VQ.cte(59874), VQ.cte(59878), VQ.cte(59882), VQ.cte(59886));
				public static Color EndGameChaosLost = new Color(VQ.cte(59890), VQ.cte(59894), VQ.cte(59898), VQ.cte(59902));
				public static Color StoryOrderHeader = new Color(VQ.cte(59906), VQ.cte(59910), VQ.cte(59914), VQ.cte(59918));
				public static Color StoryOrderText = new Color(VQ.cte(59922), VQ.cte(59926), VQ.cte(59930), VQ.cte(59934));
				public static Color StoryChaosHeader = new Color(VQ.cte(59938), VQ.cte(59942), VQ.cte(59946), VQ.cte(59950));
				public static Color StoryChaosText = new Color(VQ.cte(59954), VQ.cte(59958), VQ.cte(59962), VQ.cte(59966));
				public static Color CampaignMapOrderText = new Color(VQ.cte(59970), VQ.cte(59974), VQ.cte(59978));
				public static Color CampaignMapOrderDisabledText = new Color(VQ.cte(59982), VQ.cte(59986), VQ.cte(59990));
				public static Color OrderGoldCurrency = new Color(VQ.cte(59994), VQ.cte(59998), VQ.cte(60002));
				public static Color OrderGoldCurrencyDisabled = new Color(VQ.cte(60006), VQ.cte(60010), VQ.cte(60014));
				public static Color OrderDiamondsCurrency = new Color(VQ.cte(60018), VQ.cte(60022), VQ.cte(60026));
				public static Color OrderStarsCurrency = new Color(VQ.cte(60030), VQ.cte(60034), VQ.cte(60038));
				public static Color OrderStarsRequired = new Color(VQ.cte(60042), VQ.cte(60046), VQ.cte(60050));
				public static Color OrderMoney = new Color(VQ.cte(60054), VQ.cte(60058), VQ.cte(60062));
				public static Color OrderRealMoney = new Color(VQ.cte(60066), VQ.cte(60070), VQ.cte(60074));
				public static Color ChaosRealMoney = new Color(VQ.cte(60078), VQ.cte(60082), VQ.cte(60086));
				public static Color OrderTextColour = new Color(VQ.cte(60090), VQ.cte(60094), VQ.cte(60098));
				public static Color ChaosTextColour = new Color(VQ.cte(60102), VQ.cte(60106), VQ.cte(60110));
				public static Color OrderMenuInfoTextColour = new Color(VQ.cte(60114), VQ.cte(60118), VQ.cte(60122));
				public static Color ChaosMenuInfoTextColour = new Color(VQ.cte(60126), VQ.cte(60130), VQ.cte(60134));
				public static Color OrderPanelTitleTextColour = new Color(VQ.cte(60138), VQ.cte(60142), VQ.cte(60146));
				public static Color ChaosPanelTitleTextColour = new Color(VQ.cte(60150), VQ.cte(60154), VQ.cte(60158));
				public static Color FacebookColour = new Color(VQ.cte(60162), VQ.cte(60166), VQ.cte(60170));
				public static Color TwitterColour = new Color(VQ.cte(60174), VQ.cte(60178), VQ.cte(60182));
			}
			public static class Marketplace
			{
				public static XP ShowTime = XP.D(VQ.cte(60186));
				public static XP HideTime = XP.D(VQ.cte(60190));
				public static float ItemPosFromX = VQ.cte(60194);
				public static float ItemPosToX = VQ.cte(60198);
				public static int ItemsCountMin = VQ.C(60202);
				public static float ItemSpacing = VQ.cte(60206);
				public static float ItemTypeSpacing = VQ.cte(60210);
				public static XP ItemConsumptionTime = XP.D(VQ.cte(60214));
				public static XP ItemFadeOutTime = XP.D(VQ.cte(60218));
				public static XP ItemRespawnTime = XP.D(VQ.cte(60222));
				public static XP ItemPicConsumedScale = XP.D(VQ.cte(60226));
				public static XP AutoScrollSpeed = XP.D(VQ.cte(60230));
				public static XP ItemSensitiveAreaMult = XP.D(VQ.cte(60234));
				public static XP ChaosMarketplaceHorizontalPhaseOffset = XP.D(VQ.cte(60238));
				public static XP GrabbedItemAlpha = XP.D(VQ.cte(60242));
				public static class Contraction
				{
					public static class AnimationTime
					{
						public static XP Order = XP.D(VQ.cte(60246));
						public static XP Chaos = XP.D(VQ.cte(60250));
					}
				}
			}
			public static class GUIPanels
			{
				public static XP ShowTimeOrder = XP.D(VQ.cte(60254));
				public static XP ShowTimeChaos = XP.D(VQ.cte(60258));
				public static XP HideTimeOrder = XP.D(VQ.cte(60262));
				public static XP HideTimeChaos = XP.D(VQ.cte(60266));
			}
			public static class Pause
			{
				public static XP MaxOffset = XP.D(VQ.cte(60270));
				public static XP BumpOffset = XP.D(VQ.cte(60274));
				public static XP ExtractPhase = XP.D(VQ.cte(60278));
				public static XP ShowTimeOrder = XP.D(VQ.cte(60282));
				public static XP ShowTimeChaos = XP.D(VQ.cte(60286));
				public static XP HideTimeOrder = XP.D(VQ.cte(60290));
				public static XP HideTimeChaos = XP.D(VQ.cte(60294));
			}
			public static class Screenshot
			{
				public static XP FlashDuration = XP.D(VQ.cte(60298));
				public static XP ShowDuration = XP.D(VQ.cte(60302));
				public static XP HideDuration = XP.D(VQ.cte(60306));
			}
			public static class GUIBar
			{
				public static XP Height = XP.D(VQ.cte(60310));
			}
			public static class ModelGUI
			{
				public static XP MetersAboveModel = XP.D(VQ.cte(60314));
				public static XP PixelsBetweenElements = XP.D(VQ.C(60318));
			}
			public static class HealthBar
			{
				public static XP FrontAlpha = XP.D(VQ.cte(60322));
				public static XP BackAlpha = XP.D(VQ.cte(60326));
				public static Color OrderHealthColour = new Color(VQ.cte(60330), VQ.cte(60334), VQ.cte(60338), VQ.cte(60342));
				public static Color ChaosHealthColour = new Color(VQ.cte(60346), VQ.cte(60350), VQ.cte(60354), VQ.cte(60358));
				public static XP LevelObjGUIBarWidthMax = XP.D(VQ.cte(60362));
				public static XP WarriorHealthBarWidthMax = XP.D(VQ.cte(60366));
				public static XP MinimumPixelsIfAlive = XP.D(VQ.cte(60370));
			}
			public static class ReloadWeaponsBar
			{
				public static XP FrontAlpha = XP.D(VQ.cte(60374));
				public static XP BackAlpha = XP.D(VQ.cte(60378));
				public static XP FadeOutTime = XP.D(VQ.cte(60382));
				public static Color Colour = new Color(VQ.cte(60386), VQ.cte(60390), VQ.cte(60394));
			}
			public static class ResourceProductionBar
			{
				public static XP FrontAlpha = XP.D(VQ.cte(60398));
				public static XP BackAlpha = XP.D(VQ.cte(60402));
				public static Color DefaultColour = new Color(VQ.cte(60406), VQ.cte(60410), VQ.cte(60414));
				public static Color OrderResurrectColour = new Color(VQ.cte(60418), VQ.cte(60422), VQ.cte(60426));
				public static Color ChaosResurrectColour = new Color(VQ.cte(60430), VQ.cte(60434), VQ.cte(60438));
			}
			public static class ExperienceBar
			{
				public static XP FrontAlpha = XP.D(VQ.cte(60442));
				public static XP BackAlpha = XP.D(VQ.cte(60446));
				public static Color Colour = new Color(VQ.cte(60450), VQ.cte(60454), VQ.cte(60458));
				public static XP ScreenOffsetY = XP.D(VQ.cte(60462));
				public static XP Height = XP.D(VQ.cte(60466));
			}
			public static class Enchantment
			{
				public static XP FadeOutTime = XP.D(VQ.cte(60470));
				public static class Bar
				{
					public static XP FrontAlpha = XP.D(VQ.cte(60474));
					public static XP BackAlpha = XP.D(VQ.cte(60478));
					public static XP ScreenOffsetY = XP.D(VQ.cte(60482));
				}
				public static class Icon
				{
					public static XP Alpha = XP.D(VQ.cte(60486));
					public static XP ScreenOffsetY = XP.D(VQ.cte(60490));
				}
			}
			public static class SlaveInCage
			{
				public static class Bar
				{
					public static XP FrontAlpha = XP.D(VQ.cte(60494));
					public static XP BackAlpha = XP.D(VQ.cte(60498));
					public static XP ScreenOffsetY = XP.D(VQ.cte(60502));
				}
				public static class Icon
				{
					public static XP Alpha = XP.D(VQ.cte(60506));
					public static XP ScreenOffsetY = XP.D(VQ.cte(60510));
				}
			}
			public static class WarriorRank
			{
				public static class Icon
				{
					public static XP Alpha = XP.D(VQ.cte(60514));
					public static XP ScreenOffsetY = XP.D(VQ.cte(60518));
				}
			}
			public static class SellButton
			{
				public static XP ScreenOffsetY = XP.D(VQ.cte(60522));
				public static XP GUIElementHeightModifier = XP.D(VQ.cte(60526));
			}
			public static class WarriorLevelUpMessage
			{
				public static XP ShowTime = XP.D(VQ.cte(60530));
				public static XP FadeOutTime = XP.D(VQ.cte(60534));
			}
			public static class EndGame
			{
				public static XP StatisticsFadeOutTime = XP.D(VQ.cte(60538));
				public static XP NextFinalTextDelays = XP.D(VQ.cte(60542));
				public static XP DelayBeforeFinalMainMenuButton = XP.D(VQ.cte(60546));
				public static int StarCount = VQ.C(60550);
				public static int LowestMapNumToRateTheGame = VQ.C(60554);
				public static int RateTheGameMessageCooldown = VQ.C(60558);
				public static class Animations
				{
					public static XP InitialDelay = XP.D(VQ.cte(60562));
					/// <summary>
					/// Copies Campaign.Panel.ShowDurationNormal. Reading it first runs
					/// Campaign.Panel's initialization if that has not happened yet, so the value
					/// copied is the initialized one.
					/// </summary>
					public static XP ShowThePanelDelay = Global.Consts.Campaign.Panel.ShowDurationNormal;
					public static XP BeforeDiamondsReward = XP.D(VQ.cte(60566));
					public static XP GiveDiamondsDelay = XP.D(VQ.cte(60570));
					public static XP BeforeGoldDelay = XP.D(VQ.cte(60574));
					public static XP ShowGoldReward = XP.D(VQ.cte(60578));
					public static XP AfterGoldDelay = XP.D(VQ.cte(60582));
				}
				public static class Stars
				{
					public static XP ScaleAnimationDuration = XP.D(VQ.cte(60586));
					public static XP ScaleDefault = XP.D(VQ.cte(60590));
					public static XP ScaleMax = XP.D(VQ.cte(60594));
				}
			}
			public static class EndGameTexture
			{
				public static XP ShowDelay = XP.D(VQ.cte(60598));
				public static XP TotalDuration = XP.D(VQ.cte(60602));
				public static XP FadeInTime = XP.D(VQ.cte(60606));
				public static XP ZoomInTime = XP.D(VQ.cte(60610));
				public static XP ScaleMin = XP.D(VQ.cte(60614));
				public static XP ScaleTargetNormal = XP.D(VQ.cte(60618));
				public static XP ScaleTargetFinal = XP.D(VQ.cte(60622));
				public static XP ScaleBumpStrength = XP.D(VQ.cte(60626));
				public static XP ScaleBumpPhaseAt = XP.D(VQ.cte(60630));
			}
			public static class Map
			{
				public static XP CircleSensitiveAreaAdd = XP.D(VQ.cte(60634));
				public static XP SphereSensitiveAreaAdd = XP.D(VQ.cte(60638));
			}
			public static class MainMenu
			{
				public static XP LimitedQuickDuelDelayBeforeFadeIn = XP.D(VQ.cte(60642));
				public static XP LimitedQuickDuelFadeInDuration = XP.D(VQ.cte(60646));
				public static XP LimitedContinueDelayBeforeFadeIn = XP.D(VQ.cte(60650));
				public static XP LimitedContinueFadeInDuration = XP.D(VQ.cte(60654));
				public static XP ContinueCampaignPanelShowDelay = XP.D(VQ.cte(60658));
				public static XP ContinueCampaignPanelShowDuration = XP.D(VQ.cte(60662));
				public static XP ContinueCampaignPanelHideDuration = XP.D(VQ.cte(60666));
			}
			public static class DifficultySelect
			{
				public static XP OnlyInPremiumDelayBeforeFadeIn = XP.D(VQ.cte(60670));
				public static XP OnlyInPremiumFadeInDuration = XP.D(VQ.cte(60674));
			}
			public static class Title
			{
				public static class ShowAnimationDuration
				{
					public static XP Default = XP.D(VQ.cte(60678));
					public static XP ChooseSide = XP.D(VQ.cte(60682));
				}
			}
			public static class ChooseSide
			{
				public static XP OffsetFromTop = XP.D(VQ.cte(60686));
				public static XP OffsetFromSide = XP.D(VQ.cte(60690));
			}
			public static class BuyPremium
			{
				public static XP ShowBuyPremiumPageTime = XP.D(VQ.cte(60694));
				public static XP HideBuyPremiumPageTime = XP.D(VQ.cte(60698));
				public static XP ButtonXNormalizationTime = XP.D(VQ.cte(60702));
				public static XP ButtonXFinalizationTime = XP.D(VQ.cte(60706));
			}
			public static class CountText
			{
				public static XP ZoomAnimationDuration = XP.D(VQ.cte(60710));
				public static class MaxZoom
				{
					public static XP Default = XP.D(VQ.cte(60714));
					public static XP Resources = XP.D(VQ.cte(60718));
				}
			}
			public static class FlyingResourcesText
			{
				public static XP InitialLevelObjHeightMult = XP.D(VQ.cte(60722));
				public static XP FlyHeight = XP.D(VQ.cte(60726));
				public static XP AnimationDuration = XP.D(VQ.cte(60730));
				public static XP FadeOutPercentage = XP.D(VQ.cte(60734));
				public static XP ScaleBouncePercentage = XP.D(VQ.cte(60738));
			}
			public static class DayNightIcons
			{
				public static XP AlphaBlendRange;
				public static XP AlphaBlendProximity;
				public static XP BlinkingSpeed;
				public static XP AlphaBlinkingStrength;
				public static XP ScaleBlinkingStrength;
				static DayNightIcons()
				{
					AlphaBlendRange = XP.D(VQ.cte(60742));
					// Built from AlphaBlendRange, which is assigned on the line before; swapping
					// the two assignments would read AlphaBlendRange before it is set.
					AlphaBlendProximity = XP.E(XP.D(VQ.cte(60746)), XP.C(AlphaBlendRange, XP.D(VQ.cte(60750))));
					BlinkingSpeed = XP.D(VQ.cte(60754));
					AlphaBlinkingStrength = XP.D(VQ.cte(60758));
					ScaleBlinkingStrength = XP.D(VQ.cte(60762));
				}
			}
			public static class GlobalGamePanel
			{
				public static XP TopBottomFadeDistance = XP.D(VQ.cte(60766));
			}
		}

		public static class Input
		{
			public static XP CriticalVerticalDist = XP.D(VQ.cte(60770));
			/// <summary>
			/// A float, not XP, unlike the field above it.
			/// </summary>
			public static float SnapMoveMult = VQ.cte(60774);
		}

		public static class Achievements
		{
			/// <summary>
			/// No initializer, so it reads 0 until it is assigned.
			/// </summary>
			public static int GroupsCount;
		}

		/// <summary>
		/// Runs once, after every field initializer of Consts; assigning Version is all it does.
		/// </summary>
		static Consts()
		{
			Version = UQ.C(41200);
		}
	}
}
