/// <summary>
/// Values are explicit integers. Renumbering changes any value that is stored, sent or passed to
/// native code as an int.
/// </summary>
public enum EABTestingGroup : int
{
	A = 0,
	B = 1,
	ControlGroup = 0,
	TestGroup = 1,
}

/// <summary>
/// These ints can reach native code through the achievement-tracking call, which takes an int.
/// </summary>
public enum EAchievmentGroup : int
{
	Novice = 0,
	Duke = 1,
	Emperor = 2,
	Crusade = 3,
	Duelist = 4,
	Greenhorn = 5,
	Brute = 6,
	Warlord = 7,
	Carnage = 8,
	Brawler = 9,
}

public enum EAggregation : int
{
	FavouriteSpells = 0,
	RecruitedWarriors = 1,
	ConstructedBuildings = 2,
	UnlockedItems = 3,
	UpgradedItems = 4,
	CollectedStars = 5,
}

public enum EAttackType : int
{
	Normal1 = 0,
	Normal2 = 1,
	Rare = 2,
}

public enum EBattleMarkerPic : int
{
	Dot = 0,
	LevelDone = 1,
	LevelDoneAllStars = 2,
	StarEmpty = 3,
	StarFull = 4,
	Glow1 = 5,
	Glow2 = 6,
	Swords1 = 7,
	Swords2 = 8,
	BossLevel1 = 9,
	BossLevel2 = 10,
	BossLevelDone = 11,
	TapHereBox = 12,
	TutorialIcon = 13,
}

/// <summary>
/// Unknown = -1 sits outside the valid range. MAX equals the count of real members, so new members
/// go before MAX and MAX must be raised to match.
/// </summary>
public enum EBattleResource : int
{
	Unknown = -1,
	ChaosFood = 0,
	Rage = 1,
	OrderFood = 2,
	Faith = 3,
	MAX = 4,
	Meat = 0,
	EBR_Rage = 1,
	EBR_Faith = 3,
	OrderFaith = 3,
	/// <summary>
	/// TJ names the resource of each of the 34 battle items with its own letter (F for
	/// Building_Castle up to ZM for Spell_Invisibility, in board order). They follow the resource
	/// BattleRules.GetItemCost gives the item, with ChiefPaladin and SuperMutant taken with
	/// their warrior group and spells paying Faith (Order) or Rage (Chaos).
	/// </summary>
	F = 3,
	G = 3,
	H = 3,
	I = 3,
	J = 3,
	K = 0,
	L = 0,
	M = 0,
	N = 0,
	O = 3,
	P = 3,
	Q = 3,
	R = 3,
	S = 3,
	T = 3,
	U = 3,
	V = 3,
	W = 0,
	X = 0,
	Y = 0,
	Z = 0,
	ZA = 0,
	ZB = 3,
	ZC = 3,
	ZD = 3,
	ZE = 3,
	ZF = 0,
	ZG = 0,
	ZH = 0,
	ZI = 0,
	ZJ = 1,
	ZK = 1,
	ZL = 1,
	ZM = 1,
}

public enum EBattleStartType : int
{
	Unknown = -1,
	Normal = 0,
	Better = 1,
	Best = 2,
	None = -1,
	Start = 0,
}

public enum EBattleType : int
{
	Normal = 0,
	Survival = 1,
	EndlessSurvival = 2,
}

public enum EBoundsType : int
{
	Unknown = 0,
	GroundCircle = 1,
	BoundingSphere = 2,
	GroundRectangle = 3,
	BoundingBox = 4,
}

/// <summary>
/// MAX is one past the last depth layer. Add layers before it and keep the values consecutive.
/// </summary>
public enum ECampaignDepth : int
{
	D00_Default = 0,
	D01_Background = 1,
	D02_MissionPaths = 2,
	D03_MissionMarker = 3,
	D04_MissionStars = 4,
	D05_Buttons = 5,
	D06_PanelD1 = 6,
	D07_PanelD2 = 7,
	D08_PanelButtons = 8,
	D09_Unused1 = 9,
	D10_Unused2 = 10,
	D11_Unused3 = 11,
	D12_Unused4 = 12,
	D13_Unused5 = 13,
	D14_Unused6 = 14,
	D15_Unused7 = 15,
	D16_Unused8 = 16,
	D17_Unused9 = 17,
	D18_Unused10 = 18,
	D18_Unused11 = 19,
	MAX = 20,
}

