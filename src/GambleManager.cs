using UnityEngine;

/// <summary>
/// The material drop odds on "GambleProbDataSettings". MaterialProbList holds the percent chance
/// of each of the four materials, in EditorWeaponMaterialDataList order; what is left up to 100
/// is the chance of no drop.
/// </summary>
public class GambleManager : MonoBehaviour
{
	public int[] MaterialProbList = new int[4];

	/// <summary>
	/// Answers 0 for no drop, or 1 to 4 for the material that drops. For example, odds of
	/// 10, 5, 3, 2 drop material 1 on rolls 0 to 9 and nothing on rolls 20 to 99.
	/// </summary>
	public int GetMaterialType()
	{
		int nRnd = Random.Range(0, 100);
		int nSum = 0;
		for (int i = 0; i < MaterialProbList.Length; i++)
		{
			nSum += MaterialProbList[i];
			if (nRnd < nSum)
			{
				return i + 1;
			}
		}
		return 0;
	}
}
