/*
 * Drives one door of a numbered house in a Unity scene. It opens the door to spawn the monster
 * assigned to this house, holds it open, then closes it. Awake subscribes to MainRoot's game-event
 * changes, which close any open door, and ReleaseEvent undoes that subscription. Start reads the
 * house number from the tag. Each Update asks ProbHouseMain for this house's pending data: while
 * closed, it counts down the open delay and spawns by monster type; while open, it counts down the
 * hold time, closes, and then removes a gate-open entry or creates dynamite.
 */
using UnityEngine;

public class HouseProcess : MonoBehaviour {
	private Transform MyTransform;

	private MainRoot MainRootScript;
	private ProbHouseMain HouseMainScript;
	private GameObject MonsterObject;
	private MobManager mobManagerScript;

	private GameOptionManager OptionManagerScript;

	public AudioClip[] OpenSoundClip = new AudioClip[2];

    public Animation AnimationComponent;
    public AnimationClip OpenClip;
    public AnimationClip CloseClip;

	private GameObject CreateBombObject;
	
	public AudioSource audioSource;

    public Material[] DoorNumberMaterial = new Material[6];

	private int nCurrentHouse;
	/// <summary>
	/// Copied from the house data when the door opens, then counted down in Update until the door
	/// closes.
	/// </summary>
	private float OpenHoldingSec;
	
	/// <summary>
	/// -1 means no gate-open entry is tracked; otherwise it holds the CreateMonsterID recorded when
	/// a GateOpen door opened.
	/// </summary>
	private int NonePrefabMonsterID = -1;
	
	public GameObject DoorNumberObject;

	[HideInInspector]
	public bool OpenDoor;
	[HideInInspector]
	public bool bBossMonster;

	// Use this for initialization
	void Start () {
		MyTransform = transform;
		transform.localPosition = new Vector3(transform.localPosition.x, 200.0f, transform.localPosition.y);
		
		HouseMainScript = transform.parent.parent.GetComponent<ProbHouseMain>();
		MonsterObject = GameObject.Find("Monster");
		mobManagerScript = MonsterObject.GetComponent<MobManager>();

		// Drops the first five characters of the tag, so the house number must follow them; a
		// remainder of "3" gives house 3.
		string MyName = transform.tag.Remove(0, 5);

		nCurrentHouse = 0;
		int.TryParse(MyName, out nCurrentHouse);

		// House numbers are 1-based, so house 3 uses DoorNumberMaterial[2]; a number outside the
		// array's range throws here.
		DoorNumberObject.renderer.material = DoorNumberMaterial[nCurrentHouse-1];

		OpenDoor = false;
		int nCount = transform.childCount;
		// Finds the child where dynamite is later spawned; without it CreateBombObject stays null.
		for (int i = 0; i < nCount; i++) {
			Transform ObjectTransform = transform.GetChild(i);
			if (ObjectTransform.gameObject.name == "CreateBombObject") {
				CreateBombObject = ObjectTransform.gameObject;
			}
		}
	}
	
	/// <summary>
	/// Resets to the closed pose without playing anything: the open clip is rewound to its start
	/// and the close clip is set to its end. NonePrefabMonsterID and bBossMonster are left
	/// unchanged.
	/// </summary>
	public void Release () {
		OpenDoor = false;	

		AnimationComponent[OpenClip.name].normalizedTime = 0.0f;
		AnimationComponent[CloseClip.name].normalizedTime = 1.0f;
	}
	
	/// <summary>
	/// Undoes the subscription made in Awake; the handler must be detached before this object is
	/// destroyed.
	/// </summary>
	public void ReleaseEvent () {
        MainRootScript.ActiveMainGameEventChanged -= new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
	}
	
	private void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
    {
        // Both branches act the same way: on None, Success, StartGame or StartWait, an open door
        // plays its close clip and the flag is cleared.
        if ( reason == MainRoot.MainGameEventChangeReason.None ||
       		reason == MainRoot.MainGameEventChangeReason.Success ) {
			if (OpenDoor) {
				if (AnimationComponent != null) {
					AnimationComponent.Play(CloseClip.name);
				}
			}
	
			OpenDoor = false;
		} else if (reason == MainRoot.MainGameEventChangeReason.StartGame ||
					reason == MainRoot.MainGameEventChangeReason.StartWait) {
			if (OpenDoor) {
				if (AnimationComponent != null) {
					AnimationComponent.Play(CloseClip.name);
				}
			}
	
			OpenDoor = false;
		}
    }

