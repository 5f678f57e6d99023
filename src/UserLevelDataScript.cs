using UnityEngine;

/// <summary>
/// The player level table on "UserLevelDataSettings", indexed by PlayerLevel: LevelExpList[n] is
/// the experience that level n needs. A level at or past the end of the list is the top level.
/// </summary>
public class UserLevelDataScript : MonoBehaviour
{
	public UserLevelExpData[] LevelExpList = new UserLevelExpData[0];
}