public enum ECampaignMapPanels : int
{
	None = 0,
	BattleDescriptionPanel = 1,
	PowerupPanel = 2,
	PurchasePanel = 3,
	HonoursPanel = 4,
}

public enum EChaosAchievementType : int
{
	/// <summary>
	/// Unknown = -1 marks no achievement. Real values start at 0 with no gaps.
	/// </summary>
	Unknown = -1,
	Demolisher = 0,
	Killer = 1,
	Shaman = 2,
	Glory = 3,
	Trivial = 4,
	NightCrawlers = 5,
	Siege = 6,
	Onslaught = 7,
	EvilishConfidence = 8,
	CannonFodder = 9,
	HordeOfOne = 10,
	Savage = 11,
	Everstrong = 12,
	DeadlyPoison = 13,
	Blitz = 14,
	Piranhas = 15,
	Conqueror = 16,
	SecondWind = 17,
	CatchEmAll = 18,
	DeadTired = 19,
	PieceOfCake = 20,
	GloriousOverlord = 21,
	ShadowWarriors = 22,
	Overhauling = 23,
	Nemesis = 24,
	Purge = 25,
	LurkingEvil = 26,
	Undying = 27,
	Glutton = 28,
	WastedTalent = 29,
	Expansionist = 30,
	BloodyBreeder = 31,
	Propaganda = 32,
	Butcher = 33,
	Overseer = 34,
	Demolisher1000 = 35,
	Possessed = 36,
	Inquisitor = 37,
	Viperous = 38,
	Aggresiveness = 39,
	StoneGolem = 40,
	FastAndFurious = 41,
	TotalChaos = 42,
	MightyMinions = 43,
	SpineChilling = 44,
	Berserk = 45,
	Meatlovers = 46,
	NeedMoreBrains = 47,
	Hedgehog = 48,
	Anihilator = 49,
	FacebookShare = 50,
	TwitterShare = 51,
	Type_Count = 52,
}

public enum EChaosGameplayGUIPics : int
{
	ResourcesPanel = 0,
	TroopsPanel = 1,
	MissionsBtn = 2,
	TimeIndicatorArrow = 3,
	AttackBtn = 4,
	DefenseBtn = 5,
	AttackBtnInactive = 6,
	DefenseBtnInactive = 7,
	TimeIndicator = 8,
	BtnSurrender = 9,
}

public enum EChaosLevelObjModels : int
{
	MainCamp_Level1 = 0,
	MainCamp_Level2 = 1,
	MainCamp_Level3 = 2,
	Slaughterhouse_Level1 = 3,
	Slaughterhouse_Level2 = 4,
	Slaughterhouse_Level3 = 5,
	SlavesCage_Level1 = 6,
	SlavesCage_Level2 = 7,
	SlavesCage_Level3 = 8,
	ScoutTower_Level1 = 9,
	ScoutTower_Level2 = 10,
	ScoutTower_Level3 = 11,
	PoisonTower_Level1 = 12,
	PoisonTower_Level2 = 13,
	PoisonTower_Level3 = 14,
	/// <summary>
	/// Unknown comes last here with value 15, unlike the -1 used in the other enums.
	/// </summary>
	Unknown = 15,
	COUNT = 15,
	ChaosLevelObj1 = 0,
	ChaosLevelObj2 = 1,
	ChaosLevelObj3 = 2,
	ChaosLevelObj4 = 3,
	ChaosLevelObj5 = 4,
	ChaosLevelObj6 = 5,
	ChaosLevelObj7 = 6,
}

public enum EChaosPowerup : int
{
	/// <summary>
	/// Unknown = -1 marks no powerup. MAX equals the count of real powerups.
	/// </summary>
	Unknown = -1,
	Berserker = 0,
	StoneSkin = 1,
	Reanimate = 2,
	Invisibility = 3,
	PatchUp = 4,
	Repair = 4,
	Fear = 5,
	Overwork = 6,
	Spikes = 7,
	MAX = 8,
}

public enum ECurrency : int
{
	Gold = 0,
	Diamonds = 1,
	Diamond = 1,
	Coins = 0,
	Hard = 1,
	// Game's names for the two currencies of a credited purchase, achievement or gift: the earned
	// coins are the gold, the other coins the diamonds (MessageReward credits by Gold/Diamonds).
	ChaosCoins = 0,
	KazeCoins = 1,
}

