/*
 * Builds and drives campaign-screen and tutorial UI pieces: a row of campaign buttons whose
 * vertical position follows a show/hide timer, a panel with a message and two choice buttons, the
 * tutorial's top and bottom strips with a skip button and progress bar, a shine effect on the shop
 * button, and a rectangular stylus area base class. Each class gets its sprites and labels from
 * world pools (LabelPool, MarkerPool, Hud) in its constructor and registers its buttons with a
 * button group. After that it expects a per-frame Update, or its C alias, which advances its
 * timers and then recomputes every position from current screen and sprite sizes. Layout is never
 * cached, so size or visibility changes show up on the next update. StylusArea instances share one
 * static active-area slot.
 */
using System;
using UnityEngine;

namespace A
{
  using fx = XP;
  
  /// <summary>
  /// Owns the change-side, multiplayer, achievements and options buttons, all kept in one
  /// RelatedButtons group so they are shown, hidden and laid out together.
  /// </summary>
  public sealed class CampaignButtons
  {
    /// <summary>
    /// Advanced in Update from AreVisible and the show/hide durations, then read in LayoutButtons
    /// to derive the row's vertical position.
    /// </summary>
    private readonly OM InterpolatorForButtonsShow = new OM(OM.bwq);
    
    /// <summary>
    /// Touched only in Update, where its D() runs every frame between advancing the timer and
    /// laying out the buttons.
    /// </summary>
    private readonly OJ m_buttonsFence = new OJ();
    
    /// <summary>
    /// Builds the four buttons in a fixed order and adds each to RelatedButtons after wrapping it
    /// with AE.C. Only the first two get per-frame vertical offsets in LayoutButtons, so the
    /// constructor sets their heights relative to ScreenHeight.
    /// </summary>
    public CampaignButtons(
      Stage a_stage,
      CommonElements a_commonElements,
      FastTexture a_btnChangeSide,
      FastTexture a_btnMultiplayer,
      FastTexture a_btnOptions,
      FastTexture a_btnAchievements,
      int a_guiSortingOrder)
    {
      // The group is created before any button so every button can be added to it as it is built.
      RelatedButtons = new UG(a_stage.Game.Stylus, a_stage.Game.SoundPlayer);
      // A click anywhere in the group goes to OnReferenceClicked, which calls back into the group.
      RelatedButtons.add_C((EventHandler) OnReferenceClicked);
      // The group's C handler is subscribed to the stage's G event, so the stage drives the group
      // from then on.
      a_stage.add_G((EventHandler) RelatedButtons.C);
      DC world = a_stage.Game.World;
      
      // The change-side button combines its own texture with the shared empty-button textures and
      // the current side from SharedState.
      I a_field = new I(world, a_btnChangeSide, a_commonElements.m_texBtnEmpty, a_commonElements.FontMain, a_stage.Game.SharedState.Side);
      a_field.set_E(a_guiSortingOrder);
      // Picks one of two text ids depending on whether the current side equals a constant, so the
      // label depends on the side the player is on.
      string a_text = (int) a_stage.Game.SharedState.Side != VQ.C(11080) ? UQ.C(8113) : UQ.C(8102);
      a_field.set_L(a_stage.Game.SharedState.Texts.C(a_text));
      a_field.set_L(XP.D(VQ.cte(11084)));
      // x is a constant scaled by Stage.FixX. y is derived from ScreenHeight together with the
      // button's own get_I(), so it adapts to the button's size.
      a_field.set_D(new ZP(fx.C(fx.D(VQ.C(11088)), Stage.FixX), fx.F(fx.D(Stage.ScreenHeight), fx.C(a_field.get_I(), fx.D(VQ.cte(11092))))));
      BtnChangeSide = AE.C((K) a_field);
      RelatedButtons.C(BtnChangeSide);
      
      // The multiplayer button gets its own array, filled by five assignments from m_texBtnEmpty,
      // in place of the array the change-side button receives whole.
      FastTexture[] textures = new FastTexture[VQ.C(11096)];
      textures[VQ.C(11100)] = a_commonElements.m_texBtnEmpty[VQ.C(11104)];
      textures[VQ.C(11108)] = a_commonElements.m_texBtnEmpty[VQ.C(11112)];
      textures[VQ.C(11116)] = a_commonElements.m_texBtnEmpty[VQ.C(11120)];
      textures[VQ.C(11124)] = a_commonElements.m_texBtnEmpty[VQ.C(11128)];
      textures[VQ.C(11132)] = a_commonElements.m_texBtnEmpty[VQ.C(11136)];
      
      a_field = new I(world, a_btnMultiplayer, textures, a_commonElements.FontMain, a_stage.Game.SharedState.Side);
      a_field.set_E(a_guiSortingOrder);
      a_field.set_L(a_stage.Game.SharedState.Texts.C(UQ.C(8124)));
      a_field.set_L(XP.D(VQ.cte(11140)));
      // Multiplying ScreenWidth by a constant makes x a fraction of screen width, not a
      // FixX-scaled offset like the other buttons.
      a_field.set_D(new ZP(XP.D(Stage.ScreenWidth * VQ.cte(11144)), fx.F(fx.D(Stage.ScreenHeight), fx.C(a_field.get_I(), fx.D(VQ.cte(11148))))));
      BtnMultiplayer = AE.C((K) a_field);
      RelatedButtons.C(BtnMultiplayer);
      
      TB button1 = world.LabelPool.C();
      button1.set_L(a_btnAchievements);
      button1.N();
      button1.set_E(a_guiSortingOrder);
      button1.set_D(new ZP(fx.C(fx.D(VQ.C(11152)), Stage.FixX), fx.C(fx.D(VQ.C(11156)), Stage.FixY)));
      BtnAchievements = AE.C((K) button1);
      RelatedButtons.C(BtnAchievements);
      
      TB button2 = world.LabelPool.C();
      button2.set_L(a_btnOptions);
      button2.N();
      button2.set_E(a_guiSortingOrder);
      button2.set_D(new ZP(fx.C(fx.D(VQ.C(11160)), Stage.FixX), fx.C(fx.D(VQ.C(11164)), Stage.FixY)));
      BtnOptions = AE.C((K) button2);
      RelatedButtons.C(BtnOptions);
    }
    
