-- The database the game's SQL names (compass2012), loaded fresh by db/server.sh.
-- Columns as SqlTableEditor's enums list them. Times are strings: the game writes 'yyyy-MM-dd HH:mm:ss'
-- or 0 into them and takes a value of 2 characters or less as "not set".
-- Binary collation: names and passwords compare exactly.
DROP DATABASE IF EXISTS compass2012;
CREATE DATABASE compass2012 CHARACTER SET utf8mb4 COLLATE utf8mb4_bin;
USE compass2012;

CREATE TABLE HVZ_BaseTableInfoTStore
(
	GameID INT NOT NULL PRIMARY KEY,
	NoticeInfo VARCHAR(255) NOT NULL DEFAULT '',
	iOSNoticeInfo VARCHAR(255) NOT NULL DEFAULT '',
	Inspect INT NOT NULL DEFAULT 0,
	iOSInspect INT NOT NULL DEFAULT 0,
	GameVersion INT NOT NULL DEFAULT 0,
	iOSGameVersion INT NOT NULL DEFAULT 0
);

-- GameID 1: no notice, not in maintenance, the game's current version (MainRoot.CurrentGameVersion in data/).
INSERT INTO HVZ_BaseTableInfoTStore (GameID, NoticeInfo, iOSNoticeInfo, Inspect, iOSInspect, GameVersion, iOSGameVersion)
	VALUES (1, '', '', 0, 0, 100, 100);

CREATE TABLE HVZ_ClientBaseTableInfoTStore
(
	UserID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	UserName VARCHAR(64) NOT NULL DEFAULT '',
	UniqueName VARCHAR(64) NOT NULL UNIQUE,
	Password VARCHAR(64) NOT NULL DEFAULT '',
	TotalGold INT NOT NULL DEFAULT 0,
	TotalCash INT NOT NULL DEFAULT 0,
	PurchaseGold INT NOT NULL DEFAULT 0,
	PurchaseCash INT NOT NULL DEFAULT 0,
	CollectGold INT NOT NULL DEFAULT 0,
	CollectCash INT NOT NULL DEFAULT 0,
	ConsumeGold INT NOT NULL DEFAULT 0,
	ConsumeCash INT NOT NULL DEFAULT 0,
	InviteCount INT NOT NULL DEFAULT 0,
	DayInviteCount INT NOT NULL DEFAULT 0,
	PlayerLevel INT NOT NULL DEFAULT 1,
	PlayerCurrentExp INT NOT NULL DEFAULT 0,
	OpenBoxCurrentCount INT NOT NULL DEFAULT 0,
	OpenBoxCurrentExp INT NOT NULL DEFAULT 0,
	DayAttendanceBoxExp INT NOT NULL DEFAULT 0,
	DaySendHeartBoxExp INT NOT NULL DEFAULT 0,
	DayInvitedBoxExp INT NOT NULL DEFAULT 0,
	DayBoastBoxExp INT NOT NULL DEFAULT 0,
	DayMatchupBoxExp INT NOT NULL DEFAULT 0,
	LeftConnectTime VARCHAR(32) NOT NULL DEFAULT '0',
	LeftGameTime VARCHAR(32) NOT NULL DEFAULT '0',
	LeftHeartTime VARCHAR(32) NOT NULL DEFAULT '0',
	TotalHeart INT NOT NULL DEFAULT 5,
	AttendanceCount INT NOT NULL DEFAULT 0,
	MissionList VARCHAR(1024) NOT NULL DEFAULT '',
	BlockUser INT NOT NULL DEFAULT 0,
	TutorialReward INT NOT NULL DEFAULT 0,
	GameReview INT NOT NULL DEFAULT 0,
	UnregisterTime VARCHAR(32) NOT NULL DEFAULT '0',
	NoticeToday INT NOT NULL DEFAULT 0,
	DeviceType INT NOT NULL DEFAULT 0
);