public enum ECurrencyBarPic : int
{
	Gradient = 0,
	EmptyBar = 1,
	BtnShop1 = 2,
	Star = 3,
	BtnPlus = 4,
	BtnGI = 5,
	Btn3x = 6,
	Btn3xSparkle = 7,
	BtnGradient = 8,
}

public enum ECurrencyPic : int
{
	Gold = 0,
	Premium = 1,
}

/// <summary>
/// A is the first phase, where the previous-phase step wraps. Evening and Night step into each
/// other in both directions, so they are the first and the last phase.
/// </summary>
public enum EDayTime : int
{
	Evening = 0,
	A = 0,
	Night = 1,
}

/// <summary>
/// Cycling stops at Max and wraps to Clisthenis, the first value. Unfair and Impossible share
/// case labels, so they must differ.
/// </summary>
public enum EDifficulty : int
{
	Easy = 0,
	Clisthenis = 0,
	Hard = 1,
	Unfair = 2,
	Impossible = 3,
	Obvious = 3,
	Max = 4,
}

public enum EEnchantment : int
{
	None = -1,
	Armour = 0,
	Repair = 1,
	Explosives = 2,
	DoubleEffort = 3,
	PatchUp = 4,
	Fear = 5,
	Slow = 5,
	Overwork = 6,
	Spikes = 7,
}

public enum EGameLocale : int
{
	English = 0,
	ChineseSimplified = 1,
	// Game.OpenTwitterStatusUpdate tests for it (as Language.JAPANESE); GetCurrentGameLocale
	// never returns it, Japanese falls to English there.
	JAPANESE = 2,
}

public enum EGameState : int
{
}

public enum EGameType : int
{
	Campaign = 0,
	Multiplayer = 1,
	// CampaignMap's names: it sets Defense on a campaign map choice and Empty on entering the
	// multiplayer lobby, where the battle, EndGame and the shared panels read Campaign and
	// Multiplayer.
	Defense = 0,
	Empty = 1,
}

public enum EHelper : int
{
	Gold = 0,
	TooltipGold = 0,
	Diamonds = 1,
	TooltipDiamond = 1,
	Stars = 2,
	TooltipScore = 2,
}

public enum EHorizontalAlignment : int
{
	Left = 0,
	Center = 1,
	CENTRE = 1,
	Right = 2,
	Justified = 3,
	I = 4,
}

/// <summary>
/// Anchor of a text label (BattlegroundsPanel): one horizontal and one vertical flag combined.
/// </summary>
[System.Flags]
public enum TextAlignment : int
{
	HORIZONTAL_LEFT = 1,
	HORIZONTAL_RIGHT = 2,
	VERTICAL_TOP = 4,
	VERTICAL_CENTER = 8,
}

public enum ELastGame : int
{
	Victory = 0,
}

/// <summary>
/// The ten buildings come first in marketplace order: FK.cyq maps them by offset (0 and 3, 4, 5
/// and 8, 9 share projectiles), and JC treats kind 0 (Castle) like the nest. Letter members
/// without a readable name keep their own values.
/// </summary>
public enum ELevelObj : int
{
	None = -1,
	Castle = 0,
	OrderCastle = 0,
	OrderLevelObj = 0,
	O = 0,
	Cottage = 1,
	Temple = 2,
	GuardTower = 3,
	CannonTower = 4,
	MainCamp = 5,
	ChaosCastle = 5,
	ChaosRightLevelObj = 5,
	P = 5,
	Slaughterhouse = 6,
	Butchery = 6,
	SlavesCage = 7,
	Trap = 7,
	ScoutTower = 8,
	PoisonTower = 9,
	BuildingPlace = 10,
	Nest = 11,
	Mound = 12,
	Portal = 13,
	Prop = 14,
	Warrior = 15,
	ChaosLeftLevelObj = 16,
	OrderLevelObj2 = 17,
	OrderLevelObj3 = 18,
	A = 19,
	B = 20,
	C = 21,
	D = 22,
	E = 23,
	F = 24,
	G = 25,
	H = 26,
	I = 27,
	J = 28,
	K = 29,
	M = 30,
	N = 31,
	Q = 32,
}

