/*
 * Draws a pooled icon with an OE bar above the owning DF unit, like HJ but without reading a soul.
 * cxn must run first: guarded by initialised, it takes the icon from the world LabelPool and calls
 * bar.cyp() once, then reapplies the texture on every call. D() gives the icon back to the pool
 * and calls bar.F(), and the alpha and layout methods do nothing until cxn has run.
 */
namespace A
{
	public	sealed class	IJ
	{
		protected	DF					owner;
		
		protected	bool				initialised;
		protected	OE					bar;
		protected	TB					icon;

		public		XP		get_C	()		{ return bar.get_I(); }
		public		void	set_C	(XP a)	{ bar.set_I(a); }

		public	         IJ(DF a) { owner = a; bar = new OE(owner); bar.set_J(XP.C(Global.Consts.UI.HealthBar.MinimumPixelsIfAlive, Stage.FixNoStretch)); bar.set_H(Global.Consts.UI.SlaveInCage.Bar.FrontAlpha); bar.set_G(Global.Consts.UI.SlaveInCage.Bar.BackAlpha); }

		public	bool		C		()		{ return initialised; }

		public	void		cxn		()
		{
			if (!C())
			{
				icon		= owner.GetBattle().Game.World.LabelPool.C();
				icon		.set_E(VQ.C(39224));
				bar		.cyp();
				initialised		= VQ.C(39228) != 0;
			}

			icon				.set_L(owner.GetBattle().m_texSlaveInCage);
			icon.N();
		}
		public	void		D		()
		{
			if (C())
			{
				owner			.GetBattle().Game.World.LabelPool.C(icon);	icon	= null;
				bar			.F();
				initialised			= VQ.C(39232) != 0;
			}
		}
		public	void		D		(XP a)
		{
			if (C())
			{
				icon			.set_C(XP.C(Global.Consts.UI.SlaveInCage.Icon.Alpha, a));
				bar.set_H	(XP.C(Global.Consts.UI.SlaveInCage.Bar.FrontAlpha, a));
				bar.set_G	(XP.C(Global.Consts.UI.SlaveInCage.Bar.BackAlpha, a));
			}
		}
		public	void		E		(XP a)
		{
			if (C())
			{
				icon.set_D(ZP.K(ZP.D(owner.GetScreenPosition()),
									new ZP	(
									XP.F(XP.C(owner.GetScale(), XP.D(VQ.cte(39236))), XP.D(icon.get_H(), XP.D(VQ.C(39240)))),
									XP.F(XP.C(Global.Consts.UI.SlaveInCage.Icon.ScreenOffsetY, Stage.FixNoStretch), XP.D(icon.get_I(), XP.D(VQ.C(39244))))
											)
										));
				// The bar is placed after the icon because its position is read back from the
				// icon's new get_D() value, then shifted by the bar's ScreenOffsetY.
				bar	.C(a, new AQ(icon.get_D().cmr, XP.F(icon.get_D().cms, XP.C(Global.Consts.UI.SlaveInCage.Bar.ScreenOffsetY, Stage.FixNoStretch)), XP.D(VQ.C(39248))), icon.get_H());
			}
		}
	}
}
