/*
 * Keeps cumulative player statistics as a Unity component: play count, paid-item purchase counts,
 * material pickups, weapon upgrade totals, per-monster kill counts, supply-box experience, best
 * kill count and per-map survival times. Each counter is a private int holding its value XORed
 * with MainRoot's KeyCode, and its public property applies the same XOR on read and write, so x ^
 * k ^ k gives x back. Awake looks up MainRoot first. Start then calls Release so each field holds
 * the masked form of zero; any read before that returns KeyCode itself, not 0.
 */
using UnityEngine;


//사용자 가 사용한 누적 데이터(모든 계정에 동일 적용)
public class UserRecordDataScript : MonoBehaviour {
	
	/// <summary>
	/// Source of KeyCode for every property, read on each access, so KeyCode must not change while
	/// counters hold values or each stored count would decode to a different number.
	/// </summary>
	private MainRoot	MainRootScript;
	
	/// <summary>
	/// These initializers store a raw 0, which the getters decode as 0 ^ KeyCode; Release rewrites
	/// each field through its setter so it holds the masked zero.
	/// </summary>
	private int	nPlayGameCount = 0;							//게임 플레이횟수량
	private int	nPurchaseItemCount0 = 0;					//유료캐시 구매횟수(게임머니 구매,착용)
	private int	nPurchaseItemCount1 = 0;					//유료캐시 구매횟수(복구스킬 구매,착용)
	private int	nPurchaseItemCount2 = 0;					//유료캐시 구매횟수(소방관 리모콘 구매,착용)
	private int	nPurchaseItemCount3 = 0;					//유료캐시 구매횟수(파워폭탄 구매,착용)
	private int	nPurchaseItemCount4 = 0;					//유료캐시 구매횟수(화염탄 구매,착용)
	private int	nPurchaseItemCount5 = 0;					//유료캐시 구매횟수(긴급치료차량 구매,착용)
	private int	nPurchaseItemCount6 = 0;					//유료캐시 구매횟수(대형구조물 구매,착용)
	private int	nPurchaseItemCount7 = 0;					//유료캐시 구매횟수(불쏘시개 구매,착용)
	private int	nPurchaseItemCount8 = 0;					//유료캐시 구매횟수(경광등 차량 구매,착용)
	
	private int	nCollectMaterial0 = 0;						//재료획득 누적수(철판)
	private int	nCollectMaterial1 = 0;						//재료획득 누적수(접이의자 머리)
	private int	nCollectMaterial2 = 0;						//재료획득 누적수(접이의자 다리)
	private int	nCollectMaterial3 = 0;						//재료획득 누적수(소방호스 수냉식)
	
	private int	nWeaponUpgradeCount = 0;					//보유 무기 강화 총수량
	private int	nWeaponUpgradeSuccessCount = 0;				//무기 강화 성공 총수량
	private int	nWeaponUpgradeFailedCount = 0;				//무기 강화 실패 총수량
	
	private int	nTotalKillCount = 0;						//네가지 종류 전체몬스터 누적 수량
	private int	nZombieKillCount = 0;						//좀비 누적 Kill 수량
	private int	nChinaZombieKillCount = 0;					//차이나 좀비 누적 Kill 수량
	private int	nMirraKillCount = 0;						//미라 누적 Kill 수량
	private int	nCloneKillCount = 0;						//복제인간 누적 Kill 수량
	private int	nVayneKillCount = 0;						//베인 누적 Kill 수량
	private int	nDragonKillCount = 0;						//해룡 누적 Kill 수량

	private int	nOpenBoxTotalExp = 0;							//보급상자를 통한 전체 획득 경험치
	
	private int	nMaxKillCount = 0;							//최대 Kill 수
	
	private int	nMaxWave0 = 0;								//좀비 맵 (생존시간 초)
	private int	nMaxWave1 = 0;								//차이나 타운 맵 (생존시간 초)	
	private int	nMaxWave2 = 0;								//무덤 맵 (생존시간 초)	
	private int	nMaxWave3 = 0;								//제약회사 맵  (생존시간 초)	
	private int	nMaxWave4 = 0;								//폐교 맵  (생존시간 초)	
	private int	nMaxWave5 = 0;								//난파선 맵  (생존시간 초)		
	
	
	/// <summary>
	/// Runs after Awake, so MainRootScript is already assigned when Release goes through the
	/// setters.
	/// </summary>
	void Start () 
	{
		Release();
	}
	
