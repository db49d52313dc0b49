/*
 * Splash stage that shows logos and a loading image over black, then leaves through a screen
 * fader. The SplashScreen type fades in at start, connects to the server, and checks lifetime map
 * wins. On fade end it saves and changes to the side's map screen, or to the tutorial if that is
 * not completed. The GILogo type starts covered and fades out after the minimum time, counting
 * load time. In the tutorial level, fade end swaps the logos for a loading screen, and Update
 * loads the named stage one frame after that swap.
 */
using UnityEngine;
using A;

public class SplashScreen : Stage {
  public enum QP {
    Init,
    FadeInGILogo,
    FadeOutGILogo,
    FadeInOSLogo,
    FadeOutOSLogo,
    FadeInSplashScreen,
    FadeOutSplashScreen,
  }

  public enum RP {
    SplashScreen,
    GILogo,
  }

  protected SI siScreenFader = null;

  public RP m_type;
  public FastTexture m_texPureWhite;

  protected DataContainer gLocalData = null;

  public FastTexture m_texLoading;

  public FastTexture m_texSplashScreen;
  protected TB tbLoading = null;
  public string m_strStageName;
  public FastTexture m_texSplashScreenGILogo;
  public FastTexture m_texSplashScreenOSLogo;
  public FastTexture m_texBattleTowersLogo;
  protected TB tbOSLogo = null;
  protected TB tbGILogo = null;
  protected TB tbBattleTowersLogo = null;
  protected bool bTextureDone = false;
  protected bool bMouseDown = false;
  protected bool bSplashScreenOfSomethingSeen = false;

  protected XP xpMinimumScreenTime
    = Global.Consts.SplashScreenDelay;
  protected XP xpSplashScreenTimer       = (XP)0;
  protected XP xpNextFadeTime      = (XP)1;

  private CommonElements commonElements = null;

  protected void CreateTextures() {
    m_texSplashScreen.Init(Global.Addresses.TexSplashScreen);
    m_texSplashScreenGILogo.Init(Global.Addresses.TexSplashScreenGILogo);
    m_texSplashScreenOSLogo.Init(Global.Addresses.TexSplashScreenOSLogo);
    m_texBattleTowersLogo.Init(Global.Addresses.TexBattleTowersLogo);
  }

  public override void Init(DataContainer data) {
    base.Init(data);

    this.gLocalData = data;

    this.CreateTextures();

    // Looked up by name and side and kept across level loads; its small font is used for the
    // loading text on the tutorial path.
    commonElements = Shortcuts.FindObjectByName<CommonElements>(
      Names.World.CommonElements,
      GetSharedState().Side);

    Shortcuts.SetDontDestroyOnLoad(commonElements);

    tbLoading = GetWorldData().Gui.CreateSprite();
    tbLoading.material = m_texSplashScreen;
    tbLoading.SetCache();
    tbLoading.Size = new ZP((XP)(Stage.ScreenWidth * 0.66f), (XP)(Stage.ScreenHeight * 0.66f));
    tbLoading.depth = Global.Depths.Background;

    tbBattleTowersLogo = Global.Helper.CreateSplashLogo(data, m_texBattleTowersLogo, (XP)0.33f, Global.Depths.Default);

    tbGILogo = GetWorldData().Gui.CreateSprite();
    tbGILogo.material = m_texSplashScreenGILogo;
    // DoCache runs before Width and Height are read, and the size is then set to half of each.
    tbGILogo.DoCache();
    tbGILogo.depth = Global.Depths.Default;
    tbGILogo.Size = new ZP(tbGILogo.Width * (XP)0.5f, tbGILogo.Height * (XP)0.5f);

    tbOSLogo = GetWorldData().Gui.CreateSprite();
    tbOSLogo.material = m_texSplashScreenOSLogo;
    tbOSLogo.DoCache();
    tbOSLogo.depth = Global.Depths.Default;
    tbOSLogo.Size = new ZP((XP)Stage.ScreenWidth - tbOSLogo.Width * (XP)0.5f, tbOSLogo.Height * (XP)0.5f);

    MB sfBase = data.Gui.CreateOverlay();
    sfBase.CreateNew();
    sfBase.color = Color.black;
    sfBase.depth = Global.Depths.Fader;
    siScreenFader = new SI(sfBase);
    siScreenFader.FadeEnded += new System.EventHandler(FadeEnd);
    // Subscribed after base.Init has removed earlier handlers, so the fader advances on every
    // Update.
    this.OnUpdate += new System.EventHandler(siScreenFader.Update);
    if (m_type == RP.SplashScreen) {
      sfBase.alpha = (XP)0.0f;
      xpNextFadeTime = Global.Consts.Fade.FadeInTime.SplashScreen;
      siScreenFader.FadeTo(ESide.None, SI.RI.D, xpNextFadeTime);
    }
    else {
      sfBase.alpha = (XP)1.0f;
      bSplashScreenOfSomethingSeen = true;
      xpNextFadeTime = Global.Consts.Fade.FadeOutTime.SplashScreen;
      // Counts the seconds since the last splash recorded its time in FadeEnd, so load time counts
      // toward the minimum.
      xpSplashScreenTimer = (XP)Time.realtimeSinceStartup - GetSharedState().SecondsBeforeSplashScreen;
    }

    if (m_type == RP.SplashScreen) {
      this.Game.MainServerCommunications.InvokeConnectToServer();

      // Order and Chaos wins are summed, e.g. 4 and 3 give 7, for both the achievement check and
      // the unlock check.
      int iTotalWins = GetSharedState().WonOrderMaps + GetSharedState().WonChaosMaps;

      GetSharedState().CheckLifetimeMapsAchievement(iTotalWins);

      GetSharedState().CheckLifetimeMapsUnlock(iTotalWins);
    }
  }