CREATE TABLE HVZ_ClientCharacTableInfoTStore
(
	UserID INT NOT NULL PRIMARY KEY,
	UniqueName VARCHAR(64) NOT NULL UNIQUE,
	HunterRet INT NOT NULL DEFAULT 1,
	SoldierRet INT NOT NULL DEFAULT 0,
	ExorcistRet INT NOT NULL DEFAULT 0,
	AdventurerRet INT NOT NULL DEFAULT 0,
	MartialRet INT NOT NULL DEFAULT 0,
	CowboyRet INT NOT NULL DEFAULT 0,
	HunterDamageLevel INT NOT NULL DEFAULT 1,
	HunterHealthLevel INT NOT NULL DEFAULT 1,
	HunterStaminaLevel INT NOT NULL DEFAULT 1,
	SoldierDamageLevel INT NOT NULL DEFAULT 1,
	SoldierHealthLevel INT NOT NULL DEFAULT 1,
	SoldierStaminaLevel INT NOT NULL DEFAULT 1,
	ExorcistDamageLevel INT NOT NULL DEFAULT 1,
	ExorcistHealthLevel INT NOT NULL DEFAULT 1,
	ExorcistStaminaLevel INT NOT NULL DEFAULT 1,
	AdventurerDamageLevel INT NOT NULL DEFAULT 1,
	AdventurerHealthLevel INT NOT NULL DEFAULT 1,
	AdventurerStaminaLevel INT NOT NULL DEFAULT 1,
	MartialDamageLevel INT NOT NULL DEFAULT 1,
	MartialHealthLevel INT NOT NULL DEFAULT 1,
	MartialStaminaLevel INT NOT NULL DEFAULT 1,
	CowboyDamageLevel INT NOT NULL DEFAULT 1,
	CowboyHealthLevel INT NOT NULL DEFAULT 1,
	CowboyStaminaLevel INT NOT NULL DEFAULT 1
);

CREATE TABLE HVZ_ClientItemTableInfoTStore
(
	UserID INT NOT NULL PRIMARY KEY,
	UniqueName VARCHAR(64) NOT NULL UNIQUE,
	ItemQuantity0 INT NOT NULL DEFAULT 0,
	ItemQuantity1 INT NOT NULL DEFAULT 0,
	ItemQuantity2 INT NOT NULL DEFAULT 0,
	ItemQuantity3 INT NOT NULL DEFAULT 0,
	ItemQuantity4 INT NOT NULL DEFAULT 0,
	ItemQuantity5 INT NOT NULL DEFAULT 0
);

