/*
 * Animates a text label, optionally paired with a resource icon, that travels from a start
 * position toward an offset end position while its alpha and scale change over a timed progress
 * value. The Show methods set the label up, Tick advances the progress, and Release hands the
 * label and icon back to their HUD pools. M relies on Display, Battle, FinishedList and Layer
 * being assigned before a Show call, and Tick expects a Show call to have created the label. N
 * keeps active and finished lists around a pool, ticks the active items and despawns the finished
 * ones on the next tick.
 */
using UnityEngine;

namespace A {
    public sealed class M {
        protected Battle m_battle;
        protected DC m_display;
        protected System.Collections.Generic.List<object> m_finished;
        protected AQ m_start, m_end;
        protected WB m_text;
        protected TB m_icon;
        protected int m_layer;
        protected OM m_progress = new OM();
        protected XP m_textScale = XP.D(VQ.cte(1112));

        public M() {}
        
        public Battle Battle { get { return m_battle; } set { m_battle=value; } }
        public DC Display { get { return m_display; } set { m_display=value; } }
        public System.Collections.Generic.List<object> FinishedList { get { return m_finished; } set { m_finished=value; } }
        public int Layer { get { return m_layer; } set { m_layer=value; } }
        
        /// <summary>
        /// Restarts progress and sets the end point from a fixed offset whose height is FlyHeight.
        /// The colour depends on whether the shared side is Order. The icon is cleared so that
        /// UpdatePosition centres the text alone.
        /// </summary>
        public void ShowText( AQ position, string text ) {
            m_progress.Value = OM.bwp;
            m_start=position;
            m_end=AQ.U( position, new AQ( XP.D(VQ.C(1012)), XP.D(VQ.C(1016)), Global.Consts.UI.FlyingResourcesText.FlyHeight ) );
            m_textScale = XP.D( VQ.cte(1020) );
            m_text=m_display.Hud.C();
            m_text.set_L(m_battle.CommonElements.FontSmall);
            // set_L is first given the font and then the string.
            m_text.set_L(text);
            m_text.Q();
            m_text.Order = m_layer;
            m_text.Colour = ( m_battle.Game.SharedState.Side != Faction.Order ? Global.Consts.UI.FontColour.LevelUpChaos : Global.Consts.UI.FontColour.LevelUpOrder );
            m_icon=null;
            UpdatePosition();
        }

        public void ShowAmount( AQ position, int amount ) {
            m_progress.Value = OM.bwp;
            m_start=position;
            m_end=AQ.U( position, new AQ( XP.D(VQ.C(1028)), XP.D(VQ.C(1032)), Global.Consts.UI.FlyingResourcesText.FlyHeight ) );
            string s=amount.ToString();
            // A zero amount is shown as a bare "0". Any other amount gets a prefix that depends on
            // the side.
            if( amount!=0 ) {
                if( m_battle.Game.SharedState.Side == Faction.Order ) s=UQ.C(3719)+s; else s=UQ.C(3722)+s;
            }
            m_textScale = XP.D( VQ.cte(1040) );
            m_text = m_display.Hud.C();
            m_text.set_L(m_battle.CommonElements.FontResources);
            m_text.set_L(s);
            m_text.Q();
            m_text.Scale = XP.D(VQ.cte(1044));
            m_text.Order=m_layer;
            m_text.Colour=Global.Consts.UI.FontColour.RageRes;
            m_icon=null;
            UpdatePosition();
        }
        
        public void ShowResource( AQ position, EBattleResource resource, int amount ) {
            // ShowAmount does the common setup, and the lines below overwrite its colour, scale
            // and text. Amounts up to the threshold get no prefix.
            ShowAmount(position,amount);
            m_text.Colour = ( m_battle.Game.SharedState.Side != Faction.Order ? Global.Consts.UI.FontColour.DefaultChaos : Global.Consts.UI.FontColour.DefaultOrder );
            m_text.Scale = XP.D(VQ.cte(1052));
            m_text.set_L(( amount<=VQ.C(1056) ? string.Empty : UQ.C(3722) ) + amount.ToString());

            m_icon = m_display.LabelPool.C();
            m_icon.set_L(m_battle.m_texAllResources[(int)resource]);
            m_icon.N();
            m_icon.Order = m_layer;
            m_icon.Scale = XP.D(VQ.cte(1060));

            // Faith and Rage replace the side-based colour set above. Other resources keep it.
            switch( resource ) {
            case EBattleResource.EBR_Faith:
                m_text.Colour = Global.Consts.UI.FontColour.FaithResForOrder;
                break;
            case EBattleResource.EBR_Rage:
                m_text.Colour = Global.Consts.UI.FontColour.RageRes;
                break;
            }

            UpdatePosition();
        }
        
        // Letter names: C(position, text) = ShowText, C(position, resource, amount) =
        // ShowResource.
        public void C( AQ position, string text ) {
            ShowText(position,text);
        }

        public void C( AQ position, EBattleResource resource, int amount ) {
            ShowResource(position,resource,amount);
        }

        /// <summary>
        /// Does nothing when there is no label, so a second call changes nothing. The icon is only
        /// returned while a label is still held.
        /// </summary>
        public void Release() {
            if( m_text != null ) {
                m_display.Hud.C( m_text );
                m_text=null;
                if( m_icon != null ) {
                    m_display.LabelPool.C( m_icon );
                    m_icon=null;
                }
                m_progress.Value = OM.bwq;
            }
        }
        
