/*
 * A panel derived from XF that shows mission progress during a battle. The constructor hands panel
 * pictures and an XJ.WJ value cast from a constant to the base, assigns BtnLeft and BtnRight from
 * F, and sets the visible and hidden positions and the show and hide durations. It then runs cvc
 * and records which missions are active. The E override refreshes the progress bars only while
 * Visible, using the active list taken at construction.
 */
using System.Collections.Generic;

namespace A
{
    public sealed class CK : XF
    {
        private readonly Battle battle;
        /// <summary>
        /// missionCount and activeMissions are set once in SetActiveMissions; later changes in
        /// battle.MissionStatus don't reach them.
        /// </summary>
        private int missionCount;
        private List<bool> activeMissions;

        private readonly FastTexture[] progressPics;

        public CK(Battle world, MissionsPanelElements el,
            CommonElements commel, FastTexture tbarpage,
            int epage): 
            base(world, commel, el.m_texMissionsPanelPics, 
            tbarpage, (XJ.WJ)VQ.C(44884), epage)
        {
            battle = world;
            progressPics = el.m_texMissionProgressPics;

            BtnLeft = F((EMissionsPanelPic)VQ.C(44888),
				UQ.C(7642));
            BtnRight = F((EMissionsPanelPic)VQ.C(44892),
                UQ.C(33497));

            VisiblePanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(44896)),
                XP.C(XP.D(VQ.C(44900)), Stage.FixY));
            HiddenPanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(44904)),
                XP.C(XP.D(VQ.C(44908)), Stage.FixY));

            set_G(
                Global.Consts.Battle.Pause.PanelShowDuration);
            set_H(
                Global.Consts.Battle.Pause.PanelHideDuration);

            cvc();
            SetActiveMissions();
        }

        #region Private
        private void SetActiveMissions()
        {
            missionCount = battle.MissionStatus.C();
            activeMissions = new List<bool>(missionCount);
            for (int x = VQ.C(44852); x < missionCount;
                x += VQ.C(44860))
            {
                VJ mission = battle.MissionStatus.C(x);
                // A mission counts as active when its get_C() flag, taken as 0 or 1, equals a
                // constant.
                bool active = (mission.get_C() ? 1 : 0) == VQ.C(44856);
                activeMissions.Add(active);
            }
        }

        protected override void E()
        {
            if (Visible)
            { SetMissionsProgress(); }
        }

        private void SetMissionsProgress()
        {
            // Only missions marked active get a new bar picture; MissionBars.get_C() must hold at
            // least missionCount entries.
            for (int x = VQ.C(44864); x < missionCount; x += VQ.C(44868))
            {
                if (activeMissions[x])
                {
                    ZJ.YJ progress = battle.MissionStatus.cyj(x);
                    MissionBars.get_C()[x].set_L
						(GetMissionProgressBar(progress));
                    MissionBars.get_C()[x].N();
                }
            }
        }

        private FastTexture GetMissionProgressBar(ZJ.YJ value)
        {
            // ZJ.YJ.D, ZJ.YJ.E and any unlisted value share the default picture, so a new YJ
            // member falls back to it.
            ZJ.YJ val = value;
            switch (val)
            {
                case ZJ.YJ.C: return progressPics[VQ.C(44872)];
                case ZJ.YJ.F: return progressPics[VQ.C(44876)];
                case ZJ.YJ.D:
                case ZJ.YJ.E:
                default: return progressPics[VQ.C(44880)];
            }
        }
        #endregion

        /// <summary>
        /// Game's name for the menu's state: Shown while the panel is visible, Hidden otherwise.
        /// </summary>
        public EPauseMenuState State
        {
            get { return Visible ? EPauseMenuState.Shown : EPauseMenuState.Hidden; }
        }

        /// <summary>
        /// Game's name for pressing the menu's resume button: the button's click handlers run.
        /// </summary>
        public void ResumeBattle()
        {
            BtnRight.RaiseNotified();
        }
    }
}
