using UnityEngine;

/// <summary>
/// One door opening of a pattern: which door opens, when, for how long, and which monster comes
/// out. A MobPrefabName of "None" or empty opens the door without a monster prefab to load.
/// </summary>
[System.Serializable]
public class PatternMonster
{
	public string	MobPrefabName;			//몬스터 프리팹 이름
	public int		OpenHouseNumber;		//열리는 집 번호
	public float	OpenHouseTimer;			//패턴 시작 후 열리는 시각(초)
	public float	OpenHoldingSec;			//문이 열려있는 시간(초)
	public float	OpenDealySec;			//문이 열리기 전 대기 시간(초)
}