        /// <summary>
        /// Eases the progress through CQ.F, using the progress squared and a constant, then
        /// interpolates between start and end. The result is projected through the camera.
        /// </summary>
        protected void UpdatePosition() {
            XP t=CQ.F( m_progress.Value, XP.C(m_progress.Value,m_progress.Value), XP.D(VQ.cte(1068)) );
            AQ worldPos=AQ.C( m_start, m_end, t );
            System.Nullable<AQ> screenPos=m_display.Camera.L(worldPos);
            if( screenPos.HasValue ) {
                UnityEngine.Vector3 pos=AQ.D(screenPos.Value);
                if( m_icon != null ) {
                    // With an icon, the text and the icon are shifted apart horizontally around
                    // the projected x. Each shift is based on the other element's width times its
                    // scale.
                    m_text.Position = new ZP( XP.E( XP.D(pos.x), XP.D( XP.C( m_icon.Width, m_icon.Scale ), XP.D(VQ.C(1072)) ) ), XP.D(pos.y) );
                    m_icon.Position=new ZP( XP.F( XP.F( XP.D(pos.x), XP.D( XP.C( m_text.Width, m_text.Scale ), XP.D(VQ.C(1076)) ) ), XP.D( XP.C( m_icon.Width, m_icon.Scale ), XP.D(VQ.C(1080)) ) ), XP.D(pos.y) );
                }else{
                    m_text.Position=ZP.D(pos);
                }
            }else{
                m_text.Alpha = XP.D(VQ.cte(1084));
                if( m_icon != null ) {
                    m_icon.Alpha = XP.D(VQ.cte(1088));
                }
            }
        }

        public void Tick( XP deltaTime, XP fade ) {
            if( m_progress.D() ) return;
            m_progress.E(deltaTime,Global.Consts.UI.FlyingResourcesText.AnimationDuration);

            // A fixed alpha is used until the comparison of InvertedValue with FadeOutPercentage
            // switches it to a value derived from both. Either value is then multiplied by the
            // camera fade.
            XP alpha=XP.C( !XP.G(m_progress.InvertedValue, Global.Consts.UI.FlyingResourcesText.FadeOutPercentage)?XP.D(VQ.cte(1092)):XP.D(m_progress.InvertedValue, Global.Consts.UI.FlyingResourcesText.FadeOutPercentage), fade );
            XP scale=XP.D(VQ.cte(1096));
            // The bounce applies only in the part of the progress chosen by comparing against
            // ScaleBouncePercentage. It is computed on a separate OM built from the remapped
            // progress.
            if( XP.G( m_progress.Value, Global.Consts.UI.FlyingResourcesText.ScaleBouncePercentage ) ) {
                OM bounce=new OM(XP.D( m_progress.Value, Global.Consts.UI.FlyingResourcesText.ScaleBouncePercentage ) );
                scale=XP.E( bounce.Value, XP.C( bounce.InvertedValue, CQ.G( XP.C( XP.C( XP.F( XP.D(VQ.C(1100)), XP.C( bounce.InvertedValue, bounce.InvertedValue ) ), CQ.cnb ), XP.D(VQ.cte(1104)) ) ) ) );
            }

            m_text.Alpha = alpha;
            // The scale factor is squared and multiplied by the base scale chosen in the Show
            // method.
            m_text.Scale = XP.C( XP.C( scale, scale ), m_textScale );
            if( m_icon != null) {
                m_icon.Alpha = alpha;
                m_icon.Scale = XP.C( XP.C( scale, scale ), XP.D(VQ.cte(1108)) );
            }
            UpdatePosition();
            if( m_progress.D() ) m_finished.Add(this);
        }
    }

    public sealed class N {
        protected Battle m_battle;
        protected CB m_pool;
        protected System.Collections.Generic.List<object> m_active, m_finished;
        
        public N( Battle battle, int capacity, int layer ) {
            m_battle=battle;
            m_active=new System.Collections.Generic.List<object>(capacity);
            m_finished=new System.Collections.Generic.List<object>(capacity);
            // The finished list is passed to the pool constructor, and items report completion
            // into it.
            m_pool=new CB( battle, battle.Game.World, m_finished, capacity, layer );
        }
        
        protected void RemoveFinished() {
            // Despawn removes each item from m_active. This runs before m_active is enumerated,
            // because changing a List inside foreach throws.
            foreach( FlyingText text in m_finished ) {
                Despawn(text);
            }
            m_finished.Clear();
        }
        
        public FlyingText Spawn() {
            FlyingText text=m_pool.F();
            m_active.Add(text);
            return text;
        }
        
        // Same as Spawn.
        public FlyingText ctj() {
            return Spawn();
        }

        public void Despawn( FlyingText text ) {
            m_active.Remove(text);
            m_pool.G(text);
        }
        
        public void Reset() {
            m_pool.ctl();
        }

        public void Tick( XP deltaTime ) {
            // Items that finish during this tick are despawned at the start of the next one.
            RemoveFinished();
            XP fade=m_battle.Game.World.Camera.GUIAlpha;
            foreach( FlyingText text in m_active ) {
                text.Tick(deltaTime,fade);
            }
        }
    }
}
