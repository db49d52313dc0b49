/*
 * Splash stage that shows a logo over black and leaves through a screen fader. In mode D it starts
 * transparent and fades. Otherwise it starts fully covered and counts load time already spent;
 * once the minimum display time passes, it fades with mode C and switches to that mode. The
 * fader's end event then, in mode C, records the time, saves, and changes level; in other modes it
 * loads the next level directly. A tap released early skips the wait and shortens the fade.
 */
using UnityEngine;
using A;

public class OSLogo : Stage {
  public enum PP {
    Init,
    FadeInCurrent,
    FadeOutCurrent,
    FadeInResult,
    FadeOutResult,
  }

  private SI siScreenFader = null;
  private bool bSplashScreenOfSomethingSeen = false;
  private TB tbOSLogo = null;
  private bool bMouseDown = false;

  public SI.RI m_type = SI.RI.C;
  public FastTexture m_texOSLogo ;

  private readonly XP xpMinimumScreenTime
    = Global.Consts.SplashScreenDelay;

  private XP xpSplashScreenTimer       = (XP)0;
  private XP xpNextFadeTime      = (XP)1;

  public override void Init(DataContainer data) {
    base.Init(data);

    m_texOSLogo.Init(Global.Addresses.TexOSLogo);

    // black background
    MB tbBackground = data.Gui.CreateOverlay();
    tbBackground.CreateNew();
    tbBackground.color        = Color.black;
    tbBackground.depth        = Global.Depths.Background;

    // osl
    tbOSLogo = data.Gui.CreateSprite();
    tbOSLogo.material         = m_texOSLogo;
    tbOSLogo.DoCache();
    tbOSLogo.Size             = ZP.D(new Vector2(Stage.ScreenWidth / 2, Stage.ScreenHeight / 2));
    tbOSLogo.depth            = Global.Depths.Default;

    MB sfBase = data.Gui.CreateOverlay();
    sfBase.CreateNew();
    sfBase.color              = Color.black;
    sfBase.depth              = Global.Depths.Fader;
    siScreenFader = new SI(sfBase);
    siScreenFader.FadeEnded += new System.EventHandler(FadeEnd);
    // Subscribed after base.Init has cleared old handlers, so the fader advances on every Update.
    this.OnUpdate += new System.EventHandler(siScreenFader.Update);

    if (m_type == SI.RI.D) {
      sfBase.alpha = (XP)0.0f;
      xpNextFadeTime = Global.Consts.Fade.FadeInTime.SplashScreen;
      siScreenFader.FadeTo(ESide.None, SI.RI.D, xpNextFadeTime);
    }
    else {
      sfBase.alpha = (XP)1.0f;
      bSplashScreenOfSomethingSeen = true;
      // Counts the seconds since the previous stage recorded its time in FadeEnd, so time spent
      // loading counts toward the minimum.
      xpSplashScreenTimer = (XP)Time.realtimeSinceStartup - GetSharedState().SecondsBeforeSplashScreen;
      xpNextFadeTime = Global.Consts.Fade.FadeOutTime.SplashScreen;
    }
  }

  private string nextStage {
    get {
      if (Application.loadedLevelName == Global.StageNames.IntroStage) {
        return Global.StageNames.PreviewStage;
      }

      return Global.Defines.IsBattleTowers1
        ? Global.StageNames.StartupStage
        : Global.StageNames.FontTuner;
    }
  }

  protected void FadeEnd(object sender, System.EventArgs e) {
    if (m_type == SI.RI.C) {
      // first fade end, means, we're at black !
      GetSharedState().SecondsBeforeSplashScreen = (XP)Time.realtimeSinceStartup;

      // The stored time lets the next splash stage count load time toward its own wait.
      GetSharedState().NextStageName = nextStage;
      this.Game.SaveState();
      this.Game.ChangeLevel(nextStage);
    }
    else {
      this.Game.LoadLevel(nextStage);
    }
  }

  public override void Update(DataContainer data, XP deltaTime) {
    base.Update(data, deltaTime);

    xpSplashScreenTimer = xpSplashScreenTimer + deltaTime;

    // Acts on release: the tap was down last frame and is up now.
    if (bMouseDown && !Game.Stylus.IsDown) {
      // Adding the full minimum pushes the timer past the threshold, so the fade starts this
      // frame.
      xpSplashScreenTimer = xpSplashScreenTimer + xpMinimumScreenTime;

      xpNextFadeTime =
        m_type != SI.RI.C
          ? Global.Consts.Fade.FadeOutTime.FastSplashScreen
          : Global.Consts.Fade.FadeInTime.FastSplashScreen;
      siScreenFader.FadeTo(xpNextFadeTime);
      bMouseDown = false;
    }
    else {
      bMouseDown = Game.Stylus.IsDown;
    }
    // bSplashScreenOfSomethingSeen is set to true in Init for types other than D, so this block
    // runs once for those types.
    if (bSplashScreenOfSomethingSeen) {
      if (xpSplashScreenTimer > xpMinimumScreenTime) {
        siScreenFader.Stop();
        siScreenFader.FadeTo(ESide.None, SI.RI.C, xpNextFadeTime);
        // Switching to C makes FadeEnd take the save-and-change-level branch.
        m_type = SI.RI.C;
        bSplashScreenOfSomethingSeen = false;
      }
    }
  }
}
