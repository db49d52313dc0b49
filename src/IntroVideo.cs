using System.Collections;
using UnityEngine;
using A;

public class IntroVideo : Stage {
  public string strNextStageName;

  protected bool isFinished = false;
  protected P31Font fntNinePin = new P31Font();

  public IEnumerator LoadLogos() {
    #if UNITY_IPHONE || UNITY_ANDROID
    Handheld.PlayFullScreenMovie(
      "tony.mp4",
      Color.black,
      FullScreenMovieControlMode.CancelOnInput,
      FullScreenMovieScalingMode.Fill
      );
      #endif

    for (int iTimer = 0; iTimer < 2; iTimer++) {
      yield return new WaitForSeconds(1.0f);
    }

    Screen.orientation = ScreenOrientation.LandscapeLeft;
    Screen.autorotateToPortrait = false;
    Screen.autorotateToPortraitUpsideDown = false;
    Screen.autorotateToLandscapeLeft = true;
    Screen.autorotateToLandscapeRight = true;

    isFinished = true;
  }

  public void Start() {
    StartCoroutine(LoadLogos());
  }

  public override void Update(DataContainer data, XP deltaTime) {
    base.Update(data, deltaTime);

    if (isFinished) {
      Game.LoadLevel(strNextStageName);
    }
  }
}
