// The callers of one class name it in several ways (a letter name, a readable name, a second
// readable name in another file). These aliases point each caller's name at the one class that
// holds it; see shared/MAP.md section 3.

// values
global using Fixed = A.XP;
global using FixedPoint = A.XP;
global using Scalar = A.XP;
global using V2 = A.XP;
global using FixedVector2 = A.ZP;
global using ScreenPoint = A.ZP;
global using FixedPointVector = A.ZP;
global using FixedVector3 = A.AQ;
global using PosVector = A.ZP;
global using Vec2 = A.ZP;
global using FixedMath = A.CQ;
global using FixMath = A.CQ;
global using MathEx = A.CQ;

// hidden tables (read only; their data is not part of this source)
global using Values = A.VQ;
global using Const = A.VQ;
global using ConstantTable = A.VQ;
global using StringPool = A.UQ;
global using StringTable = A.UQ;
global using Strings = A.UQ;
global using TQ = A.ResourceStream;

// pools
global using AB = A.Efect;
global using BB = A.New;
global using FB = A.FastTextPool;
global using CB = A.FastParticle;
global using DB = A.Sprite;

// 2-D elements and the world container
global using K = A.RenderElement;
global using J = A.RendererChild;
global using I = A.Health;
global using STexture = A.TB;
global using GuiSprite = A.TB;
global using TextBG = A.TB;
global using WorldSprite = A.TB;
global using SpriteEntity = A.TB;
global using TutorialHand = A.TB;
global using SpriteNode = A.MB;
global using ColorOverlay = A.MB;
global using Drawable = A.MB;
global using P31Font = A.TO;
global using ContextHelp = A.Q;
global using ContextHelpPopup = A.Q;
global using ScreenOverlay = A.BK;
global using BattleOverlay = A.BK;
global using CL = A.ConfigurableValues;
global using SMultiLineText = A.WB;
global using SpriteText = A.WB;
global using TextLabel = A.WB;
global using LoadingLabel = A.WB;
global using UB = A.SDualText;
global using R = A.Text;
global using S = A.ScrollText;
global using BitmapFont = A.TO;
global using TO = A.TO;
global using Atlas = A.YL;
global using FlyingText = A.M;
global using FlyingTextManager = A.N;
global using DataContainer = A.DC;
global using WorldContainer = A.DC;
global using World = A.DC;
global using SpriteScene = A.DC;
global using Painter = A.DC;
global using GuiContext = A.DC;

// controls
global using ZD = A.ControlInfo;
global using BoundButton = A.ControlInfo;
global using ICustomButton = A.ControlInfo;
global using SceneButton = A.ControlInfo;
global using Button = A.ControlInfo;
global using AE = A.ControlInfoBuilder;
global using SceneButtons = A.ControlInfoBuilder;
global using ButtonFactory = A.ControlInfoBuilder;
global using ButtonState = A.BasicState;
global using UIButton = A.UG;
global using SceneTransition = A.UG;
global using UIPointer = A.UG;
global using CE = A.CompositeControlInfo;
global using BtnEventArgs = A.UG.ButtonEventArgs;
global using ButtonEventArgs = A.UG.ButtonEventArgs;
global using BtnTextureDynamicExtended = A.ControlInfo;
global using NB = A.ElementsRow;
global using LB = A.RectBounder;
global using IB = A.MultiBounder;
global using JB = A.BounderModelBased;

// the battle world
global using SceneObject = A.L;
global using Model = A.W;
global using LevelObjModel = A.V;
global using Unit = A.V;
global using BoardNode = A.L;
global using Warrior = A.BC;
global using MovingObject = A.BC;
global using WarriorLight = A.LL;
global using BoardVertex = A.V;
global using F = A.Soul;
global using WarriorEntry = A.AL;
global using BL = A.WarriorPool;
global using DL = A.ProjectileFlight;
global using ProjectileTailsDrawer = A.HB;
global using BattleRules = A.FJ;
global using MarketplaceStatsItem = A.ZK;
global using ItemInfo = A.EJ;
global using OB = A.ShopOffer;
global using ScreenFader = A.SI;
global using LoadingTransition = A.SI;
global using SoundPool = A.TI;
global using H = A.TI;
global using BattleMusic = A.VI;
global using GlowManager = A.SB;
global using PB = A.VisualCamera;
global using BD = BattleAI.Improver;
global using FD = BattleAI.StationImprover;
global using LD = BattleAI.LD;
global using BattleInput = A.VH;
global using InputState = A.CJ;
global using BattleMarketplace = A.EI;
global using MarketplacePanel = A.EI;
global using MarketplaceItem = A.TJ;
global using MarketplaceEntry = A.TJ;
global using MarketplaceItems = A.UJ;
global using RD = Fenbenix.BattleTowers.GameplayGUI;
global using BattleResources = A.FI;
global using VG = A.SellButtonManager;
global using StoryManager = A.VB;