    public UG RelatedButtons { get; protected set; }
    
    public ZD BtnChangeSide { get; protected set; }
    
    public ZD BtnMultiplayer { get; protected set; }
    
    public ZD BtnAchievements { get; protected set; }
    
    public ZD BtnOptions { get; protected set; }
    
    /// <summary>
    /// The starting value comes from a constant. Update reads the current value every frame, so
    /// changing it later is enough.
    /// </summary>
    private bool m_areVisible = VQ.C(11076) != 0;
    
    public bool AreVisible {
      get {
        return m_areVisible;
      }
      // The group learns of the new visibility at once. The on-screen movement follows over the
      // next Update calls as the timer advances.
      set {
        m_areVisible = value;
        RelatedButtons.set_D(value);
      }
    }
    
    /// <summary>
    /// Shared click handler for every button in the group. It ignores sender and args and calls the
    /// group's C().
    /// </summary>
    protected void OnReferenceClicked(object sender, EventArgs e) {
      RelatedButtons.C();
    }
    
    /// <summary>
    /// Only y is recomputed. Each button keeps its current x, so the positions set in the
    /// constructor survive every layout.
    /// </summary>
    protected void LayoutButtons() {
      // The two ends of the movement are both measured from ScreenHeight with FixNoStretch-scaled
      // constants, so they keep their spacing from the bottom edge at any resolution.
      fx screenHeight = fx.E(fx.D(Stage.ScreenHeight), fx.C(fx.D(VQ.C(11052)), Stage.FixNoStretch));
      fx hiddenY = fx.F(fx.D(Stage.ScreenHeight), fx.C(fx.D(VQ.C(11056)), Stage.FixNoStretch));
      // progress is built from the timer's current D() value and constants, then used to pick y
      // between the two ends.
      fx progress = fx.F(fx.D(VQ.cte(11060)), CQ.E(InterpolatorForButtonsShow.get_D(), fx.D(VQ.cte(11064))));
      fx y = CQ.F(screenHeight, hiddenY, progress);
      foreach (ZD zd in RelatedButtons.get_C())
      {
        fx val = y;
        // The change-side button sits apart from the rest by a further FixNoStretch-scaled offset.
        if (zd == BtnChangeSide)
          val = fx.F(val, fx.C(fx.D(VQ.cte(11068)), Stage.FixNoStretch));
        // The multiplayer offset is skipped on Metro, WP8 and WebPlayer, so there it lines up with
        // the achievements and options buttons.
        if (!Platform.IsUnityMetro && !Platform.IsUnityWP8 && !Platform.IsUnityWebPlayer && zd == BtnMultiplayer)
          val = fx.F(val, fx.C(fx.D(VQ.cte(11072)), Stage.FixNoStretch));
        // cmr is the entity's current x, reused unchanged.
        zd.C(new ZP(zd.Entity.get_D().cmr, val));
      }
    }
    
    /// <summary>
    /// Order matters: the timer advances first so that LayoutButtons reads this frame's value, not
    /// last frame's.
    /// </summary>
    public void Update(fx a_deltaTimeSinceLevelLoad) {
      InterpolatorForButtonsShow.C(AreVisible, a_deltaTimeSinceLevelLoad, Global.Consts.Campaign.Buttons.ShowDuration, Global.Consts.Campaign.Buttons.HideDuration);
      m_buttonsFence.D();
      LayoutButtons();
    }
    
    // The campaign map's names: set_C = AreVisible, C = Update.
    
    [System.Runtime.CompilerServices.SpecialName]
    public void set_C(bool value) {
      AreVisible = value;
    }
    
