/*
 * Keeps a queue of on-screen achievement popups, with the oldest first. D pushes every shown popup
 * upward and then appends a new popup at a start point derived from the screen height. C hands its
 * argument to each popup's Update and then drops finished popups from the front of the queue. Each
 * popup runs its own timers: an appear timer drives its slide between start and target y, and a
 * moving timer samples AM curves for slide, scale and alpha. Once its push count runs out, a wait
 * timer and then a destroy timer run before it reports finished.
 */
using System.Collections.Generic;

namespace A
{
	public sealed class NG
	{
		protected DC m_world;
		protected AchievementsElements m_action_elements;
		protected string m_category_name;
		protected TO m_font;
		protected int m_gap;

		/// <summary>
		/// Ordered by arrival: AddLast appends new popups, and RemoveFinished only looks at the
		/// first one.
		/// </summary>
		protected LinkedList< AchievementPopup > m_achieved = new LinkedList< AchievementPopup >();

		public NG(
			DC world,
			AchievementsElements achievement_elements,
			string categoryName,
			TO font,
			int order_gap
		)
		{
			m_world = world;
			m_font = font;
			m_action_elements = achievement_elements;
			m_category_name = categoryName;
			m_gap = order_gap;
		}

		protected void PushUpAll()
		{
			foreach ( AchievementPopup popup in this.m_achieved )
			{
				// Every popup gets the same fixed upward step; popups whose counter has already
				// reached zero ignore it.
				popup.PushUp( XP.C(XP.D(VQ.C(22556)), Stage.FixNoStretch) );
			}
		}

		protected void AddAchievement( Achievement newAchievement )
		{
			// Every popup starts at the same x and at a y derived from the screen height minus a
			// fixed amount.
			ZP to = new ZP(
				XP.C(XP.D(VQ.C(22560)), Stage.FixX),
				XP.F(XP.D(Stage.ScreenHeight), XP.C(XP.D(VQ.C(22564)), Stage.FixNoStretch))
			);

			// The achievement's C value indexes the tier background textures, so it must be a
			// valid index into m_texGroups.
			int achievementTexIndex = newAchievement.C();
			FastTexture bg_tier_tex = this.m_action_elements.m_texGroups[achievementTexIndex];
			FastTexture shine_tex = this.m_action_elements.m_texFlag;

			// The display text is the category name, then a fixed separator string, then the
			// achievement name.
			string obj_name = this.m_category_name + UQ.C(8297) + newAchievement.Name;

			AchievementPopup achi_panel = new AchievementPopup( this.m_world, bg_tier_tex, shine_tex, this.m_font, obj_name/*achivement name*/, to, this.m_gap );
			this.m_achieved.AddLast( achi_panel );
		}

		public void D( Achievement newAchievement )
		{
			// Pushing first means the new popup, which is appended afterwards, is not moved by
			// this step and starts at its own start point.
			PushUpAll();
			AddAchievement( newAchievement );
		}

		protected void RemoveFinished()
		{
			// The loop stops at the first popup that is not finished, so a finished popup behind a
			// live one stays until every older popup has finished as well.
			while ( this.m_achieved.Count > VQ.C(22568) && this.m_achieved.First.Value.IsFinished() )
			{
				// Destroy returns the visuals to their pools and nulls them, so the popup must
				// leave the list in the same step, which RemoveFirst does.
				this.m_achieved.First.Value.Destroy();
				this.m_achieved.RemoveFirst();
			}
		}

		public void C( XP position )
		{
			foreach ( AchievementPopup popup in this.m_achieved )
			{
				// The value given to C reaches each popup as its delta and advances all of that
				// popup's timers.
				popup.Update( position );
			}
			RemoveFinished();
		}

