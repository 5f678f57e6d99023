using UnityEngine;

/// <summary>
/// One level pattern: the door openings in time order, the house set it plays on, and whether it
/// is a rush pattern or brings a boss. MainRoot.LevelDesign picks patterns by their index in
/// GameDataManager.PatternDesign.
/// </summary>
[System.Serializable]
public class PatternDesign
{
	public PatternMonster[]	PatternMonster;		//문 열림 목록
	public string			HouseName;			//HouseZombie, HouseMummy, HouseKangsi, HouseFranken
	public bool				RushHouse;			//러쉬 하우스 패턴
	public bool				DragonBoss;			//해룡 등장 패턴
	public bool				VayneBoss;			//베인 등장 패턴
	public DragonPattern	DragonPattern;
	public VaynePattern		VaynePattern;
}
