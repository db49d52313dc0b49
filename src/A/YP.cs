/*
 * An axis-aligned rectangle stored as an origin (cmo, cmp) and a size (E, F) in XP; the edge
 * properties are derived from those four fields. Setting a min edge moves the origin and adjusts
 * the size so the opposite edge stays put, while setting a max edge changes only the size. Center
 * moves the origin and keeps the size. ToString and C(format) print the four edges, not the origin
 * and size.
 */
using UnityEngine;

namespace A
{
	public partial struct YP
	{
		public XP cmo;
		public XP cmp;
		public XP E;
		public XP F;

		public YP (YP source)
		{
			cmo = source.cmo;
			cmp = source.cmp;
			E = source.E;
			F = source.F;
		}
		
		public YP (XP x, XP y, XP width, XP height)
		{
			cmo = x;
			cmp = y;
			E = width;
			F = height;
		}

		public ZP Center {
			get {
				// On each axis the center is the origin plus the size divided by a VQ constant.
				// The setter uses the same division to place the origin, so the size is kept.
				return new ZP (XP.E (cmo, XP.D (E, XP.D (VQ.C (71206)))), XP.E (cmp, XP.D (F, XP.D (VQ.C (71210)))));
			}
			set {
				cmo = XP.F (value.cmr, XP.D (E, XP.D (VQ.C (71214))));
				cmp = XP.F (value.cms, XP.D (F, XP.D (VQ.C (71218))));
			}
		}

		public XP XMin {
			get {
				return cmo;
			}
			set {
				// With cmo 2 and width 10 (XMax 12), setting XMin to 5 gives a delta of 3, a width
				// of 7 and cmo 5, so XMax stays 12.
				XP delta = XP.F (value, cmo);
				E = XP.F (E, delta);
				cmo = XP.E (cmo, delta);
			}
		}

		public XP XMax {
			get {
				return XP.E (cmo, E);
			}
			set {
				// Only the width changes; a value left of cmo makes the width negative.
				E = XP.F (value, cmo);
			}
		}

		public XP YMin {
			get {
				return cmp;
			}
			set {
				XP delta = XP.F (value, cmp);
				F = XP.F (F, delta);
				cmp = XP.E (cmp, delta);
			}
		}
		
		public XP YMax {
			get {
				return XP.E (cmp, F);
			}
			set {
				F = XP.F (value, cmp);
			}
		}

		public override bool Equals (object obj)
		{
			if (obj is YP) {
				return D ((YP)obj, this);
			}
			return VQ.C (71230) != 0;
		}

		public override int GetHashCode ()
		{
			int hash = VQ.C (71234);
			hash = hash ^ this.cmo.GetHashCode ();
			hash = hash ^ this.cmp.GetHashCode ();
			hash = hash ^ this.E.GetHashCode ();
			hash = hash ^ this.F.GetHashCode ();
			return hash;
		}

		public static YP C (XP xMin, XP yMin, XP xMax, XP yMax)
		{
			// Width and height come from the edge differences, so an xMax below xMin gives a
			// negative width.
			return new YP (xMin, yMin, XP.F (xMax, xMin), XP.F (yMax, yMin));
		}

		public void dfk (XP x, XP y, XP width, XP height)
		{
			cmo = x;
			cmp = y;
			E = width;
			F = height;
		}
		
		public override string ToString ()
		{
			return string.Concat (
				UQ.C (271335),
				XMin.ToString (),
				UQ.C (30005),
				YMin.ToString (),
				UQ.C (30005),
				XMax.ToString (),
				UQ.C (30005),
				YMax.ToString (),
				UQ.C (7540));
		}
		
		public string C (string format)
		{
			return string.Concat (
				UQ.C (271335),
				XMin.C (format),
				UQ.C (30005),
				YMin.C (format),
				UQ.C (30005),
				XMax.C (format),
				UQ.C (30005),
				YMax.C (format),
				UQ.C (7540));
		}

		// Equals above calls D for equality.
		public static bool D (YP lhs, YP rhs)
		{
			return XP.IsEqual (lhs.cmo, rhs.cmo) && XP.IsEqual (lhs.cmp, rhs.cmp) && XP.IsEqual (lhs.E, rhs.E) && XP.IsEqual (lhs.F, rhs.F);
		}

		// Shop's name: C(ZP) = Contains (as a rectangle: min edges
		// inside, max edges outside). Shop's get_C()/set_C(ZP) are the Center (BK reads get_C()
		// as a number), so Shop calls Center.
		public bool C (ZP point)
		{
			// Half-open test: a point exactly on XMax or YMax counts as outside. Two rectangles
			// that share an edge therefore never both contain a point on it.
			return point.cmr >= XMin && point.cmr < XMax && point.cms >= YMin && point.cms < YMax;
		}

		// BK's names for the edges: C/D = XMin/XMax, E/F = YMin/YMax (BK clamps
		// them to the texture and divides by the width E and height F).
		[System.Runtime.CompilerServices.SpecialName]
		public XP get_C () { return XMin; }

		[System.Runtime.CompilerServices.SpecialName]
		public XP get_D () { return XMax; }

		[System.Runtime.CompilerServices.SpecialName]
		public XP get_E () { return YMin; }

		[System.Runtime.CompilerServices.SpecialName]
		public XP get_F () { return YMax; }
	}
}
