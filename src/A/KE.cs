namespace A
{
	/// <summary>
	/// Base of the touch controls that follow the stylus over a rectangle (sliders, scrolling
	/// lists): Position is the centre, Width and Height the size. D() is called once a frame: it
	/// tracks a press that started outside the control (ul = D) so that dragging into the control
	/// does not take it, and sets IsActive while the stylus is over the control or a drag started
	/// on it is still held (ul = E). Subclasses start and end their drag by setting ul.
	/// </summary>
	public abstract class KE
	{
		/// <summary>
		/// C: free; D: a press that started elsewhere is held; E: a drag started on this control.
		/// </summary>
		public enum JE
		{
			C,
			D,
			E
		}

		protected readonly ML ui;

		protected JE ul = JE.C;

		private ZP position;

		private XP width;

		private XP height;

		private bool active;

		protected KE(Game game, ZP position, XP width, XP height, int depth)
		{
			ui = game.Stylus;
			this.position = position;
			this.width = width;
			this.height = height;
		}

		public ZP Position
		{
			get { return position; }
			set { position = value; }
		}

		public XP Width
		{
			get { return width; }
			set
			{
				width = value;
				C();
			}
		}

		public XP Height
		{
			get { return height; }
			set
			{
				height = value;
				C();
			}
		}

		public bool IsActive
		{
			get { return active; }
		}

		/// <summary>
		/// Runs after Width or Height changes.
		/// </summary>
		protected virtual void C()
		{
		}

		public bool Contains(ZP point)
		{
			XP halfWidth = width * 0.5d;
			XP halfHeight = height * 0.5d;
			return point.cmr >= position.cmr - halfWidth && point.cmr <= position.cmr + halfWidth && point.cms >= position.cms - halfHeight && point.cms <= position.cms + halfHeight;
		}

		public void D()
		{
			bool inside = Contains(ui.get_C());
			switch (ul)
			{
				case JE.C:
					if (ui.IsDown && !inside)
					{
						ul = JE.D;
					}
					break;
				case JE.D:
					if (!ui.IsDown)
					{
						ul = JE.C;
					}
					break;
			}
			active = ul == JE.E || (ul == JE.C && inside);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public ZP get_D()
		{
			return Position;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_D(ZP value)
		{
			Position = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_D(XP value)
		{
			Width = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public XP get_E()
		{
			return Height;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_E(XP value)
		{
			Height = value;
		}
	}
}
