using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rest of Battle: the fields and members Battle.cs uses but does
/// not declare, the set-up that creates each manager of the battle and joins them, and the
/// readable names the GUI, the tutorial, the battle intro and Game call Battle by.
/// </summary>
public partial class Battle
{
    // The building whose sell button is shown; AB() sets and clears it.
    protected A.IL cet;
    // The warrior soul the tutorial levels up (LeveledWarriorSoul).
    protected A.LL cfl;

    /// <summary>
    /// Set-up, first part (Init calls it before the GUI gets the world): loads the scene's element
    /// sets, creates the world managers, the God, the camera, projectiles, music, helpers and the
    /// GUI, and places the level objects of a single-player battle.
    /// </summary>
    protected void CreateBattle(A.DC world)
    {
        SharedState state = this.Game.SharedState;
        ESide side = state.Side;
        m_multiplayer = state.GameType == EGameType.Multiplayer;

        // Element sets are found by side and name as CampaignMap finds its own.
        m_commonElements = A.MD.C<CommonElements>("AssetBundles/CommonElements", side);
        A.MD.C(m_commonElements);
        m_missionElements = A.MD.C<MissionsPanelElements>("AssetBundles/MissionsPanelElements", side);
        A.MD.C(m_missionElements);
        m_achievementsElements = A.MD.C<AchievementsElements>("AssetBundles/AchievementsPanelElements", side);
        A.MD.C(m_achievementsElements);
        m_loginPanelElements = A.MD.C<LoginPanelElements>("AssetBundles/LoginPanelElements", side);
        A.MD.C(m_loginPanelElements);
        m_shopElements = A.MD.C<ShopElements>("AssetBundles/ShopElements", side);
        A.MD.C(m_shopElements);
        m_sharedElements = A.MD.C<SharedPanelsElements>("AssetBundles/SharedPanelsElements", side);
        A.MD.C(m_sharedElements);
        m_marketElements = A.MD.C<MarketplaceElements>("AssetBundles/MarketplaceElements", side);
        A.MD.C(m_marketElements);
        m_tutorialElements = A.MD.C<TutorialElements>("AssetBundles/TutorialElements", side);
        A.MD.C(m_tutorialElements);
        this.J();
        this.PreloadShaders();

        m_itemManager = state.ItemManager;
        m_gameResourcesCurrent = new A.FI();
        m_gameResourcesShown = new A.FI();

        this.CreateWorldManagers(world);
        // The flying souls (warriors taken into buildings and freed again) are the world's too.
        world.Souls = new A.WarriorParticles(this);
        m_god = new A.XI(this.Game, this, world);
        world.Scene = m_god;
        m_cameraSoul = m_god.GetSceneObjects().Target;
        m_projectilesManager = new A.HK(this);
        m_sceneRenderer = new A.HB(m_texProjectileTails);
        List<A.PJ> missionLists = side == ESide.Order ? state.OrderMissionLists : state.ChaosMissionLists;
        // Multiplayer, draft and survival map numbers lie past the lists: no missions (as XJ.cyi).
        m_missionStatus = new A.ZJ(state.MapNumber < missionLists.Count ? missionLists[state.MapNumber] : new A.PJ());
        m_lights.C(m_battleTime, side);
        // The tutorial and the battle intro darken the battlefield with highlight backgrounds.
        HasBattleIntro = !this.G() && state.GameType == EGameType.Campaign && state.MapNumber <= 2;
        bool highlights = this.G() || HasBattleIntro;
        if (highlights)
        {
            m_overlay.CreateBackgrounds(m_tutorialElements.m_tex2DTutorialHighlights);
        }

        m_overlay.LoadBackgrounds(world, m_lights, highlights, 800);
        this.GameplayMusic = new A.VI(this, base.gameObject, this.Game.MusicPlayer, m_musicNight, m_musicMorning, m_musicDay,
            m_musicEvening, m_musicPause);

        m_helper = new A.Q(world, this, m_commonElements.m_texContextHelp, m_sndContextHelpPopup, m_commonElements.FontSmall, 720);
        m_quickInfo = new A.NG(world, m_achievementsElements, string.Empty, m_commonElements.FontSmall, 730);
        m_storyManager = new A.VB(world, m_tutorialElements, m_commonElements.FontSmall, side, 700);

        this.InitMarketplaceItems();
        // A multiplayer battle places its level objects when the host's rules arrive (G(string)).
        if (!m_multiplayer)
        {
            this.SpawnLevelObjects();
            this.FocusCameraOnMainBuilding();
        }

        this.ApplyInitialSettings(world);

        m_relatedButtons = new A.UG(this.Game.Stylus, this.Game.SoundPlayer);
        m_battleGUI = new RD(this.Game, this, m_sndMenuClick, m_gameResourcesCurrent, m_relatedButtons);
    }

