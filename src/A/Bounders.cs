using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// Just a list of bounders.
	/// </summary>
	public sealed class MultiBounder : BounderModelBased
	{
		protected List<BounderModelBased> _bounders = new List<BounderModelBased>();
		
		//-------------------------------------------------------------------
		/// <summary>
		/// The bounders.
		/// </summary>
		public List<BounderModelBased> Bounders => _bounders;

		[System.Runtime.CompilerServices.SpecialName]
		public List<BounderModelBased> get_D() { return Bounders; }

		public override bool Contains(int x, int y)
		{
			// A point counts as contained when any child contains it. An empty list contains
			// nothing.
			foreach (BounderModelBased bounder in this.Bounders)
			{
				if (bounder.Contains(x, y))
				{
					return true;
				}
			}
			return false;
		}
	} // class MultiBounder

	/// <summary>
	/// Provides information about containment.
	/// </summary>
	public abstract class BounderModelBased
	{
		//-------------------------------------------------------------------
		public abstract bool Contains(int x, int y);

		/// <summary>Same as Contains.</summary>
		public bool C(int x, int y) { return Contains(x, y); }
	}

	/// <summary>
	/// Concrete implementation for circle.
	/// </summary>
	public sealed partial class CircleBounder : BounderModelBased
	{
		//-------------------------------------------------------------------
		// Props.
		protected XP _radius;
		protected XP _squareRadius;
		protected XP _offset;
		protected bool _isConvex;
		protected bool _isVertical;

		/// <summary>
		/// Ctor.
		/// </summary>
		public CircleBounder(XP radius, XP squareRadius, XP offset) : base()
		{
			Radius = radius;
			SquareRadius = squareRadius;
			Offset = offset;
		}

		public XP Radius { get => _radius; set => _radius = value; }

		public XP SquareRadius { get => _squareRadius; set => _squareRadius = value; }

		public XP Offset { get => _offset; set => _offset = value; }

		public bool IsConvex { get => _isConvex; set => _isConvex = value; }

		public bool IsVertical  { get => _isVertical; set => this._isVertical = value; }

		//-------------------------------------------------------------------
		public override bool Contains(int x, int y)
		{
			// The class keeps no centre: the circle sits on the origin, moved by Offset along the
			// vertical axis when IsVertical, else along the horizontal one.
			XP dx = x;
			XP dy = y;
			if (IsVertical)
			{
				dy = dy - Offset;
			}
			else
			{
				dx = dx - Offset;
			}
			return dx * dx + dy * dy <= SquareRadius;
		}
	}

	/// <summary>
	/// Concrete implementation for a rectangle.
	/// </summary>
	public sealed partial class RectBounder : BounderModelBased
	{
		//-------------------------------------------------------------------
		protected ZP _centerPos;
		protected XP _width;
		protected XP _height;

		public RectBounder(int x1, int y1, int x2, int y2)
		{
			// The rectangle is stored as a center with absolute sizes, so the corners may be given
			// in either order.
			Set(ZP.D(new UnityEngine.Vector2((x2 + x1) * VQ.cte(2404), (y2 + y1) * VQ.cte(2408))), (XP)UnityEngine.Mathf.Abs(x2 - x1), (XP)UnityEngine.Mathf.Abs(y2 - y1));
		}
		
		//-------------------------------------------------------------------
		/// <summary>
		/// Ctor.
		/// </summary>
		public RectBounder() : base()
		{
			
		}
		
		public RectBounder(ZP centerPos, XP width, XP height) : base()
		{
			Set(centerPos, width, height);
		}
		
		/// <summary>
		/// Position of the center of the rectangle.
		/// </summary>
		public ZP CenterPos { get => _centerPos; set => _centerPos = value; }
		
		/// <summary>
		/// The width of the rectangle.
		/// </summary>
		public XP Width { get => _width; set => _width = value; }
		
		/// <summary>
		/// The height of the rectangle.
		/// </summary>
		public XP Height { get => _height; set => _height = value; }
		
		//-------------------------------------------------------------------
		/// <summary>
		/// Initializes the rectangle.
		/// </summary>
		public void Set(ZP centerPos, XP width, XP height)
		{
			// Set only stores the values; an unset RectBounder keeps the default center and zero
			// sizes.
			CenterPos = centerPos;
			Width = width;
			Height = height;
		}

		//-------------------------------------------------------------------
		public override bool Contains(int x, int y)
		{
			// Inside (edges included) when the point is no farther from the center than half the
			// width and half the height.
			XP dx = (XP)x - CenterPos.cmr;
			XP dy = (XP)y - CenterPos.cms;
			if (dx < 0) dx = -dx;
			if (dy < 0) dy = -dy;
			return dx + dx <= Width && dy + dy <= Height;
		}
	}
} // namespace A
