/*
 * Preloads monster and material prefabs into a cache of inactive instances keyed by prefab name,
 * then spawns active copies of them and routes hits to each monster's script.
 * ThreadedStartMonsterPrefab fills the cache on a worker thread; every Unity call is dispatched to
 * the main thread and waited on, so loads happen one after another. The spawn methods either clone
 * a cached instance or, during the tutorial game, load straight from Resources, and they parent
 * the result under a child named MobObject or RushMobObject plus an index. Release empties the
 * cache at Start and whenever a game ends in Fail or Success. Awake must run before Start, and
 * Start must run before any loading, because the loaders read references that Start sets.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Threading;
using UnityThreading;

public class MobManager : MonoBehaviour {
	/// <summary>
	/// Resources path prefix; cache keys hold only the bare prefab name, so a key "X" is loaded
	/// from "Prefabs/Monster/X".
	/// </summary>
	private const string strPath = "Prefabs/Monster/";
	
	[HideInInspector]
	public string[] strShowTimeMonsterPrefabName;	
	[HideInInspector]
	public System.Random Rand = new System.Random();
	
	/// <summary>
	/// Each value is an inactive template instance parented under PreLoadingObject, not the prefab
	/// asset itself. Clones copy the inactive state, which is why every spawn calls
	/// SetActive(true).
	/// </summary>
	private Dictionary<string, GameObject> DicGameMonsterPrefab = new Dictionary<string, GameObject>();
	/// <summary>
	/// Cleared by Release; RemoveShowTimeMonsterList removes single entries.
	/// </summary>
	public List<GameObject> ShowTimeMonsterList = new List<GameObject>();
	
	private MainRoot MainRootScript;
	private UIConnect UIConnectScript;	
	private UITutorial UITutorialScript;	
	private GameObject PreLoadingObject;	
	private GameDataManager GameDataManagerScript;	
	private ProbHouseMain HouseScript;
	
	/// <summary>
	/// These four names serve both as the Resources path suffix and as cache keys.
	/// CreateMaterialSetPosition maps material types 1 to 4 onto them.
	/// </summary>
	private string CrystalMaterialPrefabName = "CrystalMaterialPrefab";
	private string FirestoneMaterialPrefabName = "FirestoneMaterialPrefab";
	private string IronstoneMaterialPrefabName = "IronstoneMaterialPrefab";
	private string SoulstoneMaterialPrefabName = "SoulstoneMaterialPrefab";
		
	/// <summary>
	/// GameObject.Find returns null when no object has that name, and GetComponent on it would then
	/// throw, so these scene objects must exist. Release runs last so the cache starts empty.
	/// </summary>
	void Start () {
		GameObject temp1 = GameObject.Find("GameDataManager");	
		GameDataManagerScript = temp1.GetComponent<GameDataManager>();
		GameObject temp2 = GameObject.Find("ConnectGUI");	
		UIConnectScript = temp2.GetComponent<UIConnect>();
		GameObject temp3 = GameObject.Find("TutorialGUI");	
		UITutorialScript = temp3.GetComponent<UITutorial>();
		GameObject temp4 = GameObject.Find("HouseAnimation");	
		HouseScript = temp4.GetComponent<ProbHouseMain>();		
		
		Release();		
	}
	
	/// <summary>
	/// Awake runs before Start, so the event handler is already subscribed before any loading can
	/// begin.
	/// </summary>
	void Awake () {
		GameObject Root = GameObject.Find("MainRoot");		
		PreLoadingObject = GameObject.Find("PreLoadingObject");
		
		MainRootScript = Root.GetComponent<MainRoot>();
        MainRootScript.ActiveMainGameEventChanged += this.Instance_ActiveMainGameEventChanged;
	}
	
	/// <summary>
	/// Only Fail and Success do anything here: they drop the cached templates. Every other reason
	/// falls through empty branches.
	/// </summary>
	void Instance_ActiveMainGameEventChanged ( object sender , MainRoot.MainGameEventChangeReason reason ) {
	    if ( reason == MainRoot.MainGameEventChangeReason.StartGame ) {
		} else if ( ( reason == MainRoot.MainGameEventChangeReason.LoadingGame ) || ( reason == MainRoot.MainGameEventChangeReason.StartWait ) ) {
		} else if ( ( reason == MainRoot.MainGameEventChangeReason.Fail ) || ( reason == MainRoot.MainGameEventChangeReason.Success ) ) {
			Release();
		} else if ( ( reason == MainRoot.MainGameEventChangeReason.EndGame ) || ( reason == MainRoot.MainGameEventChangeReason.None ) ) {
		}
	}

	/// <summary>
	/// Destroys every cached template and empties both collections. A null check skips entries
	/// whose objects Unity has already destroyed. Destroy is a Unity API call, so worker-thread
	/// callers reach this method through the Dispatcher.
	/// </summary>
	private void Release() {		
		foreach( KeyValuePair<string, GameObject> KindPair in DicGameMonsterPrefab ) {
			if ( KindPair.Value != null ) {
				Destroy( KindPair.Value );
        	}
		}

		// The collections are cleared after the loop because changing a Dictionary while
		// enumerating it throws.
		DicGameMonsterPrefab.Clear();
		ShowTimeMonsterList.Clear();
	}

	/// <summary>
	/// The scene reason chooses the tutorial or the full loader. Both run on a new thread, so their
	/// Thread.Sleep pauses and Wait calls block that thread and not the main one.
	/// </summary>
	public void ThreadedStartMonsterPrefab() {
		if ( MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene ) {
			UnityThreadHelper.CreateThread(() =>
		    {
		        SetTutorialMonsterPrefab();
		    });
		} else {
			UnityThreadHelper.CreateThread(() =>
		    {
		        SetMonsterPrefab();
		    });
		}
	}

	/// <summary>
	/// Steps run in a fixed order: release the old cache, load the pattern monsters, then the boss
	/// prefabs, then the gold zombie and the four materials, then optionally spawn the start rush.
	/// The last step sets isCalculating to false. Each Dispatch(...).Wait() blocks until the main
	/// thread has run the lambda.
	/// </summary>
	private void SetMonsterPrefab() {
		Debug.Log("SetMonsterPrefab");
		// Release touches Unity objects, so it runs on the main thread.
		UnityThreadHelper.Dispatcher.Dispatch(() => { Release(); }).Wait();

		int nLength = GameDataManagerScript.PatternDesign.Length;
		for ( int i = 0 ; i < nLength ; i++ ) {
			int nLength2 = GameDataManagerScript.PatternDesign[i].PatternMonster.Length;
			for ( int j = 0 ; j < nLength2 ; j++ ) {
				int nStrLength = GameDataManagerScript.PatternDesign[i].PatternMonster[j].MobPrefabName.Length;
				// Empty names, the literal "None" and names already cached are skipped, so a
				// monster used by several patterns is loaded only once. The check is reliable only
				// because the previous Add has finished before Wait returns.
				if ( ( nStrLength > 0 ) && ( GameDataManagerScript.PatternDesign[i].PatternMonster[j].MobPrefabName != "None" ) && ( !DicGameMonsterPrefab.ContainsKey(GameDataManagerScript.PatternDesign[i].PatternMonster[j].MobPrefabName) ) ) {
					// Consecutive loads are spaced 50 ms apart.
					Thread.Sleep(50);
			        // The lambda captures the loop variables i and j themselves, not copies.
			        // Waiting before the loop moves on keeps them at the values this iteration
			        // checked.
			        UnityThreadHelper.Dispatcher.Dispatch(() =>
				    {
						string strMobPath = strPath + GameDataManagerScript.PatternDesign[i].PatternMonster[j].MobPrefabName;				
						// If no resource exists at this path, Resources.Load returns null and
						// Instantiate throws.
						GameObject MonsterTemplate = (GameObject)Instantiate(Resources.Load(strMobPath));
						// The template is hidden and kept under PreLoadingObject so it never
						// appears in play; only its clones are shown.
						MonsterTemplate.SetActive(false);
						MonsterTemplate.transform.parent = PreLoadingObject.transform;
						
						DicGameMonsterPrefab.Add(GameDataManagerScript.PatternDesign[i].PatternMonster[j].MobPrefabName, MonsterTemplate);				
				    }).Wait();
				}
			}
			
			// Boss prefabs load only for patterns whose boss flag is set. Unlike monster names,
			// the name is not compared with "None".
			if ( GameDataManagerScript.PatternDesign[i].DragonBoss ) {
				int nStrLength = GameDataManagerScript.PatternDesign[i].DragonPattern.DragonPrefabName.Length;
				if ( ( nStrLength > 0 ) && ( !DicGameMonsterPrefab.ContainsKey(GameDataManagerScript.PatternDesign[i].DragonPattern.DragonPrefabName) ) ) {
					Thread.Sleep(50);
			        UnityThreadHelper.Dispatcher.Dispatch(() =>
				    {
						string strMobPath = strPath + GameDataManagerScript.PatternDesign[i].DragonPattern.DragonPrefabName;				
						GameObject MonsterTemplate = (GameObject)Instantiate(Resources.Load(strMobPath));
						MonsterTemplate.SetActive(false);
						MonsterTemplate.transform.parent = PreLoadingObject.transform;
						
						DicGameMonsterPrefab.Add(GameDataManagerScript.PatternDesign[i].DragonPattern.DragonPrefabName, MonsterTemplate);				
				    }).Wait();
				}
			}
			
			// Same steps as the dragon block, for the Vayne boss prefab.
			if ( GameDataManagerScript.PatternDesign[i].VayneBoss ) {
				int nStrLength = GameDataManagerScript.PatternDesign[i].VaynePattern.VaynePrefabName.Length;
				if ( ( nStrLength > 0 ) && ( !DicGameMonsterPrefab.ContainsKey(GameDataManagerScript.PatternDesign[i].VaynePattern.VaynePrefabName) ) ) {
					Thread.Sleep(50);
			        UnityThreadHelper.Dispatcher.Dispatch(() =>
				    {
						string strMobPath = strPath + GameDataManagerScript.PatternDesign[i].VaynePattern.VaynePrefabName;				
						GameObject MonsterTemplate = (GameObject)Instantiate(Resources.Load(strMobPath));
						MonsterTemplate.SetActive(false);
						MonsterTemplate.transform.parent = PreLoadingObject.transform;
						
						DicGameMonsterPrefab.Add(GameDataManagerScript.PatternDesign[i].VaynePattern.VaynePrefabName, MonsterTemplate);				
				    }).Wait();
				}
			}
		}

		// One longer pause before the fixed set of prefabs, which every non-tutorial game loads.
		Thread.Sleep(200);
        UnityThreadHelper.Dispatcher.Dispatch(() =>
	    {		
			// This literal path equals strPath + "GoldZombiePrefab".
			if ( !DicGameMonsterPrefab.ContainsKey("GoldZombiePrefab") ) {
				string strMobPath = "Prefabs/Monster/GoldZombiePrefab";				
				GameObject MonsterTemplate = (GameObject)Instantiate(Resources.Load(strMobPath));
				MonsterTemplate.SetActive(false);
				MonsterTemplate.transform.parent = PreLoadingObject.transform;
				
				DicGameMonsterPrefab.Add("GoldZombiePrefab", MonsterTemplate);				
			}

			// The four material entries are added without a ContainsKey check. Dictionary.Add
			// throws on an existing key, so this depends on Release having emptied the cache and
			// on no pattern naming one of these prefabs.
			string strPath2 = strPath + CrystalMaterialPrefabName;				
			GameObject MaterialTemplate = (GameObject)Instantiate(Resources.Load(strPath2));
			MaterialTemplate.SetActive(false);
			MaterialTemplate.transform.parent = PreLoadingObject.transform;
			
			DicGameMonsterPrefab.Add(CrystalMaterialPrefabName, MaterialTemplate);				

			strPath2 = strPath + FirestoneMaterialPrefabName;				
			MaterialTemplate = (GameObject)Instantiate(Resources.Load(strPath2));
			MaterialTemplate.SetActive(false);
			MaterialTemplate.transform.parent = PreLoadingObject.transform;
			
			DicGameMonsterPrefab.Add(FirestoneMaterialPrefabName, MaterialTemplate);				

			strPath2 = strPath + IronstoneMaterialPrefabName;				
			MaterialTemplate = (GameObject)Instantiate(Resources.Load(strPath2));
			MaterialTemplate.SetActive(false);
			MaterialTemplate.transform.parent = PreLoadingObject.transform;
			
			DicGameMonsterPrefab.Add(IronstoneMaterialPrefabName, MaterialTemplate);				

			strPath2 = strPath + SoulstoneMaterialPrefabName;				
			MaterialTemplate = (GameObject)Instantiate(Resources.Load(strPath2));
			MaterialTemplate.SetActive(false);
			MaterialTemplate.transform.parent = PreLoadingObject.transform;
			
			DicGameMonsterPrefab.Add(SoulstoneMaterialPrefabName, MaterialTemplate);				
	    }).Wait();
				
		// Start rush spawns three batches of 28 zombies, one batch each for variants a, b and c,
		// 84 in total. All of those variant names must already be cached from the patterns, or the
		// dictionary lookup throws KeyNotFoundException.
		if ( GameDataManagerScript.StartRushEnabled == 1 ) {
			Vector3 vPos = Vector3.zero;

			// vPos is shared by every lambda in this block. That is safe only because each Wait
			// returns before the next call changes it.
			for ( int i = 0 ; i < 28 ; i++ ) {
				Thread.Sleep(50);
		        UnityThreadHelper.Dispatcher.Dispatch(() =>
			    {
					// z is drawn from 11 to 17, and x from a range that widens as z grows: fCenter
					// = 5 - z and the upper bound is -fCenter - 0.5. For example, z = 11 gives x
					// from -6 to 5.5, and z = 14 gives x from -9 to 8.5.
					float fZAxis = UnityEngine.Random.Range(11.0f, 17.0f);
					float fCenter = -12 + (17 - fZAxis);
					float fMinusCenter = (fCenter * -1) - 0.5f;
					float fXAxis = UnityEngine.Random.Range(fCenter, fMinusCenter);
					float fYAxis = 0.205265f;
					
					vPos.x = fXAxis;
					vPos.y = fYAxis;
					vPos.z = fZAxis;

					// The integer Range excludes its maximum, so nRand is 1 to 4, giving names
					// ZombiePrefab_a01 through ZombiePrefab_a04.
					int nRand = UnityEngine.Random.Range(1, 5);
					string strMonsterPrefab = string.Format("ZombiePrefab_a0{0}", nRand);
			
					// This Quaternion constructor takes raw x, y, z, w components, not Euler
					// angles.
					GameObject monster = (GameObject)Instantiate(DicGameMonsterPrefab[strMonsterPrefab], vPos, new Quaternion(0, 180, 0, 0));
					monster.SetActive(true);
	
					MobAnimation MonsterScript = monster.GetComponent<MobAnimation>();
					MonsterScript.SetStartRushMonster();			
			    }).Wait();
			}

			// Same spawn steps as above, for the b variants.
			for ( int i = 0 ; i < 28 ; i++ ) {
				Thread.Sleep(50);
		        UnityThreadHelper.Dispatcher.Dispatch(() =>
			    {
					float fZAxis = UnityEngine.Random.Range(11.0f, 17.0f);
					float fCenter = -12 + (17 - fZAxis);
					float fMinusCenter = (fCenter * -1) - 0.5f;
					float fXAxis = UnityEngine.Random.Range(fCenter, fMinusCenter);
					float fYAxis = 0.205265f;
					
					vPos.x = fXAxis;
					vPos.y = fYAxis;
					vPos.z = fZAxis;

					int nRand = UnityEngine.Random.Range(1, 5);
					string strMonsterPrefab = string.Format("ZombiePrefab_b0{0}", nRand);
			
					GameObject monster = (GameObject)Instantiate(DicGameMonsterPrefab[strMonsterPrefab], vPos, new Quaternion(0, 180, 0, 0));
					monster.SetActive(true);
	
					MobAnimation MonsterScript = monster.GetComponent<MobAnimation>();
					MonsterScript.SetStartRushMonster();			
			    }).Wait();
			}

			// Same spawn steps as above, for the c variants.
			for ( int i = 0 ; i < 28 ; i++ ) {
				Thread.Sleep(50);
		        UnityThreadHelper.Dispatcher.Dispatch(() =>
			    {
					float fZAxis = UnityEngine.Random.Range(11.0f, 17.0f);
					float fCenter = -12 + (17 - fZAxis);
					float fMinusCenter = (fCenter * -1) - 0.5f;
					float fXAxis = UnityEngine.Random.Range(fCenter, fMinusCenter);
					float fYAxis = 0.205265f;
					
					vPos.x = fXAxis;
					vPos.y = fYAxis;
					vPos.z = fZAxis;

					int nRand = UnityEngine.Random.Range(1, 5);
					string strMonsterPrefab = string.Format("ZombiePrefab_c0{0}", nRand);
			
					GameObject monster = (GameObject)Instantiate(DicGameMonsterPrefab[strMonsterPrefab], vPos, new Quaternion(0, 180, 0, 0));
					monster.SetActive(true);
	
					MobAnimation MonsterScript = monster.GetComponent<MobAnimation>();
					MonsterScript.SetStartRushMonster();			
			    }).Wait();
			}
		}
			
		// The worker thread sets this flag directly. It is reached only after every Wait has
		// returned, so the cache is complete by then.
		UIConnectScript.isCalculating = false;
	}

	/// <summary>
	/// The tutorial fills the cache only from TutorialPatternDesign monsters: no bosses, gold
	/// zombie, materials or start rush. The spawn methods that take a tutorial branch load from
	/// Resources during the tutorial game and skip this cache.
	/// </summary>
	private void SetTutorialMonsterPrefab() {
		UnityThreadHelper.Dispatcher.Dispatch(() => { Release(); }).Wait();
		
		int nLength = GameDataManagerScript.TutorialPatternDesign.PatternMonster.Length;
		for ( int j = 0 ; j < nLength ; j++ ) {
			int nStrLength = GameDataManagerScript.TutorialPatternDesign.PatternMonster[j].MobPrefabName.Length;
			if ( ( nStrLength > 0 ) && ( GameDataManagerScript.TutorialPatternDesign.PatternMonster[j].MobPrefabName != "None" ) && ( !DicGameMonsterPrefab.ContainsKey(GameDataManagerScript.TutorialPatternDesign.PatternMonster[j].MobPrefabName) ) ) {
				Thread.Sleep(50);
		        UnityThreadHelper.Dispatcher.Dispatch(() =>
			    {
					string strMobPath = strPath + GameDataManagerScript.TutorialPatternDesign.PatternMonster[j].MobPrefabName;				
					GameObject MonsterTemplate = (GameObject)Instantiate(Resources.Load(strMobPath));
					MonsterTemplate.SetActive(false);
					MonsterTemplate.transform.parent = PreLoadingObject.transform;
					
					DicGameMonsterPrefab.Add(GameDataManagerScript.TutorialPatternDesign.PatternMonster[j].MobPrefabName, MonsterTemplate);				
			    }).Wait();
			}
		}

		UIConnectScript.isCalculating = false;
	}

	
	/// <summary>
	/// The first five characters of tagName are removed and the rest is parsed as the spawn slot.
	/// For example, "xxxxx12" gives index 12 and the child "MobObject12", or "RushMobObject12" for
	/// a rush house. A tag shorter than five characters makes Remove throw. A non-numeric rest
	/// spawns nothing and gives no error.
	/// </summary>
	public void CreateMan ( string tagName, string prefabName, int nID, bool bRushHouse ) {
		string strIndex = tagName.Remove(0, 5);
		int nIndex = 0;

		if ( int.TryParse(strIndex, out nIndex) ) {
			string strObjPath;
			if ( bRushHouse ) {
				strObjPath = "RushMobObject";
			} else {
				strObjPath = "MobObject";
			}
			
			strObjPath = strObjPath + nIndex.ToString();
			
			// FindChild searches only direct children by name. If it finds none, o is null and
			// reading position throws.
			Transform o = transform.FindChild(strObjPath);
			Vector3 vPos = o.position;

			// During the tutorial game each call loads the prefab fresh from Resources and stops
			// the tutorial animation after 0.5.
			if ( MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame ) {
				string strMobPath = strPath + prefabName;
			
				GameObject monster = (GameObject)Instantiate(Resources.Load(strMobPath), vPos, o.rotation);
				monster.SetActive(true);
				monster.transform.parent = o;
			
				ManAnimation MonsterScript = monster.GetComponent<ManAnimation>();
				MonsterScript.nMonsterID = nID;
				MonsterScript.StopTutorialAnimation(0.5f);
			} else {
				// Outside the tutorial game the prefab must already be cached; otherwise the
				// indexer throws KeyNotFoundException.
				GameObject monster = (GameObject)Instantiate(DicGameMonsterPrefab[prefabName], vPos, o.rotation);
				monster.SetActive(true);
				monster.transform.parent = o;
			
				ManAnimation MonsterScript = monster.GetComponent<ManAnimation>();
				MonsterScript.nMonsterID = nID;
			}
		}
	}

	/// <summary>
	/// Same slot lookup and branches as CreateMan, but the new object's ID is set on a
	/// WomanAnimation component.
	/// </summary>
	public void CreateWoman ( string tagName, string prefabName, int nID, bool bRushHouse ) {
		string strIndex = tagName.Remove(0, 5);
		int nIndex = 0;
		
		if ( int.TryParse(strIndex, out nIndex) ) {
			string strObjPath;
			if ( bRushHouse ) {
				strObjPath = "RushMobObject";
			} else {
				strObjPath = "MobObject";
			}
			
			strObjPath = strObjPath + nIndex.ToString();
			Transform o = transform.FindChild(strObjPath);
			Vector3 vPos = o.position;
			
			if ( MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame ) {
				string strMobPath = strPath + prefabName;
			
				GameObject monster = (GameObject)Instantiate(Resources.Load(strMobPath), vPos, o.rotation);
				monster.SetActive(true);
				monster.transform.parent = o;
			
				WomanAnimation MonsterScript = monster.GetComponent<WomanAnimation>();
				MonsterScript.nMonsterID = nID;
				MonsterScript.StopTutorialAnimation(0.5f);
			} else {
				GameObject monster = (GameObject)Instantiate(DicGameMonsterPrefab[prefabName], vPos, o.rotation);
				monster.SetActive(true);
				monster.transform.parent = o;
			
				WomanAnimation MonsterScript = monster.GetComponent<WomanAnimation>();
				MonsterScript.nMonsterID = nID;
			}
		}
	}

	/// <summary>
	/// Unlike the tag-based spawners, the parent object is passed in directly and no slot is looked
	/// up.
	/// </summary>
	public void CreateDynamite ( GameObject ParentObject, string prefabName, int nID, int nHouseNumber ) {
		Debug.Log ("prefabName: " + prefabName);
		Debug.Log ("nID: " + nID);

			Transform o = ParentObject.transform;
			Vector3 vPos = o.position;

			if ( MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame ) {
				string strMobPath = strPath + prefabName;
			
				GameObject monster = (GameObject)Instantiate(Resources.Load(strMobPath), vPos, o.rotation);
				monster.SetActive(true);
				monster.transform.parent = o;
			
				DynamiteAction MonsterScript = monster.GetComponent<DynamiteAction>();
				MonsterScript.nMonsterID = nID;
				// Only the tutorial branch sets the bomb delay; the other branch keeps the
				// prefab's own value.
				MonsterScript.BombDealyTime = 10.0f;
				MonsterScript.nHouseNumber = nHouseNumber;
				MonsterScript.StopTutorialAnimation();
			} else {
				GameObject monster = null;
				monster = (GameObject)Instantiate(DicGameMonsterPrefab[prefabName], vPos, o.rotation);
				monster.SetActive(true);
				monster.transform.parent = o;

				DynamiteAction MonsterScript = monster.GetComponent<DynamiteAction>();
				MonsterScript.nMonsterID = nID;
				MonsterScript.nHouseNumber = nHouseNumber;
			}
	}

	/// <summary>
	/// Always spawns from the cache, with no tutorial branch. Current and default HP both start at
	/// the house's default dragon HP.
	/// </summary>
	public void CreateDragonMob ( string tagName, string prefabName, int nID, bool bRushHouse ) {
		string strIndex = tagName.Remove(0, 5);
		int nIndex = 0;

		if ( int.TryParse(strIndex, out nIndex) ) {
			GameObject monster = null;
			string strObjPath;

			if ( bRushHouse ) {
				strObjPath = "RushMobObject";
			} else {
				strObjPath = "MobObject";
			}
			
			strObjPath = strObjPath + nIndex.ToString();
			
			Transform o = transform.FindChild(strObjPath);
			Vector3 vPos = o.position;
			
			monster = (GameObject)Instantiate(DicGameMonsterPrefab[prefabName], vPos, o.rotation);
			monster.SetActive(true);
			monster.transform.parent = o;
			
			DragonBossAnimation MonsterScript = monster.GetComponent<DragonBossAnimation>();
			MonsterScript.nMonsterID = nID;
			MonsterScript.nCurrentHP = HouseScript.GetDefaultDragonHP();
			MonsterScript.nDefaultHP = HouseScript.GetDefaultDragonHP();
		}
	}

	/// <summary>
	/// The spawn point is the scene object named VayneBossRespawn rather than a slot child, and no
	/// monster ID is assigned.
	/// </summary>
	public void CreateVayneMob ( string prefabName ) {
		GameObject monster = null;
		string strObjPath = "VayneBossRespawn";

		GameObject obj = GameObject.Find(strObjPath);
		Vector3 vPos = obj.transform.position;
			
		monster = (GameObject)Instantiate(DicGameMonsterPrefab[prefabName], vPos, obj.transform.rotation);
		monster.SetActive(true);
		monster.transform.parent = obj.transform;
			
		VayneBossAnimation MonsterScript = monster.GetComponent<VayneBossAnimation>();
		MonsterScript.nCurrentHP = HouseScript.GetDefaultVayneHP();
		MonsterScript.nDefaultHP = HouseScript.GetDefaultVayneHP();
	}

	/// <summary>
	/// Same slot lookup as CreateMob, always cloning from the cache and setting the ID on
	/// GoldMobAnimation.
	/// </summary>
	public void CreateGoldMob ( string tagName, string prefabName, int nID, bool bRushHouse ) {
		string strIndex = tagName.Remove(0, 5);
		int nIndex = 0;

		if ( int.TryParse(strIndex, out nIndex) ) {
			GameObject monster = null;
			string strObjPath;

			if ( bRushHouse ) {
				strObjPath = "RushMobObject";
			} else {
				strObjPath = "MobObject";
			}
			
			strObjPath = strObjPath + nIndex.ToString();
			
			Transform o = transform.FindChild(strObjPath);
			Vector3 vPos = o.position;
			
			monster = (GameObject)Instantiate(DicGameMonsterPrefab[prefabName], vPos, o.rotation);
			monster.SetActive(true);
			monster.transform.parent = o;
			
			GoldMobAnimation MonsterScript = monster.GetComponent<GoldMobAnimation>();
			MonsterScript.nMonsterID = nID;
		}
	}
		
	public void CreateMob ( string tagName, string prefabName, int nID, bool bRushHouse ) {
		string strIndex = tagName.Remove(0, 5);
		int nIndex = 0;

		if ( int.TryParse(strIndex, out nIndex) ) {
			GameObject monster = null;
			string strObjPath;

			if ( bRushHouse ) {
				strObjPath = "RushMobObject";
			} else {
				strObjPath = "MobObject";
			}
			
			strObjPath = strObjPath + nIndex.ToString();
			
			Transform o = transform.FindChild(strObjPath);
			Vector3 vPos = o.position;

			// Only the tutorial branch starts the walk animation explicitly before pausing it.
			if ( MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame ) {
				string strMobPath = strPath + prefabName;
			
				monster = (GameObject)Instantiate(Resources.Load(strMobPath), vPos, o.rotation);
				monster.SetActive(true);
				monster.transform.parent = o;
			
				MobAnimation MonsterScript = monster.GetComponent<MobAnimation>();
				MonsterScript.WalkPlay();
				MonsterScript.nMonsterID = nID;
				MonsterScript.StopTutorialAnimation(0.5f);
			} else {
				monster = (GameObject)Instantiate(DicGameMonsterPrefab[prefabName], vPos, o.rotation);
				monster.SetActive(true);
				monster.transform.parent = o;
			
				// The clone's tag chooses the script. For "MobChinese", the default walk speed is
				// first set from the current ZombieWalkSpeed.
				if ( monster.transform.tag == "MobChinese" ) {
					ChineseMobAnimation MonsterScript = monster.GetComponent<ChineseMobAnimation>();
					MonsterScript.ZombieDefaultWalkSpeed = MonsterScript.ZombieWalkSpeed;
					MonsterScript.nMonsterID = nID;
				} else {
					MobAnimation MonsterScript = monster.GetComponent<MobAnimation>();
					MonsterScript.nMonsterID = nID;
				}
			}
		}
	}

	/// <summary>
	/// Revives a mob at a given position and rotation. Here the tag loses three characters, not
	/// five, and the parent is always a MobObject slot. HouseScript chooses the prefab name.
	/// </summary>
	public void CreateMobSetPosition ( string tagName, int nID, Vector3 position, Quaternion rotation ) {
		string strIndex = tagName.Remove(0, 3);
		int nIndex = 0;

		if ( int.TryParse(strIndex, out nIndex) ) {
			string strObjPath;

			strObjPath = "MobObject";
			
			strObjPath = strObjPath + nIndex.ToString();

			GameObject monster = (GameObject)Instantiate(DicGameMonsterPrefab[HouseScript.RevivalMobPrefabName()], position, rotation);
			monster.SetActive(true);

			// The clone already exists before this lookup. If no such child exists, o is null and
			// the clone is left at the scene root.
			Transform o = transform.FindChild(strObjPath);
			monster.transform.parent = o;
			
			if ( monster.transform.tag == "MobChinese" ) {
				ChineseMobAnimation MonsterScript = monster.GetComponent<ChineseMobAnimation>();
				MonsterScript.ZombieDefaultWalkSpeed = MonsterScript.ZombieWalkSpeed;
				MonsterScript.bRevival = true;
				MonsterScript.nMonsterID = nID;
			} else {
				MobAnimation MonsterScript = monster.GetComponent<MobAnimation>();
				MonsterScript.bRevival = true;
				MonsterScript.nMonsterID = nID;
			}
		}
	}

	/// <summary>
	/// List.Remove removes the first matching entry and does nothing if the object is absent.
	/// </summary>
	public void RemoveShowTimeMonsterList ( GameObject MobObject ) {
		ShowTimeMonsterList.Remove(MobObject);
	}

	/// <summary>
	/// Maps types 1 to 4 onto Ironstone, Crystal, Firestone and Soulstone. Material clones are not
	/// parented.
	/// </summary>
	public void CreateMaterialSetPosition ( Vector3 position, Quaternion rotation, int MaterialType ) {
		WeaponMaterialAnimation MonsterScript = null;

		if ( MaterialType == 1 ) {
			GameObject monster = (GameObject)Instantiate(DicGameMonsterPrefab[IronstoneMaterialPrefabName], position, rotation);
			monster.SetActive(true);
			MonsterScript = monster.GetComponent<WeaponMaterialAnimation>();
		} else if ( MaterialType == 2 ) {
			GameObject monster = (GameObject)Instantiate(DicGameMonsterPrefab[CrystalMaterialPrefabName], position, rotation);
			monster.SetActive(true);
			MonsterScript = monster.GetComponent<WeaponMaterialAnimation>();
		} else if ( MaterialType == 3 ) {
			GameObject monster = (GameObject)Instantiate(DicGameMonsterPrefab[FirestoneMaterialPrefabName], position, rotation);
			monster.SetActive(true);
			MonsterScript = monster.GetComponent<WeaponMaterialAnimation>();
		} else if ( MaterialType == 4 ) {
			GameObject monster = (GameObject)Instantiate(DicGameMonsterPrefab[SoulstoneMaterialPrefabName], position, rotation);
			monster.SetActive(true);
			MonsterScript = monster.GetComponent<WeaponMaterialAnimation>();
		}

		// The player is looked up by name on every call, and the material only plays its magnet
		// effect while the Avante character is selected.
		PlayerManager PlayerManagerScript = GameObject.Find("Player").GetComponent<PlayerManager>();
		if ( PlayerManagerScript.CurrentCharacter == (int)PlayerManager.TestCharacter.Avante ) {
			MonsterScript.MagnetPlay();
		}
	}

	/// <summary>
	/// Routes a hit by tag. Man, woman and gold mobs react the same way to any hit. Dynamite and
	/// bosses take the damage value.
	/// </summary>
	public void HitMob(Transform MonsterTrans, int nDamage, bool bCri, bool bSlam, bool bSlow) {
		// A null transform, for example one already destroyed, is ignored. A tag that matches no
		// branch below is also ignored.
		if ( MonsterTrans == null ) {
			return;
		}
		
		if( MonsterTrans.tag == "MobMan") {
			ManAnimation MonsterScript = MonsterTrans.GetComponent<ManAnimation>();
			MonsterScript.DiePlay();
		} else if( MonsterTrans.tag == "MobWoman" ) {
			WomanAnimation MonsterScript = MonsterTrans.GetComponent<WomanAnimation>();
			MonsterScript.DiePlay();
		} else if( MonsterTrans.tag == "MobMaterial" ) {
			WeaponMaterialAnimation MonsterScript = MonsterTrans.GetComponent<WeaponMaterialAnimation>();
			MonsterScript.HitPlay();
		} else if( MonsterTrans.tag == "MobDynamite" ) {
			MonsterTrans.GetComponent<DynamiteAction>().HitPlay(nDamage);
		} else if (MonsterTrans.tag == "MobDragon" ) {
			DragonBossAnimation MonsterScript = MonsterTrans.GetComponent<DragonBossAnimation>();
			MonsterScript.HitPlay(nDamage);
		} else if (MonsterTrans.tag == "MobBoss" ) {
			VayneBossAnimation MonsterScript = MonsterTrans.GetComponent<VayneBossAnimation>();
			MonsterScript.HitPlay(nDamage);
		} else if( MonsterTrans.tag == "MobGold") {
			GoldMobAnimation MonsterScript = MonsterTrans.GetComponent<GoldMobAnimation>();
			MonsterScript.HitPlay();
		} else if( MonsterTrans.tag == "MobChinese") {
			// If HP is already 0 or below, or HitPlay returns false, a death animation plays:
			// CriDiePlay for a critical hit, otherwise DiePlay. When HitPlay returns true, nothing
			// more happens.
			ChineseMobAnimation MonsterScript = MonsterTrans.GetComponent<ChineseMobAnimation>();

			if ( MonsterScript.MonsterHP > 0 ) {
				if ( MonsterScript.HitPlay(nDamage, bSlam, bSlow) == true ) {
					
				} else {
					if ( bCri == true ) {
						MonsterScript.CriDiePlay();
					} else {
						MonsterScript.DiePlay();
					}
				}
			} else {
				if ( bCri == true ) {
					MonsterScript.CriDiePlay();
				} else {
					MonsterScript.DiePlay();
				}
			}			
		} else if(( MonsterTrans.tag == "MobZombie" ) ||( MonsterTrans.tag == "MobMirra" ) ) {
			// Zombies and Mirra mobs follow the same HP and critical-hit rules as the Chinese mob,
			// using MobAnimation.
			MobAnimation MonsterScript = MonsterTrans.GetComponent<MobAnimation>();

			if ( MonsterScript.MonsterHP > 0 ) {
				if ( MonsterScript.HitPlay(nDamage, bSlam, bSlow) == true ) {
					
				} else {
					if ( bCri == true ) {
						MonsterScript.CriDiePlay();
					} else {
						MonsterScript.DiePlay();
					}
				}
			} else {
				if ( bCri == true ) {
					MonsterScript.CriDiePlay();
				} else {
					MonsterScript.DiePlay();
				}
			}
		}
	}
}
