/*
 * Runs a scripted tutorial battle as a step machine. Each frame, Update ticks the context message
 * and the skip overlay. While no skip dialog is shown or fading, it also runs UpdateNarrator, the
 * help elements and the hint arrows. UpdateNarrator switches on the integer step, cast to
 * TutorialStep; each case sets up the battle, narrator, camera, input or marketplace, then
 * advances step either at once or after polling a statistic, timer or input. The switch runs only
 * while the story is not playing and its message timer has finished. The hand and arrow sprites
 * are created only in Initialize, and opening the skip dialog stores a PausedState snapshot that
 * RestoreState puts back after the dialog closes.
 */
using System;
using UnityEngine;

public partial class Tutorial
{
  #region ..Fields & Properties..

  /// <summary>
  /// The battle that owns this tutorial; every cached reference below is read from it in the
  /// constructor, so they all belong to this one battle instance.
  /// </summary>
  protected Battle battle;

  /// <summary>
  /// These references are cached once in the constructor, so if the battle later swaps one of these
  /// objects, the field here still points at the old one.
  /// </summary>
  protected TutorialElements elements;
  protected Stylus stylus;
  protected World world;
  protected StoryManager story;
  protected MarketplacePanel marketplace;
  protected BattleInput input;
  /// <summary>
  /// Player side from the shared state; GetTargetBuilding compares it with a constant to choose a
  /// level-object type, then looks for the nearest building on this side.
  /// </summary>
  protected ESide side;
  protected PhraseDictionary texts;

  /// <summary>
  /// Shown and followed by many steps; because it has a public setter, a caller can replace the
  /// instance that Update, ToggleSkipDialog and RestoreState drive.
  /// </summary>
  protected HelpElementsFollow helpElements;
  /// <summary>
  /// Current position in the script; UpdateNarrator casts it to TutorialStep. Only the switch cases
  /// change it, each by adding a constant, and a value with no case falls to default and does
  /// nothing.
  /// </summary>
  protected int step;

  protected Unit focusUnit, targetUnit;
  /// <summary>
  /// Camera destination shared between steps: ZoomOut, FocusCastle3 and the following steps reuse
  /// the value an earlier case left here, so reordering those writes changes where the camera goes.
  /// </summary>
  protected FixedVector3 cameraTarget;
  /// <summary>
  /// handStart is where the demo hand begins a drag and handPosition is its current point;
  /// SwitchContextHelpArrow adds handOffset, which is built from the sprite size, before placing
  /// the sprite.
  /// </summary>
  protected FixedVector2 handPosition, handOffset, handStart;
  /// <summary>
  /// dragTimer and pickTimer run the hand drag demo, delayTimer paces the timed camera steps,
  /// waitTimer paces goblin spawning, and hintTimer is rewound after each build order.
  /// </summary>
  protected Timer dragTimer, pickTimer, delayTimer, waitTimer, hintTimer;

  /// <summary>
  /// The context help popup; its Visible flag gates both the drag demo and the idle counter. Steps
  /// open it with CntxtHelpMsg and close it with Hide.
  /// </summary>
  protected TutorialMessage message;
  /// <summary>
  /// Skip dialog overlay; while it is visible, or its fade timer is away from the start, Update
  /// stops running the tutorial logic.
  /// </summary>
  protected TouchOverlay touchOverlay;
  protected WorldSprite handSprite, secondHandSprite;
  /// <summary>
  /// Backing flag for ArrowsVisible; while it is true, UpdateArrows advances the fade timer and
  /// rescales the visible arrows.
  /// </summary>
  protected bool arrowsVisible;
  protected Timer arrowFadeTimer;
  /// <summary>
  /// Screen anchor points, one per arrow; a step writes the slot it uses, and UpdateArrows bobs the
  /// arrow with the same index around that point.
  /// </summary>
  protected FixedVector2[] arrowTargets;
  /// <summary>
  /// Arrow sprites; Initialize replaces this array with sprites it creates from the scene.
  /// </summary>
  protected WorldSprite[] arrows;
  protected Timer arrowAnimTimer;

  /// <summary>
  /// How many goblins SpawnGoblinWarriors has created so far, so each call adds only the ones the
  /// timer has newly allowed.
  /// </summary>
  protected int spawnedGoblins;
  /// <summary>
  /// Snapshot taken when the skip dialog opens. Non-null means RestoreState still has to run; it is
  /// cleared there, or when the tutorial is skipped.
  /// </summary>
  protected PausedState pausedState;
  /// <summary>
  /// Accumulates frame time in UpdateNarrator while the story is not playing and no context message
  /// is shown. It starts from a constant and otherwise changes only through IdleTime.
  /// </summary>
  protected Fixed idleTime;

  public StoryManager Story {
    get { return story; }
  }
  public HelpElementsFollow HelpElements {
    get { return helpElements; }
    set { helpElements = value; }
  }
  /// <summary>
  /// Read-only from outside; the step changes only inside UpdateNarrator.
  /// </summary>
  public int Step {
    get { return step; }
  }
  /// <summary>
  /// Shared between FocusWarrior and ShowSurvivorHint, which both expect it at its start when they
  /// begin; replacing it through the setter affects both.
  /// </summary>
  public Timer DelayTimer {
    get { return delayTimer; }
    set { delayTimer = value; }
  }
  public TouchOverlay SkipOverlay {
    get { return touchOverlay; }
  }
  public WorldSprite HandSprite {
    get { return handSprite; }
  }
  public WorldSprite SecondHandSprite {
    get { return secondHandSprite; }
  }
  public bool ArrowsVisible {
    get { return arrowsVisible; }
    // Only a change from false to true restarts the fade-in by rewinding arrowFadeTimer. Setting
    // true while already true keeps the running fade, and setting false leaves the timer where it
    // is.
    set {
      if (arrowsVisible != value) {
        arrowsVisible = value;
        if (arrowsVisible) {
          arrowFadeTimer.Value = Timer.Min;
        }
      }
    }
  }
  public FixedVector2[] ArrowTargets {
    get { return arrowTargets; }
  }
  public WorldSprite[] Arrows {
    get { return arrows; }
  }
  public Fixed IdleTime {
    get { return idleTime; }
    set { idleTime = value; }
  }
  /// <summary>
  /// Read from Game on each access; the Finish step flushes it.
  /// </summary>
  private GameWrappers Wrappers {
    get { return Game.Wrappers; }
  }

  #endregion ..Fields & Properties..

  #region ..Constructors..

  /// <summary>
  /// Sets up timers, cached references and the skip overlay, but not the hand and arrow sprites;
  /// Initialize creates those later with the scene and layers it is given.
  /// </summary>
  public Tutorial(Battle battle) {
    // Starts at the None vector until a step assigns a real camera target.
    cameraTarget = (FixedVector3)FixedVector2.None;
    // The demo hand starts at a fraction of the screen width, and at a constant distance up from
    // the bottom scaled by Stage.FixNoStretch.
    handStart = new FixedVector2((Fixed)(Stage.ScreenWidth / Const.Int(49352)),
                                 (Fixed)Stage.ScreenHeight - (Fixed)Const.Int(49356) * Stage.FixNoStretch);
    dragTimer = new Timer();
    pickTimer = new Timer();
    delayTimer = new Timer();
    waitTimer = new Timer();
    hintTimer = new Timer();
    arrowFadeTimer = new Timer();
    // Both arrays are sized from the configured arrow count; Initialize later replaces arrows with
    // its own array.
    arrowTargets = new FixedVector2[Global.Consts.Tutorial.Arrow.Count];
    arrows = new WorldSprite[Global.Consts.Tutorial.Arrow.Count];
    arrowAnimTimer = new Timer();
    idleTime = (Fixed)Const.Int(49360);

    this.battle = battle;
    texts = this.battle.Game.SharedState.Texts;
    elements = battle.TutorialElements;
    world = battle.Game.World;
    stylus = battle.Game.Stylus;
    marketplace = battle.BattleGUI.Marketplace;
    input = battle.BattleInput;
    story = this.battle.StoryManager;
    side = battle.Game.SharedState.Side;

    message = new TutorialMessage(battle, battle.CommonElements.m_texContextHelp,
                                  battle.m_sndContextHelpPopup,
                                  battle.CommonElements.FontSmall, Const.Int(49364));
    touchOverlay = new TouchOverlay(battle, battle.CommonElements,
                                    (Fixed)Const.Int(49368) * Stage.FixNoStretch,
                                    (Fixed)Const.Int(49372) * Stage.FixNoStretch,
                                    battle.CommonElements.m_texBtnEmpty[Const.Int(49376)],
                                    null, Const.Int(49380),
                                    texts.GetText(Strings.Get(35281)), texts.GetText(Strings.Get(35300)),
                                    texts.GetText(Strings.Get(35331)), texts.GetText(Strings.Get(35340)));
    // The first choice ends the tutorial through OnTouchChoice1; the second closes the dialog
    // again through OnTouchChoice2.
    touchOverlay.BtnChoice1.Click += OnTouchChoice1;
    touchOverlay.BtnChoice2.Click += OnTouchChoice2;

    helpElements = new HelpElementsFollow(world, this.battle, elements, Const.Int(49384));

    // Marketplace and item widgets start off; later steps turn them on when the script reaches
    // them.
    DisableTutorialWidgets();

    this.battle.BattleGUI.SkipVisible = Const.Int(49388) != 0;
    this.battle.Game.PlaySound(Const.Int(49392), Strings.Get(35369));
    // Reads .First.Value directly, so this level-object list must hold at least one object when
    // the tutorial is built.
    this.battle.CameraSoul.Focus(world.Objects.Get((ELevelObj)Const.Int(49396)).First.Value.Position,
                                 (Fixed)Const.Int(49400));
  }

  #endregion ..Constructors..

  #region ..Methods..

  /// <summary>
  /// Swaps the demo hand between its touching and floating textures, sets a constant alpha and
  /// places it at handPosition plus handOffset. UpdateDragDemo calls it every frame, so the sprite
  /// follows the demo path.
  /// </summary>
  public void SwitchContextHelpArrow(bool touching) {
    if (touching) {
      HandSprite.Texture = elements.m_texHandTouching;
    } else {
      HandSprite.Texture = elements.m_texHandFloating;
    }
    HandSprite.Alpha = (Fixed)Const.Float(46588);
    HandSprite.Position = handPosition + handOffset;
  }

