/*
 * A mission id with its list position, and mission kinds with explicit values from 0 to 18, where
 * None is 0, the default.
 */
using UnityEngine;

public struct MissionObjectData
{
	public int MissionID;
	public Vector3 ListPos;
}

public enum MissionType
{
	None = 0,
	KillZombie = 1,
	KillKangsi = 2,
	KillMirra = 3,
	KillVayne = 4,
	KillDragon = 5,
	GainIronStone = 6,
	GainCrystal = 7,
	GainFireStone = 8,
	GainSoulStone = 9,
	Level = 10,
	Wave = 11,
	UpgradeDamage = 12,
	UpgradeHealth = 13,
	UpgradeStamina = 14,
	CRankUpgrade = 15,
	BRankUpgrade = 16,
	ARankUpgrade = 17,
	SRankUpgrade = 18,
}
