/*
 * Builds the side-selection screen and turns a choice into a stage change. Init lays out a
 * background sprite, a titled box, Order and Chaos buttons and two pin icons. It wraps each button
 * and icon as a SceneButton with a click sound and registers it with one SceneTransition, which
 * also receives this stage's transition requests. Selecting Order or Chaos records that side and a
 * next-stage name in the shared state, backs the state up, then switches to the stage named by the
 * prefix plus the side.
 */
using System;
using UnityEngine;

public class ChooseSide : Stage
{
    public enum EElement
    {
        Background = 0,
        SideBox = 1,
        Order = 2,
        Chaos = 3,
        Pins = 4,
    }

    /// <summary>
    /// Init wraps each of these textures in a FastTexture with its own scale constant, so all six
    /// must be set before Init runs.
    /// </summary>
    public Texture2D Background;
    public Texture2D ChooseYourSideBox;
    public Texture2D ChooseOrder;
    public Texture2D ChooseChaos;
    public Texture2D PinOrder;
    public Texture2D PinChaos;

    /// <summary>
    /// Created in Init; it drives the four buttons, is fed by OnTransitionRequest and reports back
    /// through its OnDone event.
    /// </summary>
    private SceneTransition sceneTransition;

    public ChooseSide() : base()
    {
    }

