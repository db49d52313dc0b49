namespace A
{
	public	sealed partial class	HJ
	{
		/// <summary>
		/// HJ draws an enchantment icon with a bar above the owning unit. It assumes the owner's
		/// GetUnit() is a V, because the soul is read through that cast.
		/// </summary>
		private	readonly	DF					owner;

		private				bool				initialised;
		private readonly	EK					bar;
		private				TB					icon;

		public	      HJ(DF a) { owner = a; bar = new EK(owner); bar.set_H(Global.Consts.UI.Enchantment.Bar.FrontAlpha); bar.set_G(Global.Consts.UI.Enchantment.Bar.BackAlpha); }

		protected	                IL		GetSoul()			{ return ((V) owner.GetUnit()).Soul; }
		
		/// <summary>
		/// This is safe to call repeatedly. The icon and bar are created only once, and later calls
		/// just swap the texture to match the soul's current enchantment.
		/// </summary>
		public	void	        	cxm		()
		{
			if (!initialised)
			{
				icon = owner.GetBattle().Game.World.LabelPool.C();
				icon.set_E(VQ.C(39184));
				bar.cyp();
				initialised	= VQ.C(39188) != 0;
			}

			IL	soul	= GetSoul();
			// The soul's get_E() value indexes the texture array directly, so every value it can
			// return must have a texture slot.
			icon.set_L(owner.GetBattle().m_texAllEnchantments[(int) soul.get_E()]);
			icon.N();
			D(XP.D(VQ.cte(39192)));
		}
		/// <summary>
		/// This returns the icon to the pool it came from and clears the flag, so a later cxm
		/// builds a fresh one.
		/// </summary>
		public	void			D	()
		{
			if (initialised)
			{
				owner.GetBattle().Game.World.LabelPool.C(icon);	icon	= null;
				bar.F();
				initialised	= VQ.C(39196) != 0;
			}
		}
		/// <summary>The sibling IJ's C(): whether cxm has built the icon and bar.</summary>
		public	bool			C	()		{ return initialised; }
		public	void			C	(XP a)
		{
			// Before cxm has run there is no icon, so fading is skipped.
			if (!initialised) return;
		
			if (!C())
				a	= XP.D(VQ.C(39200));

			icon	.set_C(XP.C(Global.Consts.UI.Enchantment.Icon.Alpha, a));
			bar.set_H(XP.C(Global.Consts.UI.Enchantment.Bar.FrontAlpha, a));
			bar.set_G(XP.C(Global.Consts.UI.Enchantment.Bar.BackAlpha, a));
		}
		public	void			D	(XP a)
		{
			bar		.D(a);

			if (C())
			{
				IL	soul	= GetSoul();
				bar	.set_I(soul.get_I().get_C());
				// The icon is placed relative to the unit's screen point and offset by half its
				// own size, so it stays centred whatever its size.
				icon	.set_D	(ZP.K
							(
								new ZP(owner.GetScreenPosition().cmu, owner.GetScreenPosition().cmv),
								new ZP
								(
									XP.F(XP.C(owner.GetScale(), XP.D(VQ.cte(39204))), XP.D(icon.get_H(), XP.D(VQ.C(39208)))),
									XP.F(XP.D(icon.get_I(), XP.D(VQ.C(39212))), Global.Consts.UI.Enchantment.Icon.ScreenOffsetY)
								)
							));
				DF x = owner;
				x.set_D(AQ.T(x.GetScreenPosition(), new AQ(XP.D(VQ.cte(39216)), XP.E(icon.get_I(), owner.E()), XP.D(VQ.cte(39220)))));
			}
		}
	}
}
