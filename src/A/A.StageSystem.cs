/*
 * Owns the active Stage and swaps it. ChangeStage stores the request and switches at once only
 * when no stage is active; otherwise Update makes the switch after driving the current stage for
 * that frame. Each switch clears the old stage, reinitializes the game, and runs Init and then two
 * zero-delta Updates on the new one. Frame time builds up in fPlusTime, and the part passed to the
 * stage is subtracted so the remainder carries to the next frame.
 */
using UnityEngine;
using A;

namespace A {
  public sealed class StageSystem {
    private readonly Game game;
    private Stage stageNext;
    private bool bFirstFrame;

    private float fPlusTime = 0;

    public StageSystem(Game game) {
      bFirstFrame = true;

      this.game = game;
    }

    public Stage StageCurrent {
      get { return stageCurrent; }
      private set { stageCurrent = value; }
    }

    private Stage stageCurrent;

    public void ChangeStage(Stage stageNext) {
      this.stageNext = stageNext;

      // A pending side is applied before the next stage starts, so the stage already sees it in
      // Init.
      if (game.SharedState.NextSide != ESide.None) {
        game.SharedState.Side = game.SharedState.NextSide;
        game.SharedState.NextSide = ESide.None;
      }

      if (StageCurrent == null) {
        ChangeStageNext();
      }
    }

    public void End() {
      if (StageCurrent != null) {
        StageCurrent.Clear(game.World);
      }
    }

    private void ChangeStageNext() {
      End();

      StageCurrent = stageNext;
      stageNext = null;

      // Set before Init, which reaches the world and shared state through Game.
      StageCurrent.Game = game;

      game.Initialize();

      StageCurrent.Init(game.World);
      StageCurrent.Update(game.World, (XP)0.0f);
      StageCurrent.Update(game.World, (XP)0.0f);
      bFirstFrame = false;
    }

    public void Update() {
      // In 1/256 steps 0.0001 rounds to raw 0, and 0.02 rounds to raw 5 (about 0.0195).
      XP xpFPSTickTime = (XP)0.0001f;
      XP xpNextFrame = (XP)0.02f;

      float fDeltaTime = Time.deltaTime;
      if (bFirstFrame) {
        // The first frame uses a fixed 0.1 s instead of Unity's delta.
        fDeltaTime = 0.1f;
        bFirstFrame = false;
      }

      fPlusTime += fDeltaTime;
      XP xpDeltaTime = (XP)fPlusTime;
      xpDeltaTime = CQ.D(xpDeltaTime, xpNextFrame);
      
      if (StageCurrent != null && xpDeltaTime >= xpFPSTickTime) {
        // Only the amount handed to the stage is removed, so any rounding remainder stays for the
        // next frame.
        fPlusTime -= xpDeltaTime.ToFloat();
        StageCurrent.Update(game.World, xpDeltaTime);
      }

      if (stageNext != null) {
        // A request for the stage that is already current does not reinitialize it.
        if (stageNext != StageCurrent) {
          ChangeStageNext();
        }
      }
    }

    // Game calls the members above by these names (it calls the class StageManager).

    public void LoadStage(Stage stage) {
      ChangeStage(stage);
    }

    public void UpdateStages() {
      Update();
    }

    public void UnloadAllObjects() {
      End();
    }
  }
}
