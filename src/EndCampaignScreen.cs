/*
 * Plays the end-of-campaign sequence: victory music, a background under a fade overlay, four story
 * texts typed out in turn, then a button that returns to the side's stage. Init fades in through a
 * LoadingTransition. Each Update calls CreateNextText, which adds the next text and a shadow copy
 * only after the previous text stops typing, and once all are shown builds the done button a
 * single time. Selecting it runs StartLoading, which shows loading text and a logo and fades out;
 * when that completes, OnLoadingTransitionDone changes stage. m_CurrText and
 * m_bMainMenuButtonShown carry progress between frames.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EndCampaignScreen : Stage
{
    public enum EState
    {
        eFirstText = 0,
        eSecondText = 1,
        eThirdText = 2,
        eFourthText = 3,
        eButton = 4,
        eLoading = 5,
        eTransition = 6,
        eDone = 7,
    }

	/// <summary>
	/// InitAssets binds each of these textures to an asset constant at the start of Init.
	/// </summary>
	public FastTexture m_texPureWhite;

	public FastTexture m_texLoading;

	public FastTexture m_texBattleTowersLogo;

	public FastTexture m_texBtnDone;

	public FastTexture m_texBackground;

	public AudioClip m_sndMenuClick;

	public AudioClip m_musicVictory;

	/// <summary>
	/// Drives the fade-in at Init and the fade-out after the done button; its OnDone leads to
	/// OnLoadingTransitionDone.
	/// </summary>
	protected LoadingTransition m_SceneTransition;

	protected Painter m_Painter;

	/// <summary>
	/// Second transition, used only for the done button; it starts receiving the stage's transition
	/// requests when that button is created.
	/// </summary>
	protected SceneTransition m_SS;

	protected LoadingLabel m_Loading;

	protected TextBG m_Background;

	private TextBG m_battleTowersLogo;

	protected SceneButton m_btnDone;

	/// <summary>
	/// Story texts and their shadow copies, kept in step: each call that adds a text also adds its
	/// shadow. Entries are never removed, so UpdateTexts keeps advancing every text shown so far.
	/// </summary>
	protected readonly List<VScrollingText> m_ScrollingWorldTexts1;

	protected readonly List<VScrollingText> m_ScrollingScreenTexts1;

	/// <summary>
	/// Index of the next entry of m_WorldTexts to show; once it reaches the array length,
	/// CreateNextText switches to building the done button.
	/// </summary>
	protected int m_CurrText;

	protected string[] m_WorldTexts;

	/// <summary>
	/// Y positions, one per text, read at m_CurrText; it needs at least as many entries as
	/// m_WorldTexts has.
	/// </summary>
	protected readonly V2[] m_Delays;

	protected CommonElements m_CommonElements;

	/// <summary>
	/// Set when the done button is created; it stops the button from being built twice and guards
	/// the stage change in OnLoadingTransitionDone.
	/// </summary>
	protected bool m_bMainMenuButtonShown;

	/// <summary>
	/// This stage's name for the shared state (Stage.GetSharedState): texts, side, next stage.
	/// </summary>
	protected SharedState StageInfo
	{
		get { return GetSharedState(); }
	}

    public EndCampaignScreen () : base ()
	{
		// Readonly members are built here; m_Delays holds the four TextOffsetY constants in order,
		// so entry 0 places the first text.
		this.m_ScrollingWorldTexts1 = new List<VScrollingText> ();
		this.m_ScrollingScreenTexts1 = new List<VScrollingText> ();
		V2[] array = new V2[4];
		array[0] = V2.FromFloat(Global.Consts.Stage.EndCampaignScreen.TextOffsetY1);
		array[1] = V2.FromFloat(Global.Consts.Stage.EndCampaignScreen.TextOffsetY2);
		array[2] = V2.FromFloat(Global.Consts.Stage.EndCampaignScreen.TextOffsetY3);
		array[3] = V2.FromFloat(Global.Consts.Stage.EndCampaignScreen.TextOffsetY4);
		this.m_Delays = array;
	}

	public void InitAssets ()
	{
		this.m_texBackground.Init (Global.Consts.Asset.backgrounds5Png);
		this.m_texBtnDone.Init (Global.Consts.Asset.upbuttonWhitePng);
		this.m_texLoading.Init (Global.Consts.Asset.generalFallbackStemForLoadingscreenroundPng);
		this.m_texPureWhite.Init (Global.Consts.Asset.backgrounds4Png);
        this.m_texBattleTowersLogo.Init(Global.Consts.Asset.generalMasterLogoPng);
    }

	public override void Init (Painter painter)
	{
		base.Init (painter);
		this.InitAssets ();
		// The four texts are read from the shared texts by key, in display order, and their count
		// sets how many texts CreateNextText shows.
		this.m_WorldTexts = new string[] {
				StageInfo.Texts.Get("EndCampaignScreen.FirstText"),
				StageInfo.Texts.Get("EndCampaignScreen.SecondText"),
				StageInfo.Texts.Get("EndCampaignScreen.ThirdText"),
				StageInfo.Texts.Get("EndCampaignScreen.FourthText")
	        };
		this.m_Painter = painter;
		this.m_CommonElements = SharedHelper.GetOrCreateShared<CommonElements> (Global.Consts.Shared.CommonElements, StageInfo.Side);
		SharedHelper.ExpectArgWithLogging (this.m_CommonElements);

		Game.MusicPlayer.clip = m_musicVictory;
		Game.MusicPlayer.Play ();

        this.m_SS = new SceneTransition(Game.Stylus, Game.SoundPlayer);

        this.m_Background = painter.Canvas.CreateSprite();
        this.m_Background.Background = m_texBackground;
        this.m_Background.AutoScaleFit();
        this.m_Background.ZIndex = Global.Consts.Stage.EndCampaignScreen.BackgroundZIndex;

        // Full-screen overlay whose alpha the LoadingTransition animates; Update copies that alpha
        // to the loading label and logo.
        Drawable fade = painter.Canvas.CreateOverlay();
        fade.AutoScaleFull();
        fade.Alpha = V2.FromFloat(Global.Consts.Stage.EndCampaignScreen.FadeAlpha);
        fade.ZIndex = Global.Consts.Stage.EndCampaignScreen.FadeZIndex;

        this.m_SceneTransition = new LoadingTransition(fade);
        this.m_SceneTransition.OnDone += OnLoadingTransitionDone;
        OnTransitionRequest += m_SceneTransition.OnTransitionRequest;
        // Starts the fade-in at once; if it reports completion before the done button exists, the
        // guard in OnLoadingTransitionDone does nothing.
        this.m_SceneTransition.In(StageInfo.Side, LoadingTransition.RI.FadeIn);
    }

    /// <summary>
    /// Finds the widest text, using the first out value of Dimensions scaled by FixX and TextScale,
    /// starting from the minimum width constant. If it exceeds ScreenWidth times ScreenWidthFactor,
    /// it returns that limit minus the widest, which is negative: a limit of 400 and a widest text
    /// of 450 give -50. Otherwise it returns the default X offset.
    /// </summary>
    protected V2 GetTextWidth ()
	{
		V2 maxWidth = V2.PerScreenUnitIPhone(Global.Consts.Stage.EndCampaignScreen.MinTextWidth);
		V2 textScale = V2.FromFloat(Global.Consts.Stage.EndCampaignScreen.TextScale);
		for (int i = 0; i < this.m_WorldTexts.Length; i++) {
			V2 r;
			V2 t;
			this.m_CommonElements.FontMain.Dimensions (out r, out t, this.m_WorldTexts [i]);
			maxWidth = FixMath.Max (maxWidth, V2.Fix (V2.Fix (r, Stage.FixX), textScale));
		}
		V2 offset = V2.PerScreenUnitIPhone(Global.Consts.Stage.EndCampaignScreen.DefaultTextOffsetX);
		V2 screenWidth = V2.FromFloat(Stage.ScreenWidth * Global.Consts.Stage.EndCampaignScreen.ScreenWidthFactor);
		if (V2.Greater (maxWidth, screenWidth)) {
			offset = V2.Sub (screenWidth, maxWidth);
		}
		return offset;
	}

	protected void CreateNextText ()
	{
        // Update calls this every frame, so returning while the newest text is still typing is
        // what makes the texts appear one at a time; it also holds back the done button until the
        // last text finishes.
        if (this.m_ScrollingWorldTexts1.Count != 0 && this.m_ScrollingWorldTexts1[this.m_ScrollingWorldTexts1.Count - 1].IsTyping())
            return;

        if (this.m_CurrText < this.m_WorldTexts.Length)
        {
            V2 textWidth = this.GetTextWidth();
            V2 lineDelay = V2.FromFloat(Global.Consts.Stage.EndCampaignScreen.TextLineDelay);
            bool isChaos = StageInfo.Side == ESide.Chaos;
            // Line spacing and colour follow the side: Chaos gets its own values, and any other
            // side gets the Order values.
            V2 lineOffset = V2.Fix(!isChaos ? Global.Consts.Story.TextWindow.NextLineOffsetY.Order : Global.Consts.Story.TextWindow.NextLineOffsetY.Chaos, Stage.FixY);
            Color textColour = !isChaos ? Global.Consts.UI.FontColour.StoryOrderText : Global.Consts.UI.FontColour.StoryChaosText;
            VScrollingText worldText = new VScrollingText(this.m_Painter, this.m_CommonElements.FontMain, lineOffset, textColour, lineDelay, Global.Consts.Stage.EndCampaignScreen.WorldTextLayer);
            string text = this.m_WorldTexts[this.m_CurrText];
            // X is the screen width over a divisor, and Y comes from m_Delays at this index, so
            // each text has its own row.
            Vec2 textPos = new Vec2(V2.PerScreenUnitIPhone(Stage.ScreenWidth / Global.Consts.Stage.EndCampaignScreen.TextScreenDivisor), V2.Fix(this.m_Delays[this.m_CurrText], Stage.FixY));
            // Texts past LastRegularTextIndex use the final-text delays instead of the defaults.
            if (this.m_CurrText > Global.Consts.Stage.EndCampaignScreen.LastRegularTextIndex)
            {
                worldText.Delays = Global.Consts.UI.EndGame.NextFinalTextDelays;
            }
            worldText.Add(text, textPos, textWidth);
            this.m_ScrollingWorldTexts1.Add(worldText);
            // The index advances before the shadow is built, since the shadow reuses text and
            // textPos rather than the index.
            this.m_CurrText += 1;
            Color shadowColour = new Color(Global.Consts.Stage.EndCampaignScreen.ShadowColourR, Global.Consts.Stage.EndCampaignScreen.ShadowColourG, Global.Consts.Stage.EndCampaignScreen.ShadowColourB, Global.Consts.Stage.EndCampaignScreen.ShadowColourA);
            // The shadow sits on its own layer, offset by the shadow constants, and copies the
            // world text's Delays so both type at the same pace.
            VScrollingText shadowText = new VScrollingText(this.m_Painter, this.m_CommonElements.FontMain, lineOffset, shadowColour, lineDelay, Global.Consts.Stage.EndCampaignScreen.ShadowTextLayer);
            Vec2 shadowPos = Vec2.Add(textPos, new Vec2(V2.Fix(V2.PerScreenUnitIPhone(Global.Consts.Stage.EndCampaignScreen.ShadowOffsetX), Stage.FixX), V2.Fix(V2.PerScreenUnitIPhone(Global.Consts.Stage.EndCampaignScreen.ShadowOffsetY), Stage.FixY)));
            shadowText.Delays = worldText.Delays;
            shadowText.Add(text, shadowPos, textWidth);
            this.m_ScrollingScreenTexts1.Add(shadowText);
        }
        else if (!this.m_bMainMenuButtonShown)
        {
            FastTexture[] emptyTextures = new FastTexture[1];
            emptyTextures[0] = this.m_CommonElements.m_texBtnEmpty[Global.Consts.Stage.EndCampaignScreen.DoneButtonEmptyTextureIndex];
            ImageButton doneButton = new ImageButton(this.m_Painter, this.m_texBtnDone, emptyTextures, this.m_CommonElements.FontMain, StageInfo.Side);
            doneButton.Text = StageInfo.Texts.Get(Global.Consts.Stage.EndCampaignScreen.TextReturnToTitle);
            doneButton.TextScale = V2.FromFloat(Global.Consts.Stage.EndCampaignScreen.DoneButtonTextScale);
            doneButton.ZIndex = Global.Consts.Stage.EndCampaignScreen.ButtonbackToMainMenuZindex;
            doneButton.Pos = new Vec2(V2.PerScreenUnitIPhone(Stage.ScreenWidth / Global.Consts.Stage.EndCampaignScreen.DoneButtonScreenDivisor), V2.Fix(V2.FromFloat(Global.Consts.Stage.EndCampaignScreen.DoneButtonOffsetY), Stage.FixY));
            this.m_btnDone = SceneButtons.Create(doneButton);
            // The up, down and select states are moved in Y by the same constant, and two states
            // get the pressed size.
            ButtonState at = this.m_btnDone.GetStable(SceneButton.EStableState.eUpFromDisabled);
            at.Pos = V2.Lazy(at.Pos, V2.Fix(V2.FromFloat(Global.Consts.Stage.EndCampaignScreen.DonButtonOffserty), Stage.FixY));
            ButtonState cbd = this.m_btnDone.GetStable(SceneButton.EStableState.eDownFromEnabled);
            cbd.Pos = V2.Lazy(cbd.Pos, V2.Fix(V2.FromFloat(Global.Consts.Stage.EndCampaignScreen.DonButtonOffserty), Stage.FixY));
            this.m_btnDone.GetStable(SceneButton.EStableState.eOnFromMouse).Size = V2.FromFloat(Global.Consts.Stage.EndCampaignScreen.DoneButtonPressedSize);
            ButtonState cbw = this.m_btnDone.GetStable(SceneButton.EStableState.eFromSelect);
            cbw.Pos = V2.Lazy(cbw.Pos, V2.Fix(V2.FromFloat(Global.Consts.Stage.EndCampaignScreen.DonButtonOffserty), Stage.FixY));
            this.m_btnDone.GetStable(SceneButton.EStableState.eToFromSelect).Size = V2.FromFloat(Global.Consts.Stage.EndCampaignScreen.DoneButtonPressedSize);
            // The button appears only after DelayBeforeFinalMainMenuButton, on a linear curve;
            // Init runs after these settings are in place.
            this.m_btnDone.Appear = SceneButton.EAppear.Delayed;
            this.m_btnDone.Delay = Global.Consts.UI.EndGame.DelayBeforeFinalMainMenuButton;
            this.m_btnDone.Anim.Curve = Curves.Linear;
            this.m_btnDone.Init();
            this.m_btnDone.OnSelect += this.Stage__OnInit;
            this.m_btnDone.ClickSound = this.m_sndMenuClick;
            this.m_SS.AddSceneElement(this.m_btnDone);
            // From here on, the stage's transition requests also reach m_SS, which animates the
            // button.
            OnTransitionRequest += this.m_SS.OnTransitionRequest;
            this.m_bMainMenuButtonShown = true;
        }
    }

    protected void UpdateTexts(V2 deltaTime)
    {
        foreach (VScrollingText worldText in this.m_ScrollingWorldTexts1)
        {
            worldText.Update(deltaTime);
        }
        foreach (VScrollingText shadowText in this.m_ScrollingScreenTexts1)
        {
            shadowText.Update(deltaTime);
        }
    }

    /// <summary>
    /// Begins the loading transition with the loading texture and fade time, creates the loading
    /// text and logo, then starts the fade-out; its completion reaches OnLoadingTransitionDone.
    /// </summary>
    protected void StartLoading ()
	{
        this.m_SceneTransition.Begin (this.m_Painter, m_texLoading, true, true, Global.Consts.Stage.EndCampaignScreen.LoadingFadeMillis);
		this.m_Loading = Global.Helper.CreateLoadingText (this.m_Painter, StageInfo.Texts, this.m_CommonElements.FontSmall, StageInfo.Side, V2.FromFloat (Global.Consts.Stage.EndCampaignScreen.LoadingTextWidth), Global.Consts.Stage.EndCampaignScreen.LoadingTextZIndex);
        this.m_battleTowersLogo = Global.Helper.CreateLoadingLogo(
            m_Painter,
            m_texBattleTowersLogo,
            V2.FromFloat(Global.Consts.Stage.EndCampaignScreen.BattleTowersLogoOffsetY),
            Global.Consts.Stage.EndCampaignScreen.BattleTowersLogoZIndex);
		this.m_SceneTransition.In (StageInfo.Side, LoadingTransition.RI.FadeOut);
	}
		
	protected void Stage__OnInit (object sender, EventArgs e)
	{
		this.StartLoading ();
	}

    protected void OnLoadingTransitionDone(object sender, EventArgs e)
    {
        // Acts only once the done button exists. It then records the next stage name, backs up the
        // shared state and switches to the prefix plus the current side.
        if (m_bMainMenuButtonShown)
        {
            StageInfo.NextStageName = Global.Consts.Stage.ChooseSide.StagePrefix + StageInfo.Side;
            Game.BackupSharedState();
            Game.ChangeStage(Global.Consts.Stage.ChooseSide.StagePrefix + StageInfo.Side);
        }
    }

    public override void Update(Painter painter, V2 deltaTime)
    {
        base.Update(painter, deltaTime);

        // The loading label and logo follow the overlay's alpha so they fade together; both stay
        // null until StartLoading.
        if (this.m_Loading != null)
        {
            this.m_Loading.Alpha = this.m_SceneTransition.Fade.Alpha;
        }

        if (this.m_battleTowersLogo != null) {
			this.m_battleTowersLogo.Alpha = this.m_SceneTransition.Fade.Alpha;
		}

		// New texts are created before the update pass, so a text added this frame is also
		// advanced this frame.
		this.CreateNextText ();
        this.UpdateTexts (deltaTime);
	}
}
