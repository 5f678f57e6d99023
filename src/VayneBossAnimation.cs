/*
 * Controls a boss monster that stays in place, faces the player every frame and cycles through
 * recall, walk and attack states. It looks up the shared scene objects it needs in Start and
 * subscribes to player and main-game events. ReleaseEvent detaches those handlers and is called
 * before every self-destroy. Update runs only in the main game scene after the StartGame event.
 * The states are checked in priority order: dying, then attacking, then recalling and walking,
 * then counting down to the next recall. HitPlay and DiePlay apply damage, update the boss HP bar
 * and pay out score and gold.
 */
using UnityEngine;
//-----------------------------------------------------
using System.Security.Cryptography;
//-----------------------------------------------------
public class VayneBossAnimation : MonoBehaviour
{
	/// <summary>
	/// Folder prefix for Resources.Load. The enum member names below are appended to it as file
	/// names.
	/// </summary>
	private const string strPath = "Sound/Monster/";
	#region Define Value Setting
	private enum MonsterSoundList
	{
		Monster_Hit = 0,
		Monster_walk,
		Monster_die,
	}
	//-----------------------------------------------------
	private ProbHouseMain HouseScript;
	private PlayerManager PlayerScript;
	private MainRoot MainRootScript;
	private GameOptionManager OptionManagerScript;
	private GameObject PlayerObject;
	private MobManager mobManager;
	private ClientUserDataScript ClientDataScript;
	private UIMainGame UIMainGameScript;
	//-----------------------------------------------------
	public Collider MonsterCollider;
	public AudioSource audioSource;
	private AudioClip SoundClip;
	public Animation AnimationComponent;
	public AnimationClip WaitClip;
	public AnimationClip IdleClip;
	public AnimationClip AttackClip;
	public AnimationClip WalkClip;
	public AnimationClip RecallClip;
	public AnimationClip DieClip;
	public AnimationClip HitClip;
	//-----------------------------------------------------
	public AudioClip AudioOpeningClip;
	public AudioClip AudioAttackClip;
	public AudioClip AudioDieClip;
	public GameObject BloodPrefab;
	public GameObject RecallEffectPrefab;
	public GameObject DiePrefab;
	public GameObject DieParentObject;
	//-----------------------------------------------------
	[HideInInspector]
	public int nMonsterID = -1;
	public int nCurrentHP = -1;
	public int nDefaultHP = -1;
	public int RewardGold;
	public float MinCryAttackDelay = 1.0f;
	public float MaxCryAttackDelay = 2.5f;
	private float fCryAttackDelay = 2.5f;
	public float MinAttackDelay = 2.0f;
	public float MaxAttackDelay = 4.0f;
	private float fAttackDelay = 2.5f;
	public float WalkSpeed = 0.4f;
	//-----------------------------------------------------
	private float DieDelaySec = 3.0f;
	public int RewardScore = 100; // 보상 점수
	public int MonsterHitDamage = 10;
	//-----------------------------------------------------
	private bool bDie = false;
	private bool bAttack = false;
	private bool bRespawn = false;
	private bool bWalk = false;
	private bool bHit = false;
	private bool bDestroy = false;
	private bool bStart = false;
	private bool bRespawnCheck = false;
	#endregion
	//-----------------------------------------------------
	// Use this for initialization
	void Start() {		
		// Replaces any collider assigned in the inspector with this object's BoxCollider. DiePlay
		// disables it.
		MonsterCollider = (BoxCollider)GetComponent("BoxCollider");
		
		GameObject RootObject = GameObject.Find("HouseAnimation");
		HouseScript = (ProbHouseMain)RootObject.GetComponent(typeof(ProbHouseMain));
		
		GameObject RootObject_MainRoot = GameObject.Find("MainRoot");
		MainRootScript = (MainRoot)RootObject_MainRoot.GetComponent(typeof(MainRoot));
		
		GameObject OptionInfoObject = GameObject.Find("GameOptionInfomation");
		OptionManagerScript = (GameOptionManager)OptionInfoObject.GetComponent(typeof(GameOptionManager));
				
		GameObject ClientUserData = GameObject.Find("ClientUserData");
		ClientDataScript = (ClientUserDataScript)ClientUserData.GetComponent(typeof(ClientUserDataScript));

		PlayerObject 		= GameObject.Find("Player");
		GameObject objRoot 	= GameObject.Find("Monster");
		mobManager 			= (MobManager)objRoot.GetComponent(typeof(MobManager));
		
		GameObject obj 		= GameObject.Find("MainGameGUI");
		UIMainGameScript 	= (UIMainGame)obj.GetComponent(typeof(UIMainGame));
		
		PlayerScript = (PlayerManager)PlayerObject.GetComponent(typeof(PlayerManager));
		
		PlayerScript = (PlayerManager)PlayerObject.GetComponent(typeof(PlayerManager));
		// Every handler added here must be removed through ReleaseEvent before this object is
		// destroyed, or the event sources keep a reference to it.
		PlayerScript.ActiveGameItemUseEventChanged +=new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
		
		MainRootScript.ActiveMainGameEventChanged +=new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
		MainRootScript.ActiveSceneEventChanged +=new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);
		
