using System;
using UnityEngine;

namespace A
{
    /// <summary>
    /// Screen anchor for a label that follows one unit. GetScreenPosition is meaningful only while
    /// D() returns true.
    /// </summary>
    public class DF
    {
        protected Boolean zn;

        protected Battle zo;

        protected DC zp;

        protected W zq;

        protected AQ zr;

        protected XP zs;

        public DF(Battle battle, DC world, W unit, XP scale)
        {
            zo = battle;
            zp = world;
            zq = unit;
            zs = XP.D(CQ.dfs(scale));
        }

        public Battle GetBattle()
        {
            return zo;
        }

        public DC GetWorld()
        {
            return zp;
        }

        public W GetUnit()
        {
            return zq;
        }

        public AQ GetScreenPosition()
        {
            return zr;
        }

        public void set_D(AQ position)
        {
            zr = position;
        }

        public XP GetScale()
        {
            return zs;
        }

        public Boolean D()
        {
            return zn;
        }

        public XP E()
        {
            return XP.D(CQ.E(XP.C(Global.Consts.UI.ModelGUI.PixelsBetweenElements, Stage.FixNoStretch)));
        }

        public virtual void C(XP deltaTime)
        {
            // The label sits above the unit: its scaled height plus MetersAboveModel.
            XP height = XP.E(XP.C(zq.Height, zq.Depth), Global.Consts.UI.ModelGUI.MetersAboveModel);
            AQ worldPoint = AQ.U(zq.Position, new AQ(XP.D(VQ.C(13540)), XP.D(VQ.C(13544)), height));
            AQ? screenPoint = zp.Camera.L(worldPoint);
            // A null projection means the point can't be shown. zn goes false and zr keeps its
            // last value.
            zn = screenPoint != null;
            if (zn)
            {
                zr = AQ.C(AQ.D(screenPoint.Value));
                // Both screen coordinates go through CQ.E, the same step E() applies to the
                // spacing.
                zr.cmu = XP.D(CQ.E(zr.cmu));
                zr.cmv = XP.D(CQ.E(zr.cmv));
            }
        }
    }
}
