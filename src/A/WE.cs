/*
 * Owns six overlay widgets for one object in a Battle, each constructed with this instance as
 * owner: a health bar, a sell button, reload and production bars, an enchantment display and a
 * slave-in-cage display. Each C call runs the base update, pushes the camera's GUIAlpha to every
 * widget, then forwards elementsz to each one.
 */
using static Global;

namespace A
{
	public sealed class WE : DF
	{
		private OE healthBar;

		private HJ levelObjEnchantment;

		private VG sellButton;

		private EK reloadBar;

		private EK productionBar;

		private IJ slaveInCage;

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

		public HJ LevelObjEnchantment
		{
			get
			{
				return levelObjEnchantment;
			}
			private set
			{
				levelObjEnchantment = value;
			}
		}

		public VG SellButton
		{
			get
			{
				return sellButton;
			}
			private set
			{
				sellButton = value;
			}
		}

		public EK ReloadBar
		{
			get
			{
				return reloadBar;
			}
			private set
			{
				reloadBar = value;
			}
		}

		public EK ProductionBar
		{
			get
			{
				return productionBar;
			}
			private set
			{
				productionBar = value;
			}
		}

		public IJ SlaveInCage
		{
			get
			{
				return slaveInCage;
			}
			private set
			{
				slaveInCage = value;
			}
		}

		public WE(Battle battle, DC drawelement, W cachedelement)
			: base(battle, drawelement, cachedelement, XP.C(Consts.UI.HealthBar.LevelObjGUIBarWidthMax, Stage.FixNoStretch))
		{
			HealthBar = new OE(this);
			// Sets a minimum fill width taken from the MinimumPixelsIfAlive constant.
			HealthBar.MinFillWidth = XP.C(Consts.UI.HealthBar.MinimumPixelsIfAlive, Stage.FixNoStretch);
			SellButton = new VG(this);
			// The reload and production bars are the same EK type and differ only in the colour
			// and front and back alpha constants set below.
			ReloadBar = new EK(this);
			ReloadBar.Color = Consts.UI.ReloadWeaponsBar.Colour;
			ReloadBar.FrontAlpha = Consts.UI.ReloadWeaponsBar.FrontAlpha;
			ReloadBar.BackAlpha = Consts.UI.ReloadWeaponsBar.BackAlpha;
			ProductionBar = new EK(this);
			ProductionBar.Color = Consts.UI.ResourceProductionBar.DefaultColour;
			ProductionBar.FrontAlpha = Consts.UI.ResourceProductionBar.FrontAlpha;
			ProductionBar.BackAlpha = Consts.UI.ResourceProductionBar.BackAlpha;
			LevelObjEnchantment = new HJ(this);
			SlaveInCage = new IJ(this);
		}

		public override void C(XP elementsz)
		{
			base.C(elementsz);
			// Read once per call, so all six widgets use the same alpha within a frame.
			XP z = base.GetBattle().Game.World.Camera.GUIAlpha;
			HealthBar.Opacity = z;
			SlaveInCage.D(z);
			ReloadBar.Opacity = z;
			ProductionBar.Opacity = z;
			LevelObjEnchantment.C(z);
			// Opacity is assigned to every widget before any of them is updated, so each update
			// uses this frame's alpha.
			HealthBar.D(elementsz);
			SlaveInCage.E(elementsz);
			SellButton.C(elementsz);
			ReloadBar.D(elementsz);
			ProductionBar.D(elementsz);
			LevelObjEnchantment.D(elementsz);
		}
	}
}
