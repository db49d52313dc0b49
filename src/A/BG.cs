using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// Base of the sliding menu panels: a background sprite, a title on its title background, a
	/// close button and a group of related buttons. The panel slides between HiddenPanelPos and
	/// VisiblePanelPos over a show/hide timer (Visibility); subclasses place their own elements
	/// from the panel position in their C(XP) override and react to showing or hiding in E().
	/// </summary>
	public class BG
	{
		/// <summary>
		/// Where the panel slides. Default: between HiddenPanelPos and VisiblePanelPos. Custom: held
		/// at CustomPanelPos (a panel anchored to another one). FromCustom: from CustomPanelPos to
		/// VisiblePanelPos (a dragged panel settling back).
		/// </summary>
		public enum AG
		{
			Default,
			Custom,
			FromCustom
		}

		/// <summary>
		/// Keeps elements at a fixed offset from the element they are attached to: C(child, parent)
		/// records the current offset, D() moves every child back to it, C(child) detaches.
		/// </summary>
		public sealed class Attachments
		{
			private readonly Dictionary<K, KeyValuePair<K, ZP>> links = new Dictionary<K, KeyValuePair<K, ZP>>();

			public void C(K child, K parent)
			{
				links[child] = new KeyValuePair<K, ZP>(parent, new ZP(child.Position.cmr - parent.Position.cmr, child.Position.cms - parent.Position.cms));
			}

			public void C(K child)
			{
				links.Remove(child);
			}

			public void D()
			{
				foreach (KeyValuePair<K, KeyValuePair<K, ZP>> link in links)
				{
					ZP anchor = link.Value.Key.Position;
					link.Key.Position = new ZP(anchor.cmr + link.Value.Value.cmr, anchor.cms + link.Value.Value.cms);
				}
			}

			// BattlegroundsPanel's names (Buttons): Add = C(child, parent), Update = D.
			public void Add(K child, K parent)
			{
				C(child, parent);
			}

			public void Update()
			{
				D();
			}
		}

		protected readonly Game ahp;

		protected readonly Attachments ahq = new Attachments();

		/// <summary>
		/// Show/hide progress: at its start the panel is hidden, at its end fully shown.
		/// </summary>
		protected readonly OM ahn = new OM();

		protected readonly TB ahi;

		protected readonly WB ahj;

		private readonly Stage stage;

		private readonly TB closeSprite;

		private ZP position;

		private ZP visiblePanelPos;

		private ZP hiddenPanelPos;

		private ZP customPanelPos;

		private AG placement = AG.Default;

		private bool visible;

		private bool fragile;

		private XP showDuration = Global.Consts.Campaign.Panel.ShowDurationNormal;

		private XP hideDuration = Global.Consts.Campaign.Panel.HideDuration;

		private XP appearDelay = 0;

		private XP appearDelayLeft = 0;

		public BG(Stage stage, CommonElements common, XP width, XP height, string title, FastTexture closeTexture, int depth)
		{
			this.stage = stage;
			ahp = stage.Game;
			DC world = ahp.World;

			RelatedButtons = new UG(ahp.Stylus, ahp.SoundPlayer);
			stage.add_G(new System.EventHandler(RelatedButtons.Update));

			SpritePanelBackground = CreateSprite(world, common.m_texPanelBackground, depth);
			SpritePanelBackground.Width = width;
			SpritePanelBackground.Height = height;

			ahi = CreateSprite(world, common.m_texTitleBackground, depth + 1);

			ahj = new WB();
			ahj.World = world;
			ahj.Font = common.FontMain;
			ahj.Order = depth + 2;
			world.AddRenderable(ahj);
			Title = title;

			closeSprite = CreateSprite(world, closeTexture, depth + 1);
			BtnClose = ControlInfoBuilder.Create(closeSprite);
			RelatedButtons.Add(BtnClose);

			VisiblePanelPos = new ZP(Stage.ScreenWidth / 2, Stage.ScreenHeight / 2);
			HiddenPanelPos = new ZP(VisiblePanelPos.cmr, (XP)Stage.ScreenHeight + height);
			CustomPanelPos = HiddenPanelPos;
			set_F(HiddenPanelPos);
		}

		private static TB CreateSprite(DC world, FastTexture texture, int depth)
		{
			TB sprite = new TB();
			sprite.World = world;
			sprite.Texture = texture;
			// The tutorial's skip box (TouchOverlay) is built without a close texture.
			if (texture != null)
			{
				sprite.ResetSize();
			}
			sprite.Order = depth;
			world.AddRenderable(sprite);
			return sprite;
		}

		public Stage Stage
		{
			get { return stage; }
		}

		public DC World
		{
			get { return ahp.World; }
		}

		public SharedState SharedState
		{
			get { return ahp.SharedState; }
		}

		public TB SpritePanelBackground { get; private set; }

		public ZD BtnClose { get; private set; }

		/// <summary>
		/// Buttons that work only while the panel is shown; they are switched with Visible through
		/// the group's enabling flag (UG.set_D, as the panels NI, DG and WF do in E()).
		/// </summary>
		public UG RelatedButtons { get; private set; }

		public ZP VisiblePanelPos
		{
			get { return visiblePanelPos; }
			set { visiblePanelPos = value; }
		}

		public ZP HiddenPanelPos
		{
			get { return hiddenPanelPos; }
			set { hiddenPanelPos = value; }
		}

		public ZP CustomPanelPos
		{
			get { return customPanelPos; }
			set { customPanelPos = value; }
		}

		/// <summary>
		/// Set by CampaignMap (the side and difficulty panel) and JG (from the table). Nothing
		/// reads it.
		/// </summary>
		public bool Fragile
		{
			get { return fragile; }
			set { fragile = value; }
		}

		public OM Visibility
		{
			get { return ahn; }
		}

		public string Title
		{
			get { return ahj.Text; }
			set
			{
				ahj.Text = value;
				ahj.FitToText();
			}
		}

		/// <summary>
		/// Showing or hiding. The related buttons follow the flag, E() runs on every change, and
		/// hiding returns the panel to its default hidden/visible slide.
		/// </summary>
		public bool Visible
		{
			get { return visible; }
			set
			{
				if (visible == value)
				{
					return;
				}
				visible = value;
				if (visible)
				{
					appearDelayLeft = appearDelay;
				}
				else
				{
					placement = AG.Default;
				}
				RelatedButtons.CanClickAgainIfButtonIsDown = visible;
				E();
			}
		}

		public bool IsVisible
		{
			get { return Visible; }
		}

		public XP ShowDuration
		{
			get { return showDuration; }
			set { showDuration = value; }
		}

		public XP HideDuration
		{
			get { return hideDuration; }
			set { hideDuration = value; }
		}

		/// <summary>
		/// Places the background, the title and the close button at the given panel position.
		/// </summary>
		public ZP Position
		{
			get { return position; }
			set
			{
				position = value;
				XP halfWidth = SpritePanelBackground.Width * 0.5d;
				XP halfHeight = SpritePanelBackground.Height * 0.5d;
				SpritePanelBackground.Position = position;
				ahi.Position = new ZP(position.cmr, position.cms - halfHeight);
				ahj.Position = ahi.Position;
				BtnClose.SetAllPositions(new ZP(position.cmr + halfWidth, position.cms - halfHeight));
				BtnClose.Apply();
			}
		}

		/// <summary>
		/// Waits out the appear delay, moves the show/hide timer toward the Visible state, then
		/// places the panel for this frame.
		/// </summary>
		public virtual void C(XP elapsed)
		{
			if (visible && appearDelayLeft > 0)
			{
				appearDelayLeft = appearDelayLeft - elapsed;
			}
			else
			{
				ahn.C(visible, elapsed, showDuration, hideDuration);
			}
			switch (placement)
			{
				case AG.Custom:
					set_F(customPanelPos);
					break;
				case AG.FromCustom:
					set_F(ahn.C(customPanelPos, visiblePanelPos));
					break;
				default:
					set_F(ahn.C(hiddenPanelPos, visiblePanelPos));
					break;
			}
		}

		public void Update(XP elapsed)
		{
			C(elapsed);
		}

		/// <summary>
		/// Runs whenever Visible changes.
		/// </summary>
		protected virtual void E()
		{
		}

		public void SetAppearDelay(XP delay)
		{
			appearDelay = delay;
		}

		public void SetScale(XP scale)
		{
			SpritePanelBackground.Scale = scale;
			ahi.Scale = scale;
			ahj.Scale = scale;
			BtnClose.SetAllScales(scale);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public ZP get_F()
		{
			return Position;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_F(ZP value)
		{
			Position = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_F(AG value)
		{
			placement = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_F(bool value)
		{
			Visible = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_F(string value)
		{
			Title = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_G(XP value)
		{
			ShowDuration = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_H(XP value)
		{
			HideDuration = value;
		}
	}
}
