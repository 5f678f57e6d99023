using UnityEngine;

/// <summary>
/// The Vayne boss of a pattern and the monsters it calls out of the doors.
/// </summary>
[System.Serializable]
public class VaynePattern
{
	public string	VaynePrefabName;		//베인 프리팹 이름
	public int		MaxVayneHP;				//베인 최대 체력
	public float	RespawnDealySec;		//몬스터 재등장 대기 시간(초)
	public int		RespawnCount;			//몬스터 재등장 횟수
	public int		MaxOpenMonster;			//한번에 나오는 몬스터 수
	public string[]	MobPrefabName;			//함께 나오는 몬스터 프리팹 이름
}
