/// <summary>
/// Values are explicit integers. Renumbering changes any value that is stored, sent or passed to
/// native code as an int.
/// </summary>
public enum EABTestingGroup : int
{
	A = 0,
	B = 1,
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
}

public enum EBattleStartType : int
{
	Unknown = -1,
	Normal = 0,
	Better = 1,
	Best = 2,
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
	Fear = 5,
	Overwork = 6,
	Spikes = 7,
	MAX = 8,
}

public enum ECurrency : int
{
	Gold = 0,
	Diamonds = 1,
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
