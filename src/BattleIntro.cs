/*
 * Runs the scripted tutorial intro for map numbers 0, 1 and 2 on top of a battle, switching input,
 * GUI, camera and marketplace items as it goes. Update is the per-frame entry: when the unlock
 * panel is closed and the game is not over, it first restores any SaveState snapshot and then
 * hands the frame to the map's script. Each script is a step machine over the shared step field
 * that moves on only when the narrator is silent and its delay has ended. A script narrates, opens
 * a marketplace demo, and shows a help popup while UpdateDragDemo loops a hand drag, then waits
 * for the player's own action. The Finish steps, also reached through Skip, undo the locks and
 * replay through RestoreItems the items that Init recorded. Init must run before Update because it
 * creates the hand and arrow sprites that the scripts use.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class BattleIntro
{
	protected Battle battle;
	protected TutorialElements tutorialElements;
	protected Stylus stylus;
	protected World world;
	protected StoryManager narrator;
	protected MarketplacePanel marketplace;
	protected BattleInput input;
	protected ESide side;
	protected TutorialTexts texts;
	/// <summary>
	/// Position in the active map's script. Each UpdateXIntro casts it to its own step enum, so its
	/// meaning depends on MapNumber, and a value that matches no enum member makes the script do
	/// nothing.
	/// </summary>
	protected int step;
	protected BoardVertex firstVertex;
	protected BoardVertex secondVertex;
	/// <summary>
	/// Where the demo hand points before handOffset is added. UpdateDragDemo sets it and UpdateHand
	/// applies it.
	/// </summary>
	protected FixedVector2 handPosition;
	protected FixedVector2 handOffset;
	/// <summary>
	/// Start of the drag demo, fixed in the constructor from the screen size. The end of the drag
	/// is marketplace.TargetDragPos.
	/// </summary>
	protected FixedVector2 pickPosition;
	/// <summary>
	/// moveTween carries the hand from pickPosition to the drag target. pressTween plays the press
	/// at the start and, run backward, the release at the end.
	/// </summary>
	protected Tween moveTween;
	protected Tween pressTween;
	protected Tween auxiliaryTween;
	protected Tween reserveTween;
	protected Fixed factor;
	protected ContextHelpPopup helpPopup;
	protected TutorialHand hand;
	protected bool arrowsFadingIn;
	protected Tween arrowFade;
	/// <summary>
	/// Base point of each arrow, indexed like arrows. UpdateArrows reads the entry for every arrow
	/// index, so this array must be at least as long as arrows.
	/// </summary>
	protected FixedVector2[] arrowPositions;
	protected TutorialHand[] arrows;
	protected Tween arrowCycle;
	/// <summary>
	/// Snapshot taken by SaveState. While it is non-null, Update calls RestoreState before the
	/// script runs again.
	/// </summary>
	protected SavedState savedState;
	/// <summary>
	/// Items that DisableAllItems switched off. The Finish steps replay this list through
	/// RestoreItems.
	/// </summary>
	protected List<MarketplaceItem> disabledItems;

	/// <summary>
	/// Gathers collaborators from the battle and builds the tweens and the help popup. The hand and
	/// arrow sprites are not created here, so Init must run before any script or demo reads Hand.
	/// </summary>
	public BattleIntro(Battle a)
	{
		// X derives from the screen width. Y is the full screen height minus an offset scaled by
		// FixNoStretch, so the start point keeps the same distance back from that edge at any
		// resolution.
		pickPosition = new FixedVector2((Fixed)(Stage.ScreenWidth / Values.Int(28800)), (Fixed)Stage.ScreenHeight - (Fixed)Values.Int(28804) * Stage.FixNoStretch);
		moveTween = new Tween();
		pressTween = new Tween();
		auxiliaryTween = new Tween();
		reserveTween = new Tween();
		factor = (Fixed)Values.Int(28808);
		arrowFade = new Tween();
		arrowPositions = new FixedVector2[Global.Consts.Tutorial.Arrow.Count];
		arrows = new TutorialHand[Global.Consts.Tutorial.Arrow.Count];
		arrowCycle = new Tween();
		disabledItems = new List<MarketplaceItem>();
		battle = a;
		texts = battle.Game.SharedState.Texts;
		tutorialElements = a.TutorialElements;
		world = a.Game.World;
		stylus = a.Game.Stylus;
		marketplace = a.BattleGUI.Panel;
		input = a.BattleInput;
		narrator = battle.StoryManager;
		side = a.Game.SharedState.Side;
		helpPopup = new ContextHelpPopup(a, a.CommonElements.m_texContextHelp, a.m_sndContextHelpPopup, a.CommonElements.FontSmall, Values.Int(28812));
		// Sets toolbar and marketplace visibility right away, before Init runs and before the
		// first script step.
		ShowGui();
	}

	public StoryManager Narrator
	{
		get { return narrator; }
	}

	public Tween AuxiliaryTween
	{
		get { return auxiliaryTween; }
		set { auxiliaryTween = value; }
	}

	public Fixed Factor
	{
		get { return factor; }
		set { factor = value; }
	}

	public TutorialHand Hand
	{
		get { return hand; }
	}

	/// <summary>
	/// Setting the same value does nothing. Switching to true rewinds arrowFade so the pulse starts
	/// over; switching to false leaves the tween where it stopped.
	/// </summary>
	public bool ArrowsFadingIn
	{
		get { return arrowsFadingIn; }
		set
		{
			if (arrowsFadingIn != value)
			{
				arrowsFadingIn = value;
				if (arrowsFadingIn)
				{
					arrowFade.State = Tween.Start;
				}
			}
		}
	}

	public FixedVector2[] ArrowPositions
	{
		get { return arrowPositions; }
	}

	public TutorialHand[] Arrows
	{
		get { return arrows; }
	}

	/// <summary>
	/// Piecewise curve for the arrow bounce. Up to a threshold it grows with the square of a;
	/// beyond it, it is a scaled product of a's distances from two constants. Every coefficient
	/// comes from the value table.
	/// </summary>
	protected Fixed EaseArrow(Fixed a)
	{
		Fixed result;
		if (a <= (Fixed)Values.Float(27600))
		{
			result = (Fixed)Values.Int(27604) * a * a;
		}
		else
		{
			result = (Fixed)Values.Int(27608) * ((Fixed)Values.Int(27612) - a) * ((Fixed)Values.Int(27616) - a);
		}
		return result;
	}

	/// <summary>
	/// Adds a sine bump to a straight ramp from LinearMin to LinearMax. The sine takes a³·π, so it
	/// is zero at a = 0 and a = 1 and the ends equal the ramp. At a = 0.5 the argument is 0.125π
	/// and the bump is about 0.38 × SinMult.
	/// </summary>
	protected Fixed PulseScale(Fixed a)
	{
		Fixed linear = FixedMath.Lerp(Global.Consts.Tutorial.Narrator.Scale.LinearMin, Global.Consts.Tutorial.Narrator.Scale.LinearMax, a);
		Fixed wave = FixedMath.Sin(a * a * a * FixedMath.PI) * Global.Consts.Tutorial.Narrator.Scale.SinMult;
		return linear + wave;
	}

	/// <summary>
	/// Each frame this advances the fade only while arrows fade in, loops the cycle tween, and
	/// moves each arrow along the direction of its own Rotation.
	/// </summary>
	protected void UpdateArrows(Fixed a)
	{
		if (ArrowsFadingIn)
		{
			arrowFade.Forward(a, Global.Consts.Tutorial.Arrow.FadeInDuration / (Fixed)Values.Float(27620));
		}
		arrowCycle.Loop(a, Global.Consts.Tutorial.Arrow.AnimationDuration);
		// progress is the same for every arrow, so all arrows bounce in step.
		Fixed progress = EaseArrow(arrowCycle.Value);
		for (int i = Values.Int(27624); i < Arrows.Length; i += Values.Int(27644))
		{
			Fixed sin = FixedMath.Sin(Arrows[i].Rotation);
			Fixed cos = FixedMath.Cos(Arrows[i].Rotation);
			// spread is added to one point and subtracted from the other, so it cancels in upper +
			// lower. The base point therefore depends only on arrowPositions[i] and the table
			// divisors.
			FixedVector2 spread = new FixedVector2(cos, cos) * Global.Consts.Tutorial.Arrow.MovementMultiplier;
			FixedVector2 upper = arrowPositions[i] + spread;
			FixedVector2 lower = arrowPositions[i] - spread;
			// The bounce runs along (cos, sin) of the arrow's rotation, a unit direction scaled by
			// progress times Movement.
			Fixed offsetX = progress * Global.Consts.Tutorial.Arrow.Movement * cos;
			Fixed offsetY = progress * Global.Consts.Tutorial.Arrow.Movement * sin;
			Arrows[i].Position = new FixedVector2((upper.X + lower.X) / (Fixed)Values.Int(27628) + offsetX, (upper.Y + lower.Y) / (Fixed)Values.Int(27632) + offsetY);
			// Scale pulses only during a fade-in and only for arrows whose alpha is above a
			// threshold, so hidden arrows keep their scale.
			if (ArrowsFadingIn && Arrows[i].Alpha > (Fixed)Values.Float(27636))
			{
				Arrows[i].Scale = PulseScale(arrowFade.Value) * (Fixed)Values.Float(27640);
			}
		}
	}

	/// <summary>
	/// Picks the touching or floating texture, sets alpha from the table, and places the hand at
	/// handPosition plus handOffset. Callers set handPosition first.
	/// </summary>
	public void UpdateHand(bool touching)
	{
		if (touching)
		{
			Hand.Texture = tutorialElements.m_texHandTouching;
		}
		else
		{
			Hand.Texture = tutorialElements.m_texHandFloating;
		}
		Hand.Alpha = (Fixed)Values.Float(27648);
		Hand.Position = handPosition + handOffset;
	}

	/// <summary>
	/// Updates every marketplace item of the given type, not only the first. Each one gets
	/// IsEnabled from the table and is refreshed so the change shows.
	/// </summary>
	public void EnableItem(EMarketplaceItem a)
	{
		foreach (MarketplaceItem item in ((Marketplace)marketplace).Items)
		{
			if (item.Type == a)
			{
				item.IsEnabled = Values.Int(27652) != 0;
				item.Refresh();
			}
		}
	}

	/// <summary>
	/// Same walk as EnableItem with its own table value. Unlike DisableAllItems it does not record
	/// the item, so RestoreItems will not undo it.
	/// </summary>
	public void DisableItem(EMarketplaceItem a)
	{
		foreach (MarketplaceItem item in ((Marketplace)marketplace).Items)
		{
			if (item.Type == a)
			{
				item.IsEnabled = Values.Int(27656) != 0;
				item.Refresh();
			}
		}
	}

	/// <summary>
	/// Only items enabled at call time are switched and recorded, so RestoreItems later brings back
	/// exactly those types.
	/// </summary>
	public void DisableAllItems()
	{
		foreach (MarketplaceItem item in ((Marketplace)marketplace).Items)
		{
			if (item.IsEnabled)
			{
				item.IsEnabled = Values.Int(27660) != 0;
				disabledItems.Add(item);
				item.Refresh();
			}
		}
	}

	/// <summary>
	/// Works by type through EnableItem, so every item that shares a recorded item's type is
	/// switched. A type recorded twice is simply handled twice.
	/// </summary>
	public void RestoreItems()
	{
		foreach (MarketplaceItem item in disabledItems)
		{
			EnableItem(item.Type);
		}
	}

	/// <summary>
	/// Script for map 0. Tick runs every frame, but a step runs only once the narrator has stopped
	/// talking and its Wait delay has ended, so a Say or Wait in one step holds back the next. Most
	/// steps run once and advance step; DemoDrag and WaitForDeploy stay put until their condition
	/// holds.
	/// </summary>
	public void UpdateFirstIntro(Fixed a)
	{
		Tick(a);
		if (!battle.StoryManager.IsTalking && battle.StoryManager.Delay.IsAtEnd)
		{
			FixedVector2 target;
			Fixed distance = (Fixed)Values.Int(27728);
			switch ((FirstIntroStep)step)
			{
			case FirstIntroStep.Begin:
				// Locks selection, panning and input before the first line. The narrator wait,
				// combined with the gate above, becomes a pause before Greeting.
				battle.SelectingEnabled = Values.Int(27732) != 0;
				input.Options.PanEnabled = Values.Int(27736) != 0;
				input.Enabled = Values.Int(27740) != 0;
				input.ScrollEnabled = Values.Int(27744) != 0;
				narrator.Wait((Fixed)Values.Float(27748));
				step += Values.Int(27752);
				break;
			case FirstIntroStep.Greeting:
				narrator.Skippable = Values.Int(27756) != 0;
				narrator.Offset = (FixedVector2)Global.Consts.Tutorial.Position.Left;
				narrator.Pose = (ETutorialNarrator)Values.Int(27760);
				narrator.Say(texts.Get(StringTable.Get(30095)));
				battle.Overlay.Show((ScreenOverlay.AK)Values.Int(27764));
				// The battle stays paused through the talking steps and the demo; in this script
				// only WaitForDeploy and Finish resume it.
				battle.PauseGame();
				narrator.Show();
				step += Values.Int(27768);
				break;
			case FirstIntroStep.Lesson:
				narrator.Skippable = Values.Int(27772) != 0;
				narrator.Say(texts.Get(StringTable.Get(30126)));
				battle.Overlay.Show((ScreenOverlay.AK)Values.Int(27776));
				narrator.Show();
				step += Values.Int(27780);
				break;
			case FirstIntroStep.Objective:
				narrator.Skippable = Values.Int(27784) != 0;
				narrator.Say(texts.Get(StringTable.Get(30151)));
				battle.Overlay.Show((ScreenOverlay.AK)Values.Int(27788));
				narrator.Show();
				step += Values.Int(27792);
				break;
			case FirstIntroStep.FocusCamera:
				narrator.Skippable = Values.Int(27796) != 0;
				battle.Overlay.Hide();
				// Uses the first board vertex of a table-chosen object type. target adds an offset
				// whose middle component derives from the vertex height, and the camera distance
				// is a fraction of the current camera-to-target length.
				BoardVertex vertex = world.Board.FindAll((ELevelObj)Values.Int(27800)).First.Value;
				target = (FixedVector2)(((BoardNode)vertex).Position + new FixedVector3((Fixed)Values.Int(27804), vertex.Height / (Fixed)Values.Int(27808), (Fixed)Values.Int(27812)));
				distance = battle.CameraSoul.DirectionTo(target).Magnitude() / (Fixed)Values.Int(27816);
				battle.CameraSoul.FocusOn(target, distance);
				step += Values.Int(27820);
				break;
			case FirstIntroStep.OpenMarketplace:
				battle.BattleGUI.MarketplaceVisible = Values.Int(27824) != 0;
				EnableItem((EMarketplaceItem)Values.Int(27828));
				marketplace.StartDemo((EMarketplaceItem)Values.Int(27832));
				step += Values.Int(27836);
				break;
			case FirstIntroStep.DemoDrag:
				// Keeps playing the marketplace demo each frame while its State is nonzero. The
				// break inside the if keeps step unchanged; only when State reaches zero is the
				// drag target set and the step left.
				if ((int)marketplace.State != 0)
				{
					marketplace.PlayDemo(a, (EMarketplaceItem)Values.Int(27840));
					break;
				}
				// UpdateDragDemo moves the hand to this target and releases it there. Its Y is
				// MaxWarriorDragDistY scaled by FixY.
				marketplace.TargetDragPos = new FixedVector2((Fixed)Values.Int(27844) * Stage.FixX, Global.Consts.Tutorial.MaxWarriorDragDistY * Stage.FixY);
				step += Values.Int(27848);
				break;
			case FirstIntroStep.ShowHelp:
				battle.PauseGame();
				// From here the help popup is visible, so Tick starts running the hand's drag demo
				// every frame.
				helpPopup.Show(new FixedVector2((Fixed)Values.Int(27852) * Stage.FixNoStretch, (Fixed)(Stage.ScreenHeight / Values.Int(27856))), texts.Get(StringTable.Get(30184)));
				battle.Overlay.Show((ScreenOverlay.AK)Values.Int(27860));
				narrator.Visible = Values.Int(27864) != 0;
				narrator.Enabled = Values.Int(27868) != 0;
				narrator.Skippable = Values.Int(27872) != 0;
				input.Enabled = Values.Int(27876) != 0;
				input.TapEnabled = Values.Int(27880) != 0;
				input.DragEnabled = Values.Int(27884) != 0;
				step += Values.Int(27888);
				break;
			case FirstIntroStep.WaitForDeploy:
				// Waits for the player's own deploy. Nothing changes until UnitsDeployed passes
				// the table threshold; then the popup and hand are hidden and the battle resumes.
				if (battle.BattleStatistics.UnitsDeployed > Values.Int(27892))
				{
					helpPopup.Hide();
					Hand.Alpha = (Fixed)Values.Int(27896);
					narrator.Enabled = Values.Int(27900) != 0;
					narrator.Skippable = Values.Int(27904) != 0;
					input.Enabled = Values.Int(27908) != 0;
					battle.ResumeGame();
					battle.Overlay.Hide();
					narrator.Wait((Fixed)Values.Float(27912));
					step += Values.Int(27916);
				}
				break;
			case FirstIntroStep.Praise:
				battle.PauseGame();
				ShowGui();
				narrator.Skippable = Values.Int(27920) != 0;
				narrator.Visible = Values.Int(27924) != 0;
				narrator.Say(texts.Get(StringTable.Get(30217)));
				battle.Overlay.Show((ScreenOverlay.AK)Values.Int(27928));
				narrator.Show();
				step += Values.Int(27932);
				break;
			case FirstIntroStep.Farewell:
				narrator.Skippable = Values.Int(27936) != 0;
				narrator.Say(texts.Get(StringTable.Get(30260)));
				battle.Overlay.Show((ScreenOverlay.AK)Values.Int(27940));
				narrator.Show();
				step += Values.Int(27944);
				break;
			// Also the jump target of Skip. It undoes the intro's locks, replays disabled items,
			// writes music and HasBattleIntro, then moves to Done, which does nothing.
			case FirstIntroStep.Finish:
				HideGui();
				RestoreItems();
				battle.GameplayMusic.Playing = Values.Int(27948) != 0;
				battle.ResumeGame();
				battle.Overlay.Hide();
				battle.SelectingEnabled = Values.Int(27952) != 0;
				input.Enabled = Values.Int(27956) != 0;
				input.ScrollEnabled = Values.Int(27960) != 0;
				input.TapEnabled = Values.Int(27964) != 0;
				input.DragEnabled = Values.Int(27968) != 0;
				battle.BattleGUI.Interactive = Values.Int(27972) != 0;
				battle.HasBattleIntro = Values.Int(27976) != 0;
				battle.BattleGUI.MenuVisible = Values.Int(27980) != 0;
				input.Options.PanEnabled = Values.Int(27984) != 0;
				step += Values.Int(27988);
				break;
			case FirstIntroStep.Done:
				break;
			}
		}
	}

	/// <summary>
	/// Script for map 2, gated like map 0's. After the demo it drives the unlock panel instead of
	/// waiting for a deploy: it waits for the panel to start showing, then to finish opening, then
	/// to close again, and finally checks whether the purchase enabled an item.
	/// </summary>
	public void UpdateThirdIntro(Fixed a)
	{
		Tick(a);
		if (!battle.StoryManager.IsTalking && battle.StoryManager.Delay.IsAtEnd)
		{
			switch ((ThirdIntroStep)step)
			{
			case ThirdIntroStep.Begin:
				battle.SelectingEnabled = Values.Int(27992) != 0;
				input.Enabled = Values.Int(27996) != 0;
				input.ScrollEnabled = Values.Int(28000) != 0;
				battle.BattleGUI.MenuVisible = Values.Int(28004) != 0;
				input.Options.ZoomEnabled = Values.Int(28008) != 0;
				narrator.Wait((Fixed)Values.Float(28012));
				step += Values.Int(28016);
				break;
			case ThirdIntroStep.Greeting:
				narrator.Skippable = Values.Int(28020) != 0;
				narrator.Pose = (ETutorialNarrator)Values.Int(28024);
				narrator.Say(texts.Get(StringTable.Get(30297)));
				battle.Overlay.Show((ScreenOverlay.AK)Values.Int(28028));
				battle.PauseGame();
				narrator.Show();
				step += Values.Int(28032);
				break;
			case ThirdIntroStep.Lesson:
				narrator.Skippable = Values.Int(28036) != 0;
				narrator.Pose = (ETutorialNarrator)Values.Int(28040);
				narrator.Say(texts.Get(StringTable.Get(30308)));
				battle.Overlay.Show((ScreenOverlay.AK)Values.Int(28044));
				battle.PauseGame();
				narrator.Show();
				step += Values.Int(28048);
				break;
			case ThirdIntroStep.Objective:
				narrator.Skippable = Values.Int(28052) != 0;
				narrator.Offset = (FixedVector2)Global.Consts.Tutorial.Position.Left;
				narrator.Pose = (ETutorialNarrator)Values.Int(28056);
				narrator.Say(texts.Get(StringTable.Get(30335)));
				battle.Overlay.Show((ScreenOverlay.AK)Values.Int(28060));
				battle.PauseGame();
				narrator.Show();
				step += Values.Int(28064);
				break;
			case ThirdIntroStep.OpenMarketplace:
				battle.BattleGUI.MarketplaceVisible = Values.Int(28068) != 0;
				marketplace.StartDemo((EMarketplaceItem)Values.Int(28072));
				step += Values.Int(28076);
				break;
			case ThirdIntroStep.DemoDrag:
				// Unlike map 0, the State that ends the demo here comes from the table.
				if ((int)marketplace.State != Values.Int(28080))
				{
					marketplace.PlayDemo(a, (EMarketplaceItem)Values.Int(28084));
					break;
				}
				marketplace.TargetDragPos = new FixedVector2((Fixed)Values.Int(28088) * Stage.FixX, Global.Consts.Tutorial.MaxWarriorDragDistY * Stage.FixY);
				step += Values.Int(28092);
				break;
			case ThirdIntroStep.ShowHelp:
				battle.PauseGame();
				helpPopup.Show(new FixedVector2((Fixed)Values.Int(28096) * Stage.FixNoStretch, (Fixed)(Stage.ScreenHeight / Values.Int(28100))), texts.Get(StringTable.Get(30358)));
				battle.Overlay.Show((ScreenOverlay.AK)Values.Int(28104));
				narrator.Skippable = Values.Int(28108) != 0;
				input.Enabled = Values.Int(28112) != 0;
				input.TapEnabled = Values.Int(28116) != 0;
				input.DragEnabled = Values.Int(28120) != 0;
				battle.BattleGUI.UnlockPanel.TutorialMode = Values.Int(28124) != 0;
				step += Values.Int(28128);
				break;
			case ThirdIntroStep.WaitForPopup:
				// Moves on as soon as the panel's visibility leaves its start. The overlay is
				// shown again and its input blocking set from the table.
				if (!battle.BattleGUI.UnlockPanel.Visibility.IsAtStart)
				{
					battle.Overlay.Show((ScreenOverlay.AK)Values.Int(28132));
					battle.Overlay.BlocksInput = Values.Int(28136) != 0;
					helpPopup.Hide();
					step += Values.Int(28140);
				}
				break;
			case ThirdIntroStep.WaitForPopupOpen:
				// While the panel is still opening, Visible is written again each frame. Once it
				// is fully open, a table-chosen arrow gets its position, scaled by FixNoStretch
				// and FixY, plus its alpha and rotation.
				if (battle.BattleGUI.UnlockPanel.Visibility.IsAtEnd)
				{
					arrowPositions[Values.Int(28144)] = new FixedVector2((Fixed)Values.Int(28148) * Stage.FixNoStretch, (Fixed)Values.Int(28152) * Stage.FixY);
					arrows[Values.Int(28156)].Alpha = (Fixed)Values.Float(28160);
					arrows[Values.Int(28164)].Rotation = (Fixed)Values.Float(28168);
					ShowGui();
					step += Values.Int(28172);
				}
				else
				{
					battle.BattleGUI.UnlockPanel.Visible = Values.Int(28176) != 0;
				}
				break;
			case ThirdIntroStep.WaitForPurchase:
				// On every frame the panel is not fully open, the arrow alpha, overlay, menu and
				// GUI are written again, so this repeats during and after closing.
				if (!battle.BattleGUI.UnlockPanel.Visibility.IsAtEnd)
				{
					arrows[Values.Int(28180)].Alpha = (Fixed)Values.Float(28184);
					battle.Overlay.Show((ScreenOverlay.AK)Values.Int(28188));
					battle.BattleGUI.MenuVisible = Values.Int(28192) != 0;
					ShowGui();
				}
				// Runs only once the panel has fully closed. If the table-chosen item is now
				// enabled, the narrator speaks and the script advances. Otherwise, unless the game
				// is over, the panel is reopened and step is assigned a table value instead of
				// advanced, jumping to the step that value names.
				if (battle.BattleGUI.UnlockPanel.Visibility.IsAtStart)
				{
					if (IsItemEnabled((EMarketplaceItem)Values.Int(28196)))
					{
						narrator.Skippable = Values.Int(28200) != 0;
						narrator.Pose = (ETutorialNarrator)Values.Int(28204);
						narrator.Say(texts.Get(StringTable.Get(30381)));
						battle.Overlay.Show((ScreenOverlay.AK)Values.Int(28208));
						battle.Overlay.BlocksInput = Values.Int(28212) != 0;
						battle.PauseGame();
						input.Enabled = Values.Int(28216) != 0;
						narrator.Show();
						step += Values.Int(28220);
					}
					else if (!battle.IsGameOver())
					{
						battle.BattleGUI.UnlockPanel.Visible = Values.Int(28224) != 0;
						step = Values.Int(28228);
					}
				}
				break;
			// Map 2's Finish also clears the panel's TutorialMode and zoom setting before the same
			// restores as the other maps.
			case ThirdIntroStep.Finish:
				battle.BattleGUI.UnlockPanel.TutorialMode = Values.Int(28232) != 0;
				input.Options.ZoomEnabled = Values.Int(28236) != 0;
				HideGui();
				RestoreItems();
				battle.GameplayMusic.Playing = Values.Int(28240) != 0;
				battle.ResumeGame();
				battle.Overlay.Hide();
				battle.SelectingEnabled = Values.Int(28244) != 0;
				input.Enabled = Values.Int(28248) != 0;
				input.ScrollEnabled = Values.Int(28252) != 0;
				input.TapEnabled = Values.Int(28256) != 0;
				input.DragEnabled = Values.Int(28260) != 0;
				battle.BattleGUI.Interactive = Values.Int(28264) != 0;
				battle.HasBattleIntro = Values.Int(28268) != 0;
				battle.BattleGUI.MenuVisible = Values.Int(28272) != 0;
				input.Options.PanEnabled = Values.Int(28276) != 0;
				step += Values.Int(28280);
				break;
			case ThirdIntroStep.Done:
				break;
			}
		}
	}

	/// <summary>
	/// Script for map 1, laid out like map 0's. It frames two board vertices at once, waits on
	/// HeavyUnitsDeployed rather than UnitsDeployed, and refocuses the camera on another vertex
	/// after the deploy.
	/// </summary>
	public void UpdateSecondIntro(Fixed a)
	{
		Tick(a);
		if (!battle.StoryManager.IsTalking && battle.StoryManager.Delay.IsAtEnd)
		{
			FixedVector2 target;
			Fixed distance = (Fixed)Values.Int(28284);
			BoardVertex vertex;
			switch ((SecondIntroStep)step)
			{
			case SecondIntroStep.Begin:
				battle.SelectingEnabled = Values.Int(28288) != 0;
				input.Enabled = Values.Int(28292) != 0;
				input.ScrollEnabled = Values.Int(28296) != 0;
				battle.BattleGUI.MenuVisible = Values.Int(28300) != 0;
				input.Options.PanEnabled = Values.Int(28304) != 0;
				narrator.Wait((Fixed)Values.Float(28308));
				step += Values.Int(28312);
				break;
			case SecondIntroStep.Greeting:
				narrator.Skippable = Values.Int(28316) != 0;
				narrator.Pose = (ETutorialNarrator)Values.Int(28320);
				narrator.Say(texts.Get(StringTable.Get(30400)));
				battle.Overlay.Show((ScreenOverlay.AK)Values.Int(28324));
				battle.PauseGame();
				narrator.Show();
				step += Values.Int(28328);
				break;
			case SecondIntroStep.Lesson:
				narrator.Skippable = Values.Int(28332) != 0;
				narrator.Pose = (ETutorialNarrator)Values.Int(28336);
				narrator.Say(texts.Get(StringTable.Get(30433)));
				battle.Overlay.Show((ScreenOverlay.AK)Values.Int(28340));
				narrator.Show();
				step += Values.Int(28344);
				break;
			case SecondIntroStep.Objective:
				narrator.Skippable = Values.Int(28348) != 0;
				narrator.Offset = (FixedVector2)Global.Consts.Tutorial.Position.Left;
				narrator.Pose = (ETutorialNarrator)Values.Int(28352);
				narrator.Say(texts.Get(StringTable.Get(30466)));
				battle.Overlay.Show((ScreenOverlay.AK)Values.Int(28356));
				narrator.Show();
				step += Values.Int(28360);
				break;
			case SecondIntroStep.FocusCamera:
				narrator.Skippable = Values.Int(28364) != 0;
				battle.Overlay.Hide();
				vertex = world.Board.FindAll((ELevelObj)Values.Int(28368)).First.Value;
				BoardVertex otherVertex = world.Board.FindAll((ELevelObj)Values.Int(28372)).First.Value;
				// The camera is locked while the script frames the two vertices. Praise and
				// Farewell write Locked again from the table.
				battle.CameraSoul.Locked = Values.Int(28376) != 0;
				// target is the sum of both vertex positions scaled by a table factor, plus an
				// offset from the first vertex's height. distance is then a fraction of the
				// camera's current distance to it.
				target = (FixedVector2)((((BoardNode)vertex).Position + ((BoardNode)otherVertex).Position) * (Fixed)Values.Int(28380) + new FixedVector3((Fixed)Values.Int(28384), vertex.Height / (Fixed)Values.Int(28388), (Fixed)Values.Int(28392)));
				FixedVector3 direction = battle.CameraSoul.DirectionTo(target);
				distance = direction.Magnitude() / (Fixed)Values.Int(28396);
				battle.CameraSoul.FocusOn(target, distance);
				step += Values.Int(28400);
				break;
			case SecondIntroStep.OpenMarketplace:
				battle.BattleGUI.MarketplaceVisible = Values.Int(28404) != 0;
				EnableItem((EMarketplaceItem)Values.Int(28408));
				marketplace.StartDemo((EMarketplaceItem)Values.Int(28412));
				step += Values.Int(28416);
				break;
			case SecondIntroStep.DemoDrag:
				if ((int)marketplace.State != Values.Int(28420))
				{
					marketplace.PlayDemo(a, (EMarketplaceItem)Values.Int(28424));
					break;
				}
				marketplace.TargetDragPos = new FixedVector2((Fixed)Values.Int(28428) * Stage.FixX, Global.Consts.Tutorial.MaxWarriorDragDistY * Stage.FixY);
				step += Values.Int(28432);
				break;
			case SecondIntroStep.ShowHelp:
				battle.PauseGame();
				helpPopup.Show(new FixedVector2((Fixed)Values.Int(28436) * Stage.FixNoStretch, (Fixed)Values.Int(28440) * Stage.FixNoStretch), texts.Get(StringTable.Get(30499)));
				battle.Overlay.Show((ScreenOverlay.AK)Values.Int(28444));
				narrator.Visible = Values.Int(28448) != 0;
				narrator.Enabled = Values.Int(28452) != 0;
				narrator.Skippable = Values.Int(28456) != 0;
				input.Enabled = Values.Int(28460) != 0;
				input.TapEnabled = Values.Int(28464) != 0;
				input.DragEnabled = Values.Int(28468) != 0;
				step += Values.Int(28472);
				break;
			case SecondIntroStep.WaitForDeploy:
				if (battle.BattleStatistics.HeavyUnitsDeployed > Values.Int(28476))
				{
					helpPopup.Hide();
					Hand.Alpha = (Fixed)Values.Int(28480);
					narrator.Enabled = Values.Int(28484) != 0;
					narrator.Skippable = Values.Int(28488) != 0;
					input.Enabled = Values.Int(28492) != 0;
					battle.ResumeGame();
					battle.Overlay.Hide();
					// After the deploy, the camera is pointed at another table-chosen object
					// before the narrator wait, so Praise starts with the new view.
					vertex = world.Board.FindAll((ELevelObj)Values.Int(28496)).First.Value;
					target = (FixedVector2)(((BoardNode)vertex).Position + new FixedVector3((Fixed)Values.Int(28500), vertex.Height / (Fixed)Values.Int(28504), (Fixed)Values.Int(28508)));
					distance = battle.CameraSoul.DirectionTo(target).Magnitude() / (Fixed)Values.Int(28512);
					battle.CameraSoul.FocusOn(target, distance);
					narrator.Wait((Fixed)Values.Float(28516));
					step += Values.Int(28520);
				}
				break;
			case SecondIntroStep.Praise:
				battle.PauseGame();
				ShowGui();
				battle.CameraSoul.Locked = Values.Int(28524) != 0;
				narrator.Skippable = Values.Int(28528) != 0;
				narrator.Visible = Values.Int(28532) != 0;
				narrator.Say(texts.Get(StringTable.Get(30526)));
				battle.Overlay.Show((ScreenOverlay.AK)Values.Int(28536));
				narrator.Show();
				step += Values.Int(28540);
				break;
			case SecondIntroStep.Farewell:
				battle.PauseGame();
				ShowGui();
				battle.CameraSoul.Locked = Values.Int(28544) != 0;
				narrator.Skippable = Values.Int(28548) != 0;
				narrator.Visible = Values.Int(28552) != 0;
				narrator.Say(texts.Get(StringTable.Get(30555)));
				battle.Overlay.Show((ScreenOverlay.AK)Values.Int(28556));
				narrator.Show();
				step += Values.Int(28560);
				break;
			case SecondIntroStep.Finish:
				HideGui();
				RestoreItems();
				battle.GameplayMusic.Playing = Values.Int(28564) != 0;
				battle.ResumeGame();
				battle.Overlay.Hide();
				battle.SelectingEnabled = Values.Int(28568) != 0;
				input.Enabled = Values.Int(28572) != 0;
				input.ScrollEnabled = Values.Int(28576) != 0;
				input.TapEnabled = Values.Int(28580) != 0;
				input.DragEnabled = Values.Int(28584) != 0;
				battle.BattleGUI.Interactive = Values.Int(28588) != 0;
				battle.HasBattleIntro = Values.Int(28592) != 0;
				battle.BattleGUI.MenuVisible = Values.Int(28596) != 0;
				input.Options.PanEnabled = Values.Int(28600) != 0;
				step += Values.Int(28604);
				break;
			case SecondIntroStep.Done:
				break;
			}
		}
	}

	/// <summary>
	/// Returns the table's found value at the first item that has the type and is enabled.
	/// Otherwise it returns the other table value, including when the marketplace has no items.
	/// </summary>
	protected bool IsItemEnabled(EMarketplaceItem a)
	{
		foreach (MarketplaceItem item in ((Marketplace)marketplace).Items)
		{
			if (item.Type == a && item.IsEnabled)
			{
				return Values.Int(28608) != 0;
			}
		}
		return Values.Int(28612) != 0;
	}

	/// <summary>
	/// Writes toolbar and marketplace visibility together from the table; the Finish steps call
	/// this.
	/// </summary>
	public void HideGui()
	{
		battle.BattleGUI.ToolbarVisible = Values.Int(28616) != 0;
		battle.BattleGUI.MarketplaceVisible = Values.Int(28620) != 0;
	}

	/// <summary>
	/// Counterpart of HideGui, called from the constructor and from several script steps.
	/// </summary>
	public void ShowGui()
	{
		battle.BattleGUI.ToolbarVisible = Values.Int(28624) != 0;
		battle.BattleGUI.MarketplaceVisible = Values.Int(28628) != 0;
	}

	/// <summary>
	/// Chooses a base object type by comparing side with a table value and takes the first board
	/// vertex of that type. It returns the nearest vertex of another table type to that base, for
	/// the same side.
	/// </summary>
	public BoardVertex FindStartVertex()
	{
		ELevelObj baseType = (ELevelObj)((int)side != Values.Int(28632) ? Values.Int(28640) : Values.Int(28636));
		BoardVertex baseVertex = world.Board.FindAll(baseType).First.Value;
		BoardVertex result = world.Board.FindNearest((FixedVector2)((BoardNode)baseVertex).Position, (ELevelObj)Values.Int(28644), side);
		return result;
	}

	/// <summary>
	/// Loops a press, move and release on the demo hand. Starting with both tweens at start: press
	/// at pickPosition until pressTween ends, move toward TargetDragPos until moveTween ends,
	/// release there by running pressTween back to start, then rewind moveTween so the next frame
	/// presses again. A real drag by the player resets both tweens and sets the hand alpha from the
	/// table.
	/// </summary>
	public void UpdateDragDemo(Fixed a)
	{
		if (((Marketplace)marketplace).DraggedItem != null)
		{
			moveTween.State = Tween.Start;
			pressTween.State = Tween.Start;
			Hand.Alpha = (Fixed)Values.Int(28648);
			return;
		}
		if (moveTween.IsAtStart && !pressTween.IsAtEnd)
		{
			pressTween.Forward(a, Global.Consts.Tutorial.Demo.PickDuration);
			handPosition = pickPosition;
			// The texture switches at a threshold of press progress, so the touch shows partway
			// through the press.
			if (pressTween.Value < (Fixed)Values.Float(28652))
			{
				UpdateHand(Values.Int(28656) != 0);
			}
			else
			{
				UpdateHand(Values.Int(28660) != 0);
			}
		}
		else if (moveTween.IsAtEnd && !pressTween.IsAtStart)
		{
			pressTween.Backward(a, Global.Consts.Tutorial.Demo.ReleaseDuration);
			handPosition = marketplace.TargetDragPos;
			if (pressTween.Value < (Fixed)Values.Float(28664))
			{
				UpdateHand(Values.Int(28668) != 0);
			}
			else
			{
				UpdateHand(Values.Int(28672) != 0);
			}
		}
		else if (!moveTween.IsAtEnd)
		{
			moveTween.Forward(a, Global.Consts.Tutorial.Demo.NormalDuration);
			// The lerp factor is moveTween.Value raised to a table power, which shapes the hand's
			// speed along the path.
			handPosition = FixedVector2.Lerp(pickPosition, marketplace.TargetDragPos, FixedMath.Pow(moveTween.Value, (Fixed)Values.Float(28676)));
			UpdateHand(Values.Int(28680) != 0);
		}
		else
		{
			// Both tweens are back where the loop began, and rewinding moveTween makes the first
			// branch true on the next frame.
			moveTween.State = Tween.Start;
			UpdateHand(Values.Int(28684) != 0);
		}
	}

	/// <summary>
	/// Must run after construction and before Update, since it creates the hand and arrow sprites
	/// that the scripts and demo use. It also disables every enabled marketplace item, recording
	/// them for RestoreItems.
	/// </summary>
	public void Init(World a, int handLayer, int arrowLayer)
	{
		battle.BattleGUI.Interactive = Values.Int(28688) != 0;
		hand = a.Board.CreateTutorialHand();
		hand.Texture = tutorialElements.m_texHandFloating;
		hand.Reset();
		hand.Layer = handLayer;
		hand.Alpha = (Fixed)Values.Float(28692);
		// Offset from hand.Column and Row, scaled to the screen with FixX and FixY. UpdateHand
		// adds it to every hand position.
		handOffset = new FixedVector2(hand.Column / (Fixed)Values.Int(28696) * Stage.FixX, hand.Row / (Fixed)Values.Int(28700) - (Fixed)Values.Int(28704) * Stage.FixY);
		DisableAllItems();
		// Replaces the constructor's array with one sized from the table. arrowPositions keeps its
		// constructor length, so it must be at least this long.
		arrows = new TutorialHand[Values.Int(28708)];
		for (int i = Values.Int(28712); i < arrows.Length; i += Values.Int(28720))
		{
			arrows[i] = a.Board.CreateTutorialHand();
			arrows[i].Texture = tutorialElements.m_texOrderArrow;
			arrows[i].Reset();
			arrows[i].Layer = arrowLayer;
			arrows[i].Alpha = (Fixed)Values.Float(28716);
		}
		battle.BattleGUI.MenuVisible = Values.Int(28724) != 0;
	}

	/// <summary>
	/// Undoes SaveState from its snapshot: visibility of the hand, first arrow and popup, narrator
	/// speech, overlay and pause. Clearing savedState last means Update calls this only once per
	/// save.
	/// </summary>
	public void RestoreState()
	{
		hand.Alpha = (Fixed)(!savedState.HandVisible ? Values.Int(28732) : Values.Int(28728));
		arrows[Values.Int(28736)].Alpha = (Fixed)(!savedState.ArrowVisible ? Values.Int(28744) : Values.Int(28740));
		helpPopup.Visible = savedState.PopupVisible;
		if (savedState.NarratorTalking)
		{
			narrator.Resume();
		}
		// The overlay is shown again only if it was shown and its level differs from a table
		// value; otherwise it is hidden.
		if (savedState.OverlayShown && (int)savedState.OverlayLevel != Values.Int(28748))
		{
			battle.Overlay.Show(savedState.OverlayLevel);
		}
		else
		{
			battle.Overlay.Hide();
		}
		// Resumes only if the battle was running at save time, so a pause set by the script
		// survives the restore.
		if (!savedState.WasPaused)
		{
			battle.ResumeGame();
		}
		stylus.Enabled = savedState.StylusEnabled;
		battle.CameraSoul.Enabled = Values.Int(28752) != 0;
		savedState = null;
	}

	/// <summary>
	/// Records what the intro shows, then hides the hand and first arrow, pauses the narrator and
	/// battle, hides the popup and disables the camera. Pair each call with RestoreState: a second
	/// call first would record the hidden, paused state that the first call set.
	/// </summary>
	public void SaveState()
	{
		// Argument order follows the SavedState constructor, where popupVisible comes fourth and
		// the table value for Reserved fifth.
		savedState = new SavedState(hand.Alpha > (Fixed)Values.Int(28756), arrows[Values.Int(28760)].Alpha > (Fixed)Values.Int(28764), narrator.IsTalking, helpPopup.Visible, Values.Int(28768) != 0, battle.Overlay.IsShown, battle.Overlay.Level, battle.IsGamePaused(), stylus.Enabled);
		hand.Alpha = (Fixed)Values.Int(28772);
		arrows[Values.Int(28776)].Alpha = (Fixed)Values.Int(28780);
		narrator.Pause();
		battle.Overlay.Show((ScreenOverlay.AK)Values.Int(28784));
		battle.PauseGame();
		helpPopup.Visible = Values.Int(28788) != 0;
		narrator.Skippable = Values.Int(28792) != 0;
		battle.CameraSoul.Enabled = Values.Int(28796) != 0;
	}

	/// <summary>
	/// Runs every frame. The help popup always updates, but the rest runs only while the unlock
	/// panel's visibility is at its start and the game is not over. A pending snapshot is restored
	/// first; then, if the panel is not Visible, the script chosen by MapNumber runs, and the
	/// arrows animate for any map number.
	/// </summary>
	public void Update(Fixed a)
	{
		helpPopup.Update(a);
		if (battle.BattleGUI.UnlockPanel.Visibility.IsAtStart && !battle.IsGameOver() && battle.BattleGUI.UnlockPanel.Visibility.IsAtStart)
		{
			if (savedState != null)
			{
				RestoreState();
			}
			if (!battle.BattleGUI.UnlockPanel.Visible)
			{
				switch (battle.Game.SharedState.MapNumber)
				{
				case 0:
					UpdateFirstIntro(a);
					break;
				case 1:
					UpdateSecondIntro(a);
					break;
				case 2:
					UpdateThirdIntro(a);
					break;
				}
				UpdateArrows(a);
			}
		}
	}

	/// <summary>
	/// Plain snapshot built by SaveState and read by RestoreState. Reserved is stored from a table
	/// value.
	/// </summary>
	protected sealed class SavedState
	{
		public bool HandVisible;
		public bool ArrowVisible;
		public bool NarratorTalking;
		public bool Reserved;
		public ScreenOverlay.AK OverlayLevel;
		public bool OverlayShown;
		public bool WasPaused;
		public bool StylusEnabled;
		public bool PopupVisible;

		public SavedState(bool handVisible, bool arrowVisible, bool narratorTalking, bool popupVisible, bool reserved, bool overlayShown, ScreenOverlay.AK overlayLevel, bool wasPaused, bool stylusEnabled)
		{
			ArrowVisible = arrowVisible;
			HandVisible = handVisible;
			NarratorTalking = narratorTalking;
			Reserved = reserved;
			OverlayLevel = overlayLevel;
			OverlayShown = overlayShown;
			WasPaused = wasPaused;
			StylusEnabled = stylusEnabled;
			PopupVisible = popupVisible;
		}
	}

	/// <summary>
	/// Step numbers for map 0 in run order. step is cast to this enum, so renumbering members
	/// changes which case runs.
	/// </summary>
	protected enum FirstIntroStep : int
	{
		Begin = 0,
		Greeting = 1,
		Lesson = 2,
		Objective = 3,
		FocusCamera = 4,
		OpenMarketplace = 5,
		DemoDrag = 6,
		ShowHelp = 7,
		WaitForDeploy = 8,
		Praise = 9,
		Farewell = 10,
		Finish = 11,
		Done = 12,
	}

	/// <summary>
	/// Map 2's steps have no FocusCamera and add three panel-waiting steps, so its Finish number
	/// differs from the other maps'.
	/// </summary>
	protected enum ThirdIntroStep : int
	{
		Begin = 0,
		Greeting = 1,
		Lesson = 2,
		Objective = 3,
		OpenMarketplace = 4,
		DemoDrag = 5,
		ShowHelp = 6,
		WaitForPopup = 7,
		WaitForPopupOpen = 8,
		WaitForPurchase = 9,
		Finish = 10,
		Done = 11,
	}

	/// <summary>
	/// Same numbering as FirstIntroStep, used for map 1. Skip reads its Finish value separately.
	/// </summary>
	protected enum SecondIntroStep : int
	{
		Begin = 0,
		Greeting = 1,
		Lesson = 2,
		Objective = 3,
		FocusCamera = 4,
		OpenMarketplace = 5,
		DemoDrag = 6,
		ShowHelp = 7,
		WaitForDeploy = 8,
		Praise = 9,
		Farewell = 10,
		Finish = 11,
		Done = 12,
	}

	// Battle's name for Update (accessor style of A/OD.cs).
	public void J(Fixed a) { Update(a); }

	/// <summary>
	/// Per-frame part each map's script runs before its step check: while the help popup is up,
	/// the demo hand shows the drag to the marketplace's drag target.
	/// </summary>
	protected void Tick(Fixed a)
	{
		if (helpPopup.Visible)
		{
			UpdateDragDemo(a);
		}
	}

	/// <summary>
	/// GameplayGUI's Back key during the intro: the help popup and hand are hidden and the map's
	/// script jumps to its Finish step (which restores the GUI, items, music and input) unless it
	/// is already there or done.
	/// </summary>
	public void Skip()
	{
		int finish;
		switch (battle.Game.SharedState.MapNumber)
		{
		case 0:
			finish = (int)FirstIntroStep.Finish;
			break;
		case 1:
			finish = (int)SecondIntroStep.Finish;
			break;
		case 2:
			finish = (int)ThirdIntroStep.Finish;
			break;
		default:
			return;
		}
		helpPopup.Hide();
		if (hand != null)
		{
			hand.Alpha = (Fixed)0;
		}
		// A step already at or past Finish is left as is, so calling Skip after Finish does not
		// run it again.
		if (step < finish)
		{
			step = finish;
		}
	}
}
