using UnityEngine;

/// <summary>
/// Numbers the game shares between classes: the monster kinds ProbHouseMain writes into
/// OpenHouseData.MonsterNumber, and the mail kinds kept in the Invited column.
/// </summary>
public class DefineDs
{
	public enum MobType
	{
		Nomal_Mass = 1,
		Nomal_Man = 2,
		Nomal_Woman = 3,
		GateOpen = 4,
		Boom = 5,
		Dragon_Mass = 6,
		GoldMob = 7
	}

	public class UserInfomationData
	{
		public enum GiftContents
		{
			OPERATOR = 3
		}
	}
}
