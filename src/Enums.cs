/// <summary>
/// Declares the game's global enums for actions, animation, position, input, items, missions, store
/// products, menu clicks and ad placement, all outside any namespace. Each member's value is its
/// zero-based declaration index. Where a value is stored as an int, as GameManager does with the
/// input type, inserting or reordering members changes what saved numbers mean.
/// </summary>
public enum enumActionType
{
	Avoide,
	Jump,
	SlideUnder
}

public enum enumAnimationType
{
	Run,
	Falling,
	Fly,
	Jump,
	Crash,
	DoubleJump,
	none
}

public enum enumCharacterPostion
{
	Center,
	left,
	LeftWall,
	Right,
	RightWall,
	none
}

public enum enumCharacterState
{
	none,
	PowerMode,
	MegnetMode
}

public enum enumClickType
{
	StartGame,
	Shop,
	Restart,
	Revive,
	MainMenue,
	Share,
	Buy3Key,
	Buy10key,
	buy20Key,
	HeadStart,
	Pause,
	Resume,
	CloseBuyCoinPause,
	BuyCoinPause,
	FaceBookSeletedPause,
	FaceBookNotSelectedPause,
	MissionSelectedPause,
	MissionNotSelectedPause,
	FaceBookSeletedPauseGO,
	FaceBookNotSelectedPauseGO,
	MissionSelectedPauseGO,
	MissionNotSelectedPauseGO,
	BuyCoinGO,
	ConnectFacebook,
	RootDeactivate,
	DeActivateParent,
	ClosePopUpBuyPack,
	LevelBaseRestart,
	LoadNextLevel,
	Continue,
	ReviewAtGate,
	BuyShiedInPause,
	BuyMagnetInPause,
	BuyValishGunInPause,
	Facebook,
	LevelToMainMenue
}

public enum enumCoinBuyItems
{
	PowerUp,
	Magnet,
	CoinMultiplayer,
	CoinMultiplayerDuration,
	GameTime,
	VanishGun,
	Shield,
	Flying,
	Bolt
}

public enum enumCurrentLanding
{
	Bottom,
	Left,
	Top,
	Right
}

public enum enumDirection
{
	Forward,
	Backward,
	Left,
	Right
}

/// <summary>
/// veryOften is 0 here, while in enumSpawnFrequent veryRare is 0, so mapping one to the other by
/// integer value reverses the order.
/// </summary>
public enum enumFrequent
{
	veryOften,
	Often,
	Rare,
	veryRare
}

public enum enumGameOver
{
	none,
	win,
	loss,
	middle
}

public enum enumGiftType
{
	Coin,
	Key
}

public enum enumInputAction
{
	none,
	left,
	rihgt,
	jump,
	down
}

/// <summary>
/// GameManager.Start casts a PlayerPrefs int to this type: KeyBord is 0, Touchs 1, Accleramiter 2.
/// Any other stored number casts without error to an unnamed value.
/// </summary>
[UnityEngine.SerializeField]
public enum enumInputType
{
	KeyBord,
	Touchs,
	Accleramiter
}

public enum enumItemType
{
	Coin,
	SpacailItems,
	Enemies
}

public enum enumMainMenueClickType
{
	Socail,
	Shop,
	OPtions,
	BuyKey,
	CloseKey,
	BuyThreeKey,
	BuyTenKey,
	BuyTwentyKey,
	BuyCoins,
	BuyMultiplayer,
	login,
	SubmitScore,
	LogOut,
	CloseOPtion,
	ConnectFacebook,
	PowerUpSelect,
	ShopSelect,
	CharacterSelect,
	CharacterMoveLeft,
	CharacterMoveRight,
	Mission,
	SelectOrBuyCharacter,
	ResetToturilas
}

public enum enumMissionType
{
	Run,
	Coin,
	Jump,
	Wall
}

public enum enumMisstionTask
{
	CollectCoin,
	CollectShield,
	CollectSweeper,
	CollectVanishGun,
	CollectBolt,
	CollectFly,
	CollectCoinMultiplayer,
	Teleport,
	Run,
	Jump,
	SlideUnder,
	JumpOver,
	Review,
	UseVanishGun,
	UseBolt,
	UseSweeper,
	Tutorials,
	Run_Into_Pedestrians,
	Smash_Hit
}

public enum enumPos
{
	none,
	Bottom,
	BottomLeft,
	BottomRight,
	Left,
	LeftRigt,
	LeftLeft,
	Top,
	TopRight,
	TopLeft,
	Right,
	RigitRight,
	RightLeft,
	Coin
}

/// <summary>
/// none is 0, so an unassigned field of this type reads as none.
/// </summary>
public enum enumProductType
{
	none,
	ThreeKeys,
	TenKeys,
	TwentyKeys,
	TenHeadStart,
	PowerLevel,
	MagnetLevel,
	MultiplayerStayLevel,
	MultiplayerLevel,
	ETGems,
	TWGems,
	SIXTGems,
	THTTGems,
	FiveLifes,
	TwentyLifes,
	FiftyLifes,
	FlyLevel,
	C1,
	C2,
	C3,
	C4,
	C5,
	C6,
	L1,
	L2,
	L3,
	L4,
	L5
}

public enum enumReTryMode
{
	none,
	Appid,
	texture,
	url
}

public enum enumSpacailItem
{
	none,
	PowerMode,
	Magnet,
	CoinMultiplayerStay,
	FlyMode,
	Text,
	Key,
	JumpPad,
	Weapon,
	GetSample,
	Coin,
	Shield,
	Teleporter,
	SpeedRun
}

public enum enumSpawnFrequent
{
	veryRare,
	Rare,
	Normal,
	Often,
	VeryOften
}

public enum enumSwip
{
	left,
	Right,
	Up,
	Down
}

public enum iAdGravity
{
	TOP,
	BOTTOM
}