    public override void Init(Painter painter)
    {
        base.Init(painter);

        // The common elements are fetched or created under the side stored in the game's shared
        // state; their FontMain labels the box and both buttons below.
        CommonElements commonElements = SharedHelper.GetOrCreateShared<CommonElements>(Global.Consts.Shared.CommonElements, Game.SharedState.Side);
        SharedHelper.ExpectArgWithLogging(commonElements);

        AudioClip sndMenuClick = AudioClip.Create("sndMenuClick", 1, 1, AudioSettings.outputSampleRate, false);

        TextBG mBackground_Root = painter.Canvas.CreateSprite();
        mBackground_Root.Background = new FastTexture(Background, Global.Consts.Stage.ChooseSide.BackgroundTextureScale);
        mBackground_Root.AutoScaleFull();
        mBackground_Root.ZIndex = Global.Consts.Stage.ChooseSide.TextBGBackgroundZIndex;

        ImageBox mChooseYourSideBox = new ImageBox(painter, new FastTexture(ChooseYourSideBox, Global.Consts.Stage.ChooseSide.ChooseYourSideBoxTextureScale), commonElements.FontMain);
        mChooseYourSideBox.Text = Global.Consts.Stage.ChooseSide.ChoosYourSideBoxText;
        mChooseYourSideBox.Width = V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.ChooseYouSideBoxWidth);
        mChooseYourSideBox.Height = V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.ChooseYouSideBoxHeight);
        mChooseYourSideBox.ZIndex = Global.Consts.Stage.ChooseSide.ChoosYourSideBoxZIndex;
        // X is a share of the screen width in iPhone units and Y goes through FixY; with a
        // ScreenWidth of 480 and a divisor of 2, for instance, X becomes PerScreenUnitIPhone(240).
        mChooseYourSideBox.Pos = new Vec2(V2.PerScreenUnitIPhone(Stage.ScreenWidth / Global.Consts.Stage.ChooseSide.BackgroundDivisor), V2.Fix(V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.BoxTopOffset), Stage.FixY));
        ImageBox ChooseOrderButton = new ImageBox(painter, new FastTexture(ChooseOrder, Global.Consts.Stage.ChooseSide.OrderTextureScale), commonElements.FontMain);
        ChooseOrderButton.Text = Game.SharedState.Texts.Get(Global.Consts.Iphegans.Order);
        // Unlike the box's size, the button widths and every offset below pass through FixX or
        // FixY after the iPhone unit conversion.
        ChooseOrderButton.Width = V2.Fix(V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.OrderBoxWidth), Stage.FixX);
        ChooseOrderButton.ZIndex = Global.Consts.Stage.ChooseSide.OrderInkBoxZIndex;
        ChooseOrderButton.Pos = new Vec2(V2.Fix(V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.OrderTextBoxOffsetX), Stage.FixX), V2.Fix(V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.InkTextBoxOffsetY), Stage.FixY));
        ImageBox ChooseChaosButton = new ImageBox(painter, new FastTexture(ChooseChaos, Global.Consts.Stage.ChooseSide.ChaosTextureScale), commonElements.FontMain);
        ChooseChaosButton.Text = Game.SharedState.Texts.Get(Global.Consts.Iphegans.Chaos);
        ChooseChaosButton.Width = V2.Fix(V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.ChaosBoxWidth), Stage.FixX);
        ChooseChaosButton.ZIndex = Global.Consts.Stage.ChooseSide.ChaosInkBoxZIndex;
        ChooseChaosButton.Pos = new Vec2(V2.Fix(V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.ChaosTextBoxOffsetX), Stage.FixX), V2.Fix(V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.ChaosInkTextBoxOffsetY), Stage.FixY));

        TextBG PinOrderIcon = Game.World.Canvas.CreateSprite();
        PinOrderIcon.Background = new FastTexture(PinOrder, Global.Consts.Stage.ChooseSide.PinOrderTextureScale);
        // Both pins use the same width and height constants and differ only in texture, position
        // and z-index.
        PinOrderIcon.Width = V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.PinIconWidth);
        PinOrderIcon.Height = V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.PinIconHeight);
        PinOrderIcon.Pos = new Vec2(V2.Fix(V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.PinOrderOffsetX), Stage.FixX), V2.Fix(V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.PinOrderOffsetY), Stage.FixY));
        PinOrderIcon.ZIndex = Global.Consts.Stage.ChooseSide.PinOrderElementsZIndex;

        TextBG PinChaosIcon = Game.World.Canvas.CreateSprite();
        PinChaosIcon.Background = new FastTexture(PinChaos, Global.Consts.Stage.ChooseSide.PinChaosTextureScale);
        PinChaosIcon.Width = V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.PinIconWidth);
        PinChaosIcon.Height = V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.PinIconHeight);
        PinChaosIcon.Pos = new Vec2(V2.Fix(V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.PinChaosOffsetX), Stage.FixX), V2.Fix(V2.PerScreenUnitIPhone(Global.Consts.Stage.ChooseSide.PinChaosOffsetY), Stage.FixY));
        PinChaosIcon.ZIndex = Global.Consts.Stage.ChooseSide.PinChaosElementsZIndex;

        sceneTransition = new SceneTransition(Game.Stylus, Game.SoundPlayer);
        // When the transition reports it is done, OnTransitionDone calls Transit on the same
        // object.
        sceneTransition.OnDone += OnTransitionDone;

        // Forwarding the stage's transition requests lets the SceneTransition drive every element
        // added to it below.
        OnTransitionRequest += sceneTransition.OnTransitionRequest;

        // Each visual is wrapped as a SceneButton, given the click sound and a select handler,
        // then added to the transition; the Order and Chaos handlers both end in
        // ChooseSide_Selected(ESide).
        SceneButton orderButton = SceneButtons.Create(ChooseOrderButton);
        orderButton.ClickSound = sndMenuClick;
        orderButton.OnSelect += ChooseSide_Selected;
        sceneTransition.AddSceneElement(orderButton);

        SceneButton chaosButton = SceneButtons.Create(ChooseChaosButton);
        chaosButton.ClickSound = sndMenuClick;
        chaosButton.OnSelect += ChooseSide_Selected_;
        sceneTransition.AddSceneElement(chaosButton);

        SceneButton pinOrderButton = SceneButtons.Create(PinOrderIcon);
        pinOrderButton.ClickSound = sndMenuClick;
        pinOrderButton.OnSelect += PinOrder_Selected;
        sceneTransition.AddSceneElement(pinOrderButton);

        SceneButton pinChaosButton = SceneButtons.Create(PinChaosIcon);
        pinChaosButton.ClickSound = sndMenuClick;
        pinChaosButton.OnSelect += PinChaos_Selected;
        sceneTransition.AddSceneElement(pinChaosButton);
    }

    /// <summary>
    /// This stage's name for the shared state (Stage.GetSharedState), as in EndCampaignScreen.
    /// </summary>
    protected SharedState StageInfo
    {
        get { return GetSharedState(); }
    }

    private void OnTransitionDone(object sender, EventArgs e)
    {
        sceneTransition.Transit();
    }

    /// <summary>
    /// Writes the side and next stage name into the shared state before BackupSharedState, so the
    /// backup already holds them when ChangeStage runs. The name is the prefix followed by the
    /// enum's name, so choosing Order gives the prefix plus Order.
    /// </summary>
    private void ChooseSide_Selected(ESide eSide)
    {
        StageInfo.Side = eSide;
        StageInfo.NextStageName = Global.Consts.Stage.ChooseSide.StagePrefix + eSide;

        Game.BackupSharedState();
        Game.ChangeStage(Global.Consts.Stage.ChooseSide.StagePrefix + eSide);
    }

    /// <summary>
    /// Select handler of the Order button; it maps the click to ESide.Order.
    /// </summary>
    private void ChooseSide_Selected(object sender, EventArgs e)
    {
        ChooseSide_Selected(ESide.Order);
    }

    /// <summary>
    /// Select handler of the Chaos button; it maps the click to ESide.Chaos.
    /// </summary>
    private void ChooseSide_Selected_(object sender, EventArgs e)
    {
        ChooseSide_Selected(ESide.Chaos);
    }

    private void PinOrder_Selected(object sender, EventArgs e)
    {
    }

    private void PinChaos_Selected(object sender, EventArgs e)
    {
    }
}