		protected sealed class AchievementPopup
		{
			/// <summary>
			/// This scale is applied to the name label and is also combined into the scroll-count
			/// curve values.
			/// </summary>
			protected readonly XP BaseScale;
			protected DC world;
			protected TB achiev_name;
			protected TB achiev_icon;
			protected WB achieve_text;
			/// <summary>
			/// pos_x never changes; start_pos_y and target_pos_y are the two ends of the current
			/// vertical slide and begin equal.
			/// </summary>
			protected XP pos_x, start_pos_y, target_pos_y;
			protected ZP achieve_name_delta_pos;
			protected ZP achieve_icon_delta_pos;
			protected ZP achieve_text_delta_pos;
			protected OM AchievementAppearTimer;
			protected OM WaitForDestroyTimer;
			protected OM DestroyTimer;
			protected OM CurrentMovingTimer;
			protected AM ActionTotalTimeByHideCount;
			protected AM ActionTotalTimeByScrollCount;
			protected AM ActionTotalTimeSpentToShine;
			protected AM ActionTotalTimeSpentToHide;
			protected XP TexGroupLvlBgWidth;
			protected XP TextWidth;
			/// <summary>
			/// Counts the PushUp calls the popup still reacts to. At zero it stops moving, arms its
			/// removal wait, and UpdateAlpha also folds in the appear timer.
			/// </summary>
			protected int ShineRepeatCounter;
			public AchievementPopup( DC world, FastTexture tex1, FastTexture tex2, TO font, string txt, ZP start_position, int achieve_order )
			{
				BaseScale = XP.D(VQ.cte(22600));
				achieve_name_delta_pos = default(ZP);
				achieve_icon_delta_pos = default(ZP);
				achieve_text_delta_pos = default(ZP);
				AchievementAppearTimer = new OM();
				WaitForDestroyTimer = new OM();
				DestroyTimer = new OM();
				CurrentMovingTimer = new OM();
				ShineRepeatCounter = VQ.C(22604);
				this.world = world;
				// Four AM curves are each built from a start value plus a series of three-value C
				// entries, and all are sampled with CurrentMovingTimer. Scroll-count sets the name
				// label's scale, hide-count sets the name label's alpha, shine sets the icon and
				// text alpha, and hide sets the horizontal slide and width factor.
				this.ActionTotalTimeByScrollCount = new AM( XP.C(BaseScale, XP.D(VQ.cte(22608))) );
				this.ActionTotalTimeByScrollCount.C( XP.D(VQ.cte(22612)), XP.C(BaseScale, XP.D(VQ.cte(22616))), XP.D(VQ.cte(22620)) );
				this.ActionTotalTimeByScrollCount.C( XP.D(VQ.cte(22624)), XP.C(BaseScale, XP.D(VQ.cte(22628))), XP.D(VQ.cte(22632)) );
				this.ActionTotalTimeByScrollCount.C( XP.D(VQ.cte(22636)), XP.C(BaseScale, XP.D(VQ.cte(22640))), XP.D(VQ.cte(22644)) );
				this.ActionTotalTimeByScrollCount.C( XP.D(VQ.cte(22648)), XP.C(BaseScale, XP.D(VQ.cte(22652))), XP.D(VQ.C(22656)) );
				this.ActionTotalTimeByHideCount = new AM( XP.D(VQ.cte(22660)) );
				this.ActionTotalTimeByHideCount.C( XP.D(VQ.cte(22664)), XP.D(VQ.C(22668)), XP.D(VQ.cte(22672)) );
				this.ActionTotalTimeByHideCount.C( XP.D(VQ.cte(22676)), XP.D(VQ.C(22680)), XP.D(VQ.C(22684)) );
				this.ActionTotalTimeSpentToShine = new AM( XP.D(VQ.C(22688)) );
				this.ActionTotalTimeSpentToShine.C( XP.D(VQ.cte(22692)), XP.D(VQ.C(22696)), XP.D(VQ.C(22700)) );
				this.ActionTotalTimeSpentToShine.C( XP.D(VQ.cte(22704)), XP.D(VQ.C(22708)), XP.D(VQ.cte(22712)) );
				this.ActionTotalTimeSpentToShine.C( XP.D(VQ.cte(22716)), XP.D(VQ.C(22720)), XP.D(VQ.C(22724)) );
				this.ActionTotalTimeSpentToHide = new AM( XP.D(VQ.C(22728)) );
				this.ActionTotalTimeSpentToHide.C( XP.D(VQ.cte(22732)), XP.D(VQ.cte(22736)), XP.D(VQ.C(22740)) );
				this.ActionTotalTimeSpentToHide.C( XP.D(VQ.cte(22744)), XP.D(VQ.cte(22748)), XP.D(VQ.cte(22752)) );
				this.ActionTotalTimeSpentToHide.C( XP.D(VQ.cte(22756)), XP.D(VQ.cte(22760)), XP.D(VQ.C(22764)) );
				this.ActionTotalTimeSpentToHide.C( XP.D(VQ.cte(22768)), XP.D(VQ.cte(22772)), XP.D(VQ.cte(22776)) );
				this.achiev_name = world.LabelPool.C();
				this.achiev_name.set_L( tex1 );
				this.achiev_name.N();
				this.achiev_name.set_E( achieve_order + VQ.C(22780) );
				this.achiev_name.set_G( BaseScale );

				this.achieve_name_delta_pos = new ZP( XP.D(VQ.C(22784)), XP.D(VQ.C(22788)) );

				this.achiev_icon = world.LabelPool.C();
				this.achiev_icon.set_L( tex2 );
				this.achiev_icon.N();
				this.achiev_icon.set_H( XP.C(this.achiev_icon.get_H(), XP.D(VQ.cte(22792))) );
				// Stores the icon width after its initial stretch, so UpdatePosition rebuilds the
				// width from this value each frame instead of from the previous frame's width.
				this.TexGroupLvlBgWidth = this.achiev_icon.get_H();
				this.achiev_icon.set_E( achieve_order );
				this.achiev_icon.set_G( XP.D(VQ.cte(22796)) );

				// The icon's offset from the name label is derived from the icon's width and
				// scale.
				this.achieve_icon_delta_pos = ZP.L( achieve_name_delta_pos, new ZP(
					XP.C(XP.C(this.achiev_icon.get_H(), this.achiev_icon.get_G()), XP.D(VQ.cte(22800))), XP.D(VQ.C(22804))
				) );

				this.achieve_text = world.Hud.C();
				this.achieve_text.set_L( font );
				this.achieve_text.set_L( txt );
				this.achieve_text.Q();
				// The unscaled text width is captured once, for the same rebuild-each-frame reason
				// as TexGroupLvlBgWidth.
				this.TextWidth = this.achieve_text.get_H();
				this.achieve_text.set_E( achieve_order + VQ.C(22808) );
				this.achieve_text.set_G( XP.D(VQ.cte(22812)) );

				// The text's x offset is derived from the scaled widths of the name label and the
				// text, and its y offset from a constant combined with the text scale.
				this.achieve_text_delta_pos = new ZP(
					XP.E(XP.C(XP.C(this.achiev_name.get_H(), this.achiev_name.get_G()), XP.D(VQ.cte(22816))), XP.C(XP.C(this.achieve_text.get_H(), this.achieve_text.get_G()), XP.D(VQ.cte(22820)))),
					XP.C(XP.C(XP.D(VQ.C(22824)), this.achieve_text.get_G()), Stage.FixNoStretch)
				);

				this.pos_x = start_position.cmr;
				this.start_pos_y = start_position.cms;
				this.target_pos_y = start_position.cms;

				// The appear timer is started before the constructor's Update call, so the popup
				// is already positioned and tinted with its slide running when it is created.
				AchievementAppearTimer.set_C( OM.bwq );
				Update( XP.D(VQ.cte(22828)) );
			}
			public bool IsFinished()
			{
				return DestroyTimer.D();
			}
			public void Destroy()
			{
				this.world.LabelPool.C( this.achiev_name );
				this.achiev_name = null;
				this.world.LabelPool.C( this.achiev_icon );
				this.achiev_icon = null;
				this.world.Hud.C( this.achieve_text );
				this.achieve_text = null;
			}
			protected void UpdatePosition( XP delta )
			{
				// This default applies once the appear timer has finished, and the drawn y is then
				// target_pos_y.
				XP progress = XP.D(VQ.C(22572));
				ZP current_draw_pos = new ZP( this.pos_x, this.target_pos_y );
				if ( !this.AchievementAppearTimer.D() )
				{
					XP speedFactor = XP.D(VQ.cte(22576));
					this.AchievementAppearTimer.E( delta, speedFactor );
					// Progress is built from the square of the timer value, so it does not change
					// linearly over the slide.
					progress = XP.F(XP.D(VQ.C(22580)), XP.C(this.AchievementAppearTimer.get_D(), this.AchievementAppearTimer.get_D()));
					XP current_y = CQ.F(this.start_pos_y, this.target_pos_y, progress);
					current_draw_pos = new ZP( this.pos_x, current_y );
				}

				// One slide value drives both the x offsets and the widths of the icon and the
				// text, while the name label keeps its fixed offset.
				XP slide = this.ActionTotalTimeSpentToHide.C( CurrentMovingTimer );
				this.achiev_name.set_D( ZP.L( current_draw_pos, achieve_name_delta_pos ) );
				this.achiev_icon.set_D( ZP.L( current_draw_pos, new ZP( XP.C(achieve_icon_delta_pos.cmr, slide), achieve_icon_delta_pos.cms ) ) );
				this.achiev_icon.set_H( XP.C(TexGroupLvlBgWidth, slide) );
				this.achieve_text.set_D( ZP.L( current_draw_pos, new ZP( XP.C(achieve_text_delta_pos.cmr, slide), achieve_text_delta_pos.cms ) ) );
				this.achieve_text.set_H( XP.C(TextWidth, slide) );
			}
			protected void UpdateTimers( XP delta )
			{
				this.CurrentMovingTimer.E( delta, XP.D(VQ.cte(22584)) );
				this.WaitForDestroyTimer.E( delta, XP.D(VQ.cte(22588)) );
				// DestroyTimer only advances once WaitForDestroyTimer reports done, and PushUp
				// arms that wait when the counter reaches zero; IsFinished watches DestroyTimer.
				if ( WaitForDestroyTimer.D() )
				{
					this.DestroyTimer.E( delta, XP.D(VQ.cte(22592)) );
				}
			}
			protected void UpdateAlpha( XP delta )
			{
				XP alpha = XP.C(this.ActionTotalTimeSpentToShine.C(CurrentMovingTimer), DestroyTimer.get_D());
				XP iconAlpha = XP.C(this.ActionTotalTimeByHideCount.C(CurrentMovingTimer), DestroyTimer.get_D());
				// Only popups with no pushes left fold the appear timer value into their alpha.
				if ( ShineRepeatCounter == 0 )
				{
					alpha = XP.C(alpha, this.AchievementAppearTimer.get_C());
					iconAlpha = XP.C(iconAlpha, this.AchievementAppearTimer.get_C());
				}
				// The name label uses the hide-count alpha, while the icon and the text share the
				// shine alpha.
				this.achiev_name.set_C( iconAlpha );
				this.achiev_name.set_G( this.ActionTotalTimeByScrollCount.C( CurrentMovingTimer ) );
				this.achiev_icon.set_C( alpha );
				this.achieve_text.set_C( alpha );
			}
			public void PushUp( XP delta )
			{
				// Once the counter is zero the popup ignores further pushes and stays where it is.
				if ( ShineRepeatCounter == 0 )
				{
					return;
				}
				this.target_pos_y = XP.F(this.target_pos_y, delta);
				// Recovers the currently drawn y from the text position minus its fixed y offset,
				// so the new slide begins from where the popup is now, even part-way through a
				// slide.
				this.start_pos_y = XP.F(this.achieve_text.get_D().cms, this.achieve_text_delta_pos.cms);
				// Restarts the appear timer so that UpdatePosition animates from start_pos_y to
				// the raised target.
				this.AchievementAppearTimer.set_C( OM.bwp );
				// The decrement and the zero check happen together, and reaching zero arms the
				// wait before destruction.
				if ( (ShineRepeatCounter = ShineRepeatCounter - VQ.C(22596)) == 0 )
				{
					this.WaitForDestroyTimer.set_C( OM.bwq );
				}
			}
			public void Update( XP delta )
			{
				// Timers run before position and alpha, so both of those read this frame's timer
				// values.
				UpdateTimers( delta );
				UpdatePosition( delta );
				UpdateAlpha( delta );
			}
		}
	}
}