public enum ELevelObjState : int
{
	Built = 0,
	A = 0,
	B = 1,
	C = 2,
	Post = 3,
	Tower = 4,
	Confused = 5,
	Incomplete = 6,
}

public enum ELevelObjType : int
{
	None = 0,
	BuildingPlace = 1,
	OrderStrategic = 2,
	OrderTactical = 3,
	ChaosStrategic = 4,
	ChaosTactical = 5,
	Nest = 6,
	Generated = 7,
}

/// <summary>
/// The 34 battle items: values index the per-item use counters, so they start at 0. FJ builds one
/// marketplace entry per value from Building_ScoutTower up to, but not including, Warrior_Goblin,
/// so ScoutTower comes first and Goblin last. PK and VF switch on the item minus one base: the 16
/// enchantments and spells sit at offsets 0-7 and 16-23 with eight other items between. TJ's
/// board textures are picked per case, not by value. None, Null and Z mark no item.
/// </summary>
public enum EMarketplaceItem : int
{
	None = -1,
	Null = -1,
	Z = -1,
	Building_ScoutTower = 0,
	Building_Castle = 1,
	Building_Cottage = 2,
	Building_Temple = 3,
	Building_GuardTower = 4,
	Building_CannonTower = 5,
	Warrior_Mercenary = 6,
	Warrior_Knight = 7,
	Warrior_Paladin = 8,
	Enchantment_Armour = 9,
	Enchantment_Repair = 10,
	Enchantment_Explosives = 11,
	Enchantment_DoubleEffort = 12,
	Spell_Heal = 13,
	Spell_Sprint = 14,
	Spell_Might = 15,
	Spell_Duplicate = 16,
	Building_MainCamp = 17,
	Building_Trap = 18,
	Building_Butchery = 19,
	Building_PoisonTower = 20,
	Warrior_Orc = 21,
	Warrior_Mutant = 22,
	Warrior_ChiefPaladin = 23,
	Warrior_SuperMutant = 24,
	Enchantment_PatchUp = 25,
	Enchantment_Fear = 26,
	Enchantment_Overwork = 27,
	Enchantment_Spikes = 28,
	Spell_Berserker = 29,
	Spell_StoneSkin = 30,
	Spell_Reanimate = 31,
	Spell_Invisibility = 32,
	Warrior_Goblin = 33,
	OrderArcher = 34,
	OrderHook = 35,
	OrderScorpion = 36,
	OrderRaider = 37,
	OrderFireEasy = 38,
	OrderFireMedium = 39,
	OrderFireHard = 40,
	OrderWall = 41,
	ChaosAlchemist = 42,
	ChaosProtectorPins = 43,
	ChaosElectro = 44,
	ChaosPsycho = 45,
	ChaosFountainEasy = 46,
	ChaosFountainMedium = 47,
	ChaosFountainHard = 48,
	ChaosBrick = 49,
	ResOne = 50,
	ResTwo = 51,
	Basilisk = 52,
	BarricadeI = 53,
	BarricadeII = 54,
	Wall = 55,
	Tribunal = 56,
	Tank = 57,
	HolyCross = 58,
	UnitEarth = 59,
	UnitSun = 60,
	UnitWind = 61,
	HolyTree = 62,
	CryoPillar = 63,
	HolyRune = 64,
	LightningGod = 65,
	Tower = 66,
	Trap = 67,
	TrapUnlock = 68,
	TrapSabotage = 69,
	UnitSlow = 70,
	UnitArcher = 71,
	Execute = 72,
	UnitFast = 73,
	UnitSuicide = 74,
	UnitTank = 75,
	Bomb = 76,
	Statue = 77,
	UnitMage = 78,
	ExecutesGrid = 79,
	CyanCube = 80,
	Girya = 81,
	Random = 82,
}

public enum EMarketplaceItemCategory : int
{
	Buildings = 0,
	Warriors = 1,
	Spells = 2,
	BuildingsAndWarriors = 3,
	OrderXConsumables = 4,
	OrderATrapUpgrade = 5,
	OrderXEgg = 6,
}

