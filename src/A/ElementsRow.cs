using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// A horizontal row of elements placed side by side around a position.
	/// </summary>
	public sealed class ElementsRow
	{
		//-------------------------------------------------------------------
		// Fields.

		private ZP _position;
		private LinkedList<K> _items = new LinkedList<K>();
		private XP _spacing = (XP)VQ.cte(2452);

		//-------------------------------------------------------------------
		// Props.

		/// <summary>
		/// The elements of the row.
		/// </summary>
		public LinkedList<K> Items => _items;

		/// <summary>
		/// Gap between two neighbouring elements.
		/// </summary>
		public XP Spacing { get => _spacing; set => _spacing = value; }

		/// <summary>
		/// Width of all elements with the gaps between them.
		/// </summary>
		public XP TotalWidth
		{
			get
			{
				XP width = (XP)VQ.cte(2416);
				// With no items the width stays at its initial value, and the gaps are only
				// counted between neighbours, one fewer than the items.
				if (_items.Count > VQ.C(2420))
				{
					foreach (K item in _items)
					{
						// Each item's width is scaled by get_G(), the same product Arrange uses,
						// so TotalWidth and the layout agree.
						width = width + item.get_H() * item.get_G();
					}
					width = width + (XP)(_items.Count - VQ.C(2424)) * Spacing;
				}
				return width;
			}
		}

		/// <summary>
		/// Height of the highest element.
		/// </summary>
		public XP MaxHeight
		{
			get
			{
				XP height = (XP)VQ.cte(2428);
				foreach (K item in _items)
				{
					XP itemHeight = item.get_I() * item.get_G();
					height = !(itemHeight > height) ? height : itemHeight;
				}
				return height;
			}
		}

		/// <summary>
		/// Passes the value to every element.
		/// </summary>
		public int ItemsLayer
		{
			set
			{
				foreach (K item in _items)
				{
					item.set_E(value);
				}
			}
		}

		/// <summary>
		/// Passes the value to every element.
		/// </summary>
		public XP ItemsValue
		{
			set
			{
				foreach (K item in _items)
				{
					item.set_C(value);
				}
			}
		}

		/// <summary>
		/// Center position of the row.
		/// </summary>
		public ZP Position
		{
			get => _position;
			set
			{
				_position = value;
				// Setting Position re-lays out the row. Adding or removing items does not, so
				// Arrange must be called after those.
				Arrange();
			}
		}

		//-------------------------------------------------------------------
		// Methods.

		public void Add(K item)
		{
			_items.AddLast(item);
		}

		public void Remove(K item)
		{
			_items.Remove(item);
		}

		/// <summary>
		/// Places the elements one after another.
		/// </summary>
		public void Arrange()
		{
			// The walk starts offset by the total width from the center, then each item moves by
			// half its width before and after being placed, so the row is centered.
			ZP pos = ZP.K(_position, new ZP(TotalWidth / (XP)VQ.C(2432), (XP)VQ.C(2436)));
			foreach (K item in _items)
			{
				XP halfWidth = item.get_H() * item.get_G() * (XP)VQ.cte(2440);
				pos = ZP.L(pos, new ZP(halfWidth, (XP)VQ.cte(2444)));
				item.set_D(pos);
				pos = ZP.L(pos, new ZP(halfWidth + Spacing, (XP)VQ.cte(2448)));
			}
		}

		//-------------------------------------------------------------------
		// Letter names (NB).

		[System.Runtime.CompilerServices.SpecialName]
		public void set_C(ZP v) { Position = v; }

		[System.Runtime.CompilerServices.SpecialName]
		public void set_D(int v) { ItemsLayer = v; }

		[System.Runtime.CompilerServices.SpecialName]
		public XP get_E() { return TotalWidth; }

		[System.Runtime.CompilerServices.SpecialName]
		public void set_E(XP v) { ItemsValue = v; }

		public void D(K item) { Add(item); }

		public void D() { Arrange(); }
	}
} // namespace A