// scores
global using WO = A.GlobalScores;
global using GlobalScoreTracker = A.GlobalScores;
global using BP = A.PlayerContributionScores;
global using PlayersScoreTracker = A.PlayerContributionScores;
global using YO = A.ScoreEntry;
global using XO = A.CountryEventArgs;

// panels
global using RE = A.CurrencyBox;
global using TE = A.NumberLabel;
global using SE = A.ShopHint;
global using TutorialHints = A.ShopHint;
global using HintText = A.CH;
global using UnlockPanel = A.VF;
global using PauseMenu = A.CK;
global using SocialLoginPanel = A.WF;
global using LoginPanelGUI = A.WF;
global using SlidePanel = A.YE;
global using ConfirmationPanel = A.YE;
global using PasswordDialog = A.ZE;
global using PlayerNameDialog = A.AF;
global using MessageReward = A.BF;
global using UseDiamondsDialog = A.CF;
global using PowerupsPanelForCampaign = A.EG;
global using PowerupsPanel = A.DG;
global using Powerup = A.DK;
global using PowerupButton = A.DK;
global using MissionList = A.PJ;
global using ButtonsPanel = A.XF;
global using ResultsPanel = A.RF;
global using CampaignResultsPanel = A.PF;
global using MultiplayerResultsPanel = A.QF;
global using GlobalGamePanel = A.SF;
global using EE = A.CampaignButtons;
global using FE = A.CampaignInfo;
global using UD = WorldMap.ResourceMap;
global using WD = WorldMap.IconCounter;
global using IG = PrimateTowerDefense.App.GuiController;
global using SharedPanels = PrimateTowerDefense.App.GuiController;
global using BattlePanel = A.NF;
global using TutorialMessage = A.PE;
global using Timer = A.OM;
global using ShowHide = A.OM;
global using Tween = A.OM;
global using Animator = A.OM;
global using Panel = A.BG;
global using PanelManager = A.CG;
global using RateTheGamePanel = A.CampaignInfo;
global using CurrencyBoxes = A.ME;
global using ConfirmationDialog = A.YE;
global using FirstBuyDialog = A.LG;
global using IE = A.ShopButtonShining;
global using PowerupsPanelForMultiplayer = P31.Local.Client.Menu.Panels.BattlegroundsPanel;
global using YesNoDialog = A.XE;
global using CurrencyOfferPanel = A.XE;
global using MenuPanel = A.BG;
global using PowerupState = A.PK;
global using PMarketplaceItem = A.PK;
global using RewardPanel = A.BF;
global using ScreenshotPanel = A.CampaignInfo;
global using ScreenshotGUI = A.HI;
global using StatusWidget = A.QD;
global using CommonResourceCountText = A.LI;
global using YG = A.MarketplaceCategoryButtonManager;

// the program
global using StageManager = A.StageSystem;
global using PurchaseResult = A.DJ;
global using PendingReward = A.DJ;
global using MouseDoubleTouchHelper = A.ML;
global using Stylus = A.ML;
global using Platform = PrimateTowerDefense.Platform.Platform;

// platform, services, logging, texts
global using AppController = A.CG;
global using PlatformFactory = A.QM.PM;
global using PlatformClientBridge = A.FQ;
global using GameWrappers = A.FQ;
global using OpenGraph = A.GH;
global using TwitterWrapper = A.GQ;
global using InAppPurchases = A.UIManager;
global using UP = A.UIManager;
global using VP = A.StandardUIManager;
global using c = A.GooglePlayIAP;
global using Connectivity = A.LO;
global using SocialNetworks = A.LO;
global using EO = global::MainServerCommunications;
global using NL = global::DeviceLocationRefresher;
global using ElementLoader = A.MD;
global using PrefabLoader = A.MD;
global using SharedHelper = A.MD;
global using GUIRenderer = A.EM;
global using Log = A.HM;
global using UIText = A.UM;
global using PhraseDictionary = A.UM;
global using TutorialTexts = A.UM;

// enums
global using EConcealedSubtype = ESide;
global using ECurrencyType = ECurrency;
global using EGameResult = ELastGame;
global using EMarketplaceItemSide = ESide;
global using ESoulEstate = ELevelObjState;
global using EWarriorType = EWarrior;
global using Faction = ESide;