/// <summary>
/// TJ names the four battle types C (buildings), D (warriors), E (enchantments) and F (spells).
/// Tower and Wall share a case list with Warrior and Spell, so they must differ from both.
/// </summary>
public enum EMarketplaceItemType : int
{
	Building = 0,
	C = 0,
	Tower = 0,
	Warrior = 1,
	D = 1,
	Character = 1,
	Enchantment = 2,
	E = 2,
	Spell = 3,
	F = 3,
	Wall = 4,
	Upgrade = 5,
	PassiveActive = 6,
	ResourceSkill = 7,
}

public enum EMarketplaceSelect : int
{
	Close = 0,
	Open = 1,
	InMarket = 2,
}

public enum EMissionsPanelPic : int
{
}

/// <summary>
/// Casual is the public automatch game, counted and labelled as Online.
/// </summary>
public enum EMultiplayerGameType : int
{
	Local = 0,
	Online = 1,
	Casual = 1,
	Private = 2,
	Global = 3,
	PartyMode = 4,
}

/// <summary>
/// Type_Count is the number of achievements and is skipped when they are listed.
/// </summary>
public enum EOrderAchievementType : int
{
	MultiKill = 0,
	PortalSpawn = 1,
	MultiPortalSpawn = 2,
	FacebookShare = 3,
	TwitterShare = 4,
	Type_Count = 5,
}

public enum EOrderGameplayGUIPics : int
{
}

/// <summary>
/// COUNT marks "no model chosen".
/// </summary>
public enum EOrderLevelObjModels : int
{
	OrderLevelObj1 = 0,
	OrderLevelObj2 = 1,
	OrderLevelObj3 = 2,
	OrderLevelObj4 = 3,
	OrderLevelObj5 = 4,
	OrderLevelObj6 = 5,
	OrderLevelObj7 = 6,
	COUNT = 7,
}

public enum EOrderPowerup : int
{
	Heal = 0,
	Sprint = 1,
	Might = 2,
	Duplicate = 3,
	Berserker = 4,
	StoneSkin = 5,
	Reanimate = 6,
	Invisibility = 7,
}

public enum EPauseMenuState : int
{
	Hidden = 0,
	Shown = 1,
}

public enum EProjectile : int
{
}

public enum EShader : int
{
}

public enum EShopOfferCurrency : int
{
}

/// <summary>
/// 0 is no side: a spawner side of 0 is unset, and None marks no pending NextSide. Each value has
/// one name, so ToString gives the side's readable name on any runtime; stage, element and
/// action names are built from it. COUNT sizes per-side tables.
/// </summary>
public enum ESide : int
{
	None = 0,
	Order = 1,
	Chaos = 2,
	Neutral = 3,
	GodExclusive = 6,
	A = 7,
	B = 8,
	COUNT = 9,
}

public enum ESpell : int
{
	Heal = 0,
	Sprint = 1,
	Might = 2,
	Duplicate = 3,
	Berserker = 4,
	StoneSkin = 5,
	Reanimate = 6,
	Invisibility = 7,
}

/// <summary>
/// Stat types are also parsed from their names, so the names are data.
/// </summary>
public enum EStatType : int
{
	HP = 0,
	DamageMin = 1,
	DamageMax = 2,
	Range = 3,
	Speed = 4,
	ProductionTime = 5,
	ResourceProd = 6,
	StrategicProd = 7,
}

public enum EStrategicOption : int
{
	ConstructBuilding = 0,
	UpgradeBuilding = 1,
	RecruitWarrior = 2,
}

public enum ETutorialNarrator : int
{
	OrderRecklessCommander = 0,
	OrderExperiencedCommander = 1,
	OrderSoldier = 2,
	ChaosGoblin = 3,
	ChaosCommander = 4,
	OrderGirlScared = 5,
	OrderGirlNormal = 6,
}

/// <summary>
/// 0 is no warrior. The eight warriors run from Mercenary (1) to 8; COUNT is one past them.
/// </summary>
public enum EWarrior : int
{
	NoWarrior = 0,
	A = 0,
	Warrior = 0,
	Mercenary = 1,
	Knight = 2,
	Paladin = 3,
	ChiefPaladin = 4,
	Goblin = 5,
	Orc = 6,
	Mutant = 7,
	SuperMutant = 8,
	COUNT = 9,
}

public enum EWarriorState : int
{
	Home = 0,
	Moving = 1,
	Attacking = 2,
	Dying = 3,
	Dead = 4,
	Released = 5,
}

public enum EWarriorTexture : int
{
}
