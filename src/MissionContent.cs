using UnityEngine;

/// <summary>
/// One mission of a chain. NextMissionID 0 ends the chain; MissionChar is the hero number plus 1
/// for the hero missions; MissionReward is the gold paid when it is claimed.
/// </summary>
[System.Serializable]
public class MissionContent
{
	public int			MissionID;			//미션 고유 ID
	public int			NextMissionID;		//다음 미션 ID
	public MissionType	MissionType;		//미션 종류
	public int			MissionCondition;	//달성 조건 수치
	public int			MissionChar;		//대상 영웅 (1부터)
	public int			MissionReward;		//보상 골드
}