    public void C(fx a_deltaTimeSinceLevelLoad) {
      Update(a_deltaTimeSinceLevelLoad);
    }
  }
  
  /// <summary>
  /// Panel from the BG base with a message text and two choice buttons, each with a text label. All
  /// are placed relative to the base's get_F() point on every update.
  /// </summary>
  public sealed class CampaignInfo : BG
  {
    private readonly TB mf_button1;
    private readonly TB mf_button2;
    private readonly WB mf_button1Label;
    private readonly WB mf_button2Label;
    private readonly R m_infoText;
    
    public CampaignInfo(
      Stage a_stage,
      CommonElements a_commonElements,
      fx a_backgroundWidth,
      fx a_backgroundHeight,
      FastTexture a_btnTexture,
      FastTexture a_texBackground,
      int a_guiSortingOrder,
      string a_description,
      string a_message,
      string a_texButton1,
      string a_texButton2)
      : base(a_stage, a_commonElements, a_backgroundWidth, a_backgroundHeight, a_description, a_texBackground, a_guiSortingOrder)
    {
      // The text box is the background size minus FixNoStretch-scaled margins, and it starts at
      // get_F() plus a scaled minimum offset.
      fx textWidth = fx.F(a_backgroundWidth, fx.C(fx.D(VQ.C(11192)), Stage.FixNoStretch));
      fx textHeight = fx.F(a_backgroundHeight, fx.C(fx.D(VQ.C(11196)), Stage.FixNoStretch));
      ZP a_minOffset = new ZP(fx.C(fx.D(VQ.C(11200)), Stage.FixNoStretch), fx.C(fx.D(VQ.C(11204)), Stage.FixNoStretch));
      // Sorting orders for the text, buttons and labels are all a_guiSortingOrder plus constants,
      // so their layering follows from those constants.
      m_infoText = new R(World, a_commonElements.FontSmall, fx.D(VQ.cte(11208)), a_guiSortingOrder + VQ.C(11212), (EHorizontalAlignment) VQ.C(11216));
      m_infoText.I(ZP.L(get_F(), a_minOffset), new ZP(textWidth, textHeight), a_message);
      m_infoText.H(Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
      m_infoText.set_J(fx.D(VQ.cte(11220)));
      mf_button1 = World.LabelPool.C();
      mf_button1.set_L(a_btnTexture);
      mf_button1.N();
      mf_button1.set_E(a_guiSortingOrder + VQ.C(11224));
      mf_button1.set_C(fx.D(VQ.cte(11228)));
      BtnChoice1 = AE.C((K) mf_button1);
      RelatedButtons.C(BtnChoice1);
      mf_button1Label = World.Hud.C();
      mf_button1Label.set_L(a_commonElements.FontMain);
      mf_button1Label.set_E(a_guiSortingOrder + VQ.C(11232));
      mf_button1Label.set_G(fx.D(VQ.cte(11236)));
      // Label colour depends on side: the Chaos title colour when the side differs from a
      // constant, the Order title colour otherwise.
      mf_button1Label.set_F((int) a_stage.Game.SharedState.Side != VQ.C(11240) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
      mf_button1Label.set_L(a_texButton1);
      mf_button1Label.Q();
      // Placed from the button entity's position at construction. Afterwards each label is paired
      // with its button through ahq.C.
      mf_button1Label.set_D(ZP.L(BtnChoice1.Entity.get_D(), new ZP(fx.D(VQ.C(11244)), fx.C(fx.D(VQ.C(11248)), Stage.FixNoStretch))));
      mf_button1Label.set_C(fx.D(VQ.C(11252)));
      mf_button2 = World.LabelPool.C();
      mf_button2.set_L(a_btnTexture);
      mf_button2.N();
      mf_button2.set_E(a_guiSortingOrder + VQ.C(11256));
      mf_button2.set_C(fx.D(VQ.cte(11260)));
      BtnChoice2 = AE.C((K) mf_button2);
      RelatedButtons.C(BtnChoice2);
      mf_button2Label = World.Hud.C();
      mf_button2Label.set_L(a_commonElements.FontMain);
      mf_button2Label.set_E(a_guiSortingOrder + VQ.C(11264));
      mf_button2Label.set_G(fx.D(VQ.cte(11268)));
      // Same side rule as the first label.
      mf_button2Label.set_F((int) a_stage.Game.SharedState.Side != VQ.C(11272) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
      mf_button2Label.set_L(a_texButton2);
      mf_button2Label.Q();
      mf_button2Label.set_D(ZP.L(BtnChoice2.Entity.get_D(), new ZP(fx.D(VQ.C(11276)), fx.C(fx.D(VQ.C(11280)), Stage.FixNoStretch))));
      mf_button2Label.set_C(fx.D(VQ.C(11284)));
      // Each label is handed to ahq.C together with its button, and Update calls ahq.D after the
      // buttons have moved.
      ahq.C((K) mf_button1Label, (K) mf_button1);
      ahq.C((K) mf_button2Label, (K) mf_button2);
    }
    
    public ZD BtnChoice1 { get; private set; }
    
    public ZD BtnChoice2 { get; private set; }
    
    /// <summary>The tutorial's name for Visibility (it calls this class TouchOverlay).</summary>
    public OM FadeTimer {
      get { return Visibility; }
    }
    
    /// <summary>
    /// Added to both button positions as x (cmr) and y (cms), so changing it moves both buttons in
    /// the same direction.
    /// </summary>
    private ZP mf_buttonsOffset = new ZP(fx.D(VQ.cte(11184)), fx.D(VQ.cte(11188)));
    
    /// <summary>
    /// Recomputed every update. Button positions come from the background sprite's get_H() and
    /// get_I() plus mf_buttonsOffset, so they follow the panel if its size changes. D() runs on
    /// each button right after it is moved.
    /// </summary>
    private void LayoutButtons() {
      m_infoText.set_I(get_F());
      BtnChoice1.C(ZP.L(get_F(), new ZP(fx.E(fx.D(fx.D(SpritePanelBackground.get_H()), fx.D(VQ.C(11168))), mf_buttonsOffset.cmr), fx.E(fx.D(SpritePanelBackground.get_I(), fx.D(VQ.C(11172))), mf_buttonsOffset.cms))));
      BtnChoice1.D();
      BtnChoice2.C(ZP.L(get_F(), new ZP(fx.F(fx.D(SpritePanelBackground.get_H(), fx.D(VQ.C(11176))), mf_buttonsOffset.cmr), fx.E(fx.D(SpritePanelBackground.get_I(), fx.D(VQ.C(11180))), mf_buttonsOffset.cms))));
      BtnChoice2.D();
    }
    
    /// <summary>
    /// The base update runs first, then layout, then ahq.D, so ahq.D sees the button positions set
    /// in this call.
    /// </summary>
    public override void C(fx a_deltaTimeSinceLevelLoad) {
      base.C(a_deltaTimeSinceLevelLoad);
      LayoutButtons();
      ahq.D();
    }
  }

  /// <summary>
  /// Tutorial overlay with a top and a bottom black strip, a skip button and a progress bar. It
  /// also watches stylus taps to decide when ApplyTimeMult runs.
  /// </summary>
  public sealed class CampaignTutorial
  {
    protected Battle m_battle;
    protected UG m_relatedButtons;
    protected MB m_topStripImage;
    protected MB m_bottomStripImage;
    
    /// <summary>
    /// Applied to the strips, skip button and progress text every update. It starts at
    /// CinematicStrips.Alpha and nothing in this class writes it later.
    /// </summary>
    public fx m_currentOpacity = Global.Consts.Tutorial.CinematicStrips.Alpha;
    
    /// <summary>
    /// Tap time and screen position pairs. The "this" pair holds the latest recorded press and the
    /// "last" pair the one before it, and a release is measured against the "last" pair.
    /// </summary>
    protected fx mf_lastDoubleTapElapsedTime = fx.D(VQ.cte(11368));
    
    protected UnityEngine.Vector2 mf_lastDoubleTapScreenPos = UnityEngine.Vector2.zero;
    
    protected fx mf_thisDoubleTapElapsedTime = fx.D(VQ.cte(11372));
    
    protected UnityEngine.Vector2 mf_thisDoubleTapScreenPos = UnityEngine.Vector2.zero;
    
    protected ZD m_skipBtn;
    protected bool m_isStartedStylusDown;
    
    protected OM mf_cinematicStripShowInterpolator = new OM();
    
    /// <summary>
    /// Gates the recording of a press. It is reassigned from constants right after recording and
    /// when a release fails the distance/time test.
    /// </summary>
    protected bool mf_isFirstDoubleTapMissedReset = VQ.C(11376) != 0;
    
    public CampaignTutorial(DC a_world, Battle a_battle, TutorialElements a_commonElements, int a_sortingOrder)
    {
      m_battle = a_battle;
      m_relatedButtons = new UG(a_battle.Game.Stylus, a_battle.Game.SoundPlayer);
      // The battle's G event drives this class's own group. The skip button itself goes into the
      // battle's RelatedButtons group instead.
      a_battle.add_G((EventHandler) m_relatedButtons.C);
      m_topStripImage = a_world.MarkerPool.C();
      m_topStripImage.set_H(fx.D(Stage.ScreenWidth));
      // Both strips are full screen width and ScreenHeight times StripToScreenHeightRatio tall.
      m_topStripImage.set_I(fx.C(fx.D(Stage.ScreenHeight), Global.Consts.Tutorial.CinematicStrips.StripToScreenHeightRatio));
      m_topStripImage.set_F(UnityEngine.Color.black);
      m_topStripImage.set_C(m_currentOpacity);
      m_topStripImage.set_E(a_sortingOrder);
      m_bottomStripImage = a_world.MarkerPool.C();
      m_bottomStripImage.set_H(fx.D(Stage.ScreenWidth));
      m_bottomStripImage.set_I(fx.C(fx.D(Stage.ScreenHeight), Global.Consts.Tutorial.CinematicStrips.StripToScreenHeightRatio));
      m_bottomStripImage.set_F(UnityEngine.Color.black);
      m_bottomStripImage.set_C(m_currentOpacity);
      m_bottomStripImage.set_E(a_sortingOrder);
      TB a_field = a_world.LabelPool.C();
      a_field.set_L(a_commonElements.m_texSkip);
      a_field.N();
      a_field.set_E(a_sortingOrder + VQ.C(11380));
      a_field.set_C(m_currentOpacity);
      m_skipBtn = AE.C((K) a_field);
      m_skipBtn.add_C((EventHandler) OnSkipClicked);
      m_battle.RelatedButtons.C(m_skipBtn);
      // The progress text uses the battle's small font and the same base sorting order as the
      // strips.
      m_progressText = new CampaignTutorial.ProgressText(a_world, m_battle.Game.SharedState.Texts, m_battle.CommonElements.FontSmall, a_sortingOrder);
    }
    
    public ZD SkipButton {
      get {
        return m_skipBtn;
      }
      set {
        m_skipBtn = value;
      }
    }
    
    private bool m_isSkipped;
    
    public bool IsSkipped {
      get {
        return m_isSkipped;
      }
      set {
        m_isSkipped = value;
      }
    }
    
    private bool m_isFastFwdPressed;
    
    public bool IsFastFwdPressed {
      get {
        return m_isFastFwdPressed;
      }
      set {
        m_isFastFwdPressed = value;
      }
    }
    
    private bool m_isFFOn;
    
    public bool IsFFOn {
      get {
        return m_isFFOn;
      }
      set {
        m_isFFOn = value;
      }
    }
    
    /// <summary>
    /// BattleGUI.K runs only when IsSkipped is already true. The battle's group is called in either
    /// case.
    /// </summary>
    protected void OnSkipClicked(object sender, EventArgs e) {
      if (IsSkipped)
        m_battle.BattleGUI.K();
      m_battle.RelatedButtons.C();
    }
    
    protected void OnFastFwdButtonClicked(object sender, EventArgs e) {
      // m_isFFOn becomes the result of comparing its own current value, as 0 or 1, with a
      // constant.
      m_isFFOn = (m_isFFOn ? 1 : 0) == VQ.C(11288);
      m_battle.RelatedButtons.C();
    }
    
    /// <summary>
    /// Calls battle.J only when a change is needed: FastFwdTimeMult when the press flag is set and
    /// the multiplier equals a constant, otherwise a constant value when it differs from one.
    /// </summary>
    protected void ApplyTimeMult() {
      if (m_isFastFwdPressed) {
        if (XP.IsEqual(m_battle.DebugTimeMult, XP.D(VQ.C(11292))))
          m_battle.J(Global.Consts.Tutorial.FastFwdTimeMult);
      } else if (XP.IsNotEqual(m_battle.DebugTimeMult, XP.D(VQ.C(11296))))
        m_battle.J(XP.D(VQ.C(11300)));
    }
    
    public void Update(fx a_deltaTimeSinceLevelLoad) {
      // Tap handling runs only while DebugTimeMult equals a constant.
      if (XP.IsEqual(m_battle.DebugTimeMult, XP.D(VQ.C(11304))))
      {
        // A press counts only while the tutorial's get_C().get_L() is false.
        if ((m_battle.Game.Stylus.IsDown && !m_battle.Tutorial.get_C().get_L()))
        {
          m_isStartedStylusDown = VQ.C(11308) != 0;
          if (mf_isFirstDoubleTapMissedReset)
          {
            fx x = fx.D(UnityEngine.Time.realtimeSinceStartup);
            // The previous press moves into the "last" pair before the new one is stored. Without
            // this shift the release would be compared with its own press.
            mf_lastDoubleTapElapsedTime = mf_thisDoubleTapElapsedTime;
            mf_lastDoubleTapScreenPos = mf_thisDoubleTapScreenPos;
            mf_thisDoubleTapElapsedTime = x;
            mf_thisDoubleTapScreenPos = new UnityEngine.Vector2((float) m_battle.Game.Stylus.PosX, (float) m_battle.Game.Stylus.PosY);
            mf_isFirstDoubleTapMissedReset = VQ.C(11312) != 0;
          }
        }
        else if (m_isStartedStylusDown)
        {
          fx now = fx.D(UnityEngine.Time.realtimeSinceStartup);
          fx elapsed = fx.F(now, mf_lastDoubleTapElapsedTime);
          // Distance in screen units between the release point and the previous recorded press.
          fx y = fx.D((new UnityEngine.Vector2((float) m_battle.Game.Stylus.PosX, (float) m_battle.Game.Stylus.PosY) - mf_lastDoubleTapScreenPos).magnitude);
          // Both the distance, against ActivationDistance scaled by FixNoStretch, and the time
          // since the previous press, against TimeBetweenTapsForReset, go through XP.G. Only when
          // both pass does ApplyTimeMult run.
          if (XP.G(y, XP.C(Global.Consts.UI.DoubleTap.ActivationDistance, Stage.FixNoStretch)) && XP.G(elapsed, Global.Consts.Battle.Camera.TimeBetweenTapsForReset))
            ApplyTimeMult();
          else
            mf_isFirstDoubleTapMissedReset = VQ.C(11316) != 0;
          // Cleared so that one release is handled only once.
          m_isStartedStylusDown = VQ.C(11320) != 0;
        }
      }
      // When skipped, the strip timer advances with ShowDuration, and with HideDuration otherwise.
      // Each step is guarded by the timer's own D() or dai() check.
      if (m_isSkipped)
      {
        if (m_isFFOn)
          ApplyTimeMult();
        if (!mf_cinematicStripShowInterpolator.D())
          mf_cinematicStripShowInterpolator.E(a_deltaTimeSinceLevelLoad, Global.Consts.Tutorial.CinematicStrips.ShowDuration);
      }
      else if (!mf_cinematicStripShowInterpolator.dai())
        mf_cinematicStripShowInterpolator.dam(a_deltaTimeSinceLevelLoad, Global.Consts.Tutorial.CinematicStrips.HideDuration);
      // The top strip's y is chosen between two values derived from its height, using the timer's
      // get_C().
      fx a_min = fx.D(fx.D(m_topStripImage.get_I()), fx.D(VQ.C(11324)));
      fx a_max = fx.D(m_topStripImage.get_I(), fx.D(VQ.C(11328)));
      m_topStripImage.set_D(new ZP(fx.D(Stage.ScreenWidth / VQ.C(11332)), CQ.F(a_min, a_max, mf_cinematicStripShowInterpolator.get_C())));
      // The bottom strip uses the same two steps, but measured from ScreenHeight, so it moves at
      // the bottom edge.
      fx a_min1 = fx.E(fx.D(Stage.ScreenHeight), fx.D(m_bottomStripImage.get_I(), fx.D(VQ.C(11336))));
      fx a_max1 = fx.F(fx.D(Stage.ScreenHeight), fx.D(m_bottomStripImage.get_I(), fx.D(VQ.C(11340))));
      m_bottomStripImage.set_D(new ZP(fx.D(Stage.ScreenWidth / VQ.C(11344)), CQ.F(a_min1, a_max1, mf_cinematicStripShowInterpolator.get_C())));
      // The skip button is placed relative to the top strip from a FixX-scaled constant and its
      // own width, so it moves with the strip.
      m_skipBtn.C(ZP.L(m_topStripImage.get_D(), new ZP(fx.F(fx.C(fx.D(VQ.cte(11348)), Stage.FixX), fx.D(m_skipBtn.Entity.get_H(), fx.D(VQ.C(11352)))), fx.D(VQ.C(11356)))));
      m_skipBtn.E(m_currentOpacity);
      m_bottomStripImage.set_C(m_currentOpacity);
      m_topStripImage.set_C(m_currentOpacity);
      // Progress is the tutorial's IdleTime combined with MechanicalTimeToComplete. It is set
      // before SetPosition because the fill position depends on the fill width.
      m_progressText.Progress = fx.D(m_battle.Tutorial.IdleTime, Global.Consts.Tutorial.MechanicalTimeToComplete);
      m_progressText.SetPosition(ZP.L(m_topStripImage.get_D(), new ZP(fx.C(fx.D(VQ.C(11360)), Stage.FixX), fx.D(VQ.C(11364)))));
      m_progressText.SetOpacity(m_currentOpacity);
    }
    
    private CampaignTutorial.ProgressText m_progressText;
    
    /// <summary>
    /// A text label over a white border rectangle with a black fill rectangle inside it. The fill's
    /// width follows Progress.
    /// </summary>
    public sealed class ProgressText
    {
      private readonly WB mf_labelProgress;
      private readonly MB mf_progressBarBorders;
      private readonly MB mf_progressBarFull;
      private readonly fx mf_borderWidth;
      private readonly fx mf_fullWidth;

      public ProgressText(DC a_world, UM a_texts, TO a_font, int a_sortingOrder)
      {
        mf_borderWidth = Global.Consts.Tutorial.CinematicStrips.ProgressBarBorderSize;
        mf_labelProgress = a_world.Hud.C();
        mf_labelProgress.set_L(a_font);
        mf_labelProgress.set_F(Color.white);
        mf_labelProgress.set_E(a_sortingOrder + VQ.C(11416));
        mf_labelProgress.set_G(fx.D(VQ.cte(11420)));
        mf_labelProgress.set_L(a_texts.C(UQ.C(8147)));
        mf_labelProgress.P();
        mf_progressBarBorders = a_world.MarkerPool.C();
        mf_progressBarBorders.set_H(fx.C(fx.D(VQ.C(11424)), Stage.FixNoStretch));
        mf_progressBarBorders.set_I(fx.C(fx.D(VQ.C(11428)), Stage.FixNoStretch));
        mf_progressBarBorders.set_F(Color.white);
        mf_progressBarBorders.set_E(a_sortingOrder + VQ.C(11432));
        mf_progressBarFull = a_world.MarkerPool.C();
        // The fill's full width is the border width less a FixNoStretch-scaled multiple of the
        // border size, leaving a frame on both sides.
        mf_fullWidth = fx.F(mf_progressBarBorders.get_H(), fx.C(fx.C(mf_borderWidth, fx.D(VQ.C(11436))), Stage.FixNoStretch));
        mf_progressBarFull.set_H(mf_fullWidth);
        mf_progressBarFull.set_I(fx.F(mf_progressBarBorders.get_I(), fx.C(fx.C(mf_borderWidth, fx.D(VQ.C(11440))), Stage.FixNoStretch)));
        mf_progressBarFull.set_F(Color.black);
        mf_progressBarFull.set_E(a_sortingOrder + VQ.C(11444));
      }

      private fx m_progress;
      
      public fx Progress {
        get {
          return m_progress;
        }
        set {
          // The fill width is recomputed only when the incoming value differs from the stored one.
          // The stored value is CQ.dft(value), not value itself.
          if (fx.IsNotEqual(m_progress, value))
          {
            m_progress = CQ.dft(value);
            // The width is derived from mf_fullWidth and the stored progress.
            mf_progressBarFull.set_H(fx.F(mf_fullWidth, fx.D(mf_fullWidth, fx.D(fx.D(VQ.C(11384)), m_progress))));
          }
        }
      }
      
      public void SetOpacity(fx a_opacity) {
        mf_labelProgress.set_C(a_opacity);
        mf_progressBarBorders.set_C(a_opacity);
        mf_progressBarFull.set_C(a_opacity);
      }
      
      public void SetPosition(ZP a_position) {
        // The label and border are placed from a_position and the border's height. The fill is
        // then placed from the border's new position.
        mf_labelProgress.set_D(ZP.L(a_position, new ZP(fx.D(VQ.C(11388)), fx.D(fx.D(mf_progressBarBorders.get_I()), fx.D(VQ.C(11392))))));
        mf_progressBarBorders.set_D(ZP.L(a_position, new ZP(fx.D(VQ.C(11396)), fx.D(mf_progressBarBorders.get_I(), fx.D(VQ.C(11400))))));
        // Both widths are multiplied by their scale (get_G()), so the fill offset stays correct
        // when the sprites are scaled.
        fx a1 = fx.C(mf_progressBarBorders.get_H(), mf_progressBarBorders.get_G());
        fx a2 = fx.C(mf_progressBarFull.get_H(), mf_progressBarFull.get_G());
        mf_progressBarFull.set_D(ZP.L(mf_progressBarBorders.get_D(), new ZP(fx.F(fx.F(fx.D(a1, fx.D(VQ.C(11404))), mf_borderWidth), fx.D(a2, fx.D(VQ.C(11408)))), fx.D(VQ.C(11412)))));
      }
    }
  }

  /// <summary>
  /// Draws a shine on the shop button. A looping animation timer over TotalAnimationTime is turned
  /// into a shine phase measured in ShiningTime units, and the shine is visible only during part of
  /// that phase.
  /// </summary>
  public sealed class ShopButtonShining
  {
    private readonly OM m_animationInterpolator = new OM();
    private readonly OM m_shiningInterpolator = new OM();
    private readonly XP m_totalAnimationTime = Global.Consts.Campaign.ShopButton.Shining.TotalAnimationTime;
    private readonly XP m_shiningTime = Global.Consts.Campaign.ShopButton.Shining.ShiningTime;
    private readonly XP m_angle = Global.Consts.Campaign.ShopButton.Shining.Angle;
    private readonly XP m_radiusMult = Global.Consts.Campaign.ShopButton.Shining.RadiusMult;
    private readonly TB m_shiningImage;
    
    public ShopButtonShining(DC a_world, FastTexture a_shiningTexture, int a_shiningSortingOrder)
    {
      // Starts the loop at a random point, so separate instances do not shine in step.
      m_animationInterpolator.set_C(XP.D(UnityEngine.Random.value));
      m_shiningImage = a_world.LabelPool.C();
      m_shiningImage.set_L(a_shiningTexture);
      m_shiningImage.set_E(a_shiningSortingOrder);
      m_shiningImage.N();
      TB tb = m_shiningImage;
      tb.set_I(fx.C(tb.get_I(), fx.D(VQ.cte(11472))));
    }
    
    public fx CurrentScale { get; private set; }

    /// <summary>
    /// The name the currency bar (ME) calls Update by.
    /// </summary>
    public void C(fx a_deltaTimeSinceLevelLoad, ZP a_position, fx a_resolutionScale) {
      Update(a_deltaTimeSinceLevelLoad, a_position, a_resolutionScale);
    }

    /// <summary>
    /// Each call advances the loop by dal, converts its value to elapsed time and divides by
    /// m_shiningTime to get x. x past ShiningTime falls outside the range checked below.
    /// </summary>
    public void Update(fx a_deltaTimeSinceLevelLoad, ZP a_position, fx a_resolutionScale) {
      m_animationInterpolator.dal(a_deltaTimeSinceLevelLoad, m_totalAnimationTime);
      m_shiningInterpolator.set_C(XP.D(XP.C(m_animationInterpolator.get_C(), m_totalAnimationTime), m_shiningTime));
      fx x = m_shiningInterpolator.get_C();
      // Outside the accepted range of x the image is only set to a constant opacity, and
      // CurrentScale keeps its last value.
      if (fx.H(x, fx.D(VQ.cte(11448))) && XP.G(x, XP.D(VQ.cte(11452))))
      {
        // radius and CurrentScale are both derived from x through CQ.H with CQ.cnb.
        fx radius = CQ.H(fx.C(fx.E(fx.D(VQ.C(11456)), x), CQ.cnb));
        CurrentScale = CQ.H(fx.C(XP.C(radius, CQ.cnb), XP.D(VQ.cte(11460))));
        // The offset direction comes from m_angle and is then scaled by resolution, radius and
        // RadiusMult before it is added to a_position.
        ZP zp = new ZP(CQ.G(m_angle), fx.D(CQ.H(m_angle)));
        zp = ZP.J(zp, a_resolutionScale);
        zp = ZP.J(zp, radius);
        zp = ZP.J(zp, m_radiusMult);
        m_shiningImage.set_D(ZP.L(a_position, zp));
        m_shiningImage.set_J(m_angle);
        m_shiningImage.set_G(CurrentScale);
        m_shiningImage.set_C(XP.D(VQ.cte(11464)));
      }
      else
        m_shiningImage.set_C(fx.D(VQ.cte(11468)));
    }
  }

  /// <summary>
  /// Rectangle bound to the game's stylus. A static slot lets only one instance at a time be the
  /// active area.
  /// </summary>
  public class StylusArea
  {
    private static StylusArea s_activeArea;
    protected readonly ML m_stylus;
    private readonly LB m_area;
    private bool m_isEnabled = VQ.C(11480) != 0;
    protected StylusArea.EState m_state;
    
    /// <summary>
    /// a_centerPos, a_width and a_height define the LB rectangle that Contains tests against.
    /// </summary>
    protected StylusArea(Game a_game, ZP a_centerPos, fx a_width, fx a_height, int a_tapIDMask)
    {
      m_stylus = a_game.Stylus;
      m_area = new LB(a_centerPos, a_width, a_height);
    }
    
    public ZP CenterPos {
      get {
        return m_area.CenterPos;
      }
      set {
        m_area.CenterPos = value;
      }
    }

    public fx Width {
      get {
        return m_area.Width;
      }
      // Unlike Height, changing Width calls no hook.
      protected set {
        m_area.Width = value;
      }
    }
    
    public fx Height {
      get {
        return m_area.Height;
      }
      // Subclasses react to height changes by overriding OnHeightChanged.
      set {
        m_area.Height = value;
        OnHeightChanged();
      }
    }
    
    protected bool IsActive {
      get {
        return s_activeArea == this;
      }
    }

    public bool IsEnabled {
      get {
        return m_isEnabled;
      }
      // Disabling gives up the shared active slot if held and resets the state to a constant
      // value.
      set {
        m_isEnabled = value;
        if (!m_isEnabled)
        {
          if (s_activeArea == this)
            s_activeArea = null;
          m_state = (StylusArea.EState) VQ.C(11476);
        }
      }
    }
    
    protected virtual void OnHeightChanged() {
    }
    
    /// <summary>
    /// Does nothing while disabled. A covering area takes the slot only if it is free, so the first
    /// area to claim it keeps it.
    /// </summary>
    protected void UpdateCover() {
      if (IsEnabled)
      {
        bool a_isCovered = Contains(m_stylus.get_C());
        if (a_isCovered)
        {
          if (s_activeArea == null)
            s_activeArea = this;
        }
        else if (s_activeArea == this && m_state == StylusArea.EState.Idle)
          s_activeArea = null;
      }
    }
    
    private bool Contains(ZP a_position) {
      // Both coordinates go through XP.C before the rectangle test.
      return m_area.C(XP.C(a_position.cmr), XP.C(a_position.cms));
    }
    
    protected enum EState
    {
      Idle,
      Pressed,
      Dragged,
    }
  }
}
