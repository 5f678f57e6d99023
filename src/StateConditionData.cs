/*
 * Holds one special-condition requirement: a condition ID, a weapon name, a weapon upgrade level
 * and a game score. Each int is stored XORed with MainRootScript.KeyCode and its property XORs it
 * back, so MainRootScript must be set before any property is used.
 */
using UnityEngine;

public class StateConditionData
{
	public MainRoot	MainRootScript;	
	
	private int		nStateConditionID;			//특수조건 고유ID
	public string	WeaponName;					//무기 이름
	private int		nWeaponUpgradeLevel;		//무기 레벨
	private int		nGameScore;					//게임 점수
	
	
	public int StateConditionID
	{
		get
		{
			int	nRetVal = nStateConditionID ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nStateConditionID = (value ^ MainRootScript.KeyCode); }
	}

	public int WeaponUpgradeLevel
	{
		get
		{
			int	nRetVal = nWeaponUpgradeLevel ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nWeaponUpgradeLevel = (value ^ MainRootScript.KeyCode); }
	}

	
	public int GameScore
	{
		get
		{
			int	nRetVal = nGameScore ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nGameScore = (value ^ MainRootScript.KeyCode); }
	}
}