-- HeroWeapon0 is owned from the start with its hero; weapon levels start at 1 as hero levels do.
CREATE TABLE HVZ_ClientWeaponTableInfoTStore
(
	UserID INT NOT NULL PRIMARY KEY,
	UniqueName VARCHAR(64) NOT NULL UNIQUE,
	HunterWeapon0 INT NOT NULL DEFAULT 1,
	HunterWeapon1 INT NOT NULL DEFAULT 0,
	HunterWeapon2 INT NOT NULL DEFAULT 0,
	HunterWeapon3 INT NOT NULL DEFAULT 0,
	SoldierWeapon0 INT NOT NULL DEFAULT 0,
	SoldierWeapon1 INT NOT NULL DEFAULT 0,
	SoldierWeapon2 INT NOT NULL DEFAULT 0,
	SoldierWeapon3 INT NOT NULL DEFAULT 0,
	ExorcistWeapon0 INT NOT NULL DEFAULT 0,
	ExorcistWeapon1 INT NOT NULL DEFAULT 0,
	ExorcistWeapon2 INT NOT NULL DEFAULT 0,
	ExorcistWeapon3 INT NOT NULL DEFAULT 0,
	AdventurerWeapon0 INT NOT NULL DEFAULT 0,
	AdventurerWeapon1 INT NOT NULL DEFAULT 0,
	AdventurerWeapon2 INT NOT NULL DEFAULT 0,
	AdventurerWeapon3 INT NOT NULL DEFAULT 0,
	MartialWeapon0 INT NOT NULL DEFAULT 0,
	MartialWeapon1 INT NOT NULL DEFAULT 0,
	MartialWeapon2 INT NOT NULL DEFAULT 0,
	MartialWeapon3 INT NOT NULL DEFAULT 0,
	CowboyWeapon0 INT NOT NULL DEFAULT 0,
	CowboyWeapon1 INT NOT NULL DEFAULT 0,
	CowboyWeapon2 INT NOT NULL DEFAULT 0,
	CowboyWeapon3 INT NOT NULL DEFAULT 0,
	HunterWeaponLevel0 INT NOT NULL DEFAULT 1,
	HunterWeaponLevel1 INT NOT NULL DEFAULT 1,
	HunterWeaponLevel2 INT NOT NULL DEFAULT 1,
	HunterWeaponLevel3 INT NOT NULL DEFAULT 1,
	SoldierWeaponLevel0 INT NOT NULL DEFAULT 1,
	SoldierWeaponLevel1 INT NOT NULL DEFAULT 1,
	SoldierWeaponLevel2 INT NOT NULL DEFAULT 1,
	SoldierWeaponLevel3 INT NOT NULL DEFAULT 1,
	ExorcistWeaponLevel0 INT NOT NULL DEFAULT 1,
	ExorcistWeaponLevel1 INT NOT NULL DEFAULT 1,
	ExorcistWeaponLevel2 INT NOT NULL DEFAULT 1,
	ExorcistWeaponLevel3 INT NOT NULL DEFAULT 1,
	AdventurerWeaponLevel0 INT NOT NULL DEFAULT 1,
	AdventurerWeaponLevel1 INT NOT NULL DEFAULT 1,
	AdventurerWeaponLevel2 INT NOT NULL DEFAULT 1,
	AdventurerWeaponLevel3 INT NOT NULL DEFAULT 1,
	MartialWeaponLevel0 INT NOT NULL DEFAULT 1,
	MartialWeaponLevel1 INT NOT NULL DEFAULT 1,
	MartialWeaponLevel2 INT NOT NULL DEFAULT 1,
	MartialWeaponLevel3 INT NOT NULL DEFAULT 1,
	CowboyWeaponLevel0 INT NOT NULL DEFAULT 1,
	CowboyWeaponLevel1 INT NOT NULL DEFAULT 1,
	CowboyWeaponLevel2 INT NOT NULL DEFAULT 1,
	CowboyWeaponLevel3 INT NOT NULL DEFAULT 1
);

CREATE TABLE HVZ_ClientMaterialTableInfoTStore
(
	UserID INT NOT NULL PRIMARY KEY,
	UniqueName VARCHAR(64) NOT NULL UNIQUE,
	MaterialQuantity0 INT NOT NULL DEFAULT 0,
	MaterialQuantity1 INT NOT NULL DEFAULT 0,
	MaterialQuantity2 INT NOT NULL DEFAULT 0,
	MaterialQuantity3 INT NOT NULL DEFAULT 0,
	CollectMaterial0 INT NOT NULL DEFAULT 0,
	CollectMaterial1 INT NOT NULL DEFAULT 0,
	CollectMaterial2 INT NOT NULL DEFAULT 0,
	CollectMaterial3 INT NOT NULL DEFAULT 0
);

