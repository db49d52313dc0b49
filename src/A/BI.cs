
namespace A
{
	/// <summary>
	/// Scroller of the campaign map. The map is drawn at the scroll position, scaled by the zoom,
	/// so the scroll is kept where the zoomed map still covers the screen: between the screen
	/// size minus the zoomed map size and zero on each axis (in unscaled units; H() gives screen
	/// units).
	/// </summary>
	public sealed class BI : SH
	{
		private XP zoom = XP.D(1);

		public BI(ZP start)
		{
			ScrollPos = start;
		}

		public XP Zoom
		{
			get { return zoom; }
			set { zoom = value; }
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected override XP get_C()
		{
			return CQ.D(XP.F(XP.D(XP.D(Stage.ScreenWidth), Stage.FixX), XP.C(Global.Consts.Campaign.BattleMap.Width, zoom)), XP.D(0));
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected override XP get_D()
		{
			return XP.D(0);
		}

		protected override XP E
		{
			get { return CQ.D(XP.F(XP.D(XP.D(Stage.ScreenHeight), Stage.FixY), XP.C(Global.Consts.Campaign.BattleMap.Height, zoom)), XP.D(0)); }
		}

		protected override XP F
		{
			get { return XP.D(0); }
		}
	}
}