	/// <summary>
	/// Runs before Start, so the event subscription and clip setup exist before the first Update.
	/// </summary>
	void Awake() {
		GameObject tempObject = GameObject.Find("MainRoot");
		MainRootScript = tempObject.GetComponent<MainRoot>();

		GameObject appObject = GameObject.Find("GameOptionInfomation");
		OptionManagerScript = appObject.GetComponent<GameOptionManager>();
		
        MainRootScript.ActiveMainGameEventChanged += new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);

        // The close clip sits on a higher layer than the open clip, so it takes precedence when
        // both are active; both start disabled until Update enables one.
        AnimationComponent[OpenClip.name].layer = 1;
        AnimationComponent[OpenClip.name].enabled = false;

        AnimationComponent[CloseClip.name].layer = 2;
        AnimationComponent[CloseClip.name].enabled = false;
	}
	
	void Update () {
		// Re-pins the height to 200 every frame.
		MyTransform.localPosition = new Vector3(MyTransform.localPosition.x, 200.0f, MyTransform.localPosition.z);

		if (MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.MainGameScene &&
			MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.TutorialScene) {
			return;
		}		

		// Doors only animate and spawn while a game or tutorial round is running.
		if (MainRootScript.MainGameEventReason != MainRoot.MainGameEventChangeReason.StartGame && 
			MainRootScript.MainGameEventReason != MainRoot.MainGameEventChangeReason.StartTutorialGame) {
			return;
		}

		if (OpenDoor) {
			OpenHouseData tempHouseDataByDragon = HouseMainScript.GetHouseDataByDragon(nCurrentHouse);
			OpenHouseData tempHouseDataByGoldMob = HouseMainScript.GetHouseDataByGoldMob(nCurrentHouse);
			
			// A dragon or gold mob in this house keeps the door open, and the hold timer is
			// paused.
			if (tempHouseDataByDragon != null || tempHouseDataByGoldMob != null) {
				return;
			}					

			OpenHoldingSec -= Time.smoothDeltaTime;
			if (OpenHoldingSec <= 0.0f) {							
                AnimationComponent[OpenClip.name].enabled = false;
                AnimationComponent[CloseClip.name].enabled = true;
                AnimationComponent.Play(CloseClip.name);
				
				OpenDoor = false;
				// After closing, a recorded gate-open entry is destroyed; otherwise pending Boom
				// data for this house creates dynamite at CreateBombObject. The Boom case below
				// only marks it when the door opens.
				if (NonePrefabMonsterID != -1) {
					OpenHouseData tempHouseData = HouseMainScript.GetHouseDataByMonsterID(NonePrefabMonsterID);
					if (tempHouseData != null && 
						(tempHouseData.MonsterNumber == (int)DefineDs.MobType.GateOpen)) {
						HouseMainScript.DestroyMonster(tempHouseData.CreateMonsterID);
						NonePrefabMonsterID = -1;
					}
				} else {
					OpenHouseData tempHouseData = HouseMainScript.GetHouseDataByDynamite(nCurrentHouse);
					if (tempHouseData != null &&
						(tempHouseData.MonsterNumber == (int)DefineDs.MobType.Boom)) {							
						tempHouseData.bUICreatedDynamite = true;
						mobManagerScript.CreateDynamite(CreateBombObject, tempHouseData.MonsterPrefabName, tempHouseData.CreateMonsterID, tempHouseData.OpenHouseNumber);
					}
				}
			}
		} else {			
			OpenHouseData DynamiteHouseData = HouseMainScript.GetHouseDataByDynamite(nCurrentHouse);
			OpenHouseData GoldMobHouseData = HouseMainScript.GetHouseDataByGoldMob(nCurrentHouse);
			
			OpenHouseData tempHouseData = HouseMainScript.GetHouseData(nCurrentHouse);
			if (tempHouseData != null) {			
				// While a gate-open entry, dynamite or gold mob is pending, the newly assigned
				// monster is destroyed and the door stays shut.
				if (NonePrefabMonsterID != -1) {					
					HouseMainScript.DestroyMonster(tempHouseData.CreateMonsterID);
					return;
				}
				
				if (DynamiteHouseData != null) {
					HouseMainScript.DestroyMonster(tempHouseData.CreateMonsterID);
					return;
				}	
				
				if (GoldMobHouseData != null) {			
					HouseMainScript.DestroyMonster(tempHouseData.CreateMonsterID);
					return;
				}		
				
				// Fire prefabs always wait at least 0.5 s; a delay of 0 becomes 0.5, so the door
				// opens about 30 frames later at 60 fps.
				if (tempHouseData.MonsterPrefabName.IndexOf("Fire") >= 0) {
					if (tempHouseData.OpenDealySec <= 0.0f) {
						tempHouseData.OpenDealySec = 0.5f;
					}					
				}	
					
				if (tempHouseData.OpenDealySec > 0.0f) {
					if (tempHouseData.MonsterNumber == (int)DefineDs.MobType.Boom) {
						if (!tempHouseData.bUICreatedDynamite) {							
							tempHouseData.bUICreatedDynamite = true;
						}
					}

					//화염병을 발사하는 몬스터라면 화염병을 발사하자
					if (tempHouseData.MonsterPrefabName.IndexOf("Fire") >= 0) {					
						if (!tempHouseData.bUICreatedMissile) {		
							tempHouseData.bUICreatedMissile = true;
						}
					}
				}

                // Uses smoothDeltaTime, like the hold timer, so one uneven frame does not cut the
                // delay short.
                tempHouseData.OpenDealySec -= Time.smoothDeltaTime;
				if (tempHouseData.OpenDealySec <= 0.0f) {
					OpenHoldingSec = tempHouseData.OpenHoldingSec;

                    AnimationComponent[OpenClip.name].enabled = true;
                    AnimationComponent[CloseClip.name].enabled = false;

					if(OptionManagerScript.FX_Play) {
						int SoundIndex = mobManagerScript.Rand.Next(0, 2);
					}
                    AnimationComponent.Play(OpenClip.name);

					// Spawning happens in the same frame the open clip starts; GateOpen and Boom
					// spawn nothing here and only record state.
					tempHouseData.bCreatedMonster = true;
					switch (tempHouseData.MonsterNumber) {
						//잡몹
						case (int)DefineDs.MobType.Nomal_Mass: 
							mobManagerScript.CreateMob(gameObject.tag, tempHouseData.MonsterPrefabName, tempHouseData.CreateMonsterID, tempHouseData.bRushHouse);
							break;
						//남자몹
						case (int)DefineDs.MobType.Nomal_Man: 
							mobManagerScript.CreateMan(gameObject.tag, tempHouseData.MonsterPrefabName, tempHouseData.CreateMonsterID, tempHouseData.bRushHouse);
							break;
						//여자몹
						case (int)DefineDs.MobType.Nomal_Woman: 
							mobManagerScript.CreateWoman(gameObject.tag, tempHouseData.MonsterPrefabName, tempHouseData.CreateMonsterID, tempHouseData.bRushHouse);
							break;
						//게이트 열기
						case (int)DefineDs.MobType.GateOpen:
							NonePrefabMonsterID = tempHouseData.CreateMonsterID;
							break;
						case (int)DefineDs.MobType.Boom:
							tempHouseData.bCreatedDynamite = true;
							break;
						//잡몹
						case (int)DefineDs.MobType.Dragon_Mass: 
							mobManagerScript.CreateDragonMob(gameObject.tag, tempHouseData.MonsterPrefabName, tempHouseData.CreateMonsterID, tempHouseData.bRushHouse);
							break;
						//잡몹
						case (int)DefineDs.MobType.GoldMob: 
							{
								tempHouseData.bCreateGoldMob = true;
								mobManagerScript.CreateGoldMob(gameObject.tag, tempHouseData.MonsterPrefabName, tempHouseData.CreateMonsterID, tempHouseData.bRushHouse);
							}
							break;
					}
					OpenDoor = true;
				}				
			}
		}
	}

	/// <summary>
	/// Plays the close clip without switching the enabled clip states as Update does, and also
	/// clears the boss flag.
	/// </summary>
	public void CloseDoor() {
		AnimationComponent.Play(CloseClip.name);

		OpenDoor = false;
		bBossMonster = false;
	}
}
