using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The mission table on "MissionDataSettings". DicOrgMissionList holds every mission by ID;
/// DicMissionDataList holds the missions on offer, one per chain, starting with the first mission
/// of each chain (the ones no other mission names as its next). SqlTableEditor swaps in the saved
/// ones and UIMission moves a chain on when its mission is claimed.
/// </summary>
public class MissionDataScript : MonoBehaviour
{
	public MissionContent[] MissionList = new MissionContent[0];

	public Dictionary<int, MissionContent> DicOrgMissionList = new Dictionary<int, MissionContent>();
	public Dictionary<int, MissionContent> DicMissionDataList = new Dictionary<int, MissionContent>();

	void Awake()
	{
		List<int> NextList = new List<int>();
		foreach (MissionContent Mission in MissionList)
		{
			DicOrgMissionList.Add(Mission.MissionID, Mission);
			NextList.Add(Mission.NextMissionID);
		}

		foreach (MissionContent Mission in MissionList)
		{
			if (!NextList.Contains(Mission.MissionID))
			{
				DicMissionDataList.Add(Mission.MissionID, Mission);
			}
		}
	}

	public int GetMissionReward(int nMissionID)
	{
		return DicOrgMissionList[nMissionID].MissionReward;
	}
}
