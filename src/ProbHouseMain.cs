/*
 * Spawns monsters out of six houses. Update selects one of three loops from the current pattern
 * design: dragon boss, Vayne boss or normal. Each loop queues OpenHouseData entries in
 * OpenHouseDataList, and public lookups find those entries by house number or monster ID. When a
 * pattern has queued everything and the list drains, the loop calls MainRoot.PatternClear, picks a
 * new random pattern for the level, and SetPatternApply decides whether to start the wave banner
 * or raise StartWait. SetMainGameHouse and SetTutorialHouse build or reuse the six house prefabs
 * and place them at normal or rush anchors. Scene events reset all state through Release.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProbHouseMain : MonoBehaviour
{
	/// <summary>
	/// The names double as tile texture file names, through ToString, and the int values are passed
	/// to PlayBGM, so the order and spelling must match the resources.
	/// </summary>
	private enum TileTextureNameList { ground_zombie, ground_mummy, ground_kangsi, ground_franken };
		
	//=============================================
	// Tile
	//=============================================
	public GameObject TileObject;
	/// <summary>
	/// This is the tile renderer's own material instance, so swapping its texture affects only this
	/// tile. It stays null when TileObject is unassigned.
	/// </summary>
	private Material TileMaterial;
	
	
	//=============================================
	// House
	//=============================================
	public string[] HousePrefabName;
	/// <summary>
	/// The HouseName of a pattern is appended to this, e.g. "Prefabs/House/HouseZombie", to load
	/// the house prefab.
	/// </summary>
	private const string strPath = "Prefabs/House/";
	private const string strTilePath = "Texture/Tile/";
	/// <summary>
	/// Slot i holds house number i+1. Null means that house has not been built or has been
	/// destroyed.
	/// </summary>
	private GameObject[] HouseObject = new GameObject[6];
	/// <summary>
	/// Empty means no houses are built. Otherwise it is compared with the next pattern's HouseName
	/// to choose between reusing and rebuilding the houses.
	/// </summary>
	private string PrevHousePrefabName = string.Empty;
	
	
	//=============================================
	// 캐슁
	//=============================================
	private MainRoot MainRootScript;
	private PlayerManager PlayerScript;
	private GameDataManager GameDataManagerScript;
	private MobManager mobManager;
	private UIItemSelect UIItemSelectScript;
	private UIMainWave UIWaveScript;
	private UITutorial UITutorialScript;
	private ClientUserDataScript ClientDataScript;
	
	//=============================================
	// 기본 몬스터 생성 조건
	//=============================================
	private float deltaTime = 60.0f;
	private bool bNormalMonbserCreate = false;
	
	
	//=============================================
	// Rush House 조건
	//=============================================
	private bool bRushHouse = false;
	
	
	
	//=============================================
	// Show Time House 조건
	//=============================================
	private bool bStartShowTime = false;
	private bool bEndShowTime = false;
	private float fShowTimeWarning = 0f;
	private int nMaxShowTimeMonster = 0;
	[HideInInspector]
	public int ShowTimeStartDoor = 0;
	private float fShowTimeDisableDealySec = 3.0f;

	private int nShowTime;
	public int ShowTime
	{
		// The backing field holds value XOR KeyCode, and XOR with the same key restores it. For
		// example, 5 is stored as 5^K and read back as 5. This needs MainRootScript, which is set
		// in Awake.
		get { int enc_Value = nShowTime ^ MainRootScript.KeyCode; return enc_Value; }
		set { nShowTime = value ^ MainRootScript.KeyCode; }
	}

	
	private int nSetHouseType;
	public int SetHouseType
	{
		// Same XOR storage as ShowTime. Set to 1 while the houses sit at the rush anchors and to 0
		// for the normal layout.
		get { int enc_Value = nSetHouseType ^ MainRootScript.KeyCode; return enc_Value; }
		set { nSetHouseType = value ^ MainRootScript.KeyCode; }
	}
	
	

	//=============================================
	// Pattern 생성 조건
	//=============================================
	public int CurrentPatternType = 0;
	/// <summary>
	/// Number of PatternMonster entries in the current pattern. SetPatternApply zeroes it for boss
	/// patterns, so the per-entry loops in NormalGameUpdate do nothing for them.
	/// </summary>
	private int CurrentPatternMaxCount = 0;
	/// <summary>
	/// One flag per pattern entry, set once that entry has been queued. It is reallocated by
	/// SetPatternApply for non-boss patterns.
	/// </summary>
	private bool [] CurrentPatternCreateMonster;
	/// <summary>
	/// Countdown that blocks all three update loops after a pattern clears. It is refilled from the
	/// level's PatternDealySec.
	/// </summary>
	private float fPatternDealySec = 0;
    
    
	//=============================================
	// 기본 몬스터 생성 조건
	//=============================================
	public List<OpenHouseData> OpenHouseDataList = new List<OpenHouseData>();
	[HideInInspector]
	public bool bFastForwardItem = false;
	[HideInInspector]
	public float fStopTimer = 0;
	[HideInInspector]
	public float fTutorialTimer = 0;
	
	

	//=============================================
	// Vayn Pattern 생성 조건
	//=============================================
	private int CurrentVayneHP = 0;

	
	//=============================================
	// Dragon Pattern 생성 조건
	//=============================================
	
	private float fDragonOpenDealySec = 0;
	/// <summary>
	/// Reduced by SetCurrentDragonHP and clamped at 0.
	/// </summary>
	private int CurrentDragonHP = 0;
	/// <summary>
	/// Respawn countdown shared by both the dragon and the Vayne loop.
	/// </summary>
	private float fDragonRespawnDealySec = 0;
	/// <summary>
	/// Number of respawn batches still to spawn. CreateDragonBossLevel and CreateVayneBossLevel set
	/// it, and the boss loops count it down.
	/// </summary>
	public int nRespawnCount = 0;
	public int RespawnCount
	{
		get { return nRespawnCount; }
	}
	
	private bool bDestroyDragon;
	private bool bDestroyVayne;



	//=============================================
	// Prob HouseOpen Tile 2012.8.13
	//=============================================
	[HideInInspector]
	public int[] ProbMonsterArray = new int [] {1,4,2,1,3,4,1,3,4,1,
												1,4,1,1,3,4,4,2,1,4,
												1,1,3,4,1,1,4,2,4,1,
												2,1,4,3,1,4,4,1,1,4,
												1,4,4,1,4,1,1,4,3,4,
												1,4,2,1,4,4,1,2,1,2,
												1,1,3,2,1,4,4,3,4,1,
												1,4,4,1,4,4,2,4,1,4,
												1,4,2,1,4,1,2,4,1,3,
												4,3,1,4,1,1,4,4,2,1};
	/// <summary>
	/// House numbers, read in sequence from OpenProbPosition by the boss batch spawners. The cursor
	/// wraps from index 99 back to 0.
	/// </summary>
	private int[] ProbRushHouseArray = new int [] {1,2,6,4,3,5,2,1,4,2,
												  4,5,1,3,6,1,2,3,4,6,
												  5,4,2,6,5,3,1,4,2,5,
												  1,6,4,3,2,1,3,5,4,2,
												  3,2,4,1,6,5,1,4,2,3,
												  1,3,4,6,5,2,1,5,4,6,
												  1,3,4,5,2,3,6,2,1,3,
												  3,2,1,4,5,6,4,3,6,1,
												  1,5,3,2,6,1,4,3,5,2,
												  3,4,1,5,2,6,5,3,4,2};
	[HideInInspector]
	public System.Random Rand = new System.Random();
	/// <summary>
	/// Cursor into ProbRushHouseArray. Release seeds it with Rand.Next(0, 91), which gives 0..90,
	/// and each read advances it before indexing.
	/// </summary>
	private int OpenProbPosition = 0;
	[HideInInspector]
	public int nCreatedTotalMonsterCount = 0;
	
	
	
	//=============================================
	// GoldMob 생성 Prob 추가 2012.8.16
	//=============================================
	public int GoldMonsterRandValue;
	private bool bCreateGoldMonster = false;
	private float fCreateGoldMonsterTime = 0f;
	
	
	/// <summary>
	/// Unity runs Awake before Start, so by the time Release runs here, MainRootScript exists for
	/// the XOR setters.
	/// </summary>
	void Start()
	{
		if (TileObject != null)
		{
			// Only reached when a tile object is assigned. Otherwise TileMaterial stays null.
			TileMaterial = TileObject.renderer.material;
		}
		
		// Puts every timer, flag and queue into its initial state before the first frame.
		Release();
	}
		
	/// <summary>
	/// Every lookup uses an exact scene object name. A missing object makes the GetComponent call
	/// that follows throw NullReferenceException.
	/// </summary>
	void Awake()
	{
		GameObject obj = GameObject.Find("MainRoot");
		MainRootScript = obj.GetComponent<MainRoot>();
		
		GameObject obj2 = GameObject.Find("GameDataManager");
		GameDataManagerScript = obj2.GetComponent<GameDataManager>();
		
		GameObject obj3 = GameObject.Find("Monster");
		mobManager = obj3.GetComponent<MobManager>();
		
		GameObject obj4 = GameObject.Find("ItemSelectGUI");
		UIItemSelectScript = obj4.GetComponent<UIItemSelect>();
		
		GameObject obj5 = GameObject.Find("MainWaveGUI");
		UIWaveScript = obj5.GetComponent<UIMainWave>();
		
		GameObject obj6 = GameObject.Find("TutorialGUI");
		UITutorialScript = obj6.GetComponent<UITutorial>();
		
		GameObject obj7 = GameObject.Find("ClientUserData");
		ClientDataScript = obj7.GetComponent<ClientUserDataScript>();
		
		GameObject obj8 = GameObject.Find("Player");
		PlayerScript = obj8.GetComponent<PlayerManager>();
		// Subscribes to item use events. Every branch of the handler is currently empty.
		PlayerScript.ActiveGameItemUseEventChanged += new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
		
		// The StartWait event drives the gold monster roll, and scene changes drive teardown.
		MainRootScript.ActiveMainGameEventChanged += new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
		MainRootScript.ActiveSceneEventChanged += new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);
	}
	
	void Instance_ActiveGameItemUseEventChanged(object sender, PlayerManager.GameItemUseEventReason reason)
	{
		if(reason == PlayerManager.GameItemUseEventReason.None)
		{
			
		}
		else if(reason == PlayerManager.GameItemUseEventReason.StopTimerUse)
		{

		}
		else if(reason == PlayerManager.GameItemUseEventReason.RamboShotGun)
		{
			
		}
	}
	
	
	void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
	{
		// StartGame needs no work here. All per-round setup happens on StartWait.
		if(reason == MainRoot.MainGameEventChangeReason.StartGame)
		{	
		}
		else if(reason == MainRoot.MainGameEventChangeReason.StartWait)
		{	

			// Rush, dragon and Vayne patterns never get a gold monster, and any pending one is
			// cancelled.
			if(GameDataManagerScript.PatternDesign[CurrentPatternType].RushHouse || 
				GameDataManagerScript.PatternDesign[CurrentPatternType].DragonBoss ||
				GameDataManagerScript.PatternDesign[CurrentPatternType].VayneBoss)
			{
				bCreateGoldMonster = false;
				fCreateGoldMonsterTime = 0;
			}
			else
			{
				// Random.Range with ints returns 0..99. With a threshold of 10, the eleven rolls
				// 0..10 succeed. At 100, every roll succeeds.
				int nGoldMonsterProb = Random.Range(0, 100);
				if(nGoldMonsterProb <= GoldMonsterRandValue)
				{
					int nMaxPattern = GameDataManagerScript.PatternDesign[CurrentPatternType].PatternMonster.Length;
					// Patterns with no entries skip the gold monster. The threshold is then left
					// unchanged.
					if(nMaxPattern > 0)
					{
						// After a hit the threshold drops to 0, so the next round succeeds only on
						// a roll of 0.
						GoldMonsterRandValue = 0;
						bCreateGoldMonster = true;
					

						// The spawn time is chosen between the third entry's open time and four
						// seconds before the last entry's. For example, entries at 5s and 20s give
						// Random.Range(5f, 16f).
						float fMaxOpenTimer = GameDataManagerScript.PatternDesign[CurrentPatternType].PatternMonster[nMaxPattern - 1].OpenHouseTimer;
						fMaxOpenTimer = fMaxOpenTimer - 4.0f;
						
						float fMinOpenTimer = GameDataManagerScript.PatternDesign[CurrentPatternType].PatternMonster[2].OpenHouseTimer;
						
						// NormalGameUpdate compares this time with deltaTime.
						fCreateGoldMonsterTime = Random.Range(fMinOpenTimer, fMaxOpenTimer);
					}
				}
				else
				{
					// Each miss raises the chance by 5 points, capped at 100. Twenty misses from 0
					// therefore guarantee the next roll.
					GoldMonsterRandValue += 5;
					if(GoldMonsterRandValue >= 100)
					{
						GoldMonsterRandValue = 100;
					}	
					bCreateGoldMonster = false;
					fCreateGoldMonsterTime = 0;
				}
			}
		} 
	}
	
	void Instance_ActiveSceneEventChanged(object sender, MainRoot.SceneEventChangeReason reason)
	{
		// Both the None and the MainSelectScene reasons tear everything down. Release clears
		// state, and DestoryMainGameHouse removes the houses and forgets the prefab name.
		switch (reason) 
		{
		case MainRoot.SceneEventChangeReason.None:
			
			Release();
			DestoryMainGameHouse();
			break;
		case MainRoot.SceneEventChangeReason.MainSelectScene:
			Release();
			DestoryMainGameHouse();
			break;
		}
	}
		
	/// <summary>
	/// Release leaves PrevHousePrefabName and the house objects alone. Callers that need those
	/// cleared also call DestoryMainGameHouse.
	/// </summary>
	private void Release()
	{
		bNormalMonbserCreate = false;
		// This replaces the 60 from the field initializer, so the clock starts from zero.
		deltaTime = 0.0f;
		fStopTimer = 0;
		nCreatedTotalMonsterCount = 0;
		
		// Goes through the XOR setter, so MainRootScript must already be assigned.
		ShowTime = 0;
		bEndShowTime = false;
		bStartShowTime = false;
		fShowTimeWarning = 0f;
		nMaxShowTimeMonster = 0;
		fShowTimeDisableDealySec = 0f;
		ShowTimeStartDoor = 0;
		
		
		CurrentPatternType = 0;
		fPatternDealySec = 0;	
		OpenHouseDataList.Clear();
		bRushHouse = false;
		
		
		fDragonOpenDealySec = 0;	
		CurrentDragonHP = 0;
		fDragonRespawnDealySec = 0;	
		nRespawnCount = 0;
		bDestroyDragon = false;
		bDestroyVayne = false;
		
		
		// Rand.Next's upper bound is exclusive, so the cursor starts somewhere in 0..90.
		OpenProbPosition = Rand.Next(0, 91);
	}
	
	//=======================================
	// 코스 관련 
	//=======================================
	
	public void SetTutorialHouse()
	{
		// The tutorial always uses the zombie tile, and index 0 is also the BGM played.
		int nTileTexture = (int)TileTextureNameList.ground_zombie;
		MainRootScript.PlayBGM(nTileTexture);
		bool bHousePrefabChange = false;
		
		//---------------------------------------------
		// 이전 TileObject의 Prefab과 같을 시 
		//---------------------------------------------
		if(PrevHousePrefabName != string.Empty && PrevHousePrefabName == GameDataManagerScript.PatternDesign[CurrentPatternType].HouseName)
		{
			// Same prefab as before: the existing houses are reset in place. All six slots are
			// filled here, because a non-empty prefab name is only set by a build, and
			// DestoryMainGameHouse clears it.
			for (int i = 0; i < 6; i++)
			{ 
				HouseProcess hp = (HouseProcess)HouseObject[i].GetComponent("HouseProcess");
				hp.Release();
			}
		}
		else
		{
			// A different or first prefab: remove the old houses so the loop below rebuilds all
			// six.
			bHousePrefabChange = true;
			DestoryMainGameHouse();
		}
		
		//---------------------------------------------
		// 이전 TileObject의 Prefab과 다를 시 
		//---------------------------------------------
		if(bHousePrefabChange)
		{
			// Enum ToString gives "ground_zombie", which is loaded from
			// "Texture/Tile/ground_zombie".
			string strCurrentTile = ((ProbHouseMain.TileTextureNameList)(nTileTexture)).ToString();
			TileMaterial.mainTexture = Resources.Load (strTilePath + strCurrentTile, typeof(Texture)) as Texture;
			
			// Recorded so the next call can detect a repeat of the same house prefab.
			PrevHousePrefabName = GameDataManagerScript.PatternDesign[CurrentPatternType].HouseName;
			string PrefabPath = strPath + PrevHousePrefabName;
			
			for(int i = 0 ; i < 6 ; i ++)
			{
				if(HouseObject[i] == null)
				{
					int nHouseNumber = i + 1;
					string strHouseObject = "HouseObject";
					strHouseObject += nHouseNumber.ToString();
					// The anchors are child objects named "HouseObject1".."HouseObject6" under
					// this transform. A missing child makes objTarget null and the Instantiate
					// call throws.
					Transform objTarget = transform.FindChild(strHouseObject);
					
					HouseObject[i] = (GameObject)Instantiate (Resources.Load(PrefabPath), objTarget.position, objTarget.rotation);
					// Parenting to the anchor makes the house follow the anchor. The
					// House1..House6 tags set next must exist in the project's tag list.
					HouseObject[i].transform.parent = objTarget;
					
					string strTag = "House";
					strTag += nHouseNumber.ToString();
					HouseObject[i].transform.tag = strTag;
				}
			}
		}

	
		// The tutorial always uses the rush layout.
		SetHouseType = 1;
		SetHouseShowTime();

	}
	
	public void SetMainGameHouse()
	{
		//=======================================
		// 하우스 텍스쳐 및 프리팹 기존 맵 유무 체크
		//=======================================
		int nTileTexture = 0;
		// Maps the pattern's HouseName to a tile texture. Any unmatched name keeps 0, the zombie
		// tile.
		if(GameDataManagerScript.PatternDesign[CurrentPatternType].HouseName == "HouseZombie")
		{
			nTileTexture = (int)TileTextureNameList.ground_zombie;
		}
		else if(GameDataManagerScript.PatternDesign[CurrentPatternType].HouseName == "HouseMummy")
		{
			nTileTexture = (int)TileTextureNameList.ground_mummy;
		}
		else if(GameDataManagerScript.PatternDesign[CurrentPatternType].HouseName == "HouseKangsi")
		{
			nTileTexture = (int)TileTextureNameList.ground_kangsi;
		}
		else if(GameDataManagerScript.PatternDesign[CurrentPatternType].HouseName == "HouseFranken")
		{
			nTileTexture = (int)TileTextureNameList.ground_franken;
		}
		
		//Music Play
		MainRootScript.PlayBGM(nTileTexture);
		
		// From here on, the prefab reuse or rebuild is identical to SetTutorialHouse.
		bool bHousePrefabChange = false;
		
		//---------------------------------------------
		// 이전 TileObject의 Prefab과 같을 시 
		//---------------------------------------------
		if(PrevHousePrefabName != string.Empty && PrevHousePrefabName == GameDataManagerScript.PatternDesign[CurrentPatternType].HouseName)
		{
			for (int i = 0; i < 6; i++)
			{ 
				HouseProcess hp = (HouseProcess)HouseObject[i].GetComponent("HouseProcess");
				hp.Release();
			}
		}
		else
		{
			bHousePrefabChange = true;
			DestoryMainGameHouse();
		}
		
		//---------------------------------------------
		// 이전 TileObject의 Prefab과 다를 시 
		//---------------------------------------------
		if(bHousePrefabChange)
		{
			string strCurrentTile = ((ProbHouseMain.TileTextureNameList)(nTileTexture)).ToString();
			TileMaterial.mainTexture = Resources.Load (strTilePath + strCurrentTile, typeof(Texture)) as Texture;
			
			PrevHousePrefabName = GameDataManagerScript.PatternDesign[CurrentPatternType].HouseName;
			string PrefabPath = strPath + PrevHousePrefabName;
			
			for(int i = 0 ; i < 6 ; i ++)
			{
				if(HouseObject[i] == null)
				{
					int nHouseNumber = i + 1;
					string strHouseObject = "HouseObject";
					strHouseObject += nHouseNumber.ToString();
					Transform objTarget = transform.FindChild(strHouseObject);
					
					HouseObject[i] = (GameObject)Instantiate (Resources.Load(PrefabPath), objTarget.position, objTarget.rotation);
					HouseObject[i].transform.parent = objTarget;
					
					string strTag = "House";
					strTag += nHouseNumber.ToString();
					HouseObject[i].transform.tag = strTag;
				}
			}
		}
		
		//=======================================
		// 장애물 및 평소 하우스 구분
		//=======================================

		if(GameDataManagerScript.PatternDesign[CurrentPatternType].RushHouse || 
			GameDataManagerScript.PatternDesign[CurrentPatternType].VayneBoss)
		{
			// Rush patterns, and Vayne patterns (which SetPatternApply marks as rush), use the
			// rush anchors. The first call also clears pending entries.
			SetHouseType = 1;
		 	SetHouseShowTime();
		}
		else
		{
			// Normal patterns return the houses to their anchors. DisableShowTime does nothing
			// unless the rush layout is active.
			SetHouseType = 0;
			DisableShowTime();
		}
		
	}
	
	private void DestoryMainGameHouse()
	{
		// Cleared first so that a later Set*House call always rebuilds instead of reusing
		// destroyed slots.
		PrevHousePrefabName = string.Empty;
		for(int i = 0 ; i < 6 ; i ++)
		{
			if(HouseObject[i] != null)
			{
				HouseProcess hp = (HouseProcess)HouseObject[i].GetComponent("HouseProcess");
				// The house's ReleaseEvent runs before Destroy, while its component still exists.
				hp.ReleaseEvent();
				Destroy(HouseObject[i]);
				HouseObject[i] = null;
			}
		}
	}
	
	public void SetPatternType()
	{
		// Random.Range with ints excludes the max, so any index of the level's list can be chosen.
		// For example, a list [3,7,9] with roll 1 selects pattern 7.
		int nMaxLength = MainRootScript.LevelDesign[ClientDataScript.CurrentLevel].LevelPatternList.Length;
		int Rand = Random.Range(0, nMaxLength);
		CurrentPatternType = MainRootScript.LevelDesign[ClientDataScript.CurrentLevel].LevelPatternList[Rand];
		// Boss patterns have this overwritten to 0 by SetPatternApply.
		CurrentPatternMaxCount = GameDataManagerScript.PatternDesign[CurrentPatternType].PatternMonster.Length;
		
	}
	
	public void SetPatternApply(bool bChangeHouse)
	{
		// Restarts the normal pattern clock, so entry times are measured from this point.
		deltaTime = 0;
		
		//=======================================
		// 드레곤, 베인 보스는 Pattern
		//=======================================
		if(GameDataManagerScript.PatternDesign[CurrentPatternType].DragonBoss)
		{	
			// The first dragon appears only after this delay has been counted down once in
			// DragonBossGameUpdate.
			fDragonOpenDealySec = GameDataManagerScript.PatternDesign[CurrentPatternType].DragonPattern.DragonOpenDealySec;
			CurrentDragonHP = GameDataManagerScript.PatternDesign[CurrentPatternType].DragonPattern.MaxDragonHP;
			CurrentPatternMaxCount = 0;
		}
		else if(GameDataManagerScript.PatternDesign[CurrentPatternType].VayneBoss)
		{
			CurrentVayneHP = GameDataManagerScript.PatternDesign[CurrentPatternType].VaynePattern.MaxVayneHP;
			CurrentPatternMaxCount = 0;
			// This writes into the shared pattern design, so every later read of this pattern,
			// such as in SetMainGameHouse or the StartWait handler, treats it as a rush pattern.
			GameDataManagerScript.PatternDesign[CurrentPatternType].RushHouse = true;
			// Forces the house and wave decision below for every Vayne pattern, whatever
			// PatternClear returned.
			bChangeHouse = true;
			
			mobManager.CreateVayneMob(GameDataManagerScript.PatternDesign[CurrentPatternType].VaynePattern.VaynePrefabName);
		}
		else
		{
			//=======================================
			// 몬스터 패턴 생성 조건 초기화
			//=======================================
			CurrentPatternCreateMonster = new bool [CurrentPatternMaxCount];
	        for(int i = 0 ; i < CurrentPatternCreateMonster.Length ; i ++)
	        {
	            CurrentPatternCreateMonster[i] = false;   
	        }
		}
		
        if(bChangeHouse)
		{
			// 티쳔 하우스 및 러쉬도우스 조건 추가
			//1. 티쳔 테베 후 하우스가 변경 될 시 (러쉬 하우스 조건 상관 없이)
			
			if(PrevHousePrefabName != string.Empty && PrevHousePrefabName != GameDataManagerScript.PatternDesign[CurrentPatternType].HouseName)
			{
				UIWaveScript.StartMainWave();
			}
			// 2. 러쉬하우스일 때
			else if(GameDataManagerScript.PatternDesign[CurrentPatternType].RushHouse )
			{
				// bRushHouse is still the old layout's state at this point. SetMainGameHouse
				// switches it later.
				SetHouseType = 1;
					
				// Entering rush from the normal layout starts the wave banner. Staying in rush
				// just raises StartWait, which rolls for a gold monster.
				if(!bRushHouse)
				{
					UIWaveScript.StartMainWave();
				}
				else
				{
					MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.StartWait);
				}
			}
			else
			{
				//=======================================
				// 하우스 타입 설정
				//=======================================
				SetHouseType = 0;
				
				
				// 3. 러쉬하우스에서 폐가 하우스로 가는 경우
				if(bRushHouse)
				{
					// Leaving rush for the normal layout starts the wave banner. Normal to normal
					// raises StartWait.
					UIWaveScript.StartMainWave();
				}
				else
				{
					MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.StartWait);
				}
					
			}
		}
        
	}
	
	void Update()
	{
		//=======================================
		// 튜튜리얼 패턴 적용, Tutorial Pattern
		//=======================================
		if(MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene  
			&& MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame)
		{
         }

				
		//=======================================
		// MainGameScene 인가? is MainGameScene
		//=======================================
		if(MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.MainGameScene 
			|| MainRootScript.MainGameEventReason != MainRoot.MainGameEventChangeReason.StartGame)
		{
			// Spawning runs only in the main game scene while the game state is StartGame.
			return;
		}
		
		if(GameDataManagerScript.StartRushEnabled == 1)
		{
			// A StartRushEnabled value of 1 suspends all spawning.
			return;
		}
		
		//=======================================
		// 웨이브 진행 중일 떄 is Wave Start State
		//=======================================
		if(UIWaveScript.bWave == true)
		{
			// Nothing spawns while the wave banner is shown.
			return;
		}
		
		//=======================================
		// 드레곤, 베인 보스 체크, is Boss Clear or Not
		//=======================================
		if(GameDataManagerScript.PatternDesign[CurrentPatternType].DragonBoss)
		{
			// The pattern's flags pick the loop, and the dragon flag is checked before the Vayne
			// flag.
			DragonBossGameUpdate();
		}
		else if(GameDataManagerScript.PatternDesign[CurrentPatternType].VayneBoss)
		{
			VayneBossGameUpdate();
		}
		else
		{
			NormalGameUpdate();
		}
		
		
		//=======================================
		// Pattern End
		//=======================================

	}
	
	private void DragonBossGameUpdate()
	{
		//=======================================
		// 스탑워치 아이템 스탑, is Stop Timer Stop
		//=======================================
		if(fStopTimer > 0)
		{
			// While the stop-watch item is active, every countdown freezes, because this return
			// skips them all.
			fStopTimer -= Time.smoothDeltaTime;
			
			if(fStopTimer <= 0)
			{
				fStopTimer = 0;
			}
			
			return;
		}
		
		// After a pattern clears, nothing happens until the level's pattern delay has passed.
		fPatternDealySec -= Time.smoothDeltaTime;
		if(fPatternDealySec > 0)
		{
			return;
		}
	
		if(bDestroyDragon)
		{	
			// After the dragon dies, the pattern waits until every remaining queued monster has
			// been removed.
			if(OpenHouseDataList.Count > 0)
			{
				return;
			}
		
		   	//=======================================
			// 몬스터 패턴 생성 조건 초기화
			//=======================================
			bDestroyDragon = false;
			// PatternClear reports whether the next pattern should go through the house and wave
			// transition.
			bool bChangeHouse = MainRootScript.PatternClear();

			SetPatternType();
	        SetPatternApply(bChangeHouse);
			
			fPatternDealySec = MainRootScript.LevelDesign[ClientDataScript.CurrentLevel].PatternDealySec;
		}
		else if(nRespawnCount > 0)
		{
			// The first batch fires on the next frame, because CreateDragonBossLevel zeroes the
			// delay. Later batches wait RespawnDealySec each, until the count reaches 0.
			fDragonRespawnDealySec -= Time.smoothDeltaTime;
			if(fDragonRespawnDealySec <= 0)
			{
				fDragonRespawnDealySec = GameDataManagerScript.PatternDesign[CurrentPatternType].DragonPattern.RespawnDealySec;
				nRespawnCount--;
				if(nRespawnCount <= 0)
				{
					nRespawnCount = 0;
				}

				CreateDragonBossLevelMonster();
			}
		}
		else
		{
			//=======================================
			// 초기 몬스터를 모두 잡았는 지 조건 체크 
			// is Start Count & First Monster Destory
			//=======================================
			bool ConditionBool = false;
			// A dragon is queued only when the list is empty, so at most one dragon entry is
			// pending at a time through this path.
			if(OpenHouseDataList.Count > 0)
			{
				ConditionBool = true;
			}
			
			if(!ConditionBool)
			{
				// The delay is refilled before spawning, so after the dragon is gone the next one
				// waits a full DragonOpenDealySec.
				fDragonOpenDealySec -= Time.smoothDeltaTime;
				if(fDragonOpenDealySec <= 0f)
				{
					fDragonOpenDealySec = GameDataManagerScript.PatternDesign[CurrentPatternType].DragonPattern.DragonOpenDealySec;
					CreateDragonBossMonster();
				}	
			}
		}
	}
	
	private void VayneBossGameUpdate()
	{
		//=======================================
		// 스탑워치 아이템 스탑, is Stop Timer Stop
		//=======================================
		if(fStopTimer > 0)
		{
			fStopTimer -= Time.smoothDeltaTime;
			
			if(fStopTimer <= 0)
			{
				fStopTimer = 0;
			}
			
			return;
		}
		
		fPatternDealySec -= Time.smoothDeltaTime;
		if(fPatternDealySec > 0)
		{
			return;
		}
	
		if(bDestroyVayne)
		{	
			// As with the dragon: after Vayne dies, the pattern waits for the list to drain before
			// choosing the next pattern.
			if(OpenHouseDataList.Count > 0)
			{
				return;
			}
		
		   	//=======================================
			// 몬스터 패턴 생성 조건 초기화
			//=======================================
			bDestroyVayne = false;
			bool bChangeHouse = MainRootScript.PatternClear();

			SetPatternType();
	        SetPatternApply(bChangeHouse);
			
			fPatternDealySec = MainRootScript.LevelDesign[ClientDataScript.CurrentLevel].PatternDealySec;
		}
		else if(nRespawnCount > 0)
		{
			// Uses the same respawn countdown as the dragon, but refills it from the Vayne
			// pattern's RespawnDealySec.
			fDragonRespawnDealySec -= Time.smoothDeltaTime;
			if(fDragonRespawnDealySec <= 0)
			{
				fDragonRespawnDealySec = GameDataManagerScript.PatternDesign[CurrentPatternType].VaynePattern.RespawnDealySec;
				nRespawnCount--;
				if(nRespawnCount <= 0)
				{
					nRespawnCount = 0;
				}

				CreateVayneBossLevelMonster();
			}
		}	
	}
	
	
	private void NormalGameUpdate()
	{
		//=======================================
		// 스탑워치 아이템 스탑, is Stop Timer Stop
		//=======================================
		if(fStopTimer > 0)
		{
			fStopTimer -= Time.smoothDeltaTime;
			
			if(fStopTimer <= 0)
			{
				fStopTimer = 0;
			}
			
			return;
		}
		
		// The pattern clock below only advances once the inter-pattern delay has run out.
		fPatternDealySec -= Time.smoothDeltaTime;
		if(fPatternDealySec > 0)
		{
			return;
		}
		
		
		//=======================================
		// 평소 몬스터 출현
		//=======================================
        deltaTime += Time.smoothDeltaTime;
		
		
		//=======================================
        // 골드 몬스터 생성 2012.8.16
		//=======================================
		if(bCreateGoldMonster)
		{
			// A gold monster is queued once deltaTime passes the time chosen in the StartWait
			// handler. The flag is then cleared, so only one is queued per round.
			if(deltaTime >= fCreateGoldMonsterTime)
			{
				// Random.Range(1, 7) gives house numbers 1..6.
				int RandomOpenHouseNumber = Random.Range(1, 7);
	            OpenHouseData tempGoldData = new OpenHouseData();
	            tempGoldData.OpenHouseNumber = RandomOpenHouseNumber;
	            tempGoldData.MonsterNumber =  7;
	            tempGoldData.CreateMonsterID = nCreatedTotalMonsterCount;
	            tempGoldData.bCreatedMonster = false;
	            tempGoldData.MonsterPrefabName = "GoldZombiePrefab";
				tempGoldData.bRushHouse = bRushHouse;
				nCreatedTotalMonsterCount++;
					
				tempGoldData.OpenHoldingSec = 0.2f;
				tempGoldData.OpenDealySec = 0f;
				tempGoldData.bCreateGoldMob = false;
				tempGoldData.MainDealyImage = false;
				OpenHouseDataList.Add(tempGoldData);
				bCreateGoldMonster = false;
			}
		}
		
		for(int i  = 0; i < CurrentPatternMaxCount; i++)
        {
			// Every entry whose open time has passed is queued on this frame. For example, entries
			// at 2s and 3s are both queued on a frame that reaches 3.1s.
			float fPatternTimer = GameDataManagerScript.PatternDesign[CurrentPatternType].PatternMonster[i].OpenHouseTimer;
			if(deltaTime >= fPatternTimer)
			{
				// The flag stops an entry from being queued again on later frames.
				if(!CurrentPatternCreateMonster[i])
				{
					CreateLevelMonster(i);
					CurrentPatternCreateMonster[i] = true;
				}
			}
        }
				
        //=======================================
        // 몬스터 패턴 생성 조건
        //=======================================
        bool ConditionBool = true;
        // The pattern is finished only when nothing is pending and every entry has been queued.
        if(OpenHouseDataList.Count > 0)
        {
			ConditionBool = false;
		}
		
		for(int i  = 0; i < CurrentPatternMaxCount; i++)
        {
          	if(CurrentPatternCreateMonster[i] == false)
				ConditionBool = false;
        }
		
        // On finish, the next pattern is chosen and applied, and then the inter-pattern delay is
        // armed.
        if(ConditionBool)
        {
           	//=======================================
			// 몬스터 패턴 생성 조건 초기화
			//=======================================
            bool bChangeHouse = MainRootScript.PatternClear();

			// SetPatternType must run before SetPatternApply, because Apply reads
			// CurrentPatternType and CurrentPatternMaxCount.
			SetPatternType();
	        SetPatternApply(bChangeHouse);
			
			fPatternDealySec = MainRootScript.LevelDesign[ClientDataScript.CurrentLevel].PatternDealySec;
		 }
		 
		//=======================================
		// Normal Pattern End
		//=======================================
	}
	
	/// <summary>
	/// Follows the same stop-timer and pattern-delay gates as the normal loop, but takes entry
	/// times from TutorialPatternDesign.
	/// </summary>
	private void TutorialGameUpdate()
	{
		//=======================================
		// 스탑워치 아이템 스탑, is Stop Timer Stop
		//=======================================
		if(fStopTimer > 0)
		{
			fStopTimer -= Time.smoothDeltaTime;
			
			if(fStopTimer <= 0)
			{
				fStopTimer = 0;
			}
			
			return;
		}
		
		fPatternDealySec -= Time.smoothDeltaTime;
		if(fPatternDealySec > 0)
		{
			return;
		}
			
		//=======================================
		// Tutorial Game Play
		//=======================================
        deltaTime += Time.smoothDeltaTime;
		
		int nTutorMaxCount = GameDataManagerScript.TutorialPatternDesign.PatternMonster.Length;
		for(int i  = 0; i < nTutorMaxCount; i++)
        {
			float fPatternTimer = GameDataManagerScript.TutorialPatternDesign.PatternMonster[i].OpenHouseTimer;
			if(deltaTime >= fPatternTimer)
			{
				// Uses the shared per-entry flags to queue each tutorial entry once.
				if(!CurrentPatternCreateMonster[i])
				{
					CreateLevelMonster(i);
					CurrentPatternCreateMonster[i] = true;
				}
			}
        }
	
		//=======================================
		// Tutorial Game End
		//=======================================
	}
	
	
	//=======================================
	// 몬스터 생성 
	//=======================================
	
	public void SetHouseShowTime()
	{
		// Only the first call clears the pending entries; every call moves the houses, including
		// ones just rebuilt at the normal anchors.
		if(!bRushHouse)
		{
			// Only the transition into rush clears the pending entries.
			bRushHouse = true;
			OpenHouseDataList.Clear();
		}
		
		for(int i = 0; i < 6; i ++)
		{
			int nHouseNumber = i + 1;
			string strHouseObject = "RushHouse";
			strHouseObject += nHouseNumber.ToString();
			// The rush anchors are found scene-wide by name, "RushHouse1".."RushHouse6". Each
			// house must already exist in its slot.
			GameObject objTarget = GameObject.Find(strHouseObject);
			
			HouseObject[i].transform.position = objTarget.transform.position;
			HouseObject[i].transform.rotation = objTarget.transform.rotation;
		}
	}
	
	public void DisableShowTime()
	{
		// This is a no-op unless the rush layout is active, so repeated calls are harmless.
		if(!bRushHouse)
		{
			return;
		}
		else
		{
			bRushHouse = false;
		}
		
		// Pending entries from the rush layout are dropped on leaving it.
		OpenHouseDataList.Clear();
		
		for(int i = 0; i < 6; i ++)
		{
			int nHouseNumber = i + 1;
			string strHouseObject = "HouseObject";
			strHouseObject += nHouseNumber.ToString();
			// Here the normal anchors are found by a scene-wide GameObject.Find, whereas the build
			// code uses FindChild under this transform.
			GameObject objTarget = GameObject.Find(strHouseObject);
			
			HouseObject[i].transform.position = objTarget.transform.position;
			HouseObject[i].transform.rotation = objTarget.transform.rotation;
		}
	}
	
	
	
	//=======================================
	// Create Show Time Monster 
	//=======================================
	public void CreateShowTimeMonster()
	{
		// Every show-time entry holds its house open for 1.5 seconds.
		float fDealySecTemp = 1.5f;
			
		for(int i = 1; i < 7; i ++)
		{
			// The total is capped at 18 across calls. For example, three calls queue 6 each, and a
			// fourth queues none until Release resets the counter.
			if(nMaxShowTimeMonster >= 18)
			{
				break;
			}
			
			int nHouseNumber = i;
			
			OpenHouseData tempData = new OpenHouseData();
			tempData.OpenHouseNumber = nHouseNumber;
			tempData.MonsterPrefabName = "ZombiePrefab_a01";
			tempData.MonsterNumber = 1;
			tempData.OpenHoldingSec = fDealySecTemp;
			tempData.bRushHouse = true;
			OpenHouseDataList.Add(tempData);

			nMaxShowTimeMonster++;
		}
	}
	
	//=======================================
	// Dragon Respwan Dealy 
	//=======================================
	
	public void SetDestroyVayne()
	{
		// Stops any further Vayne batches. The loop then waits for the list to drain before
		// choosing the next pattern.
		bDestroyVayne = true;
		fDragonRespawnDealySec = 0;	
		nRespawnCount = 0;
	}
	
	public void SetDestroyDragon()
	{
		// Clears the dragon's HP and respawn state. DragonBossGameUpdate sees the flag and
		// proceeds to the next pattern once the list is empty.
		bDestroyDragon = true;
		fDragonOpenDealySec = 0;	
		CurrentDragonHP = 0;
		fDragonRespawnDealySec = 0;	
		nRespawnCount = 0;
	}
	
	//=======================================
	// Dragon Main Monster 
	//=======================================
	public void CreateDragonBossMonster()
	{
		// Random.Range(1, 7) gives a house number from 1 to 6.
		int RandomOpenHouseNumber = Random.Range(1, 7);
		string strDragonPrefabName = GameDataManagerScript.PatternDesign[CurrentPatternType].DragonPattern.DragonPrefabName;
		
		OpenHouseData tempData = new OpenHouseData();
		tempData.OpenHouseNumber = RandomOpenHouseNumber;
		// MonsterNumber 6 is the marker that GetHouseDataByDragon searches for.
		tempData.MonsterNumber = 6;
		tempData.CreateMonsterID = nCreatedTotalMonsterCount;
		tempData.bCreatedMonster = false;
		tempData.MonsterPrefabName = strDragonPrefabName;
		tempData.bRushHouse = bRushHouse;
		nCreatedTotalMonsterCount++;
		
		tempData.OpenHoldingSec = 0;
		tempData.OpenDealySec = 0;
		tempData.MainDealyImage = false;
		OpenHouseDataList.Add(tempData);
	}
	
	//=======================================
	// Dragon Open House Monster 
	//=======================================
	public void CreateDragonBossLevelMonster()
	{
		// Queues MaxOpenMonster minions per batch, each at the next house number taken from the
		// table.
		for(int i = 0; i < GameDataManagerScript.PatternDesign[CurrentPatternType].DragonPattern.MaxOpenMonster; i ++)
		{
			// Advances the cursor before reading, wrapping after index 99, so a cursor at 99 reads
			// index 0.
			if(OpenProbPosition < 99)
			{
				OpenProbPosition ++;	
			}
			else
			{
				OpenProbPosition = 0;
			}
			
			int nHouseNumber = ProbRushHouseArray[OpenProbPosition];
			OpenHouseData nOpenHouseData = GetHouseDataByDragon(nHouseNumber);
			// Skips any house that holds a dragon entry. The loop ends only when the table reaches
			// a house without one.
			while(nOpenHouseData != null)
			{
				if(OpenProbPosition < 99)
				{
					OpenProbPosition ++;	
				}
				else
				{
					OpenProbPosition = 0;
				}
				nHouseNumber = ProbRushHouseArray[OpenProbPosition];
				nOpenHouseData = GetHouseDataByDragon(nHouseNumber);
			}
			
			//----------------
			int RandNameNumber = Random.Range(0, GameDataManagerScript.PatternDesign[CurrentPatternType].DragonPattern.MobPrefabName.Length);
			// A prefab name is drawn uniformly from the dragon pattern's minion list.
			string strMonsterName = GameDataManagerScript.PatternDesign[CurrentPatternType].DragonPattern.MobPrefabName[RandNameNumber];
			
			OpenHouseData tempData = new OpenHouseData();
			tempData.OpenHouseNumber = nHouseNumber;
			tempData.MonsterNumber = 1;
			tempData.CreateMonsterID = nCreatedTotalMonsterCount;
			tempData.bCreatedMonster = false;
			tempData.MonsterPrefabName = strMonsterName;
			tempData.bRushHouse = bRushHouse;
			nCreatedTotalMonsterCount++;
			
			tempData.OpenHoldingSec = 0.5f;
			tempData.OpenDealySec = 0f;
			tempData.MainDealyImage = false;
			OpenHouseDataList.Add(tempData);
		}
	}
	
	//=======================================
	// Vayne Open House Monster 2012-09-07
	//=======================================
	public void CreateVayneBossLevelMonster()
	{
		for(int i = 0; i < GameDataManagerScript.PatternDesign[CurrentPatternType].VaynePattern.MaxOpenMonster; i ++)
		{
			if(OpenProbPosition < 99)
			{
				OpenProbPosition ++;	
			}
			else
			{
				OpenProbPosition = 0;
			}
			
			// Unlike the dragon version, Vayne minions may use any house from the table, with no
			// skip.
			int nHouseNumber = ProbRushHouseArray[OpenProbPosition];
			
			//----------------
			int RandNameNumber = Random.Range(0, GameDataManagerScript.PatternDesign[CurrentPatternType].VaynePattern.MobPrefabName.Length);
			string strMonsterName = GameDataManagerScript.PatternDesign[CurrentPatternType].VaynePattern.MobPrefabName[RandNameNumber];
			
			OpenHouseData tempData = new OpenHouseData();
			tempData.OpenHouseNumber = nHouseNumber;
			tempData.MonsterNumber = 1;
			tempData.CreateMonsterID = nCreatedTotalMonsterCount;
			tempData.bCreatedMonster = false;
			tempData.MonsterPrefabName = strMonsterName;
			tempData.bRushHouse = bRushHouse;
			nCreatedTotalMonsterCount++;
			
			tempData.OpenHoldingSec = 0.5f;
			tempData.OpenDealySec = 0f;
			tempData.MainDealyImage = false;
			OpenHouseDataList.Add(tempData);
		}
	}
	
	//=======================================
	// Dragon Open House Dealy 
	//=======================================
	public void CreateDragonBossLevel()
	{
		// A zero delay makes the first batch fire on the next update.
		fDragonRespawnDealySec = 0;
		nRespawnCount = GameDataManagerScript.PatternDesign[CurrentPatternType].DragonPattern.RespawnCount;
	}
	
	/// <summary>
	/// Arms Vayne's batches in the same way, using the Vayne pattern's RespawnCount.
	/// </summary>
	public void CreateVayneBossLevel()
	{
		fDragonRespawnDealySec = 0;
		nRespawnCount = GameDataManagerScript.PatternDesign[CurrentPatternType].VaynePattern.RespawnCount;
	}

	/// <summary>
	/// Queues pattern entry CurrentPatternPos. The house, hold time, delay and prefab come from the
	/// design, and the monster kind is inferred from substrings of the prefab name.
	/// </summary>
	public void CreateLevelMonster(int CurrentPatternPos)
	{
		//----------------
		int nHouseNumber = GameDataManagerScript.PatternDesign[CurrentPatternType].PatternMonster[CurrentPatternPos].OpenHouseNumber;
		float fHoldSec = GameDataManagerScript.PatternDesign[CurrentPatternType].PatternMonster[CurrentPatternPos].OpenHoldingSec;
		float fDealySec = GameDataManagerScript.PatternDesign[CurrentPatternType].PatternMonster[CurrentPatternPos].OpenDealySec;
		string strMonsterName = GameDataManagerScript.PatternDesign[CurrentPatternType].PatternMonster[CurrentPatternPos].MobPrefabName;
	
		bool bCreateNPCManOnOff = false;
		// IndexOf here is case-sensitive, so "Woman" does not match "Man".
		int IndexOfManstr = strMonsterName.IndexOf("Man");
		if(IndexOfManstr >= 0)
		{
			bCreateNPCManOnOff = true;
		}
		
		bool bCreateNPCWomanOnOff = false;
		IndexOfManstr = strMonsterName.IndexOf("Woman");
		if(IndexOfManstr >= 0)
		{
			bCreateNPCWomanOnOff = true;
		}
		
		bool bCreateNoneDetectPlayerZombie = false;
		IndexOfManstr = strMonsterName.IndexOf("None");
		if(IndexOfManstr >= 0)
		{
			bCreateNoneDetectPlayerZombie = true;
		}
		
		bool bCreateDynamite = false;
		IndexOfManstr = strMonsterName.IndexOf("Dynamite");
		if(IndexOfManstr >= 0)
		{
			bCreateDynamite = true;
		}
		
		// This local shadows the field of the same name, so it does not affect the round's gold
		// timer.
		bool bCreateGoldMonster = false;
		IndexOfManstr = strMonsterName.IndexOf("Gold");
		if(IndexOfManstr >= 0)
		{
			bCreateGoldMonster = true;
		}

		
		OpenHouseData tempData = new OpenHouseData();
		tempData.OpenHouseNumber = nHouseNumber;
		// Precedence runs Man → 2, Woman → 3, None → 4, Dynamite → 5, Gold → 7, else 1. For
		// example, a name containing both "None" and "Gold" gets 4.
		if(bCreateNPCManOnOff)
		{
			tempData.MonsterNumber =  2;
		}
		else if(bCreateNPCWomanOnOff)
		{
			tempData.MonsterNumber =  3;
		}
		else if(bCreateNoneDetectPlayerZombie)
		{
			tempData.MonsterNumber =  4;
		}
		else if(bCreateDynamite)
		{
			tempData.MonsterNumber =  5;
		}
		else if(bCreateGoldMonster)
		{
			tempData.MonsterNumber =  7;
		}
		else
		{
			tempData.MonsterNumber =  1;
		}
		// The ID taken here is what DestroyMonster later matches to remove this entry.
		tempData.CreateMonsterID = nCreatedTotalMonsterCount;
		tempData.bCreatedMonster = false;
		tempData.MonsterPrefabName = strMonsterName;
		tempData.bRushHouse = bRushHouse;
		nCreatedTotalMonsterCount++;
		
		tempData.OpenHoldingSec = fHoldSec;
		tempData.OpenDealySec = fDealySec;
		tempData.MainDealyImage = false;
		
		OpenHouseDataList.Add(tempData);
    }
	
	//=============================================
	// 부활 몬스터 Prefab 
	//=============================================
	public string RevivalMobPrefabName()
	{
		// Draws random entries of the current pattern until the prefab name contains none of
		// "Man", "Woman", "Dynamite" or "Fire". The loop ends only if the pattern has at least one
		// such entry.
		int iRand = Random.Range(0, CurrentPatternMaxCount);
		
		string strNewPrefabName = GameDataManagerScript.PatternDesign[CurrentPatternType].PatternMonster[iRand].MobPrefabName;
		bool bCreateNPCManOnOff = false;
		int IndexOfManstr = strNewPrefabName.IndexOf("Man");
		if(IndexOfManstr >= 0)
		{
			bCreateNPCManOnOff = true;
		}
		
		bool bCreateNPCWomanOnOff = false;
		IndexOfManstr = strNewPrefabName.IndexOf("Woman");
		if(IndexOfManstr >= 0)
		{
			bCreateNPCWomanOnOff = true;
		}
		
		bool bCreateDynamite = false;
		IndexOfManstr = strNewPrefabName.IndexOf("Dynamite");
		if(IndexOfManstr >= 0)
		{
			bCreateDynamite = true;
		}
		
		bool bCreateFireZombie = false;
		IndexOfManstr = strNewPrefabName.IndexOf("Fire");
		if(IndexOfManstr >= 0)
		{
			bCreateFireZombie = true;
		}
		
		while(bCreateNPCManOnOff || bCreateNPCWomanOnOff || bCreateDynamite || bCreateFireZombie)
		{
			iRand = Random.Range(0, CurrentPatternMaxCount);
			
			strNewPrefabName = GameDataManagerScript.PatternDesign[CurrentPatternType].PatternMonster[iRand].MobPrefabName;
			bCreateNPCManOnOff = false;
			IndexOfManstr = strNewPrefabName.IndexOf("Man");
			if(IndexOfManstr >= 0)
			{
				bCreateNPCManOnOff = true;
			}
			
			bCreateNPCWomanOnOff = false;
			IndexOfManstr = strNewPrefabName.IndexOf("Woman");
			if(IndexOfManstr >= 0)
			{
				bCreateNPCWomanOnOff = true;
			}
			
			bCreateDynamite = false;
			IndexOfManstr = strNewPrefabName.IndexOf("Dynamite");
			if(IndexOfManstr >= 0)
			{
				bCreateDynamite = true;
			}
			
			bCreateFireZombie = false;
			IndexOfManstr = strNewPrefabName.IndexOf("Fire");
			if(IndexOfManstr >= 0)
			{
				bCreateFireZombie = true;
			}


		}
		return strNewPrefabName;
	}
	
	
	//=============================================
	// Dragon HP 
	//=============================================
	public int GetCurrentDragonHP()
	{
		return CurrentDragonHP;
	}
	
	public void SetCurrentDragonHP(int HitDamage)
	{
		// HP never goes below 0. For example, 30 HP hit for 50 becomes 0.
		CurrentDragonHP -= HitDamage;
		if(CurrentDragonHP <= 0)
		{
			CurrentDragonHP = 0;
		}
	}
	
	public int GetDefaultDragonHP()
	{
		// Reads the design value, not the current HP.
		return GameDataManagerScript.PatternDesign[CurrentPatternType].DragonPattern.MaxDragonHP;
	}
	
	public int GetDefaultVayneHP()
	{
		return GameDataManagerScript.PatternDesign[CurrentPatternType].VaynePattern.MaxVayneHP;
	}
	
	//=======================================
	// 튜토리얼 몬스터 생성 
	//=======================================
	public void CreateTutorialMonster(int nType)
	{  
		// Each tutorial step queues fixed entries. Steps 0 and 2 also set the tutorial's target
		// houses.
		switch(nType)
		{
		case 0:
			// Step 0 uses IDs 0 and 1. DestroyMonster checks houses 5 and 6 during the kill step.
			OpenHouseData tempData = new OpenHouseData();
			tempData.OpenHouseNumber = 5;
			tempData.MonsterPrefabName = "ZombiePrefab_a01";
			tempData.MonsterNumber = 1;
			tempData.CreateMonsterID = 0;
			tempData.OpenHoldingSec = 1.5f;
			OpenHouseDataList.Add(tempData);
			
		   	UITutorialScript.TargetHouse = 3;
			
			OpenHouseData tempData6 = new OpenHouseData();
			tempData6.OpenHouseNumber = 6;
			tempData6.MonsterPrefabName = "ZombiePrefab_a01";
			tempData6.MonsterNumber = 1;
			tempData6.CreateMonsterID = 1;
			tempData6.OpenHoldingSec = 1.5f;
			OpenHouseDataList.Add(tempData6);
			
		   	UITutorialScript.TargetHouse2 = 4;
		break;
		case 1:
			// Step 1 queues one zombie in each of houses 1..6, with IDs 1..6.
			for(int i = 1; i < 7; i ++)
			{
				OpenHouseData tempDataA = new OpenHouseData();
				tempDataA.OpenHouseNumber = i;
				tempDataA.MonsterPrefabName = "ZombiePrefab_a01";
				tempDataA.MonsterNumber = 1;
				tempDataA.CreateMonsterID = i;
				tempDataA.OpenHoldingSec = 1.5f;
				OpenHouseDataList.Add(tempDataA);
			}
		break;
		case 2:
			OpenHouseData tempDataB = new OpenHouseData();
			tempDataB.OpenHouseNumber = 5;
			tempDataB.MonsterPrefabName = "DynamitePrefab";
			tempDataB.MonsterNumber = 5;
			tempDataB.OpenHoldingSec = 1.5f;
			OpenHouseDataList.Add(tempDataB);
			
		   	UITutorialScript.TargetHouse = 3;
			Debug.Log("DynamitePrefab");
		break;
		case 3:
			OpenHouseData tempDataC = new OpenHouseData();
			tempDataC.OpenHouseNumber = 3;
			tempDataC.MonsterPrefabName = "ZombiePrefab_Fireball";
			tempDataC.MonsterNumber = 1;
			tempDataC.OpenHoldingSec = 1.5f;
			OpenHouseDataList.Add(tempDataC);
		break;
		case 4:
			OpenHouseData tempDataD = new OpenHouseData();
			tempDataD.OpenHouseNumber = 2;
			tempDataD.MonsterPrefabName = "NPC_Man";
			tempDataD.MonsterNumber = 2;
			tempDataD.OpenHoldingSec = 1.5f;
			OpenHouseDataList.Add(tempDataD);
			
			OpenHouseData tempDataE = new OpenHouseData();
			tempDataE.OpenHouseNumber = 3;
			tempDataE.MonsterPrefabName = "NPC_Woman";
			tempDataE.MonsterNumber = 3;
			tempDataE.OpenHoldingSec = 1.5f;
			OpenHouseDataList.Add(tempDataE);
		break;
		}
	}
	
	//=======================================
	// 해당되는 HouseNumber 포함 데이터 반환 
	//=======================================
	public OpenHouseData GetHouseData(int nHouseNumber)
	{
		// Returns the first entry for this house whose monster has not yet been created, or null
		// when there is none.
		foreach(OpenHouseData ohData in OpenHouseDataList)
	    {
	        if(ohData.OpenHouseNumber == nHouseNumber && ohData.bCreatedMonster == false)  
	        {
				return ohData;
			}
		}
			
		return null;
    }
	
	//=============================================
	// 해당되는 Monster 체크 
	//=============================================
	public OpenHouseData GetHouseDataByMonsterID(int nMonsterID)
	{
		// Returns the first entry with this ID, whether or not its monster has been created.
		foreach(OpenHouseData ohData in OpenHouseDataList)
	    {
	        if(ohData.CreateMonsterID == nMonsterID)  
	        {
				return ohData;
			}
		}
			
		return null;
	}
	
	//=============================================
	// Dragon 집 리젠시 
	//=============================================
	public OpenHouseData GetHouseDataByDragon(int nHouseNumber)
	{
		// Matches the dragon marker, MonsterNumber 6, and is used to steer minion batches away
		// from the dragon's house.
		foreach(OpenHouseData ohData in OpenHouseDataList)
	    {
	        if(ohData.OpenHouseNumber == nHouseNumber && ohData.MonsterNumber == 6)  
	        {
				return ohData;
			}
		}
			
		return null;
	}
	
	//=============================================
	// 2012.8.16 Gold Zombie Prob
	//=============================================
	public OpenHouseData GetHouseDataByGoldMob(int nHouseNumber)
	{
		
		foreach(OpenHouseData ohData in OpenHouseDataList)
	    {
	        // Matches entries with bCreateGoldMob set. The gold entries queued in this class set
	        // it to false.
	        if(ohData.OpenHouseNumber == nHouseNumber && ohData.bCreateGoldMob == true)  
	        {
				return ohData;
			}
		}
			
		return null;
	}
	
	//=============================================
	// 다이나마이트 부활 체크 
	//=============================================
	public OpenHouseData GetHouseDataByDynamite(int nHouseNumber)
	{
		foreach(OpenHouseData ohData in OpenHouseDataList)
	    {
	        // Matches entries whose bCreatedDynamite flag is set.
	        if(ohData.OpenHouseNumber == nHouseNumber && ohData.bCreatedDynamite == true)  
	        {
				return ohData;
			}
		}
			
		return null;
	}
	
	
	//=============================================
	// 몬스터 죽었을 때 
	//=============================================
	public void DestroyMonster(int nMonsterID)
	{
		
		// An ID of -1 is ignored.
		if(nMonsterID == -1)
		{
			return;
		}
		
		int nSize = OpenHouseDataList.Count;
		for(int i = 0; i < nSize; i++)
		{
			OpenHouseData ohData = OpenHouseDataList[i];
			
			// During the tutorial kill step, killing the monster from house 5 or 6 enables
			// tutorial target 1 or 2.
			if(ohData.CreateMonsterID == nMonsterID)
			{
				if(MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene 
					&& UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialMonsterKill)
				{
					if(ohData.OpenHouseNumber == 5)
					{
						UITutorialScript.TutorialTargetEnable(1);
					}
					if(ohData.OpenHouseNumber == 6)
					{
						UITutorialScript.TutorialTargetEnable(2);
					}
				}
				
				// Removes only the first match and stops, so the loop never reads past a shifted
				// list.
				if(OpenHouseDataList.Remove(ohData))
				{
					break;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Counts any entry for the house, whether or not its monster has been created.
	/// </summary>
	public bool HasMonster(int nHouseNumber)
	{
		int nSize = OpenHouseDataList.Count;
		for(int i = 0; i < nSize; i++)
		{
			OpenHouseData ohData = OpenHouseDataList[i];
			if(ohData.OpenHouseNumber == nHouseNumber)
			{
				return true;
			}
		}
		
		return false;
	}
	
		
}