		bDie = false;
		bAttack = false;
		bRespawn = false;
		bWalk = false;
		bHit = false;
		bDestroy = false;
		bStart = false;
		bRespawnCheck = false;
		
		// nDefaultHP is used as the starting health, although the HP bar divides by the house
		// script's default boss HP.
		nCurrentHP = nDefaultHP;
		fCryAttackDelay = Random.Range(MinCryAttackDelay,MaxCryAttackDelay);
		fAttackDelay = Random.Range(MinAttackDelay,MaxAttackDelay);
	}
	//-----------------------------------------------------
	public void ReleaseEvent() {
		PlayerScript.ActiveGameItemUseEventChanged -=new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
		MainRootScript.ActiveMainGameEventChanged -=new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
		MainRootScript.ActiveSceneEventChanged -=new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);
	}
	//-----------------------------------------------------
	private void Instance_ActiveSceneEventChanged(object sender, MainRoot.SceneEventChangeReason reason) {
		
	}
	//-----------------------------------------------------
	private void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason) {
		// StartWait plays the wait clip, and StartGame enables Update's state machine. A Start or
		// Success event tears the boss down immediately.
		if(reason == MainRoot.MainGameEventChangeReason.StartWait) { 
			AnimationComponent.Play(WaitClip.name);
		}
		else if(reason == MainRoot.MainGameEventChangeReason.StartGame) { 
			bStart = true;
			AnimationComponent.Play(IdleClip.name);
		}
		else if(reason == MainRoot.MainGameEventChangeReason.Start || reason == MainRoot.MainGameEventChangeReason.Success) {
			if(gameObject != null) {
				ReleaseEvent();
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}
	//-----------------------------------------------------
	private void Instance_ActiveGameItemUseEventChanged(object sender, PlayerManager.GameItemUseEventReason reason) {
		
	}

	//-----------------------------------------------------
	// Update is called once per frame
	void Update() {
		if(MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.MainGameScene) {return;}
		
		// 시작 카운트 Play
		if(MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartWait) {
			// During the start countdown, idle is played again whenever neither the wait clip nor
			// the idle clip is running.
			if(!AnimationComponent.IsPlaying(WaitClip.name) && !AnimationComponent.IsPlaying(IdleClip.name)) {
				AnimationComponent.Play(IdleClip.name);
			}	
		}
		// Nothing below runs until the StartGame event sets bStart, and nothing runs after the
		// death countdown has begun destroying the object.
		if(!bStart) {return;}
		if(bDestroy) {return;}
		
		if(bDie) {
			if(!AnimationComponent.IsPlaying(DieClip.name)) {
				// The countdown begins only once the die clip has finished. It is 3 seconds by
				// default, or 1 second if DieEffectEvent has run.
				DieDelaySec -= Time.smoothDeltaTime;
				if(DieDelaySec <= 0) {
					DieDelaySec = 0;
					bDestroy = true;
					// The house is notified before the object is destroyed, and events are
					// released so no handler fires on a destroyed object.
					HouseScript.SetDestroyVayne();
					ReleaseEvent();
					UnityEngine.Object.Destroy(gameObject);
				}				
			}
		}
		else if(bAttack) {
			// Once the attack clip ends, the boss returns to idle and falls through to the recall
			// timer branch on the next frame.
			if(!AnimationComponent.IsPlaying(AttackClip.name)) { 
				bAttack = false; 
				AnimationComponent.Play(IdleClip.name);
			}
		}
		else if(bRespawn) {
			if(!bWalk) {
				// Walking starts only after the recall clip finishes.
				if(!AnimationComponent.IsPlaying(RecallClip.name)) {
					bWalk = true;
					AnimationComponent.Play(WalkClip.name);
				}
			}
			else {
				// MoveColPlay returns false once the boss is within 3.6 units of the world origin.
				// The boss then stops and attacks at a random 2–4 second interval (by default).
				if(!MoveColPlay()) {
					fAttackDelay -= Time.smoothDeltaTime;
					if(fAttackDelay <= 0) {
						fAttackDelay = Random.Range(MinAttackDelay,MaxAttackDelay);
						
						AttackPlay();
					}
				}
				else {
					// respwan complate
					if(bRespawnCheck) {
						// While still moving, the recall cycle is cleared only after RecallEvent
						// has set bRespawnCheck and the house reports no pending respawns and no
						// open houses.
						if(HouseScript.RespawnCount == 0 && HouseScript.OpenHouseDataList.Count <= 0) {
							bWalk = false;
							bRespawn = false;
							bRespawnCheck = false;
						}
					}
				}
			}
		}
		else {
			// Idle state: counts down a random 1–2.5 seconds (by default) before starting another
			// recall.
			fCryAttackDelay -= Time.smoothDeltaTime;
			if(fCryAttackDelay <= 0) {
				fCryAttackDelay = Random.Range(MinCryAttackDelay,MaxCryAttackDelay);
				
				RecallPlay();
			}
		}
	}
	//-----------------------------------------------------
	void LateUpdate() {
		// Runs after Update's movement so the boss faces the player's final position for the
		// frame.
		this.transform.LookAt(PlayerObject.transform.position);
	}
	//-----------------------------------------------------
	public bool MoveColPlay() {
		// The distance is measured from the world origin, not from the player. Inside 3.6 units,
		// idle is restored unless a hit reaction is playing.
		float fDist = (transform.position - Vector3.zero).magnitude;
		if( fDist <= 3.6f ) {
			if(!AnimationComponent.IsPlaying(IdleClip.name) && !AnimationComponent.IsPlaying(HitClip.name)) {
				AnimationComponent.Play(IdleClip.name);
			}
			return false;
		}

		// While the hit clip plays, the boss does not move but still counts as moving.
		if(AnimationComponent.IsPlaying(HitClip.name)) {
			return true;
		}
		Vector3 vTempEndPos = PlayerObject.transform.position;
		// The target is flattened to the boss's height so movement stays horizontal. The
		// normalized vector points away from the player and is subtracted, moving WalkSpeed units
		// per second toward them.
		vTempEndPos.y = transform.position.y;
		
		Vector3 vTempToward = transform.position - vTempEndPos;
		vTempToward.Normalize();
			
		float fTempSpeed = WalkSpeed;
		float IntervalMove = fTempSpeed * Time.smoothDeltaTime;
		transform.position -= vTempToward * IntervalMove;
		
		return true;
	}	
	//-----------------------------------------------------
	public void RecallPlay() {
		bRespawn = true;
		bWalk = false;
		// Stopping first cuts off any walk or idle clip so the recall clip starts from its
		// beginning.
		AnimationComponent.Stop();
		AnimationComponent.Play(RecallClip.name);
	}
	//-----------------------------------------------------
	public void AttackPlay() {
		// Repeated calls during an attack, or after destruction has begun, are ignored. Starting
		// an attack cancels any recall or walk in progress.
		if(bAttack) {return;}
		if(bDestroy) {return;}
		bAttack = true;
		bRespawn = false;
		bWalk = false;
		AnimationComponent.Stop();
		// Re-enables the attack clip's state before playing, in case it was disabled.
		AnimationComponent[AttackClip.name].enabled = true;
		AnimationComponent.Play(AttackClip.name);

	}
	//-----------------------------------------------------
	public void AttackHitEvent() {
		if(OptionManagerScript.FX_Play) {
			audioSource.clip = AudioAttackClip;
			audioSource.loop = false;
			audioSource.Play();		
		}
		
		// Only direct children of the player object tagged "Player" take damage. Each one must
		// carry a PlayerAnimation component.
		int nCount = PlayerObject.transform.childCount;
		for(int n = 0; n < nCount; ++n){
			Transform MonsterChild = PlayerObject.transform.GetChild(n);
			// Player Tag Check
			if(MonsterChild.tag == "Player") {
				PlayerAnimation PM = (PlayerAnimation)MonsterChild.GetComponent(typeof(PlayerAnimation));
				PM.UpdateHitDamage(MonsterHitDamage);
			}
		}
	}	
	//-----------------------------------------------------
	public bool HitPlay(float fDamage) {
		// Damage is scaled to 70% and then truncated by the int cast: 15 becomes 10.5 and then 10.
		fDamage *= 0.7f;
		
		if(bDie) {return false;}
		if(bAttack) {return false;}
		// Hits are ignored while dead, while attacking, or during the recall clip before walking
		// has begun.
		if(!bWalk && bRespawn == true) {return false;}
		
		//-----------------------------------------------
		if(OptionManagerScript.FX_Play) {
			audioSource.clip = SetMonsterSoundClip(MonsterSoundList.Monster_Hit);
			audioSource.loop = false;
			audioSource.Play();		
		}
		bHit = true;

		Vector3 vTempPostion = transform.position;
		vTempPostion.y += 1.8f; 
		
		GameObject uEffect = (GameObject)UnityEngine.Object.Instantiate(BloodPrefab, vTempPostion, transform.rotation);
		UnityEngine.Object.Destroy(uEffect, 1);
		
		AnimationComponent.Play(HitClip.name);

		nCurrentHP -= (int)fDamage;
		// Reaching zero or below triggers DiePlay, which clamps HP to 0 before the HP bar is
		// updated below.
		if(nCurrentHP <= 0) {
			DiePlay();
		}
		
		UIMainGameScript.BossHPUpdate((float)nCurrentHP / (float)HouseScript.GetDefaultVayneHP());
		
		return false;
	}
	//-----------------------------------------------------
	public void HitEndEvent() {
		// Returns to walking or idle after a hit reaction, unless an attack or death has taken
		// over.
		bHit = false;
		if(bAttack) {return;}
		if(bDie) {return;}
		if(bWalk) {
			AnimationComponent.Stop();
			AnimationComponent.Play(WalkClip.name);	
		}
		else {
			AnimationComponent.Stop();
			AnimationComponent.Play(IdleClip.name);	
		}
	}
	//-----------------------------------------------------
	public void DiePlay() {
		// The guard makes death happen once, so score, gold and MonsterCountDown are applied only
		// a single time.
		if(!bDie) {
			MonsterCollider.enabled = false;
			//-----------------------------------------------------
			if(OptionManagerScript.FX_Play) {
				audioSource.clip = AudioDieClip;
				audioSource.loop = false;
				audioSource.Play();	
			}
			//-----------------------------------------------------
			nCurrentHP = 0;
			
			AnimationComponent.Stop();
			AnimationComponent.Play(DieClip.name);
			Vector3 vTempPostion = transform.position;
			vTempPostion.y += 1.8f; 
			
			GameObject uEffect = (GameObject)UnityEngine.Object.Instantiate(BloodPrefab, vTempPostion, transform.rotation);
			UnityEngine.Object.Destroy(uEffect, 1);

			ClientDataScript.MonsterCountDown(3);
			
			bDie = true;
			ClientDataScript.CurrentScore += RewardScore;
			ClientDataScript.EarnGold += RewardGold;
		}
	}	
	//-----------------------------------------------------
	public void RecallEvent() {
		// Asks the house to spawn its boss-level content and marks the recall as delivered. This
		// lets Update end the walk cycle once the house reports nothing pending.
		HouseScript.CreateVayneBossLevel();
		
		bRespawnCheck = true;
		Vector3 vTempPostion = transform.position;
		vTempPostion.y += 1.8f; 
		
		// Instantiate is called without a parent, so the local position set here is effectively a
		// world position 1.8 units above the boss.
		GameObject _callEffect = (GameObject)UnityEngine.Object.Instantiate(RecallEffectPrefab);
		_callEffect.transform.localPosition = vTempPostion;
	}
	//-----------------------------------------------------
	public void DieEffectEvent() {
		Vector3 vTempPostion = DieParentObject.transform.position;
		
		GameObject DieEffect = (GameObject)UnityEngine.Object.Instantiate(DiePrefab);
		DieEffect.transform.localPosition = vTempPostion;
		// Shortens the post-death wait in Update from its default 3 seconds to 1 second.
		DieDelaySec = 1.0f;		
	}
	//-----------------------------------------------------
	private AudioClip SetMonsterSoundClip(MonsterSoundList SelectClipName) {
		// Loads the clip named after the enum member, for example "Sound/Monster/Monster_Hit". The
		// result is null if no AudioClip exists at that path.
		SoundClip = Resources.Load(strPath + SelectClipName.ToString(),typeof(AudioClip)) as AudioClip;
		return SoundClip;
	}
	//-----------------------------------------------------
}
