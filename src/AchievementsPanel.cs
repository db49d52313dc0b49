/*
 * Lays out one achievement group as a grid of buttons on a panel and keeps the grid updated. G
 * rebuilds the grid for a group and sets the title. F(stage, ...) must run before the panel is
 * shown without an anchor, because it creates the input handler that C calls. F(panel, offset)
 * makes the panel follow another panel instead of taking input. Each C call positions the panel,
 * runs base.C, updates the buttons and places the navigation strip below the panel.
 */
using A;

public class AchievementsPanel : BG
{
    public AchievementsPanel(Stage stage, CommonElements commonElements, AchievementsElements achievementsElements, int priority) : base(stage, commonElements, XP.C(XP.D(VQ.C(14224)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(14228)), Stage.FixNoStretch), UQ.C(3527), commonElements.m_texBtnX, priority) {
        CommonElements = commonElements;
        AchievementsElements = achievementsElements;
        VisiblePanelPos = F();
    }
    private QH m_achievementsPanelInputHandler;
    private BG m_customPanelAnchor;
    private ZP m_customPanelOffset;
    /// <summary>
    /// The panel owns these buttons: CleanupButtons calls C on each one and empties the list before
    /// G adds new ones.
    /// </summary>
    private readonly System.Collections.Generic.List<ND> m_achivementBtns = new System.Collections.Generic.List<ND>();
    private CommonElements m_commonElements;
    private AchievementsElements m_achievementsElements;
    private OD m_navigation;
    private EAchievmentGroup m_selectedGroup;
    public CommonElements CommonElements { get { return m_commonElements; } private set { m_commonElements = value; } }
    public AchievementsElements AchievementsElements { get { return m_achievementsElements; } private set { m_achievementsElements = value; } }
    public OD Navigation { get { return m_navigation; } private set { m_navigation = value; } }
    public EAchievmentGroup SelectedGroup { get { return m_selectedGroup; } private set { m_selectedGroup = value; } }
    public ZP F()
    {
        return new ZP(XP.D(Stage.ScreenWidth / VQ.C(14104)), XP.C(XP.D(VQ.C(14108)), Stage.FixY));
    }
    private void CleanupButtons()
    {
        foreach (ND btn in m_achivementBtns)
        {
            btn.C();
        }
        m_achivementBtns.Clear();
    }
    private void UpdateHeaderText(EAchievmentGroup group)
    {
        int groupIndex = Achievement.C(group);
        // The title key is built from the side, a separator and the group index plus a constant.
        string titleKey = string.Concat(SharedState.Side, UQ.C(9182), groupIndex + VQ.C(14112));
        set_F(SharedState.Texts.C(titleKey));
    }
    public void G(EAchievmentGroup group)
    {
        CleanupButtons();
        SelectedGroup = group;
        UpdateHeaderText(group);
        int achievementIndex = VQ.C(14116);
        System.Collections.Generic.List<Achievement> achievements = SharedState.Achievements.C(group);
        XP panelWidth = SpritePanelBackground.get_H();
        XP panelHeight = SpritePanelBackground.get_I();
        XP marginLeft = XP.D(VQ.cte(14120));
        XP marginRight = XP.D(VQ.cte(14124));
        XP marginTop = XP.D(VQ.cte(14128));
        XP marginBottom = XP.D(VQ.cte(14132));
        XP gapVertical = XP.D(VQ.cte(14136));
        XP gapHorizontal = XP.D(VQ.cte(14140));
        // Button size is derived from the panel size, margins and gaps, and stepX and stepY from
        // the button size plus the gap scaled by the panel size, so the grid rescales with the
        // background.
        XP buttonWidth = XP.D(XP.C(panelWidth, XP.F(XP.F(XP.F(XP.D(VQ.C(14144)), marginLeft), marginRight), gapHorizontal)), XP.D(VQ.C(14148)));
        XP buttonHeight = XP.D(XP.C(panelHeight, XP.F(XP.F(XP.F(XP.D(VQ.C(14152)), marginTop), marginBottom), XP.C(gapVertical, XP.D(VQ.C(14156))))), XP.D(VQ.C(14160)));
        XP stepY = XP.E(buttonHeight, XP.C(panelHeight, gapVertical));
        XP stepX = XP.E(buttonWidth, XP.C(panelWidth, gapHorizontal));
        ZP gridOrigin = new ZP(XP.E(XP.C(panelWidth, XP.F(marginLeft, XP.D(VQ.cte(14164)))), XP.C(buttonWidth, XP.D(VQ.cte(14168)))), XP.E(XP.C(panelHeight, XP.F(marginTop, XP.D(VQ.cte(14172)))), XP.C(buttonHeight, XP.D(VQ.cte(14176)))));
        int startingPriority = SpritePanelBackground.get_E() + VQ.C(14180);
        // The loop constants fix the grid size, so achievements beyond it get no button.
        for (int row = VQ.C(14184); row < VQ.C(14208); row += VQ.C(14204))
        {
            for (int column = VQ.C(14188); column <= VQ.C(14200); column += VQ.C(14196))
            {
                // Running out of achievements logs an error naming the group and returns
                // immediately, leaving a partial grid and skipping the Navigation update below.
                if (achievementIndex >= achievements.Count)
                {
                    UnityEngine.Debug.LogError(UQ.C(9217) + group);
                    return;
                }
                ZP btnPos = ZP.L(gridOrigin, new ZP(XP.C(XP.D(column), stepX), XP.C(XP.D(row), stepY)));
                ND achievementBtn = new ND();
                Achievement achievement = achievements[achievementIndex];
                achievementIndex += VQ.C(14192);
                achievementBtn.C(ahp, this, achievement, btnPos, buttonWidth, buttonHeight, startingPriority);
                m_achivementBtns.Add(achievementBtn);
            }
        }
        // Navigation exists only after F(stage, ...), so G may run before it and skip this step.
        if (Navigation != null)
        {
            Navigation.set_C(Achievement.C(group));
        }
    }
    public void F(Stage stage, AchievementsPanel prevPanel, AchievementsPanel nextPanel, FastTexture[] texGroups)
    {
        m_achievementsPanelInputHandler = new QH(stage.Game, this, prevPanel, nextPanel, stage.Game.Stylus);
        int startingPriority = SpritePanelBackground.get_E();
        Navigation = new OD(stage.Game.World, stage.Game.SharedState.Side, texGroups, startingPriority);
    }
    public void F(BG panel, ZP offset)
    {
        m_customPanelAnchor = panel;
        m_customPanelOffset = offset;
    }
    public override void C(XP deltaTime)
    {
        // An anchor takes priority: while one is set, the panel follows the anchor's get_F() plus
        // the offset, and its input handler is not run.
        if (m_customPanelAnchor != null)
        {
            set_F((BG.AG)VQ.C(14212));
            CustomPanelPos = ZP.L(m_customPanelAnchor.get_F(), m_customPanelOffset);
        }
        else if (Visible)
        {
            // This handler is null until F(stage, ...) runs; calling C on a visible, unanchored
            // panel before that throws a NullReferenceException.
            m_achievementsPanelInputHandler.C(deltaTime);
        }
        base.C(deltaTime);
        // The buttons update after base.C, so they work from the position the base update leaves.
        foreach (ND btn in m_achivementBtns)
        {
            btn.D();
        }
        if (Navigation != null)
        {
            Navigation.set_C(new ZP(XP.D(Stage.ScreenWidth / VQ.C(14216)), XP.E(get_F().cms, XP.C(XP.D(VQ.C(14220)), Stage.FixY))));
        }
    }
}
