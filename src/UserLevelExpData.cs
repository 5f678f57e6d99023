using UnityEngine;

/// <summary>
/// The experience a player needs at one level to reach the next.
/// </summary>
[System.Serializable]
public class UserLevelExpData
{
	public int LevelExp;		//다음 레벨까지 필요한 경험치
}