  protected void FadeEnd(object sender, System.EventArgs e) {
    if (m_type == RP.SplashScreen) {
      // first fade end, means, we're at black !
      GetSharedState().SecondsBeforeSplashScreen = (XP)Time.realtimeSinceStartup;

      GetSharedState().NextStageName = m_strStageName;
      // The current side's name is appended to the prefix; the tutorial replaces this target until
      // it is completed.
      System.String targetStageName = "Screen_Map_Side_" + GetSharedState().Side;
      if (!GetSharedState().CompletedTutorial) {
        targetStageName = "Stage_Tutorial";
      }
      this.Game.SaveState();
      this.Game.ChangeLevel(targetStageName);
    }
    else if (Application.loadedLevelName == "Stage_Tutorial") {
      // Each logo is destroyed and its field cleared before the loading texture replaces the
      // background.
      GetWorldData().Gui.DestroyAndClearAsset(tbGILogo);
      tbGILogo = null;

      GetWorldData().Gui.DestroyAndClearAsset(tbOSLogo);
      tbOSLogo = null;

      GetWorldData().Gui.DestroyAndClearAsset(tbBattleTowersLogo);
      tbBattleTowersLogo = null;

      m_texLoading.Init(Global.Addresses.TexLoading);
      // Assigning m_texLoading here is what Update checks before it starts the final level load.
      tbLoading.material = m_texLoading;

      tbLoading.SetCache();

      tbLoading.alpha = (XP)1.0f;
      tbLoading.depth = Global.Depths.Background;

      siScreenFader.Stop();
      siScreenFader.FadeTo(ESide.None, SI.RI.C);

      Global.Helper.CreateLoadingText(
        gLocalData, this.GetSharedState().Texts,
        commonElements.FontSmall,
        ESide.None, (XP)(-0.8f), tbLoading.depth + 15);

      tbBattleTowersLogo = Global.Helper.CreateLoadingLogo(
        gLocalData, m_texBattleTowersLogo, (XP)(-0.55f),
        tbLoading.depth + 15);
    }
    else {
      this.Game.LoadLevel(m_strStageName);
    }
  }

  public override void Update(DataContainer data, XP deltaTime) {
    base.Update(data, deltaTime);
    xpSplashScreenTimer = xpSplashScreenTimer + deltaTime;

    if (bMouseDown && !Game.Stylus.IsDown) {
      bMouseDown = false;
      // Adding the full minimum pushes the timer past the threshold, so the fade starts this
      // frame.
      xpSplashScreenTimer = xpSplashScreenTimer + xpMinimumScreenTime;
      xpNextFadeTime =
        m_type != RP.SplashScreen
          ? Global.Consts.Fade.FadeOutTime.FastSplashScreen
          : Global.Consts.Fade.FadeInTime.FastSplashScreen;
      siScreenFader.FadeTo(xpNextFadeTime);
    }
    else {
      bMouseDown = Game.Stylus.IsDown;
    }
    // Once the loading texture is in place, the first frame only sets bTextureDone and the next
    // one calls LoadLevel, so at least one frame passes with the loading screen set.
    if (object.ReferenceEquals(tbLoading.material, m_texLoading)) {
      if (!bTextureDone) {
        bTextureDone = true;
      }
      else {
        this.Game.LoadLevel(m_strStageName);
      }
    }
    else if (bSplashScreenOfSomethingSeen) {
      if (xpSplashScreenTimer > xpMinimumScreenTime) {
        // Unlike OSLogo, m_type is kept here, so FadeEnd's branch still depends on the type and
        // the loaded level.
        siScreenFader.FadeTo(ESide.None, SI.RI.C, xpNextFadeTime);
        bSplashScreenOfSomethingSeen = false;
      }
    }
  }
}
