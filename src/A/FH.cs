/*
 * Keeps a warrior's health bar and experience bar in step with the battle camera and the warrior's
 * screen position. The constructor sizes the base element from a health-bar width constant and
 * styles the experience bar from UI constants; C(XP) is the per-frame update.
 */
namespace A
{
	public sealed class FH : DF
	{
		private OE healthBar;

		private EK experienceBar;

		public OE HealthBar
		{
			get
			{
				return healthBar;
			}
			private set
			{
				healthBar = value;
			}
		}

		public EK ExperienceBar
		{
			get
			{
				return experienceBar;
			}
			private set
			{
				experienceBar = value;
			}
		}

		public FH(Battle battle, DC world, W warrior)
			: base(battle, world, warrior, XP.C(Global.Consts.UI.HealthBar.WarriorHealthBarWidthMax, Stage.FixNoStretch))
		{
			HealthBar = new OE(this);
			// The health bar's J value is the minimum-pixels-if-alive constant, scaled by
			// Stage.FixNoStretch like the width.
			HealthBar.set_J(XP.C(Global.Consts.UI.HealthBar.MinimumPixelsIfAlive, Stage.FixNoStretch));
			ExperienceBar = new EK(this);
			ExperienceBar.set_E(Global.Consts.UI.ExperienceBar.Colour);
			ExperienceBar.set_H(Global.Consts.UI.ExperienceBar.FrontAlpha);
			ExperienceBar.set_G(Global.Consts.UI.ExperienceBar.BackAlpha);
			ExperienceBar.set_K(Global.Consts.UI.ExperienceBar.Height);
		}

		public override void C(XP deltaTime)
		{
			base.C(deltaTime);
			// The camera's GUIAlpha is handed to both bars every frame.
			XP worldScale = GetBattle().Game.World.Camera.GUIAlpha;
			HealthBar.set_F(worldScale);
			ExperienceBar.set_F(worldScale);
			HealthBar.D(deltaTime);
			// The element moves to its screen position plus the experience bar's vertical offset
			// after the health bar updates and before the experience bar does.
			set_D(AQ.U(GetScreenPosition(), new AQ(XP.D(VQ.cte(23684)), XP.C(Global.Consts.UI.ExperienceBar.ScreenOffsetY, Stage.FixNoStretch), XP.D(VQ.cte(23688)))));
			ExperienceBar.D(deltaTime);
			// If either test matches, the experience bar's E value is set to a constant and the
			// alphas stay as they are. Otherwise the front and back alphas go back to their
			// constants.
			if (XP.IsGreaterOrEqual(HealthBar.get_I(), XP.D(VQ.cte(23692))) || XP.IsEqual(ExperienceBar.get_I(), XP.D(VQ.cte(23696))))
			{
				ExperienceBar.set_E(XP.D(VQ.cte(23700)));
				return;
			}
			ExperienceBar.set_H(Global.Consts.UI.ExperienceBar.FrontAlpha);
			ExperienceBar.set_G(Global.Consts.UI.ExperienceBar.BackAlpha);
		}
	}
}