    /// <summary>
    /// Set-up, second part (Init calls it after the base stage, which drops every update handler
    /// added before): registers the per-frame handlers and the fade and achievement handlers, and
    /// creates what needs the GUI's marketplace: input (with its drag interaction), the multiplayer manager,
    /// auto-spawn, the tutorial or the battle intro.
    /// </summary>
    protected void JoinBattle(A.DC world)
    {
        SharedState state = this.Game.SharedState;
        this.add_G(new EventHandler(m_relatedButtons.Update));

        A.MB fadeOverlay = world.MarkerPool.C();
        fadeOverlay.R();
        fadeOverlay.set_E(820);
        m_fade = new A.SI(fadeOverlay);
        m_fade.add_C(new EventHandler(this.OnFadeFinished));
        this.add_G(new EventHandler(m_fade.C));
        state.Achievements.AchievementUnlocked += new EventHandler(this.OnAchievementUnlocked);

        A.EI marketplace = m_battleGUI.get_C();
        m_battleInput = new A.VH(this, world, m_relatedButtons, this.Game.Stylus, marketplace);
        if (!m_multiplayer)
        {
            this.UpdateMainBuildingLevelDisplay();
        }
        else
        {
            m_networkManager = new A.PO();
            m_networkManager.C(this, this.Game);
        }

        // The start panel (the GUI's countdown, built by its Setup), shown in every battle: in
        // multiplayer it waits for the connection and the players' step (Update); otherwise its
        // Play button resumes the battle, or the supercharged offer comes first (ddx).
        m_battleGUI.Countdown.D();

        m_autoSpawn = new AutoSpawn();
        m_autoSpawn.C(this);
        // The computer plays the other side of a single-player battle.
        if (!m_multiplayer)
        {
            m_ai.C(this, A.FJ.C(state.Side), state.Difficulty);
        }

        if (this.G())
        {
            m_tutorial = new Tutorial(this);
            m_tutorial.Initialize(world, 760, 761);
        }
        else if (HasBattleIntro)
        {
            m_battleIntro = new BattleIntro(this);
            m_battleIntro.Init(world, 760, 761);
        }
    }

    /// <summary>
    /// The stage is left: as CampaignMap and EndGame drop their static Twitter handlers in Clear,
    /// the GUI drops its own (GameplayGUI.Cleanup) and the battle its achievement handler. A
    /// multiplayer battle leaves its match on the action server.
    /// </summary>
    public override void Clear(A.DC world)
    {
        m_battleGUI.Cleanup(world);
        this.Game.SharedState.Achievements.AchievementUnlocked -= new EventHandler(this.OnAchievementUnlocked);
        if (m_multiplayer)
        {
            this.Game.ActionServer.Disconnect();
        }
        base.Clear(world);
    }

    /// <summary>
    /// Passed to the GUI's per-frame update; while it holds, a multiplayer battle that gets back in
    /// step is not resumed.
    /// </summary>
    public bool deb()
    {
        return m_reservedFlag;
    }

    /// <summary>
    /// Called once when a battle that is not the tutorial ends (G(FastTexture, FastTexture,
    /// AudioClip)). It does nothing.
    /// </summary>
    public void EB()
    {
    }

    /// <summary>
    /// The battle leaves tutorial mode (the tutorial's skip dialog).
    /// </summary>
    public void FinishTutorial()
    {
        m_tutorialCheckPending = false;
        m_isTutorial = false;
    }

    // Names the GUI, the tutorial, the battle intro and Game call Battle by.
    public bool IsTutorial() { return G(); }
    public bool IsPaused() { return dea(); }
    public bool IsGamePaused() { return dea(); }
    public bool IsGameOver() { return ddy(); }
    public bool IsAlreadyExitedGame() { return ddy(); }
    public void Pause() { S(); }
    public void Resume() { T(); }
    public void PauseGame() { U(); }
    public void ResumeGame() { V(); }
    public void Freeze() { U(); }
    public void Unfreeze() { V(); }
    public void Quit() { Z(); }
    public void SetGameSpeed(A.XP timeMult) { J(timeMult); }
    public void SetDayTime(EDayTime dayTime, A.XP progress) { G(dayTime, progress); }
    public void ApplySuperchargedOffer(EMarketplaceItem item) { ddz(item); }
    public void ToggleSpawn() { Q(); }
}
