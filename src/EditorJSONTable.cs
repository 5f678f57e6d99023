using UnityEngine;

/// <summary>
/// Editor copies hold plain unmasked values, marked Serializable so Unity can save and show them.
/// </summary>
[System.Serializable]
public class EditorStateConditionData
{
	public int 		StateConditionID;			//특수조건 고유ID
	public string	WeaponName;					//무기 이름
	public int		WeaponUpgradeLevel;			//무기 레벨
	public int		GameScore;					//게임 점수
}

[System.Serializable]
public class EditorWeaponMaterialData
{
	public string	MaterialName;		//재료 이름
	public int		MaterialID;			//재료 고유ID
	public string	TextureName;		//텍스쳐파일명
	public int		NeedCash;			//캐시 구매시 개당 가격
}

[System.Serializable]
public class EditorMaterialCollectData
{
	public int		MaterialID;				//재료 고유 ID
	public int		MaterialNeedCount;		//획득에 필요한 수량
}

/// <summary>
/// ShotRange, SpeedReductionSec and SlamRange are floats here but ints in WeaponUpgradeData, so
/// converting between the two must round or truncate.
/// </summary>
[System.Serializable]
public class EditorWeaponUpgradeData
{
	public EditorMaterialCollectData[]	MaterialList;		//레벨별 수정된 재료 리스트
	
	public int		UpgradeProbRate;			//강화 확률
	public int		UpgradeNeedGold;			//강화 비용
	public int		UpgradeNeedCash;			//강화 구매비용
	public int		AddDamage;					//추가 공격력
	public int		AddCriDamage;				//추가 치명타 데미지
	public int		AddCriChance;				//추가 치명타 발생값
	public int		AddAttackSpeed;				//추가 공격속도
	
	public float	ShotRange;					//관통범위
	public int		ShotProb;					//관통확률
	
	public int		SpeedReduction;				//둔화효과
	public int		SpeedReductionProb;			//둔화확률
	public float	SpeedReductionSec;			//둔화지속시간
	
	public float	SlamRange;					//내려찍기 범위
	public int		SlamProb;					//내려찍기 확률
}


/// <summary>
/// The editor copy has no WeaponStateValue or WeaponUpgradeLevel. Those exist only at runtime.
/// </summary>
[System.Serializable]
public class EditorCharacterCollectData
{
	public EditorWeaponUpgradeData[]	WeaponUpgradeList;	//레벨별 업그레이드 데이터
	public string	WeaponName;							//무기 명
	public int		WeaponID;							//무기 고유 번호
	public string	TextureName;						//무기아이콘 텍스쳐 파일명
	public string	WeaponNameTexture;					//무기 명칭 텍스쳐
	public string	WeaponRankTexture;					//무기 등급 텍스쳐
	public string	WeaponObjectName;					//무기 오브젝트 명
	public string	WeaponMaterialTextureName;			//무기 재료 텍스쳐 명칭
	public string	SubWeaponObjectName;				//보조 무기 오브젝트 명
	public string	SubWeaponMaterialTextureName;		//보조 무기 재료 텍스쳐 명칭
	/// <summary>
	/// Stored unmasked, and SetConditionList masks it when building the runtime copy.
	/// </summary>
	public int[]	ConditionList;						//필요 수령시 조건 정보
	public int		ProductionNeedCash;					//무기 생산시 필요 캐쉬(구매시)
	public int		ProductionNeedGold;					//무기 생산시 필요 골드
}

[System.Serializable]
public class EditorCharacterWeaponData
{
	public string				HeroName;					//캐릭터 명
	public EditorCharacterCollectData[]	WeaponCollectList;					//무기별 업그레이드 정보
}