CREATE TABLE HVZ_ClientRecordInfoTStore
(
	UserID INT NOT NULL PRIMARY KEY,
	UniqueName VARCHAR(64) NOT NULL UNIQUE,
	PlayGameCount INT NOT NULL DEFAULT 0,
	PurchaseItemCount0 INT NOT NULL DEFAULT 0,
	PurchaseItemCount1 INT NOT NULL DEFAULT 0,
	PurchaseItemCount2 INT NOT NULL DEFAULT 0,
	PurchaseItemCount3 INT NOT NULL DEFAULT 0,
	PurchaseItemCount4 INT NOT NULL DEFAULT 0,
	PurchaseItemCount5 INT NOT NULL DEFAULT 0,
	PurchaseItemCount6 INT NOT NULL DEFAULT 0,
	PurchaseItemCount7 INT NOT NULL DEFAULT 0,
	PurchaseItemCount8 INT NOT NULL DEFAULT 0,
	WeaponUpgradeCount INT NOT NULL DEFAULT 0,
	WeaponUpgradeSuccessCount INT NOT NULL DEFAULT 0,
	WeaponUpgradeFailedCount INT NOT NULL DEFAULT 0,
	TotalKillCount INT NOT NULL DEFAULT 0,
	ZombieKillCount INT NOT NULL DEFAULT 0,
	ChinaZombieKillCount INT NOT NULL DEFAULT 0,
	MirraKillCount INT NOT NULL DEFAULT 0,
	CloneKillCount INT NOT NULL DEFAULT 0,
	VayneKillCount INT NOT NULL DEFAULT 0,
	DragonKillCount INT NOT NULL DEFAULT 0,
	OpenBoxTotalExp INT NOT NULL DEFAULT 0,
	MaxKillCount INT NOT NULL DEFAULT 0,
	MaxWave INT NOT NULL DEFAULT 0,
	MaxWave1 INT NOT NULL DEFAULT 0,
	MaxWave2 INT NOT NULL DEFAULT 0,
	MaxWave3 INT NOT NULL DEFAULT 0,
	MaxWave4 INT NOT NULL DEFAULT 0,
	MaxWave5 INT NOT NULL DEFAULT 0
);

-- One row per message; Invited holds MailboxDataScript.MailType.
CREATE TABLE HVZ_InviteFriendTableInfoTStore
(
	InviteCountID BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	UniqueName VARCHAR(64) NOT NULL DEFAULT '',
	SendUniqueName VARCHAR(64) NOT NULL DEFAULT '',
	LeftInviteTime VARCHAR(32) NOT NULL DEFAULT '0',
	LeftSendTime VARCHAR(32) NOT NULL DEFAULT '0',
	GiftCashType INT NOT NULL DEFAULT 0,
	OperatorGiftCash INT NOT NULL DEFAULT 0,
	OperatorGiftGold INT NOT NULL DEFAULT 0,
	OperatorGiftCoin INT NOT NULL DEFAULT 0,
	Invited INT NOT NULL DEFAULT 0
);

CREATE TABLE HVZ_UserTableInfoTStore
(
	UserID INT NOT NULL PRIMARY KEY,
	UniqueName VARCHAR(64) NOT NULL UNIQUE,
	userNickName VARCHAR(64) NOT NULL DEFAULT '',
	userMessageBlocked INT NOT NULL DEFAULT 0,
	LastSelectedChar INT NOT NULL DEFAULT 0,
	LastSelectedWeapon INT NOT NULL DEFAULT 0,
	LastSelectedWeaponLevel INT NOT NULL DEFAULT 0,
	userLevel INT NOT NULL DEFAULT 1,
	TotalScore INT NOT NULL DEFAULT 0,
	LastWeekScore INT NOT NULL DEFAULT 0,
	LeftGameTime VARCHAR(32) NOT NULL DEFAULT '0',
	CurrentWeeks INT NOT NULL DEFAULT 0,
	LastWeeks INT NOT NULL DEFAULT 0,
	GoldMedal INT NOT NULL DEFAULT 0,
	SilverMedal INT NOT NULL DEFAULT 0,
	BronzeMedal INT NOT NULL DEFAULT 0,
	BestScore INT NOT NULL DEFAULT 0,
	BestKillCount INT NOT NULL DEFAULT 0
);
