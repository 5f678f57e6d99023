/*
 * Runtime weapon tables: material definitions, per-level upgrade costs and stat bonuses,
 * per-weapon data with its upgrade levels, and a per-hero weapon set. Each int is held XORed with
 * MainRootScript.KeyCode behind a property that XORs on both read and write. Each object's
 * MainRootScript must therefore be assigned before its first masked access, and KeyCode must stay
 * the same while values are stored. CharacterCollectData also masks a whole condition array
 * element by element.
 */
using UnityEngine;

public class WeaponMaterialData
{
	/// <summary>
	/// Unset on construction; while it is null, any masked property access throws a
	/// NullReferenceException.
	/// </summary>
	public MainRoot	MainRootScript;	

	private int		nMaterialID;		//재료 고유ID
	public string	MaterialName;		//재료 이름
	private int		nCount;				//소지량
	private int		nCollectCount;		//획득량
	private int		nNeedCash;			//캐시 구매시 개당 가격
	public string	TextureName;		//텍스쳐파일명

	/// <summary>
	/// Example with KeyCode 12: MaterialID 7 is stored as 7 ^ 12 = 11 and read back as 11 ^ 12 = 7.
	/// </summary>
	public int MaterialID
	{
		get
		{
			int	nRetVal = nMaterialID ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nMaterialID = (value ^ MainRootScript.KeyCode); }
	}
	public int Count
	{
		get
		{
			int	nRetVal = nCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nCount = (value ^ MainRootScript.KeyCode); }
	}
	public int CollectCount
	{
		get
		{
			int	nRetVal = nCollectCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nCollectCount = (value ^ MainRootScript.KeyCode); }
	}
	public int NeedCash
	{
		get
		{
			int	nRetVal = nNeedCash ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nNeedCash = (value ^ MainRootScript.KeyCode); }
	}
}

/// <summary>
/// One material requirement for an upgrade level: which material, and how many are needed.
/// </summary>
public class MaterialCollectData
{
	public MainRoot	MainRootScript;	

	private int	nMaterialID;			//재료 고유 ID
	private int	nMaterialNeedCount;		//획득에 필요한 수량
	public int MaterialID
	{
		get
		{
			int	nRetVal = nMaterialID ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nMaterialID = (value ^ MainRootScript.KeyCode); }
	}
	public int MaterialNeedCount
	{
		get
		{
			int	nRetVal = nMaterialNeedCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nMaterialNeedCount = (value ^ MainRootScript.KeyCode); }
	}
}

/// <summary>
/// One upgrade level; MaterialList is a plain array whose MaterialCollectData entries each need
/// their own MainRootScript set.
/// </summary>
public class WeaponUpgradeData
{
	public MainRoot	MainRootScript;	

	public MaterialCollectData[]	MaterialList;		//레벨별 수정된 재료 리스트
	
	private int		nUpgradeProbRate;			//강화 확률
	private int		nUpgradeNeedGold;			//강화 비용
	private int		nUpgradeNeedCash;			//강화 구매비용
	
	private int		nAddDamage;					//추가 공격력
	private int		nAddCriDamage;				//추가 치명타 데미지
	private int		nAddCriChance;				//추가 치명타 발생값
	private int		nAddAttackSpeed;			//추가 공격속도
	
	/// <summary>
	/// ShotRange, SpeedReductionSec and SlamRange are ints here, so they hold only whole numbers.
	/// </summary>
	private int		nShotRange;					//관통범위
	private int		nShotProb;					//관통확률
	
	private int		nSpeedReduction;			//둔화효과
	private int		nSpeedReductionProb;		//둔화확률
	private int		nSpeedReductionSec;			//둔화지속시간
	
	private int		nSlamRange;					//내려찍기 범위
	private int		nSlamProb;					//내려찍기 확률
		
