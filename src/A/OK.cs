using UnityEngine;

namespace A
{
	/// <summary>
	/// Holds five value and count pairs plus an item array; the pairs are kept as separate fields,
	/// not as an indexed list.
	/// </summary>
	public sealed class OK<TItem> where TItem : W
	{
		public sealed class MK
		{
			public int C;

			public W ble;

			public W D;
		}

		protected XP firstValue;

		protected XP secondValue;

		protected XP thirdValue;

		protected XP fourthValue;

		protected XP fifthValue;

		protected int firstCount;

		protected int secondCount;

		protected int thirdCount;

		protected int fourthCount;

		protected int fifthCount;

		protected W[] items;

		// The registries (JC, NC) create one tracker each, add and remove every item they create
		// (D, E), refresh the cells each frame (C(item)), and LL asks it for the items around a
		// point (C(position)). Each item's MK (Model.Renderer) keeps its cell index and its
		// neighbours in that cell's chain.

		/// <summary>
		/// Builds the grid: the first four values are the left, bottom, right and top edges of
		/// the ground area and the fifth the cell size.
		/// </summary>
		public OK(XP left, XP bottom, XP right, XP top, XP cellSize)
		{
			firstValue = left;
			secondValue = bottom;
			thirdValue = right;
			fourthValue = top;
			fifthValue = cellSize;
			firstCount = (int)((right - left) / cellSize) + 1;
			secondCount = (int)((top - bottom) / cellSize) + 1;
			thirdCount = firstCount * secondCount;
			items = new W[thirdCount];
		}

		/// <summary>
		/// The cell holding the ground position (x = cmu, y = cmv); positions outside the area
		/// fall into the border cells.
		/// </summary>
		protected int CellOf(AQ position)
		{
			int column = Mathf.Clamp((int)((position.cmu - firstValue) / fifthValue), 0, firstCount - 1);
			int row = Mathf.Clamp((int)((position.cmv - secondValue) / fifthValue), 0, secondCount - 1);
			return row * firstCount + column;
		}

		protected void Link(W item, int cell)
		{
			OK<Model>.MK link = item.Renderer;
			link.C = cell;
			link.ble = null;
			link.D = items[cell];
			if (items[cell] != null)
			{
				items[cell].Renderer.ble = item;
			}
			items[cell] = item;
		}

		protected void Unlink(W item)
		{
			OK<Model>.MK link = item.Renderer;
			if (link.ble != null)
			{
				link.ble.Renderer.D = link.D;
			}
			else
			{
				items[link.C] = link.D;
			}
			if (link.D != null)
			{
				link.D.Renderer.ble = link.ble;
			}
			link.ble = null;
			link.D = null;
		}

		/// <summary>Adds the item to the cell under its position.</summary>
		public void D(TItem item)
		{
			item.Renderer = new OK<Model>.MK();
			Link(item, CellOf(((L)item).Position));
		}

		/// <summary>Removes the item; it no longer appears in queries.</summary>
		public void E(TItem item)
		{
			if (item.Renderer == null)
			{
				return;
			}
			Unlink(item);
			item.Renderer = null;
		}

		/// <summary>Moves the item to the cell under its current position.</summary>
		public void C(TItem item)
		{
			if (item.Renderer == null)
			{
				return;
			}
			int cell = CellOf(((L)item).Position);
			if (cell != item.Renderer.C)
			{
				Unlink(item);
				Link(item, cell);
			}
		}

		/// <summary>
		/// The items in the cell under the position and in the eight cells around it. Items whose
		/// InPool flag is off are skipped (LL clears its own flag so that it does not meet itself).
		/// </summary>
		public System.Collections.Generic.IEnumerable<TItem> C(AQ position)
		{
			int cell = CellOf(position);
			int column = cell % firstCount;
			int row = cell / firstCount;
			for (int y = Mathf.Max(row - 1, 0); y <= Mathf.Min(row + 1, secondCount - 1); y++)
			{
				for (int x = Mathf.Max(column - 1, 0); x <= Mathf.Min(column + 1, firstCount - 1); x++)
				{
					for (W item = items[y * firstCount + x]; item != null; item = item.Renderer.D)
					{
						if (item.InPool)
						{
							yield return (TItem)item;
						}
					}
				}
			}
		}
	}
}
