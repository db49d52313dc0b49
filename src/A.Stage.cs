/*
 * Base for a game screen (stage) run by StageSystem: the system sets Game, calls Init, then calls
 * Update each frame with a fixed-point delta, and calls Clear when switching away. Update raises
 * one multicast handler, fed by OnUpdate, OnTransitionRequest and FrameDrawn, and passes the delta
 * in an SP. The handler list is mirrored so that Init can detach every subscriber left from
 * earlier use. The static screen size and half-size scale factors are shared by all stages and
 * hold zero until InitResolution runs.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using A;

public abstract class Stage : MonoBehaviour {

  public sealed class SP : EventArgs {
    private XP xpDeltaTime;

    public SP(XP deltaTime) {
      this.DeltaTime = deltaTime;
    }

    public XP DeltaTime {
      get { return xpDeltaTime; }
      private set { xpDeltaTime = value; }
    }
  }

  private System.EventHandler onUpdate;
  /// <summary>
  /// Mirrors every handler added to onUpdate so ClearUpdateEvents can remove them one by one; a
  /// handler added twice appears twice.
  /// </summary>
  private readonly List<System.EventHandler> updateEvents = new List<System.EventHandler>();

  public event System.EventHandler OnUpdate {
    add {
      onUpdate += value;
      updateEvents.Add(value);
    }
    remove {
      onUpdate -= value;
      updateEvents.Remove(value);
    }
  }

  [System.Runtime.CompilerServices.SpecialName]
  public void add_G(System.EventHandler value) {
    OnUpdate += value;
  }

  /// <summary>
  /// Forwards to OnUpdate, so these handlers run on every Update and are dropped by Init like any
  /// other.
  /// </summary>
  public event System.EventHandler OnTransitionRequest {
    add { OnUpdate += value; }
    remove { OnUpdate -= value; }
  }

  /// <summary>
  /// EndGame's name for OnUpdate.
  /// </summary>
  public event System.EventHandler FrameDrawn {
    add { OnUpdate += value; }
    remove { OnUpdate -= value; }
  }

  public static XP FixX {
    get { return Stage.mxpFixX; }
    private set { Stage.mxpFixX = value; }
  }

  public static XP FixY {
    get { return Stage.mxpFixY; }
    private set { Stage.mxpFixY = value; }
  }

  public static XP FixNoStretch {
    get { return Stage.mxpFixNoStretch; }
    private set { Stage.mxpFixNoStretch = value; }
  }

  private static XP mxpFixX;
  private static XP mxpFixY;
  private static XP mxpFixNoStretch;

  public static int ScreenWidth {
    get { return Stage.miScreenWidth; }
    private set { Stage.miScreenWidth = value; }
  }

  public static int ScreenHeight {
    get { return Stage.miScreenHeight; }
    private set { Stage.miScreenHeight = value; }
  }

  private static int miScreenWidth;
  private static int miScreenHeight;

  public Game Game { get; set; }

  protected DataContainer GetWorldData() {
    return Game.World;
  }

  protected SharedState GetSharedState() {
    return Game.SharedState;
  }

  protected FQ GetWrappers() {
    return Game.Wrappers;
  }

  // BattlegroundsPanel's names: elements come from the world's pools (sprites from LabelPool,
  // text labels from Hud), buttons from ControlInfoBuilder; Side and MainServerCommunications are
  // the game's.
  public TB CreateSprite() {
    return Game.World.LabelPool.C();
  }

  public WB CreateText() {
    return Game.World.Hud.C();
  }

  public ControlInfo CreateButton(RenderElement entity) {
    return ControlInfoBuilder.C(entity);
  }

  public ESide Side {
    get { return Game.SharedState.Side; }
  }

  public MainServerCommunications MainServerCommunications {
    get { return Game.MainServerCommunications; }
  }

  public static void InitResolution() {
    ScreenWidth = Screen.width;
    ScreenHeight = Screen.height;
    // Half the screen size in each axis, e.g. a 1024x768 screen gives FixX 512 and FixY 384.
    FixX = (XP)(ScreenWidth / 2.0f);
    FixY = (XP)(ScreenHeight / 2.0f);
    FixNoStretch = CQ.D(FixX, FixY);
  }

  /// <summary>
  /// Game.Start calls InitResolution by this name.
  /// </summary>
  public static void ResetStaticData() {
    InitResolution();
  }

  public virtual void Init(DataContainer data) {
    // Runs first in every override that calls base, so handlers from an earlier run of this stage
    // are gone before the subclass subscribes its own.
    ClearUpdateEvents();
  }

  private void ClearUpdateEvents() {
    // Each pass removes updateEvents[0] through the remove accessor, which also deletes it from
    // the list, so the loop ends once the list is empty.
    while (updateEvents.Count > 0) {
      System.EventHandler ev = updateEvents[0];
      OnUpdate -= ev;
    }
  }

  public virtual void Update(DataContainer data, XP deltaTime) {
    // Raises every subscribed handler with this stage as sender and the frame delta in the SP.
    onUpdate.Notify(this, new SP(deltaTime));
  }

  public virtual void Clear(DataContainer data) {
  }

  public virtual void Draw(DataContainer data) {
  }

  public virtual void Release(DataContainer data) {
  }
}
