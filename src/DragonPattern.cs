using UnityEngine;

/// <summary>
/// The dragon boss of a pattern and the monsters it calls out of the doors.
/// </summary>
[System.Serializable]
public class DragonPattern
{
	public string	DragonPrefabName;		//해룡 프리팹 이름
	public int		MaxDragonHP;			//해룡 최대 체력
	public float	DragonOpenDealySec;		//해룡 등장 대기 시간(초)
	public float	RespawnDealySec;		//몬스터 재등장 대기 시간(초)
	public int		RespawnCount;			//몬스터 재등장 횟수
	public int		MaxOpenMonster;			//한번에 나오는 몬스터 수
	public string[]	MobPrefabName;			//함께 나오는 몬스터 프리팹 이름
}