  public void OnMarketplaceItemPicked(EMarketplaceItem item) {
    // Every marketplace entry of this item kind is updated, not just the first, and Refresh is
    // called so the change shows at once. Picked and Released differ only in the constant flag
    // written to Active.
    foreach (MarketplaceItem mi in ((Marketplace)marketplace).Items) {
      if (mi.Item == item) {
        mi.Active = Const.Int(46592) != 0;
        mi.Refresh();
      }
    }
  }
  public void OnMarketplaceItemReleased(EMarketplaceItem item) {
    foreach (MarketplaceItem mi in ((Marketplace)marketplace).Items) {
      if (mi.Item == item) {
        mi.Active = Const.Int(46596) != 0;
        mi.Refresh();
      }
    }
  }
  /// <summary>
  /// Only warriors whose Distance differs from a constant are moved back to StartDistance and have
  /// their light offset reset; the rest are left untouched.
  /// </summary>
  public void MoveWarriorsBackToPosition() {
    foreach (Warrior w in world.Rules.C((ESide)Const.Int(46600))) {
      if (w.Distance != (Fixed)Const.Int(46604)) {
        w.Distance = w.StartDistance;
        w.Light.SetOffset(new Vector3(Const.Float(46608), Const.Float(46612), Const.Float(46616)));
      }
    }
  }
  /// <summary>
  /// Refills the soul of every unit of one level-object type to constant values and puts each unit
  /// back at its StartDistance. SetWarriorsDistance changes that start value, so it decides where
  /// these units return.
  /// </summary>
  public void ResetBattlefieldAndWarriors() {
    foreach (Unit u in world.Objects.Get((ELevelObj)Const.Int(46620))) {
      u.Soul.Amount = (Fixed)Const.Float(46624);
      u.Soul.Fill((Fixed)Const.Float(46628));
      u.Distance = u.StartDistance;
    }
  }
  /// <summary>
  /// Creates five warriors at the first object found of one type, and after each one a light for
  /// its warrior kind; visible is passed to all five.
  /// </summary>
  public void NewTutorialWarriors(bool visible) {
    Unit s = battle.Game.World.Objects.Find((ELevelObj)Const.Int(46632));
    battle.God.CreateNewWarrior(s, (EWarrior)Const.Int(46636), Const.Int(46640), visible);
    battle.God.CreateWarriorLight((EWarrior)Const.Int(46644));
    battle.God.CreateNewWarrior(s, (EWarrior)Const.Int(46648), Const.Int(46652), visible);
    battle.God.CreateWarriorLight((EWarrior)Const.Int(46656));
    battle.God.CreateNewWarrior(s, (EWarrior)Const.Int(46660), Const.Int(46664), visible);
    battle.God.CreateWarriorLight((EWarrior)Const.Int(46668));
    battle.God.CreateNewWarrior(s, (EWarrior)Const.Int(46672), Const.Int(46676), visible);
    battle.God.CreateWarriorLight((EWarrior)Const.Int(46680));
    battle.God.CreateNewWarrior(s, (EWarrior)Const.Int(46684), Const.Int(46688), visible);
    battle.God.CreateWarriorLight((EWarrior)Const.Int(46692));
  }
  /// <summary>
  /// Creates decorative warriors at random points between two corners. Random.value gives a
  /// fraction in 0..1 for the lerp, so the positions differ between runs.
  /// </summary>
  public void InitFakeArrows() {
    FixedVector3 q;
    for (int i = Const.Int(46696); i < Const.Int(46740); i += Const.Int(46736)) {
      q = FixedVector3.Lerp(new FixedVector3((Fixed)Const.Int(46700), (Fixed)Const.Int(46704), (Fixed)Const.Int(46708)),
                            new FixedVector3((Fixed)Const.Int(46712), (Fixed)Const.Int(46716), (Fixed)Const.Int(46720)),
                            (Fixed)UnityEngine.Random.value);
      // Swaps y and z after the lerp, so the corners' third coordinate ends up in y.
      Fixed t = q.z;
      q.z = q.y;
      q.y = t;
      // Each new warrior's light gets its visibility set from a constant, loses any target, gets a
      // constant level and is rescaled before CreateWarriorLight is called for the warrior.
      Warrior nw = battle.God.CreateNewWarrior((EWarrior)Const.Int(46724), q);
      WarriorLight wl = nw.Light;
      wl.Visible = Const.Int(46728) != 0;
      wl.Target = null;
      wl.Level = Const.Int(46732);
      wl.UpdateScale();
      nw.Distance = nw.StartDistance;
      battle.God.CreateWarriorLight(nw);
    }
  }
  /// <summary>
  /// Writes Distance and StartDistance together, so the change survives ResetBattlefieldAndWarriors
  /// and MoveWarriorsBackToPosition, which both restore StartDistance.
  /// </summary>
  public void SetWarriorsDistance(EWarrior type, Fixed distance) {
    foreach (Warrior w in world.Rules.C(type)) {
      w.Distance = distance;
      w.StartDistance = distance;
    }
  }
  /// <summary>
  /// Spawns goblins in step with waitTimer: the target count is the timer value times
  /// GoblinAttackerCount, and spawning resumes from spawnedGoblins, so later calls do not recreate
  /// earlier goblins. For example, with GoblinAttackerCount 10, a timer value of 0.3 gives count 3;
  /// a later call at 0.5 gives 5, and the loop starts again from the saved counter.
  /// </summary>
  public void SpawnGoblinWarriors() {
    FixedVector3 q;
    int count = (int)(waitTimer.Value * (Fixed)Global.Consts.Tutorial.GoblinAttackerCount);
    for (int i = spawnedGoblins; i < count; i += Const.Int(46800)) {
      // dx changes linearly with i relative to count, which spreads the goblins along the third
      // constructor axis. The x coordinate alternates between two constants depending on whether i
      // is a multiple of a constant.
      Fixed dx = (Fixed)(count * Const.Float(46744) - i * Const.Float(46748));
      q = new FixedVector3((Fixed)(Const.Int(46752) + (i % Const.Int(46756) != 0 ? Const.Int(46764) : Const.Int(46760))),
                           (Fixed)Const.Int(46768),
                           (Fixed)Const.Int(46772) + dx);
      // Same y/z swap as in InitFakeArrows, so the third argument, shifted by dx, becomes y.
      Fixed tmp = q.z;
      q.z = q.y;
      q.y = tmp;
      Warrior nw = battle.God.CreateNewWarrior((EWarrior)Const.Int(46776), q);
      WarriorLight wl = nw.Light;
      wl.Visible = Const.Int(46780) != 0;
      wl.Target = null;
      wl.Level = Const.Int(46784);
      wl.UpdateScale();
      // Setting both distances means later resets return the goblin to the same place.
      Fixed distance = (Fixed)Const.Int(46788);
      nw.StartDistance = distance;
      nw.Distance = distance;
      nw.Visible = Const.Int(46792) != 0;
      battle.God.CreateWarriorLight(nw);
      // Advanced once per goblin created, which lets the next call start after the last one made.
      spawnedGoblins += Const.Int(46796);
    }
  }
  /// <summary>
  /// Runs the context help demo every frame. The step machine runs only when the story is not
  /// playing and its message timer has finished. Cases that wait on a condition leave step
  /// unchanged and simply run again on the next such frame.
  /// </summary>
  public void UpdateNarrator(Fixed delta_time) {
    UpdateTutorialContextHelp(delta_time);
    if (!battle.StoryManager.IsPlaying) {
      if (!message.Visible) {
        // Idle time grows only while the story is silent and no context message is up.
        idleTime = idleTime + delta_time;
      }
      if (battle.StoryManager.MessageTimer.IsFinished()) {
        Fixed duration;
        Unit unit;
        MovingObject nearest;
        FixedVector3 distance;
        string text;
        int remaining;
        // step is a plain int; the cast maps it onto the cases below, and a value without a case
        // reaches default and does nothing.
        switch ((TutorialStep)step) {
          case TutorialStep.SpawnGoblins:
            // The setup runs on the first frame, while waitTimer is still at its start; once
            // Advance moves the timer off the start, it is skipped.
            if (waitTimer.IsAtStart) {
              ((Marketplace)battle.BattleGUI.Marketplace).Expanded = Const.Int(46872) != 0;
              helpElements.Visible = Const.Int(46876) != 0;
              battle.SelectingEnabled = Const.Int(46880) != 0;
              input.WarriorsEnabled = Const.Int(46884) != 0;
              input.BuildingsEnabled = Const.Int(46888) != 0;
              input.SelectingEnabled = Const.Int(46892) != 0;
              helpElements.Follow = Const.Int(46896) != 0;
              unit = world.Objects.Get((ELevelObj)Const.Int(46900)).First.Value;
              battle.CameraSoul.SetPosition(unit.Position);
              battle.CameraSoul.MoveTo(unit.Position, (Fixed)Const.Int(46904), (Fixed)Const.Float(46908));
            }
            // While waitTimer runs, each frame advances it and spawns the goblins its new value
            // allows. Once it finishes, a story wait is queued and the step moves on.
            if (!waitTimer.IsFinished()) {
              waitTimer.Advance(delta_time, (Fixed)Const.Float(46912));
              SpawnGoblinWarriors();
            } else {
              story.Wait((Fixed)Const.Float(46916));
              step += Const.Int(46920);
            }
            break;
          // Narration cases share one pattern: choose a narrator, add one message, show an overlay
          // area and call Play. Because the switch runs only while the story is not playing, the
          // next case waits until this message has played.
          case TutorialStep.Greeting:
            story.Enabled = Const.Int(46924) != 0;
            story.Narrator = (ETutorialNarrator)Const.Int(46928);
            story.AddMessage(texts.GetText(Strings.Get(33930)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(46932));
            // The battle is paused here for the greeting; ShowCastle resumes it.
            battle.Pause();
            story.Play();
            battle.Game.PlaySound(Const.Int(46936), Strings.Get(33985));
            step += Const.Int(46940);
            break;
          case TutorialStep.IntroNarrator:
            story.NarratorSide = (ESide)Const.Int(46944);
            story.Narrator = (ETutorialNarrator)Const.Int(46948);
            story.AddMessage(texts.GetText(Strings.Get(34012)));
            step += Const.Int(46952);
            break;
          case TutorialStep.ShowCastle:
            story.Enabled = Const.Int(46956) != 0;
            helpElements.Follow = Const.Int(46960) != 0;
            unit = world.Objects.Get((ELevelObj)Const.Int(46964)).First.Value;
            battle.CameraSoul.MoveArc(unit.Position, (Fixed)Const.Int(46968), (Fixed)Const.Float(46972), (Fixed)Const.Float(46976));
            battle.Resume();
            battle.Overlay.Hide();
            step += Const.Int(46980);
            break;
          case TutorialStep.WaitGoblinsKilled:
            // Polled on each eligible frame until the kill count reaches the size of the goblin
            // wave that SpawnGoblinWarriors created.
            if (battle.BattleStatistics.EnemiesKilled >= Global.Consts.Tutorial.GoblinAttackerCount) {
              step += Const.Int(46984);
            }
            break;
          case TutorialStep.PauseAfterGoblins:
            story.Wait((Fixed)Const.Float(46988));
            step += Const.Int(46992);
            break;
          case TutorialStep.ExplainAttack:
            story.Enabled = Const.Int(46996) != 0;
            battle.Pause();
            story.Narrator = (ETutorialNarrator)Const.Int(47000);
            story.AddMessage(texts.GetText(Strings.Get(34045)));
            story.NarratorSide = (ESide)Const.Int(47004);
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(47008));
            story.Play();
            step += Const.Int(47012);
            break;
          case TutorialStep.SpeedUp:
            battle.Overlay.Hide();
            battle.SetGameSpeed((Fixed)Const.Int(47016));
            helpElements.Visible = Const.Int(47020) != 0;
            input.WarriorsEnabled = Const.Int(47024) != 0;
            story.Enabled = Const.Int(47028) != 0;
            battle.BattleGUI.MarketplaceEnabled = Const.Int(47032) != 0;
            story.Wait((Fixed)Const.Float(47036));
            step += Const.Int(47040);
            break;
          case TutorialStep.ShowSpawnHint:
            story.Enabled = Const.Int(47044) != 0;
            battle.BattleGUI.ButtonsVisible = Const.Int(47048) != 0;
            helpElements.Follow = Const.Int(47052) != 0;
            // The hint message is placed with Stage.FixNoStretch and a fraction of the screen
            // height, while the arrow target uses Stage.FixX and FixY, so the two are scaled
            // differently.
            message.CntxtHelpMsg(new FixedVector2((Fixed)Const.Int(47056) * Stage.FixNoStretch, (Fixed)(Stage.ScreenHeight / Const.Int(47060))),
                                 texts.GetText(Strings.Get(34068)));
            ArrowTargets[Const.Int(47064)] = new FixedVector2((Fixed)Const.Int(47068) * Stage.FixX, (Fixed)Const.Int(47072) * Stage.FixY);
            Arrows[Const.Int(47076)].Alpha = (Fixed)Const.Float(47080);
            Arrows[Const.Int(47084)].Rotation = (Fixed)Const.Float(47088);
            // Turned on here and turned off again in WaitSpawn once warriors are spawned.
            battle.StoryManager.SpawnHint = Const.Int(47092) != 0;
            battle.Game.PlaySound(Const.Int(47096), Strings.Get(34099));
            step += Const.Int(47100);
            break;
          case TutorialStep.WaitSpawn:
            // Waits on battle.SpawnOrderWarriors; until it is set, the overlay area is shown again
            // on each eligible frame. Once it is set, the hint, buttons and arrow are cleared and
            // the battle resumes.
            if (battle.SpawnOrderWarriors) {
              message.Hide();
              battle.BattleGUI.ButtonsVisible = Const.Int(47104) != 0;
              battle.StoryManager.SpawnHint = Const.Int(47108) != 0;
              Arrows[Const.Int(47112)].Alpha = (Fixed)Const.Int(47116);
              battle.Overlay.Hide();
              story.Enabled = Const.Int(47120) != 0;
              battle.Resume();
              battle.Game.PlaySound(Const.Int(47124), Strings.Get(34120));
              step += Const.Int(47128);
            } else {
              battle.Overlay.Show((BattleOverlay.AK)Const.Int(47132));
            }
            break;
          case TutorialStep.FocusCastle:
            DisableTutorialWidgets();
            SetWarriorsDistance((EWarrior)Const.Int(47136), (Fixed)Const.Int(47140));
            story.Enabled = Const.Int(47144) != 0;
            helpElements.Visible = Const.Int(47148) != 0;
            helpElements.Follow = Const.Int(47152) != 0;
            battle.Overlay.Hide();
            unit = world.Objects.Get((ELevelObj)Const.Int(47156)).First.Value;
            // The camera aims at the castle raised by a fraction of its height. Duration is the
            // camera offset length divided by a constant, so a target twice as far takes twice as
            // long, and story.Wait gets that same duration.
            cameraTarget = unit.Position + new FixedVector3((Fixed)Const.Int(47160), unit.Height / (Fixed)Const.Int(47164), (Fixed)Const.Int(47168));
            distance = battle.CameraSoul.OffsetTo(cameraTarget);
            duration = distance.Length() / (Fixed)Const.Int(47172);
            battle.CameraSoul.Zoom(cameraTarget, duration, new Vector2(Const.Float(47176), Const.Float(47180)), new Vector2(Const.Float(47184), Const.Float(47188)));
            story.Wait(duration);
            step += Const.Int(47192);
            break;
          case TutorialStep.ExplainCastle:
            battle.Pause();
            story.Enabled = Const.Int(47196) != 0;
            story.Narrator = (ETutorialNarrator)Const.Int(47200);
            story.AddMessage(texts.GetText(Strings.Get(34143)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(47204));
            story.Play();
            // Sets Visible on the first object of a different level-object type while the castle
            // is explained.
            world.Objects.Get((ELevelObj)Const.Int(47208)).First.Value.Visible = Const.Int(47212) != 0;
            step += Const.Int(47216);
            break;
          case TutorialStep.ShowTargetHint:
            // Shows the target hint only once the stylus is up; while it is held, the case repeats
            // without advancing.
            if (!stylus.IsDown) {
              message.CntxtHelpMsg(new FixedVector2((Fixed)Const.Int(47220) * Stage.FixNoStretch, (Fixed)Const.Int(47224) * Stage.FixNoStretch),
                                   texts.GetText(Strings.Get(34186)));
              ArrowTargets[Const.Int(47228)] = new FixedVector2((Fixed)Const.Int(47232) * Stage.FixX, (Fixed)Const.Int(47236) * Stage.FixY);
              Arrows[Const.Int(47240)].Alpha = (Fixed)Const.Float(47244);
              Arrows[Const.Int(47248)].Rotation = (Fixed)Const.Float(47252);
              story.TargetHint = Const.Int(47256) != 0;
              story.AutoAdvance = Const.Int(47260) != 0;
              input.WarriorsEnabled = Const.Int(47264) != 0;
              helpElements.Visible = Const.Int(47268) != 0;
              unit = world.Objects.Get((ELevelObj)Const.Int(47272)).First.Value;
              // Marks the building to target; WaitTarget resets it to zero.
              battle.SelectingThisBuildingPos = unit.Position;
              battle.Overlay.Show((BattleOverlay.AK)Const.Int(47276));
              battle.Game.PlaySound(Const.Int(47280), Strings.Get(34207));
              step += Const.Int(47284);
            }
            break;
          case TutorialStep.WaitTarget:
            // Advances once TargetingManager holds more targets than a constant, undoing the hint,
            // arrow, overlay and input flags set in ShowTargetHint.
            if (battle.TargetingManager.Targets.Count > Const.Int(47288)) {
              message.Hide();
              battle.Resume();
              helpElements.Visible = Const.Int(47292) != 0;
              helpElements.Follow = Const.Int(47296) != 0;
              battle.StoryManager.TargetHint = Const.Int(47300) != 0;
              battle.SelectingThisBuildingPos = (FixedVector3)Vector3.zero;
              battle.TargetingEnabled = Const.Int(47304) != 0;
              input.WarriorsEnabled = Const.Int(47308) != 0;
              story.Enabled = Const.Int(47312) != 0;
              battle.Overlay.Hide();
              Arrows[Const.Int(47316)].Alpha = (Fixed)Const.Int(47320);
              battle.Game.PlaySound(Const.Int(47324), Strings.Get(34236));
              step += Const.Int(47328);
            }
            break;
          case TutorialStep.WaitHit:
            // After a hit, the camera moves to a fixed point plus the configured CameraOffset,
            // with the same distance-over-constant timing as the other camera steps.
            if (battle.BattleStatistics.TargetsHit > Const.Int(47332)) {
              cameraTarget = (FixedVector3)(new Vector3(Const.Float(47336), Const.Float(47340), Const.Float(47344)) + Global.Consts.Tutorial.CameraOffset);
              distance = battle.CameraSoul.OffsetTo(cameraTarget);
              duration = distance.Length() / (Fixed)Const.Int(47348);
              battle.CameraSoul.MoveTo(cameraTarget, duration);
              story.Wait(duration);
              step += Const.Int(47352);
            }
            break;
          case TutorialStep.Narration1:
            story.Enabled = Const.Int(47356) != 0;
            battle.Pause();
            story.NarratorSide = (ESide)Const.Int(47360);
            story.Narrator = (ETutorialNarrator)Const.Int(47364);
            story.AddMessage(texts.GetText(Strings.Get(34267)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(47368));
            story.Play();
            step += Const.Int(47372);
            break;
          case TutorialStep.Narration2:
            story.Narrator = (ETutorialNarrator)Const.Int(47376);
            story.AddMessage(texts.GetText(Strings.Get(34282)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(47380));
            story.Play();
            step += Const.Int(47384);
            break;
          case TutorialStep.EnableAI:
            battle.Resume();
            // The AI mode is also set by FocusBattlefield, FadeOut, Initialize and DisableAI, so
            // each of these can override the others depending on order.
            battle.AI.Controller.CurrentMode = (AIController.Mode)Const.Int(47388);
            story.Enabled = Const.Int(47392) != 0;
            helpElements.Visible = Const.Int(47396) != 0;
            helpElements.Follow = Const.Int(47400) != 0;
            battle.Overlay.Hide();
            story.Wait((Fixed)Const.Float(47404));
            step += Const.Int(47408);
            break;
          case TutorialStep.Narration3:
            battle.Pause();
            story.Enabled = Const.Int(47412) != 0;
            story.NarratorSide = (ESide)Const.Int(47416);
            story.Narrator = (ETutorialNarrator)Const.Int(47420);
            story.AddMessage(texts.GetText(Strings.Get(34317)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(47424));
            story.Play();
            step += Const.Int(47428);
            break;
          case TutorialStep.Narration4:
            story.Narrator = (ETutorialNarrator)Const.Int(47432);
            story.AddMessage(texts.GetText(Strings.Get(34348)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(47436));
            story.Play();
            step += Const.Int(47440);
            break;
          case TutorialStep.Narration5:
            story.Narrator = (ETutorialNarrator)Const.Int(47444);
            story.AddMessage(texts.GetText(Strings.Get(34391)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(47448));
            story.Play();
            step += Const.Int(47452);
            break;
          case TutorialStep.Narration6:
            story.Narrator = (ETutorialNarrator)Const.Int(47456);
            story.AddMessage(texts.GetText(Strings.Get(34418)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(47460));
            story.Play();
            step += Const.Int(47464);
            break;
          // The marketplace is enabled here, then a story wait of constant length is queued before
          // the order hint.
          case TutorialStep.EnableMarketplace:
            story.Enabled = Const.Int(47468) != 0;
            helpElements.Visible = Const.Int(47472) != 0;
            battle.BattleGUI.MarketplaceEnabled = Const.Int(47476) != 0;
            story.Wait((Fixed)Const.Float(47480));
            step += Const.Int(47484);
            break;
          case TutorialStep.ShowOrderHint:
            battle.Pause();
            story.Enabled = Const.Int(47488) != 0;
            ArrowTargets[Const.Int(47492)] = new FixedVector2((Fixed)Const.Int(47496) * Stage.FixX, (Fixed)Const.Int(47500) * Stage.FixY);
            Arrows[Const.Int(47504)].Alpha = (Fixed)Const.Float(47508);
            Arrows[Const.Int(47512)].Rotation = (Fixed)Const.Float(47516);
            battle.BattleGUI.ButtonsVisible = Const.Int(47520) != 0;
            battle.StoryManager.AutoAdvance = Const.Int(47524) != 0;
            battle.StoryManager.OrderHint = Const.Int(47528) != 0;
            message.CntxtHelpMsg(new FixedVector2((Fixed)Const.Int(47532) * Stage.FixNoStretch, (Fixed)(Stage.ScreenHeight / Const.Int(47536))),
                                 texts.GetText(Strings.Get(34455)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(47540));
            battle.Game.PlaySound(Const.Int(47544), Strings.Get(34504));
            step += Const.Int(47548);
            break;
          case TutorialStep.WaitOrder:
            // Mirror of WaitSpawn: this step waits for SpawnOrderWarriors to become false, then
            // clears the order hint and widgets and resumes.
            if (!battle.SpawnOrderWarriors) {
              battle.Resume();
              DisableTutorialWidgets();
              story.Enabled = Const.Int(47552) != 0;
              helpElements.Visible = Const.Int(47556) != 0;
              message.Hide();
              battle.Overlay.Hide();
              battle.BattleGUI.ButtonsVisible = Const.Int(47560) != 0;
              Arrows[Const.Int(47564)].Alpha = (Fixed)Const.Int(47568);
              battle.StoryManager.OrderHint = Const.Int(47572) != 0;
              helpElements.Follow = Const.Int(47576) != 0;
              story.Wait((Fixed)Const.Float(47580));
              battle.Game.PlaySound(Const.Int(47584), Strings.Get(34525));
              step += Const.Int(47588);
            }
            break;
          // Sets the AI mode and zooms over the battlefield; story.Wait gets the zoom duration.
          case TutorialStep.FocusBattlefield:
            battle.AI.Controller.CurrentMode = (AIController.Mode)Const.Int(47592);
            cameraTarget = (FixedVector3)(new Vector3(Const.Float(47596), Const.Float(47600), Const.Float(47604)) + Global.Consts.Tutorial.CameraOffset);
            distance = battle.CameraSoul.OffsetTo(cameraTarget);
            duration = distance.Length() / (Fixed)Const.Int(47608);
            battle.CameraSoul.Zoom(cameraTarget, duration, new Vector2(Const.Float(47612), Const.Float(47616)), new Vector2(Const.Float(47620), Const.Float(47624)));
            story.Wait(duration);
            step += Const.Int(47628);
            break;
          case TutorialStep.Narration7:
            battle.Pause();
            story.Enabled = Const.Int(47632) != 0;
            story.Narrator = (ETutorialNarrator)Const.Int(47636);
            story.AddMessage(texts.GetText(Strings.Get(34548)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(47640));
            story.Play();
            step += Const.Int(47644);
            break;
          case TutorialStep.Narration8:
            story.Narrator = (ETutorialNarrator)Const.Int(47648);
            story.AddMessage(texts.GetText(Strings.Get(34577)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(47652));
            story.Play();
            step += Const.Int(47656);
            break;
          case TutorialStep.FocusEnemyCastle:
            battle.Resume();
            story.Enabled = Const.Int(47660) != 0;
            // No story wait is queued here, so SelectFirstItem waits on the camera's move timer
            // instead.
            cameraTarget = GetTargetBuilding().Position;
            distance = battle.CameraSoul.OffsetTo(cameraTarget);
            duration = distance.Length() / (Fixed)Const.Int(47664);
            battle.CameraSoul.MoveTo(cameraTarget, duration);
            battle.Overlay.Hide();
            step += Const.Int(47668);
            break;
          case TutorialStep.SelectFirstItem:
            // Once the camera has arrived, selects a marketplace item and sets Selectable on every
            // unit of one level-object type.
            if (battle.CameraSoul.get_MoveTimer().IsFinished()) {
              helpElements.Visible = Const.Int(47672) != 0;
              battle.BattleGUI.ItemsEnabled = Const.Int(47676) != 0;
              marketplace.Select((EMarketplaceItem)Const.Int(47680));
              foreach (Unit selectable in world.Objects.Get((ELevelObj)Const.Int(47684))) {
                selectable.Selectable = Const.Int(47688) != 0;
              }
              step += Const.Int(47692);
            }
            break;
          case TutorialStep.DragFirstItem:
            // Scrolls the marketplace toward the wanted item and breaks out of the switch until
            // SelectedItem matches. Only then is the drag target set to the grid cell nearest the
            // target building, which gives UpdateDragDemo its end point.
            if ((int)marketplace.SelectedItem != Const.Int(47696)) {
              marketplace.ScrollTo(delta_time, (EMarketplaceItem)Const.Int(47700));
              break;
            }
            unit = GetTargetBuilding();
            unit.Selectable = Const.Int(47704) != 0;
            marketplace.TargetDragPos = (FixedVector2)world.Objects.NearestCell(unit.Position).Value;
            OnMarketplaceItemPicked((EMarketplaceItem)Const.Int(47708));
            step += Const.Int(47712);
            break;
          case TutorialStep.ShowBuildHint:
            // A placeholder in the template text is replaced with another string; ShowBuildHint2,
            // ShowBuildHint3 and ShowMergeHint use the same Replace pattern.
            text = texts.GetText(Strings.Get(34596)).Replace(Strings.Get(6630), Strings.Get(34639));
            message.CntxtHelpMsg(new FixedVector2((Fixed)Const.Int(47716) * Stage.FixNoStretch, (Fixed)(Stage.ScreenHeight / Const.Int(47720))), text);
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(47724));
            battle.Pause();
            story.AutoAdvance = Const.Int(47728) != 0;
            story.BuildHint = Const.Int(47732) != 0;
            story.Enabled = Const.Int(47736) != 0;
            input.WarriorsEnabled = Const.Int(47740) != 0;
            input.SelectingEnabled = Const.Int(47744) != 0;
            input.TargetingEnabled = Const.Int(47748) != 0;
            battle.Game.PlaySound(Const.Int(47752), Strings.Get(34642));
            step += Const.Int(47756);
            break;
          case TutorialStep.WaitBuild:
            // Waits for the first order: OrdersGiven must move off zero. WaitBuild2 and WaitBuild3
            // compare it with constants instead, so each waits for its own order count.
            if (battle.BattleStatistics.OrdersGiven != 0) {
              battle.Overlay.Hide();
              message.Hide();
              HandSprite.Alpha = (Fixed)Const.Int(47760);
              story.BuildHint = Const.Int(47764) != 0;
              story.Enabled = Const.Int(47768) != 0;
              battle.Resume();
              story.Wait((Fixed)Const.Float(47772));
              story.MessageTimer.Value = Timer.Max;
              hintTimer.Value = Timer.Min;
              step += Const.Int(47776);
            }
            break;
          // A three-part round repeats here: a focus step moves the camera to GetTargetBuilding, a
          // hint step waits on the camera's move timer before pausing, and a wait step watches
          // OrdersGiven.
          case TutorialStep.FocusEnemyCastle2:
            battle.Resume();
            // Stylus input is set from a constant while the camera travels and set again in
            // ShowBuildHint2 once the camera arrives.
            stylus.Enabled = Const.Int(47780) != 0;
            unit = GetTargetBuilding();
            unit.Selectable = Const.Int(47784) != 0;
            cameraTarget = unit.Position;
            distance = battle.CameraSoul.OffsetTo(cameraTarget);
            duration = distance.Length() / (Fixed)Const.Int(47788);
            battle.CameraSoul.MoveTo(cameraTarget, duration);
            story.Wait(duration);
            battle.Overlay.Hide();
            step += Const.Int(47792);
            break;
          case TutorialStep.ShowBuildHint2:
            if (battle.CameraSoul.get_MoveTimer().IsFinished()) {
              battle.Pause();
              stylus.Enabled = Const.Int(47796) != 0;
              text = texts.GetText(Strings.Get(34596)).Replace(Strings.Get(6630), Strings.Get(34663));
              message.CntxtHelpMsg(new FixedVector2((Fixed)Const.Int(47800) * Stage.FixNoStretch, (Fixed)(Stage.ScreenHeight / Const.Int(47804))), text);
              battle.Overlay.Show((BattleOverlay.AK)Const.Int(47808));
              story.AutoAdvance = Const.Int(47812) != 0;
              story.BuildHint = Const.Int(47816) != 0;
              story.Enabled = Const.Int(47820) != 0;
              input.WarriorsEnabled = Const.Int(47824) != 0;
              input.SelectingEnabled = Const.Int(47828) != 0;
              input.TargetingEnabled = Const.Int(47832) != 0;
              step += Const.Int(47836);
            }
            break;
          // Same as WaitBuild, but checks against its own order count.
          case TutorialStep.WaitBuild2:
            if (battle.BattleStatistics.OrdersGiven != Const.Int(47840)) {
              battle.Overlay.Hide();
              message.Hide();
              HandSprite.Alpha = (Fixed)Const.Int(47844);
              story.BuildHint = Const.Int(47848) != 0;
              story.Enabled = Const.Int(47852) != 0;
              battle.Resume();
              story.Wait((Fixed)Const.Float(47856));
              story.MessageTimer.Value = Timer.Max;
              hintTimer.Value = Timer.Min;
              step += Const.Int(47860);
            }
            break;
          case TutorialStep.FocusEnemyCastle3:
            battle.Resume();
            stylus.Enabled = Const.Int(47864) != 0;
            unit = GetTargetBuilding();
            unit.Selectable = Const.Int(47868) != 0;
            cameraTarget = unit.Position;
            distance = battle.CameraSoul.OffsetTo(cameraTarget);
            duration = distance.Length() / (Fixed)Const.Int(47872);
            battle.CameraSoul.MoveTo(cameraTarget, duration);
            story.Wait(duration);
            battle.Overlay.Hide();
            step += Const.Int(47876);
            break;
          case TutorialStep.ShowBuildHint3:
            if (battle.CameraSoul.get_MoveTimer().IsFinished()) {
              battle.Pause();
              stylus.Enabled = Const.Int(47880) != 0;
              story.Enabled = Const.Int(47884) != 0;
              text = texts.GetText(Strings.Get(34666)).Replace(Strings.Get(6630), Strings.Get(34683));
              message.CntxtHelpMsg(new FixedVector2((Fixed)Const.Int(47888) * Stage.FixNoStretch, (Fixed)(Stage.ScreenHeight / Const.Int(47892))), text);
              battle.Overlay.Show((BattleOverlay.AK)Const.Int(47896));
              story.AutoAdvance = Const.Int(47900) != 0;
              story.BuildHint = Const.Int(47904) != 0;
              input.WarriorsEnabled = Const.Int(47908) != 0;
              input.SelectingEnabled = Const.Int(47912) != 0;
              input.TargetingEnabled = Const.Int(47916) != 0;
              step += Const.Int(47920);
            }
            break;
          case TutorialStep.WaitBuild3:
            if (battle.BattleStatistics.OrdersGiven != Const.Int(47924)) {
              battle.Overlay.Hide();
              message.Hide();
              HandSprite.Alpha = (Fixed)Const.Int(47928);
              story.BuildHint = Const.Int(47932) != 0;
              story.Enabled = Const.Int(47936) != 0;
              battle.Resume();
              story.Wait((Fixed)Const.Float(47940));
              story.MessageTimer.Value = Timer.Max;
              battle.Game.PlaySound(Const.Int(47944), Strings.Get(34686));
              hintTimer.Value = Timer.Min;
              step += Const.Int(47948);
            }
            break;
          // Starts a screen fade and a story wait of constant length; ZoomOut and ResetBattlefield
          // run after it, and ResetBattlefield starts a second fade once the field is reset.
          case TutorialStep.FadeOut:
            battle.Fade.Start((ESide)Const.Int(47952), (ScreenFader.RI)Const.Int(47956), (Fixed)Const.Float(47960));
            DisableTutorialWidgets();
            story.Enabled = Const.Int(47964) != 0;
            helpElements.Follow = Const.Int(47968) != 0;
            battle.AI.Controller.CurrentMode = (AIController.Mode)Const.Int(47972);
            battle.Overlay.Hide();
            OnMarketplaceItemReleased((EMarketplaceItem)Const.Int(47976));
            story.Wait((Fixed)Const.Float(47980));
            step += Const.Int(47984);
            break;
          case TutorialStep.ZoomOut:
            // Focuses on the cameraTarget left by the last camera step, then zooms about a point
            // made from fractions of the screen width and height.
            battle.CameraSoul.Focus(cameraTarget, (Fixed)Const.Int(47988));
            battle.CameraSoul.Zoom(Const.Float(47992), (FixedVector2)new Vector2(Stage.ScreenWidth / Const.Int(47996), Stage.ScreenHeight / Const.Int(48000)));
            step += Const.Int(48004);
            break;
          case TutorialStep.ResetBattlefield:
            story.Enabled = Const.Int(48008) != 0;
            // ResetBattlefieldAndWarriors restores one object type first, then
            // MoveWarriorsBackToPosition handles the warriors. Only after that is the camera
            // placed on the warrior nearest the first object of a type, so the camera sees the
            // reset positions.
            ResetBattlefieldAndWarriors();
            MoveWarriorsBackToPosition();
            battle.SetDayTime((EDayTime)Const.Int(48012), (Fixed)Const.Float(48016));
            nearest = world.Objects.Nearest((FixedVector2)world.Objects.Get((ELevelObj)Const.Int(48020)).First.Value.Position, (EWarrior)Const.Int(48024));
            cameraTarget = nearest.Position + new FixedVector3((Fixed)Const.Int(48028), nearest.Height / (Fixed)Const.Int(48032), (Fixed)Const.Int(48036));
            battle.CameraSoul.SetPosition(cameraTarget);
            battle.Fade.Start((ESide)Const.Int(48040), (ScreenFader.RI)Const.Int(48044), (Fixed)Const.Float(48048));
            // Visibility of each unit on one side depends only on whether its Kind equals a
            // constant.
            foreach (Unit sideUnit in world.Objects.Units((ESide)Const.Int(48052))) {
              sideUnit.Visible = ((int)sideUnit.Kind != Const.Int(48056) ? Const.Int(48064) : Const.Int(48060)) != 0;
            }
            step += Const.Int(48068);
            break;
          case TutorialStep.FocusWarrior:
            // Uses delayTimer the way SpawnGoblins uses waitTimer: set up on the first frame,
            // advance each frame, and on finish rewind it to Min so ShowSurvivorHint can reuse it
            // from the start.
            if (delayTimer.IsAtStart) {
              helpElements.Visible = Const.Int(48072) != 0;
              helpElements.Follow = Const.Int(48076) != 0;
              battle.CameraSoul.MoveTo(cameraTarget, (Fixed)Const.Int(48080), (Fixed)Const.Float(48084));
              battle.CameraSoul.Zoom(Const.Float(48088), (Fixed)Const.Float(48092), Const.Float(48096),
                                     (FixedVector2)new Vector2(Stage.ScreenWidth / Const.Int(48100), Stage.ScreenHeight / Const.Int(48104)));
            }
            if (!delayTimer.IsFinished()) {
              delayTimer.Advance(delta_time, (Fixed)Const.Float(48108));
            } else {
              delayTimer.Value = Timer.Min;
              step += Const.Int(48112);
            }
            // Runs on every frame of this step, after the timer logic, so the camera keeps
            // retargeting the nearest warrior; the move duration is recomputed from the current
            // offset each time.
            nearest = world.Objects.Nearest((FixedVector2)world.Objects.Get((ELevelObj)Const.Int(48116)).First.Value.Position, (EWarrior)Const.Int(48120));
            cameraTarget = nearest.Position + new FixedVector3((Fixed)Const.Int(48124), nearest.Height / (Fixed)Const.Int(48128), (Fixed)Const.Int(48132));
            battle.SelectingThisWarriorPos = nearest.Position;
            distance = battle.CameraSoul.OffsetTo(cameraTarget);
            duration = distance.Length() / (Fixed)Const.Int(48136);
            battle.CameraSoul.MoveTo(cameraTarget, duration);
            break;
          case TutorialStep.ExplainWarrior:
            story.Enabled = Const.Int(48140) != 0;
            story.AutoAdvance = Const.Int(48144) != 0;
            battle.Pause();
            SetWarriorsDistance((EWarrior)Const.Int(48148), (Fixed)Const.Int(48152));
            story.Narrator = (ETutorialNarrator)Const.Int(48156);
            story.AddMessage(texts.GetText(Strings.Get(34709)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(48160));
            story.Play();
            input.WarriorsEnabled = Const.Int(48164) != 0;
            step += Const.Int(48168);
            break;
          case TutorialStep.EnableSelecting:
            // Clearing IsDown lets WaitSelect's stylus-up branch pass on its first frame, unless
            // the stylus reports down again first.
            stylus.IsDown = Const.Int(48172) != 0;
            story.TargetHint = Const.Int(48176) != 0;
            input.SelectingEnabled = Const.Int(48180) != 0;
            battle.SelectingOnlyOrcsEnabled = Const.Int(48184) != 0;
            battle.TargetingEnabled = Const.Int(48188) != 0;
            battle.Game.PlaySound(Const.Int(48192), Strings.Get(34730));
            step += Const.Int(48196);
            break;
          case TutorialStep.WaitSelect:
            // Advances once a target exists. Otherwise, while the stylus is up, it reapplies the
            // arrow and input flags each frame, but opens the message and zoom only when the
            // message is not already visible, so the popup is not restarted.
            if (battle.TargetingManager.Targets.Count > Const.Int(48200)) {
              message.Hide();
              battle.Resume();
              battle.StoryManager.TargetHint = Const.Int(48204) != 0;
              battle.SelectingThisWarriorPos = (FixedVector3)FixedVector2.None;
              battle.Overlay.Hide();
              Arrows[Const.Int(48208)].Alpha = (Fixed)Const.Int(48212);
              battle.Game.PlaySound(Const.Int(48216), Strings.Get(34755));
              step += Const.Int(48220);
            } else if (!stylus.IsDown) {
              if (!message.Visible) {
                message.CntxtHelpMsg(new FixedVector2((Fixed)Const.Int(48224) * Stage.FixNoStretch, (Fixed)Const.Int(48228) * Stage.FixNoStretch),
                                     texts.GetText(Strings.Get(34782)));
                battle.CameraSoul.Zoom(Const.Float(48232), (Fixed)Const.Float(48236), Const.Float(48240),
                                       (FixedVector2)new Vector2(Stage.ScreenWidth / Const.Int(48244), Stage.ScreenHeight / Const.Int(48248)));
              }
              ArrowTargets[Const.Int(48252)] = new FixedVector2((Fixed)Const.Int(48256) * Stage.FixX, (Fixed)Const.Int(48260) * Stage.FixY);
              Arrows[Const.Int(48264)].Alpha = (Fixed)Const.Float(48268);
              Arrows[Const.Int(48272)].Rotation = (Fixed)Const.Float(48276);
              story.TargetHint = Const.Int(48280) != 0;
              story.AutoAdvance = Const.Int(48284) != 0;
              input.WarriorsEnabled = Const.Int(48288) != 0;
              helpElements.Visible = Const.Int(48292) != 0;
              battle.Overlay.Show((BattleOverlay.AK)Const.Int(48296));
            }
            break;
          // Hides and stops help elements, then moves and zooms the camera to a fixed point plus
          // CameraOffset, with story.Wait given the move duration.
          case TutorialStep.FocusTarget:
            helpElements.Visible = Const.Int(48300) != 0;
            helpElements.Follow = Const.Int(48304) != 0;
            cameraTarget = (FixedVector3)(new Vector3(Const.Float(48308), Const.Float(48312), Const.Float(48316)) + Global.Consts.Tutorial.CameraOffset);
            distance = battle.CameraSoul.OffsetTo(cameraTarget);
            duration = distance.Length() / (Fixed)Const.Int(48320);
            battle.CameraSoul.Zoom(Const.Float(48324), (Fixed)Const.Float(48328), Const.Float(48332),
                                   (FixedVector2)new Vector2(Stage.ScreenWidth / Const.Int(48336), Stage.ScreenHeight / Const.Int(48340)));
            battle.CameraSoul.MoveTo(cameraTarget, duration);
            story.Wait(duration);
            step += Const.Int(48344);
            break;
          case TutorialStep.WaitEnemiesKilled:
            // Both conditions are needed: more kills than the goblin wave plus a constant, and the
            // position of one warrior kind equal to FixedVector3.None. Either one alone keeps the
            // step waiting.
            if (battle.BattleStatistics.EnemiesKilled >= Global.Consts.Tutorial.GoblinAttackerCount + Const.Int(48348) &&
                world.Objects.PositionOf((EWarrior)Const.Int(48352)) == FixedVector3.None) {
              battle.Resume();
              story.Wait((Fixed)Const.Float(48356));
              step += Const.Int(48360);
            }
            break;
          // Undoes the selecting and targeting restrictions set for the warrior lesson before
          // moving the camera to one warrior kind's position plus CameraOffset.
          case TutorialStep.FocusSurvivor:
            battle.SelectingOnlyOrcsEnabled = Const.Int(48364) != 0;
            battle.SelectingThisWarriorPos = (FixedVector3)Vector3.zero;
            battle.TargetingEnabled = Const.Int(48368) != 0;
            input.WarriorsEnabled = Const.Int(48372) != 0;
            story.Enabled = Const.Int(48376) != 0;
            cameraTarget = world.Objects.PositionOf((EWarrior)Const.Int(48380)) + (FixedVector3)Global.Consts.Tutorial.CameraOffset;
            distance = battle.CameraSoul.OffsetTo(cameraTarget);
            duration = distance.Length() / (Fixed)Const.Int(48384);
            battle.CameraSoul.MoveTo(cameraTarget, duration);
            story.Wait(duration);
            step += Const.Int(48388);
            break;
          case TutorialStep.ShowSurvivorHint:
            // Setup runs on the first frame of the shared delayTimer. The timer is rewound to Min
            // when done, and a second zoom marks the end of the step.
            if (delayTimer.IsAtStart) {
              battle.Resume();
              message.CntxtHelpMsg(new FixedVector2((Fixed)Const.Int(48392) * Stage.FixNoStretch, (Fixed)Const.Int(48396) * Stage.FixNoStretch),
                                   texts.GetText(Strings.Get(34799)));
              battle.CameraSoul.Zoom(Const.Float(48400), (Fixed)Const.Float(48404), Const.Float(48408),
                                     (FixedVector2)new Vector2(Stage.ScreenWidth / Const.Int(48412), Stage.ScreenHeight / Const.Int(48416)));
              helpElements.Follow = Const.Int(48420) != 0;
              battle.SetGameSpeed((Fixed)Const.Int(48424));
            }
            if (!delayTimer.IsFinished()) {
              delayTimer.Advance(delta_time, (Fixed)Const.Float(48428));
            } else {
              delayTimer.Value = Timer.Min;
              battle.CameraSoul.Zoom(Const.Float(48432), (Fixed)Const.Float(48436), Const.Float(48440),
                                     (FixedVector2)new Vector2(Stage.ScreenWidth / Const.Int(48444), Stage.ScreenHeight / Const.Int(48448)));
              step += Const.Int(48452);
            }
            // Recomputed every frame so the camera follows the warrior; z is overwritten after
            // CameraOffset is added, and the overlay area is shown again each frame.
            cameraTarget = world.Objects.PositionOf((EWarrior)Const.Int(48456)) + (FixedVector3)Global.Consts.Tutorial.CameraOffset;
            cameraTarget = new FixedVector3(cameraTarget.x, cameraTarget.y, (Fixed)Const.Int(48460));
            battle.CameraSoul.SetPosition(cameraTarget);
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(48464));
            break;
          case TutorialStep.Narration9:
            message.Hide();
            story.Enabled = Const.Int(48468) != 0;
            battle.Pause();
            story.Narrator = (ETutorialNarrator)Const.Int(48472);
            story.AddMessage(texts.GetText(Strings.Get(34832)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(48476));
            story.Play();
            step += Const.Int(48480);
            break;
          case TutorialStep.Narration10:
            story.Narrator = (ETutorialNarrator)Const.Int(48484);
            story.AddMessage(texts.GetText(Strings.Get(34859)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(48488));
            story.Play();
            step += Const.Int(48492);
            break;
          // No story wait here, so SelectMergeItem can run on the next eligible frame, and
          // DragMergeItem then waits for the camera move.
          case TutorialStep.FocusCastle2:
            story.Enabled = Const.Int(48496) != 0;
            battle.Overlay.Hide();
            helpElements.Follow = Const.Int(48500) != 0;
            unit = world.Objects.Get((ELevelObj)Const.Int(48504)).First.Value;
            cameraTarget = unit.Position + new FixedVector3((Fixed)Const.Int(48508), unit.Height / (Fixed)Const.Int(48512), (Fixed)Const.Int(48516));
            distance = battle.CameraSoul.OffsetTo(cameraTarget);
            duration = distance.Length() / (Fixed)Const.Int(48520);
            battle.CameraSoul.MoveTo(cameraTarget, duration);
            step += Const.Int(48524);
            break;
          case TutorialStep.SelectMergeItem:
            battle.BattleGUI.ItemsEnabled = Const.Int(48528) != 0;
            helpElements.Visible = Const.Int(48532) != 0;
            marketplace.Select((EMarketplaceItem)Const.Int(48536));
            step += Const.Int(48540);
            break;
          case TutorialStep.DragMergeItem:
            // Like DragFirstItem, but it also waits for the camera move to finish; the drag target
            // is a constant x with the configured MaxWarriorDragDistY, scaled to the screen.
            if ((int)marketplace.SelectedItem != Const.Int(48544)) {
              marketplace.ScrollTo(delta_time, (EMarketplaceItem)Const.Int(48548));
              break;
            }
            if (battle.CameraSoul.get_MoveTimer().IsFinished()) {
              marketplace.TargetDragPos = new FixedVector2((Fixed)Const.Int(48552) * Stage.FixX, Global.Consts.Tutorial.MaxWarriorDragDistY * Stage.FixY);
              OnMarketplaceItemPicked((EMarketplaceItem)Const.Int(48556));
              step += Const.Int(48560);
            }
            break;
          case TutorialStep.ShowMergeHint:
            battle.Pause();
            text = texts.GetText(Strings.Get(34898)).Replace(Strings.Get(6630), Strings.Get(34683));
            message.CntxtHelpMsg(new FixedVector2((Fixed)Const.Int(48564) * Stage.FixNoStretch, (Fixed)(Stage.ScreenHeight / Const.Int(48568))), text);
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(48572));
            story.AutoAdvance = Const.Int(48576) != 0;
            story.MergeHint = Const.Int(48580) != 0;
            story.Enabled = Const.Int(48584) != 0;
            input.WarriorsEnabled = Const.Int(48588) != 0;
            input.SelectingEnabled = Const.Int(48592) != 0;
            input.TargetingEnabled = Const.Int(48596) != 0;
            battle.Game.PlaySound(Const.Int(48600), Strings.Get(34927));
            step += Const.Int(48604);
            break;
          case TutorialStep.WaitMerge:
            // While Merges is at or below a constant, the text is rebuilt each frame. remaining is
            // a constant minus Merges; one of two templates is chosen by comparing remaining with
            // another constant, and its placeholder is replaced by that number. Each merge
            // therefore lowers the count shown.
            if (battle.BattleStatistics.Merges > Const.Int(48608)) {
              message.Hide();
              HandSprite.Alpha = (Fixed)Const.Int(48612);
              story.MergeHint = Const.Int(48616) != 0;
              story.Enabled = Const.Int(48620) != 0;
              battle.Resume();
              battle.Game.PlaySound(Const.Int(48624), Strings.Get(34952));
              step += Const.Int(48628);
            } else {
              remaining = Const.Int(48632) - battle.BattleStatistics.Merges;
              text = (remaining != Const.Int(48636) ? texts.GetText(Strings.Get(34979)) : texts.GetText(Strings.Get(34898))).Replace(Strings.Get(6630), remaining.ToString());
              message.Message.SetText(text);
            }
            break;
          // Hides help elements, disables the widgets and releases the merge item before the next
          // pair of narration messages.
          case TutorialStep.Narration11:
            helpElements.Visible = Const.Int(48640) != 0;
            battle.Pause();
            DisableTutorialWidgets();
            story.Enabled = Const.Int(48644) != 0;
            input.WarriorsEnabled = Const.Int(48648) != 0;
            story.AutoAdvance = Const.Int(48652) != 0;
            OnMarketplaceItemReleased((EMarketplaceItem)Const.Int(48656));
            story.Narrator = (ETutorialNarrator)Const.Int(48660);
            story.AddMessage(texts.GetText(Strings.Get(35010)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(48664));
            story.Play();
            step += Const.Int(48668);
            break;
          case TutorialStep.Narration12:
            story.Narrator = (ETutorialNarrator)Const.Int(48672);
            story.AddMessage(texts.GetText(Strings.Get(35049)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(48676));
            story.Play();
            step += Const.Int(48680);
            break;
          case TutorialStep.EnableMarketplace2:
            story.Enabled = Const.Int(48684) != 0;
            helpElements.Visible = Const.Int(48688) != 0;
            battle.BattleGUI.MarketplaceEnabled = Const.Int(48692) != 0;
            story.Wait((Fixed)Const.Float(48696));
            step += Const.Int(48700);
            break;
          // Same hint setup as ShowSpawnHint, plus per-unit visibility on one side chosen by Kind
          // as in ResetBattlefield.
          case TutorialStep.ShowSpawnHint2:
            story.Enabled = Const.Int(48704) != 0;
            battle.BattleGUI.ButtonsVisible = Const.Int(48708) != 0;
            message.CntxtHelpMsg(new FixedVector2((Fixed)Const.Int(48712) * Stage.FixNoStretch, (Fixed)(Stage.ScreenHeight / Const.Int(48716))),
                                 texts.GetText(Strings.Get(35066)));
            ArrowTargets[Const.Int(48720)] = new FixedVector2((Fixed)Const.Int(48724) * Stage.FixX, (Fixed)Const.Int(48728) * Stage.FixY);
            Arrows[Const.Int(48732)].Alpha = (Fixed)Const.Float(48736);
            Arrows[Const.Int(48740)].Rotation = (Fixed)Const.Float(48744);
            battle.StoryManager.SpawnHint = Const.Int(48748) != 0;
            input.WarriorsEnabled = Const.Int(48752) != 0;
            foreach (Unit sideUnit in world.Objects.Units((ESide)Const.Int(48756))) {
              sideUnit.Visible = ((int)sideUnit.Kind != Const.Int(48760) ? Const.Int(48768) : Const.Int(48764)) != 0;
            }
            battle.Game.PlaySound(Const.Int(48772), Strings.Get(35113));
            step += Const.Int(48776);
            break;
          case TutorialStep.WaitSpawn2:
            if (battle.SpawnOrderWarriors) {
              message.Hide();
              battle.BattleGUI.ButtonsVisible = Const.Int(48780) != 0;
              battle.StoryManager.SpawnHint = Const.Int(48784) != 0;
              Arrows[Const.Int(48788)].Alpha = (Fixed)Const.Int(48792);
              battle.Overlay.Hide();
              story.Enabled = Const.Int(48796) != 0;
              battle.Resume();
              battle.Game.PlaySound(Const.Int(48800), Strings.Get(35134));
              step += Const.Int(48804);
            } else {
              battle.Overlay.Show((BattleOverlay.AK)Const.Int(48808));
            }
            break;
          case TutorialStep.FocusCastle3:
            DisableTutorialWidgets();
            helpElements.Visible = Const.Int(48812) != 0;
            helpElements.Follow = Const.Int(48816) != 0;
            battle.Overlay.Hide();
            // The duration comes from the distance to the castle itself, while the camera is sent
            // to a point offset from it; the zoom and the story wait use that same duration.
            FixedVector3 castlePosition = world.Objects.Get((ELevelObj)Const.Int(48820)).First.Value.Position;
            duration = battle.CameraSoul.OffsetTo(castlePosition).Length() / (Fixed)Const.Int(48824);
            battle.CameraSoul.MoveTo(cameraTarget, (Fixed)Const.Int(48828), duration);
            cameraTarget = castlePosition + (FixedVector3)new Vector3(Const.Float(48832), Const.Float(48836), Const.Float(48840));
            battle.CameraSoul.MoveTo(cameraTarget, duration);
            battle.CameraSoul.Zoom(Const.Float(48844), duration, Const.Float(48848),
                                   (FixedVector2)new Vector2(Stage.ScreenWidth / Const.Int(48852), Stage.ScreenHeight / Const.Int(48856)));
            story.Wait(duration);
            step += Const.Int(48860);
            break;
          case TutorialStep.Narration13:
            story.Enabled = Const.Int(48864) != 0;
            battle.Pause();
            story.Narrator = (ETutorialNarrator)Const.Int(48868);
            story.AddMessage(texts.GetText(Strings.Get(35157)));
            battle.Overlay.Show((BattleOverlay.AK)Const.Int(48872));
            story.Play();
            step += Const.Int(48876);
            break;
          case TutorialStep.ShowTargetHint2:
            // Waits for the stylus to be up, and opens the message only if it is not already
            // visible.
            if (!stylus.IsDown) {
              if (!message.Visible) {
                message.CntxtHelpMsg(new FixedVector2((Fixed)Const.Int(48880) * Stage.FixNoStretch, (Fixed)Const.Int(48884) * Stage.FixNoStretch),
                                     texts.GetText(Strings.Get(35200)));
              }
              ArrowTargets[Const.Int(48888)] = new FixedVector2((Fixed)Const.Int(48892) * Stage.FixX, (Fixed)Const.Int(48896) * Stage.FixY);
              Arrows[Const.Int(48900)].Alpha = (Fixed)Const.Float(48904);
              Arrows[Const.Int(48908)].Rotation = (Fixed)Const.Float(48912);
              story.TargetHint = Const.Int(48916) != 0;
              story.AutoAdvance = Const.Int(48920) != 0;
              helpElements.Visible = Const.Int(48924) != 0;
              battle.TargetingEnabled = Const.Int(48928) != 0;
              input.WarriorsEnabled = Const.Int(48932) != 0;
              battle.Overlay.Show((BattleOverlay.AK)Const.Int(48936));
              battle.Game.PlaySound(Const.Int(48940), Strings.Get(35229));
              step += Const.Int(48944);
            }
            break;
          // Advances once a target exists, clearing the hint, overlay, arrow and building marker
          // and resuming the battle.
          case TutorialStep.WaitTarget2:
            if (battle.TargetingManager.Targets.Count > Const.Int(48948)) {
              message.Hide();
              battle.Overlay.Hide();
              battle.Resume();
              battle.StoryManager.TargetHint = Const.Int(48952) != 0;
              battle.SelectingThisBuildingPos = (FixedVector3)Vector3.zero;
              input.WarriorsEnabled = Const.Int(48956) != 0;
              story.Enabled = Const.Int(48960) != 0;
              helpElements.Visible = Const.Int(48964) != 0;
              Arrows[Const.Int(48968)].Alpha = (Fixed)Const.Int(48972);
              step += Const.Int(48976);
            }
            break;
          case TutorialStep.Finish:
            helpElements.Follow = Const.Int(48980) != 0;
            // Marks the tutorial completed in shared state, then flushes Wrappers so the change is
            // written out along with the rest.
            battle.Game.SharedState.CompletedTutorial = Const.Int(48984) != 0;
            battle.Game.PlaySound(Const.Int(48988), Strings.Get(35264));
            cameraTarget = world.Objects.Get((ELevelObj)Const.Int(48992)).First.Value.Position;
            battle.CameraSoul.MoveTo(cameraTarget, (Fixed)Const.Int(48996), (Fixed)Const.Float(49000));
            Wrappers.Flush();
            step += Const.Int(49004);
            break;
          default:
            break;
        }
      }
    }
  }
  /// <summary>
  /// Both methods set the same two GUI flags, each to its own constants; steps call
  /// DisableTutorialWidgets at section boundaries and turn the marketplace back on one step at a
  /// time.
  /// </summary>
  public void EnableTutorialWidgets() {
    battle.BattleGUI.MarketplaceEnabled = Const.Int(49008) != 0;
    battle.BattleGUI.ItemsEnabled = Const.Int(49012) != 0;
  }
  public void DisableTutorialWidgets() {
    battle.BattleGUI.MarketplaceEnabled = Const.Int(49016) != 0;
    battle.BattleGUI.ItemsEnabled = Const.Int(49020) != 0;
  }
  /// <summary>
  /// Chooses a level-object type by comparing side with a constant, uses the first object of that
  /// type as a reference point, and returns the nearest object of another type on this side. The
  /// first list must hold an object, because First.Value is read directly.
  /// </summary>
  public Unit GetTargetBuilding() {
    ELevelObj type = (ELevelObj)((int)side != Const.Int(49024) ? Const.Int(49032) : Const.Int(49028));
    Unit first = world.Objects.Get(type).First.Value;
    Unit building = world.Objects.Nearest((FixedVector2)first.Position, (ELevelObj)Const.Int(49036), side);
    return building;
  }
  /// <summary>
  /// Loops a pick, drag and release demo with two timers. Trace: with dragTimer at its start,
  /// pickTimer advances at handStart. Once pickTimer finishes, dragTimer advances and the hand
  /// moves toward TargetDragPos. When dragTimer finishes, pickTimer rewinds at the target. When
  /// pickTimer is back at its start, the last branch rewinds dragTimer, and the next frame begins a
  /// new pick.
  /// </summary>
  public void UpdateDragDemo(Fixed delta_time) {
    // While the player is really dragging an item, both timers are reset and the hand hidden, so
    // the demo starts again from the pick once the item is let go.
    if (((Marketplace)marketplace).DraggedItem != null) {
      dragTimer.Value = Timer.Min;
      pickTimer.Value = Timer.Min;
      HandSprite.Alpha = (Fixed)Const.Int(49040);
      return;
    }
    if (dragTimer.IsAtStart && !pickTimer.IsFinished()) {
      pickTimer.Advance(delta_time, Global.Consts.Tutorial.Demo.PickDuration);
      handPosition = handStart;
      // Past a threshold of the pick timer the hand switches between touching and floating
      // textures; the release phase does the same while the timer rewinds.
      if (pickTimer.Value > (Fixed)Const.Float(49044)) {
        SwitchContextHelpArrow(Const.Int(49048) != 0);
      } else {
        SwitchContextHelpArrow(Const.Int(49052) != 0);
      }
    } else if (dragTimer.IsFinished() && !pickTimer.IsAtStart) {
      pickTimer.Rewind(delta_time, Global.Consts.Tutorial.Demo.ReleaseDuration);
      handPosition = marketplace.TargetDragPos;
      if (pickTimer.Value > (Fixed)Const.Float(49056)) {
        SwitchContextHelpArrow(Const.Int(49060) != 0);
      } else {
        SwitchContextHelpArrow(Const.Int(49064) != 0);
      }
    } else if (!dragTimer.IsFinished()) {
      dragTimer.Advance(delta_time, Global.Consts.Tutorial.Demo.NormalDuration);
      // The lerp factor is the timer value raised to a constant power, so the hand's pace along
      // the path is not uniform unless that power is one.
      handPosition = FixedVector2.Lerp(handStart, marketplace.TargetDragPos, FixedMath.Pow(dragTimer.Value, (Fixed)Const.Float(49068)));
      SwitchContextHelpArrow(Const.Int(49072) != 0);
    } else {
      dragTimer.Value = Timer.Min;
      SwitchContextHelpArrow(Const.Int(49076) != 0);
    }
  }
  /// <summary>
  /// Piecewise quadratic used for the arrow bob: below a threshold it is a constant times t
  /// squared, and above it a constant times (a - t)(b - t), so each half is a parabola in t.
  /// </summary>
  protected Fixed Bounce(Fixed t) {
    Fixed result;
    if (t < (Fixed)Const.Float(49080)) {
      result = (Fixed)Const.Int(49084) * t * t;
    } else {
      result = (Fixed)Const.Int(49088) * ((Fixed)Const.Int(49092) - t) * ((Fixed)Const.Int(49096) - t);
    }
    return result;
  }
  /// <summary>
  /// Scale curve for the arrow fade-in: a lerp from LinearMin to LinearMax plus SinMult times
  /// sin(t³π). The sine term is zero at t = 0 and t = 1, so the ends are exactly LinearMin and
  /// LinearMax. At t = 0.5, t³π is 0.125π, whose sine is about 0.383, so the midpoint gains 0.383 ×
  /// SinMult.
  /// </summary>
  protected Fixed PulseScale(Fixed t) {
    Fixed linear = FixedMath.Lerp(Global.Consts.Tutorial.Narrator.Scale.LinearMin, Global.Consts.Tutorial.Narrator.Scale.LinearMax, t);
    Fixed wave = FixedMath.Sin(t * t * t * FixedMath.Pi) * Global.Consts.Tutorial.Narrator.Scale.SinMult;
    return linear + wave;
  }
  /// <summary>
  /// Advances the fade only while arrows are visible and loops the animation timer; one bounce
  /// value is then shared by every arrow, so they all bob in sync.
  /// </summary>
  protected void UpdateArrows(Fixed delta_time) {
    if (ArrowsVisible) {
      arrowFadeTimer.Advance(delta_time, Global.Consts.Tutorial.Arrow.FadeInDuration / (Fixed)Const.Float(49100));
    }
    arrowAnimTimer.Loop(delta_time, Global.Consts.Tutorial.Arrow.AnimationDuration);
    Fixed bounce = Bounce(arrowAnimTimer.Value);
    for (int i = Const.Int(49104); i < Arrows.Length; i += Const.Int(49124)) {
      Fixed sin = FixedMath.Sin(Arrows[i].Rotation);
      Fixed cos = FixedMath.Cos(Arrows[i].Rotation);
      // from and to lie symmetrically around the target, so their average is the target itself.
      // The final position is the target plus bounce × Movement along the cosine and sine of the
      // arrow's rotation.
      FixedVector2 offset = new FixedVector2(cos, cos) * Global.Consts.Tutorial.Arrow.MovementMultiplier;
      FixedVector2 from = arrowTargets[i] + offset;
      FixedVector2 to = arrowTargets[i] - offset;
      Fixed dx = bounce * Global.Consts.Tutorial.Arrow.Movement * cos;
      Fixed dy = bounce * Global.Consts.Tutorial.Arrow.Movement * sin;
      Arrows[i].Position = new FixedVector2((from.x + to.x) / (Fixed)Const.Int(49108) + dx,
                                            (from.y + to.y) / (Fixed)Const.Int(49112) + dy);
      // Scale is rewritten only for arrows whose alpha differs from a constant, so the other
      // arrows keep their last scale.
      if (ArrowsVisible && Arrows[i].Alpha != (Fixed)Const.Float(49116)) {
        Arrows[i].Scale = PulseScale(arrowFadeTimer.Value) * (Fixed)Const.Float(49120);
      }
    }
  }
  /// <summary>
  /// Acts only for two level-object types: it hides the overlay, pauses the story, hides every
  /// arrow and adds to one order achievement's progress.
  /// </summary>
  public void OnLevelObjectDestroyed(ELevelObj type) {
    if ((int)type == Const.Int(49128) || (int)type == Const.Int(49132)) {
      battle.Overlay.Hide();
      story.Pause();
      WorldSprite arrow;
      WorldSprite[] all = Arrows;
      for (int i = Const.Int(49136); i < all.Length; i += Const.Int(49144)) {
        arrow = all[i];
        arrow.Alpha = (Fixed)Const.Int(49140);
      }
      Achievement achievement = battle.Game.SharedState.Achievements.Get((EOrderAchievementType)Const.Int(49148));
      achievement.Progress = achievement.Progress + Const.Int(49152);
    }
  }
  /// <summary>
  /// Must run before Update and the hint steps, because it creates the hand sprite and the arrow
  /// sprites they read; it also sets the start distances of two objects.
  /// </summary>
  public void Initialize(World scene, int handLayer, int arrowLayer) {
    battle.AI.Controller.CurrentMode = (AIController.Mode)Const.Int(49156);
    battle.BattleTime.DayTime = (EDayTime)Const.Int(49160);
    battle.BattleTime.Cycle.Progress = (Fixed)Const.Float(49164);
    OnMarketplaceItemReleased((EMarketplaceItem)Const.Int(49168));
    OnMarketplaceItemReleased((EMarketplaceItem)Const.Int(49172));
    OnMarketplaceItemReleased((EMarketplaceItem)Const.Int(49176));
    battle.BattleGUI.ButtonsVisible = Const.Int(49180) != 0;
    handSprite = scene.Objects.CreateSprite();
    handSprite.Texture = elements.m_texHandFloating;
    handSprite.Init();
    handSprite.Layer = handLayer;
    handSprite.Alpha = (Fixed)Const.Float(49184);
    // Derived from the hand sprite's own width and height, read after the texture is set and Init
    // is called.
    handOffset = new FixedVector2(handSprite.Width / (Fixed)Const.Int(49188) * Stage.FixX,
                                  handSprite.Height / (Fixed)Const.Int(49192) - (Fixed)Const.Int(49196) * Stage.FixY);
    Unit first = world.Objects.Get((ELevelObj)Const.Int(49200)).First.Value;
    Fixed distance = (Fixed)Const.Int(49204);
    // Distance and StartDistance are set together, so later resets keep these values.
    first.Distance = distance;
    first.StartDistance = distance;
    Unit second = world.Objects.Get((ELevelObj)Const.Int(49208)).First.Value;
    distance = (Fixed)Const.Int(49212);
    second.Distance = distance;
    second.StartDistance = distance;
    // Replaces the constructor's array; every arrow gets the same texture, layer and starting
    // alpha.
    arrows = new WorldSprite[Const.Int(49216)];
    for (int i = Const.Int(49220); i < arrows.Length; i += Const.Int(49228)) {
      arrows[i] = scene.Objects.CreateSprite();
      arrows[i].Texture = elements.m_texOrderArrow;
      arrows[i].Init();
      arrows[i].Layer = arrowLayer;
      arrows[i].Alpha = (Fixed)Const.Float(49224);
    }
  }
  public void DisableAI() {
    battle.AI.Controller.CurrentMode = (AIController.Mode)Const.Int(49232);
  }
  /// <summary>
  /// Puts back what HideForDialog changed, using the snapshot from ToggleSkipDialog. The battle
  /// resumes only if it was not paused when the dialog opened. The overlay returns only if it was
  /// shown and its area is not a constant value. Clearing pausedState at the end stops Update from
  /// restoring again on the next frame.
  /// </summary>
  protected void RestoreState() {
    // Only the arrow at one index is captured and restored, the same index HideForDialog hides.
    handSprite.Alpha = (Fixed)(!pausedState.HandVisible ? Const.Int(49240) : Const.Int(49236));
    arrows[Const.Int(49244)].Alpha = (Fixed)(!pausedState.ArrowVisible ? Const.Int(49252) : Const.Int(49248));
    helpElements.Alpha = (Fixed)(!pausedState.HelpVisible ? Const.Int(49260) : Const.Int(49256));
    message.Visible = pausedState.MessageVisible;
    story.Enabled = pausedState.StoryEnabled;
    if (pausedState.StoryPlaying) {
      story.Resume();
    }
    if (pausedState.OverlayShown && (int)pausedState.OverlayArea != Const.Int(49264)) {
      battle.Overlay.Show(pausedState.OverlayArea);
    } else {
      battle.Overlay.Hide();
    }
    if (!pausedState.GamePaused) {
      battle.Resume();
    }
    stylus.Enabled = pausedState.StylusEnabled;
    // Camera user control is set from a constant here and from another in HideForDialog, rather
    // than from the snapshot.
    battle.CameraSoul.UserControl = Const.Int(49268) != 0;
    pausedState = null;
  }
  /// <summary>
  /// Hides the hand, one arrow and the help elements, pauses story and battle, and shows an overlay
  /// area. ToggleSkipDialog takes the snapshot before calling this, so the snapshot holds the state
  /// from before the dialog.
  /// </summary>
  protected void HideForDialog() {
    handSprite.Alpha = (Fixed)Const.Int(49272);
    arrows[Const.Int(49276)].Alpha = (Fixed)Const.Int(49280);
    story.Pause();
    helpElements.Alpha = (Fixed)Const.Int(49284);
    battle.Overlay.Show((BattleOverlay.AK)Const.Int(49288));
    battle.Pause();
    message.Visible = Const.Int(49292) != 0;
    story.Enabled = Const.Int(49296) != 0;
    battle.CameraSoul.UserControl = Const.Int(49300) != 0;
  }
  public void ToggleSkipDialog() {
    // Closing only hides the overlay; the restore happens later in Update, once the overlay's fade
    // timer is back at its start and pausedState is still set.
    if (touchOverlay.Visible) {
      touchOverlay.Visible = Const.Int(49304) != 0;
    } else if (touchOverlay.FadeTimer.IsAtStart && (int)battle.GameState != Const.Int(49308)) {
      touchOverlay.Visible = Const.Int(49312) != 0;
      // Arguments follow the PausedState constructor order, which differs from its field order;
      // swapping two bool arguments here would still compile but would restore the wrong flags.
      pausedState = new PausedState(handSprite.Alpha != (Fixed)Const.Int(49316),
                                    arrows[Const.Int(49320)].Alpha != (Fixed)Const.Int(49324),
                                    story.IsPlaying,
                                    message.Visible,
                                    helpElements.Alpha != (Fixed)Const.Int(49328),
                                    battle.Overlay.IsShown,
                                    battle.Overlay.CurrentArea,
                                    battle.IsPaused(),
                                    stylus.Enabled,
                                    story.Enabled);
      HideForDialog();
      // Update does not tick helpElements while the overlay is visible, so this single call with a
      // constant step is its last update until the dialog closes.
      helpElements.Update((Fixed)Const.Int(49332));
    }
  }
  /// <summary>
  /// The second choice closes the dialog through the same toggle as the back key.
  /// </summary>
  protected void OnTouchChoice2(object sender, EventArgs e) {
    ToggleSkipDialog();
  }
  /// <summary>
  /// The first choice skips the rest of the tutorial. pausedState is dropped first so Update will
  /// not restore the state from before the dialog; then the battle is finished, the tutorial marked
  /// completed, a fade started and the game saved.
  /// </summary>
  protected void OnTouchChoice1(object sender, EventArgs e) {
    touchOverlay.Visible = Const.Int(49336) != 0;
    pausedState = null;
    battle.GameState = (EGameState)Const.Int(49340);
    battle.FinishTutorial();
    battle.Game.SharedState.CompletedTutorial = Const.Int(49344) != 0;
    battle.Fade.Start(battle.Game.SharedState.Side, (ScreenFader.RI)Const.Int(49348));
    battle.Game.Save();
  }
  /// <summary>
  /// The message and skip overlay always tick. The tutorial logic, help elements and arrows tick
  /// only when the overlay's fade timer is at its start and the overlay is hidden, and a pending
  /// snapshot is restored before that.
  /// </summary>
  public void Update(Fixed delta_time) {
    message.Update(delta_time);
    touchOverlay.Update(delta_time);
    if (touchOverlay.FadeTimer.IsAtStart) {
      if (pausedState != null) {
        RestoreState();
      }
      if (!touchOverlay.Visible) {
        UpdateNarrator(delta_time);
        helpElements.Update(delta_time);
        UpdateArrows(delta_time);
      }
    }
  }

  #endregion

  /// <summary>
  /// Snapshot of the visible tutorial state taken when the skip dialog opens; it lasts until
  /// RestoreState or OnTouchChoice1 clears the field that holds it.
  /// </summary>
  protected sealed class PausedState
  {
    public bool HandVisible;
    public bool ArrowVisible;
    public bool StoryPlaying;
    public bool HelpVisible;
    public BattleOverlay.AK OverlayArea;
    public bool OverlayShown;
    public bool GamePaused;
    public bool StylusEnabled;
    public bool MessageVisible;
    public bool StoryEnabled;

    /// <summary>
    /// Parameter order is hand, arrow, story playing, message, help, overlay shown, overlay area,
    /// game paused, stylus, story enabled.
    /// </summary>
    public PausedState(bool handVisible, bool arrowVisible, bool storyPlaying, bool messageVisible, bool helpVisible,
                       bool overlayShown, BattleOverlay.AK overlayArea, bool gamePaused, bool stylusEnabled, bool storyEnabled) {
      ArrowVisible = arrowVisible;
      HandVisible = handVisible;
      StoryPlaying = storyPlaying;
      HelpVisible = helpVisible;
      OverlayArea = overlayArea;
      OverlayShown = overlayShown;
      GamePaused = gamePaused;
      StylusEnabled = stylusEnabled;
      MessageVisible = messageVisible;
      StoryEnabled = storyEnabled;
    }
  }

  /// <summary>
  /// Names for the step values UpdateNarrator switches on, in the order the cases are written; step
  /// is stored as an int, so renumbering these changes which case a stored value reaches.
  /// </summary>
  public enum TutorialStep : int
  {
    SpawnGoblins = 0,
    Greeting = 1,
    IntroNarrator = 2,
    ShowCastle = 3,
    WaitGoblinsKilled = 4,
    PauseAfterGoblins = 5,
    ExplainAttack = 6,
    SpeedUp = 7,
    ShowSpawnHint = 8,
    WaitSpawn = 9,
    FocusCastle = 10,
    ExplainCastle = 11,
    ShowTargetHint = 12,
    WaitTarget = 13,
    WaitHit = 14,
    Narration1 = 15,
    Narration2 = 16,
    EnableAI = 17,
    Narration3 = 18,
    Narration4 = 19,
    Narration5 = 20,
    Narration6 = 21,
    EnableMarketplace = 22,
    ShowOrderHint = 23,
    WaitOrder = 24,
    FocusBattlefield = 25,
    Narration7 = 26,
    Narration8 = 27,
    FocusEnemyCastle = 28,
    SelectFirstItem = 29,
    DragFirstItem = 30,
    ShowBuildHint = 31,
    WaitBuild = 32,
    FocusEnemyCastle2 = 33,
    ShowBuildHint2 = 34,
    WaitBuild2 = 35,
    FocusEnemyCastle3 = 36,
    ShowBuildHint3 = 37,
    WaitBuild3 = 38,
    FadeOut = 39,
    ZoomOut = 40,
    ResetBattlefield = 41,
    FocusWarrior = 42,
    ExplainWarrior = 43,
    EnableSelecting = 44,
    WaitSelect = 45,
    FocusTarget = 46,
    WaitEnemiesKilled = 47,
    FocusSurvivor = 48,
    ShowSurvivorHint = 49,
    Narration9 = 50,
    Narration10 = 51,
    FocusCastle2 = 52,
    SelectMergeItem = 53,
    DragMergeItem = 54,
    ShowMergeHint = 55,
    WaitMerge = 56,
    Narration11 = 57,
    Narration12 = 58,
    EnableMarketplace2 = 59,
    ShowSpawnHint2 = 60,
    WaitSpawn2 = 61,
    FocusCastle3 = 62,
    Narration13 = 63,
    ShowTargetHint2 = 64,
    WaitTarget2 = 65,
    Finish = 66,
  }

  // Battle's names (accessor style of A/OD.cs).
  [System.Runtime.CompilerServices.SpecialName]
  public StoryManager get_C() { return story; }
  /// <summary>
  /// Forwards the frame tick unchanged to Update.
  /// </summary>
  public void H(Fixed delta_time) { Update(delta_time); }
  /// <summary>
  /// Forwards to OnLevelObjectDestroyed.
  /// </summary>
  public void C(ELevelObj type) { OnLevelObjectDestroyed(type); }

  /// <summary>
  /// GameplayGUI's Back key in a tutorial battle: opens or closes the skip dialog.
  /// </summary>
  public void OnBackPressed() {
    // Same toggle as the dialog's second choice, so Back both opens and closes the dialog.
    ToggleSkipDialog();
  }

  /// <summary>
  /// Runs the drag demonstration of the demo hand while a context help message is up; the
  /// steps that show a drag hint set the target (marketplace.TargetDragPos) before the message.
  /// </summary>
  protected void UpdateTutorialContextHelp(Fixed delta_time) {
    // When the message hides, the demo stops advancing and the hand keeps its last alpha, so the
    // WaitBuild and WaitMerge steps set HandSprite.Alpha themselves after message.Hide.
    if (message.Visible) {
      UpdateDragDemo(delta_time);
    }
  }
}