	/// <summary>
	/// If no object named MainRoot exists, GameObject.Find returns null and GetComponent throws
	/// here; if the component is missing, MainRootScript stays null and the first property access
	/// throws.
	/// </summary>
	void Awake()
	{
		GameObject	MainRootObject = GameObject.Find("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot>();
	}
	
	//주요 데이터 초기화
	public void Release()
	{
		// Every reset goes through a property setter; assigning the private fields directly would
		// leave raw zeros, and the getters would then return KeyCode.
		PlayGameCount = 0;
		PurchaseItemCount0 = 0;
		PurchaseItemCount1 = 0;
		PurchaseItemCount2 = 0;
		PurchaseItemCount3 = 0;
		PurchaseItemCount4 = 0;
		PurchaseItemCount5 = 0;
		PurchaseItemCount6 = 0;
		PurchaseItemCount7 = 0;
		PurchaseItemCount8 = 0;
		
		CollectMaterial0 = 0;
		CollectMaterial1 = 0;
		CollectMaterial2 = 0;
		CollectMaterial3 = 0;
		
		WeaponUpgradeCount = 0;
		WeaponUpgradeSuccessCount = 0;
		WeaponUpgradeFailedCount = 0;

		// TotalKillCount is reset alongside the per-type counts but is its own counter; nothing
		// here derives it from the six others.
		TotalKillCount = 0;
		ZombieKillCount = 0;
		ChinaZombieKillCount = 0;
		MirraKillCount = 0;
		CloneKillCount = 0;
		VayneKillCount = 0;
		DragonKillCount = 0;
		
		OpenBoxTotalExp = 0;
		
		MaxKillCount = 0;
		
		MaxWave0 = 0;
		MaxWave1 = 0;
		MaxWave2 = 0;
		MaxWave3 = 0;
		MaxWave4 = 0;
		MaxWave5 = 0;
	}
	
	void Update () 
	{
	}

	/// <summary>
	/// Worked example with KeyCode 5: setting 3 stores 3 ^ 5 = 6, and the getter returns 6 ^ 5 = 3.
	/// PlayGameCount++ runs get then set, so the field stays masked.
	/// </summary>
	public int PlayGameCount
	{
		get
		{
			int	nRetVal = nPlayGameCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nPlayGameCount = (value ^ MainRootScript.KeyCode); }
	}
	/// <summary>
	/// PurchaseItemCount0 to PurchaseItemCount8 share this pattern; nothing in this class maps an
	/// item to its counter beyond the digit in the name.
	/// </summary>
	public int PurchaseItemCount0
	{
		get
		{
			int	nRetVal = nPurchaseItemCount0 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nPurchaseItemCount0 = (value ^ MainRootScript.KeyCode); }
	}	
	public int PurchaseItemCount1
	{
		get
		{
			int	nRetVal = nPurchaseItemCount1 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nPurchaseItemCount1 = (value ^ MainRootScript.KeyCode); }
	}	
	public int PurchaseItemCount2
	{
		get
		{
			int	nRetVal = nPurchaseItemCount2 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nPurchaseItemCount2 = (value ^ MainRootScript.KeyCode); }
	}	
	public int PurchaseItemCount3
	{
		get
		{
			int	nRetVal = nPurchaseItemCount3 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nPurchaseItemCount3 = (value ^ MainRootScript.KeyCode); }
	}	
	public int PurchaseItemCount4
	{
		get
		{
			int	nRetVal = nPurchaseItemCount4 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nPurchaseItemCount4 = (value ^ MainRootScript.KeyCode); }
	}	
	public int PurchaseItemCount5
	{
		get
		{
			int	nRetVal = nPurchaseItemCount5 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nPurchaseItemCount5 = (value ^ MainRootScript.KeyCode); }
	}	
	public int PurchaseItemCount6
	{
		get
		{
			int	nRetVal = nPurchaseItemCount6 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nPurchaseItemCount6 = (value ^ MainRootScript.KeyCode); }
	}	
	public int PurchaseItemCount7
	{
		get
		{
			int	nRetVal = nPurchaseItemCount7 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nPurchaseItemCount7 = (value ^ MainRootScript.KeyCode); }
	}	
	public int PurchaseItemCount8
	{
		get
		{
			int	nRetVal = nPurchaseItemCount8 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nPurchaseItemCount8 = (value ^ MainRootScript.KeyCode); }
	}

	/// <summary>
	/// Like every property here, the material counters do no range checks, so negative values are
	/// stored as given.
	/// </summary>
	public int CollectMaterial0
	{
		get
		{
			int	nRetVal = nCollectMaterial0 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nCollectMaterial0 = (value ^ MainRootScript.KeyCode); }
	}
	public int CollectMaterial1
	{
		get
		{
			int	nRetVal = nCollectMaterial1 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nCollectMaterial1 = (value ^ MainRootScript.KeyCode); }
	}
	public int CollectMaterial2
	{
		get
		{
			int	nRetVal = nCollectMaterial2 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nCollectMaterial2 = (value ^ MainRootScript.KeyCode); }
	}
	public int CollectMaterial3
	{
		get
		{
			int	nRetVal = nCollectMaterial3 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nCollectMaterial3 = (value ^ MainRootScript.KeyCode); }
	}

	/// <summary>
	/// Upgrade total, successes and failures are three independent counters; nothing here keeps
	/// WeaponUpgradeCount equal to the other two combined.
	/// </summary>
	public int WeaponUpgradeCount
	{
		get
		{
			int	nRetVal = nWeaponUpgradeCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nWeaponUpgradeCount = (value ^ MainRootScript.KeyCode); }
	}
	public int WeaponUpgradeSuccessCount
	{
		get
		{
			int	nRetVal = nWeaponUpgradeSuccessCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nWeaponUpgradeSuccessCount = (value ^ MainRootScript.KeyCode); }
	}
	public int WeaponUpgradeFailedCount
	{
		get
		{
			int	nRetVal = nWeaponUpgradeFailedCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nWeaponUpgradeFailedCount = (value ^ MainRootScript.KeyCode); }
	}

	public int TotalKillCount
	{
		get
		{
			int	nRetVal = nTotalKillCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nTotalKillCount = (value ^ MainRootScript.KeyCode); }
	}
	public int ZombieKillCount
	{
		get
		{
			int	nRetVal = nZombieKillCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nZombieKillCount = (value ^ MainRootScript.KeyCode); }
	}
	public int ChinaZombieKillCount
	{
		get
		{
			int	nRetVal = nChinaZombieKillCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nChinaZombieKillCount = (value ^ MainRootScript.KeyCode); }
	}
	public int MirraKillCount
	{
		get
		{
			int	nRetVal = nMirraKillCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nMirraKillCount = (value ^ MainRootScript.KeyCode); }
	}
	public int CloneKillCount
	{
		get
		{
			int	nRetVal = nCloneKillCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nCloneKillCount = (value ^ MainRootScript.KeyCode); }
	}
	public int VayneKillCount
	{
		get
		{
			int	nRetVal = nVayneKillCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nVayneKillCount = (value ^ MainRootScript.KeyCode); }
	}
	public int DragonKillCount
	{
		get
		{
			int	nRetVal = nDragonKillCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nDragonKillCount = (value ^ MainRootScript.KeyCode); }
	}

	public int OpenBoxTotalExp
	{
		get
		{
			int	nRetVal = nOpenBoxTotalExp ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nOpenBoxTotalExp = (value ^ MainRootScript.KeyCode); }
	}
	/// <summary>
	/// The setter keeps no maximum: any value written replaces the stored one, so callers must
	/// compare before assigning.
	/// </summary>
	public int	MaxKillCount
	{
		get
		{
			int	nRetVal = nMaxKillCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nMaxKillCount = (value ^ MainRootScript.KeyCode); }
	}	
	/// <summary>
	/// MaxWave0 to MaxWave5 hold one value per map, in seconds of survival per the field comments;
	/// each setter overwrites rather than keeping the larger value.
	/// </summary>
	public int	MaxWave0
	{
		get
		{
			int	nRetVal = nMaxWave0 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nMaxWave0 = (value ^ MainRootScript.KeyCode); }
	}	
	public int	MaxWave1
	{
		get
		{
			int	nRetVal = nMaxWave1 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nMaxWave1 = (value ^ MainRootScript.KeyCode); }
	}	
	public int	MaxWave2
	{
		get
		{
			int	nRetVal = nMaxWave2 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nMaxWave2 = (value ^ MainRootScript.KeyCode); }
	}	
	public int	MaxWave3
	{
		get
		{
			int	nRetVal = nMaxWave3 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nMaxWave3 = (value ^ MainRootScript.KeyCode); }
	}	
	public int	MaxWave4
	{
		get
		{
			int	nRetVal = nMaxWave4 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nMaxWave4 = (value ^ MainRootScript.KeyCode); }
	}
	/// <summary>
	/// Release resets all six map values, so adding a map means adding a field, a property and a
	/// line in Release.
	/// </summary>
	public int	MaxWave5
	{
		get
		{
			int	nRetVal = nMaxWave5 ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nMaxWave5 = (value ^ MainRootScript.KeyCode); }
	}	
}