	public int UpgradeProbRate
	{
		get
		{
			int	nRetVal = nUpgradeProbRate ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nUpgradeProbRate = (value ^ MainRootScript.KeyCode); }
	}
	public int UpgradeNeedGold
	{
		get
		{
			int	nRetVal = nUpgradeNeedGold ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nUpgradeNeedGold = (value ^ MainRootScript.KeyCode); }
	}
	public int UpgradeNeedCash
	{
		get
		{
			int	nRetVal = nUpgradeNeedCash ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nUpgradeNeedCash = (value ^ MainRootScript.KeyCode); }
	}
	public int AddDamage
	{
		get
		{
			int	nRetVal = nAddDamage ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nAddDamage = (value ^ MainRootScript.KeyCode); }
	}
	public int AddCriDamage
	{
		get
		{
			int	nRetVal = nAddCriDamage ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nAddCriDamage = (value ^ MainRootScript.KeyCode); }
	}
	public int AddCriChance
	{
		get
		{
			int	nRetVal = nAddCriChance ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nAddCriChance = (value ^ MainRootScript.KeyCode); }
	}
	public int AddAttackSpeed
	{
		get
		{
			int	nRetVal = nAddAttackSpeed ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nAddAttackSpeed = (value ^ MainRootScript.KeyCode); }
	}
	public int ShotRange
	{
		get
		{
			int	nRetVal = nShotRange ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nShotRange = (value ^ MainRootScript.KeyCode); }
	}
	public int ShotProb
	{
		get
		{
			int	nRetVal = nShotProb ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nShotProb = (value ^ MainRootScript.KeyCode); }
	}
	public int SpeedReduction
	{
		get
		{
			int	nRetVal = nSpeedReduction ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nSpeedReduction = (value ^ MainRootScript.KeyCode); }
	}
	public int SpeedReductionProb
	{
		get
		{
			int	nRetVal = nSpeedReductionProb ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nSpeedReductionProb = (value ^ MainRootScript.KeyCode); }
	}
	public int SpeedReductionSec
	{
		get
		{
			int	nRetVal = nSpeedReductionSec ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nSpeedReductionSec = (value ^ MainRootScript.KeyCode); }
	}
	public int SlamRange
	{
		get
		{
			int	nRetVal = nSlamRange ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nSlamRange = (value ^ MainRootScript.KeyCode); }
	}
	public int SlamProb
	{
		get
		{
			int	nRetVal = nSlamProb ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nSlamProb = (value ^ MainRootScript.KeyCode); }
	}
}

/// <summary>
/// One weapon's data; WeaponUpgradeList holds one WeaponUpgradeData per level, each needing its own
/// MainRootScript.
/// </summary>
public class CharacterCollectData
{
	public MainRoot	MainRootScript;	

	public WeaponUpgradeData[]	WeaponUpgradeList;		//레벨별 업그레이드 데이터
	public string	WeaponName;							//무기 명
	public string	TextureName;						//무기아이콘 텍스쳐 파일명
	public string	WeaponNameTexture;					//무기 명칭 텍스쳐
	public string	WeaponRankTexture;					//무기 등급 텍스쳐
	public string	WeaponObjectName;					//무기 오브젝트 명
	public string	WeaponMaterialTextureName;			//무기 재료 텍스쳐 명칭
	public string	SubWeaponObjectName;				//보조 무기 오브젝트 명
	public string	SubWeaponMaterialTextureName;		//보조 무기 재료 텍스쳐 명칭

	private int		nWeaponID;							//무기 고유 번호
	private int		nWeaponStateValue;					//무기 상태
	private int		nWeaponUpgradeLevel;				//무기 업그레이드 레벨
	private int		nProductionNeedGold;				//무기 생산시 필요 골드
	private int		nProductionNeedCash;				//무기 생산시 필요 캐쉬(구매시)
	/// <summary>
	/// Null until SetConditionList runs, so GetConditionList must not be called before it.
	/// </summary>
	private int[]	nConditionList;						//필요 수령시 조건 정보

	

	/// <summary>
	/// Allocates a fresh array of the input's length and stores each element XORed with KeyCode;
	/// the caller's array stays unmasked, and a null argument throws on Length.
	/// </summary>
	public void SetConditionList( int[] ConditionList)			
	{
		nConditionList = new int[ConditionList.Length];
		for( int nIndex = 0 ; nIndex < ConditionList.Length ; nIndex++)			
			nConditionList[nIndex] = ConditionList[nIndex] ^ MainRootScript.KeyCode; 	
	}
	
	/// <summary>
	/// An index at or past the end returns 0, the same as a stored condition 0, so callers cannot
	/// tell them apart; a negative index throws IndexOutOfRangeException.
	/// </summary>
	public int GetConditionList(int nIndex)
	{
		if( nConditionList.Length <= nIndex )
			return 0;
		
		int	nRetVal = nConditionList[nIndex] ^ MainRootScript.KeyCode;
		return nRetVal;
	}	
	
	
	public int WeaponID
	{
		get
		{
			int	nRetVal = nWeaponID ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nWeaponID = (value ^ MainRootScript.KeyCode); }
	}
	public int WeaponStateValue
	{
		get
		{
			int	nRetVal = nWeaponStateValue ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nWeaponStateValue = (value ^ MainRootScript.KeyCode); }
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
	public int ProductionNeedGold
	{
		get
		{
			int	nRetVal = nProductionNeedGold ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nProductionNeedGold = (value ^ MainRootScript.KeyCode); }
	}
	public int ProductionNeedCash
	{
		get
		{
			int	nRetVal = nProductionNeedCash ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nProductionNeedCash = (value ^ MainRootScript.KeyCode); }
	}
}


/// <summary>
/// Groups a hero name with its weapons; the class has no masked members of its own, so each
/// CharacterCollectData needs its own MainRootScript.
/// </summary>
public class CharacterWeaponData
{
	private MainRoot	MainRootScript;	
	public string				HeroName;					//캐릭터 명
	
	public CharacterCollectData[]	WeaponCollectList;					//무기별 업그레이드 정보
}
