/*
 * Drives one walking NPC that moves toward the player until it is within 6 units of the world
 * origin, plays one of two attack clips, then destroys itself. Start subscribes to MainRoot and
 * PlayerManager events and starts the walk clip, and every path that destroys the object calls
 * ReleaseEvent first. DiePlay switches to the die clip; once that clip ends, Update either
 * respawns the NPC through MobManager or has the house script drop its entry. Pause and resume
 * reuse the clip in PrevAniClip and the time saved in fPrevAniTime.
 */
using UnityEngine;

public class WomanAnimation : MonoBehaviour
{
	public Animation AnimationComponent;
	public AnimationClip WalkClip;
	/// <summary>
	/// This array is indexed with HouseScript.Rand.Next(0, 2), which returns 0 or 1, so it needs at
	/// least two clips.
	/// </summary>
	public AnimationClip[] AttackClip = new AnimationClip[2];
	public AnimationClip DieClip;
	public GameObject BloodPrefab;
	/// <summary>
	/// Passed to each player child's UpdateNPCDamage when this NPC dies.
	/// </summary>
	public int DieDamage = 10;
	public bool Revival;
	public bool KeyChange;
	public float KeyChangeSec;
	public float WomanWalkSpeed = 0.8f;
	private GameObject TimeSleepPrefab;
	
	
	[HideInInspector]
	public int nMonsterID = -1;
	
	
	private bool bMove = true;
	private bool bDie;
	private bool bStop;
	private bool bPaused;
	private float fStopTimer;
	private GameObject ShadowPrefabObject;
	
	private ProbHouseMain HouseScript;
	private MainRoot MainRootScript;
	private PlayerManager PlayerScript;
	private UITutorial UITutorialScript;
	private GameObject PlayerObject;
	
	private AnimationClip PrevAniClip;
	private float fPrevAniTime;
	/// <summary>
	/// Index of the attack clip chosen on arrival; Update keeps checking that same clip afterward.
	/// </summary>
	private int nEventType;

	// Use this for initialization
	void Start ()
	{
		GameObject HouseObject = GameObject.Find ("HouseAnimation");
		HouseScript = HouseObject.GetComponent<ProbHouseMain>();
		GameObject RushHouseObject = GameObject.Find ("RushHouseAnimation");
		
		GameObject MainRootObject = GameObject.Find ("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot> ();
		
		//튜토리얼
		GameObject TutorialGUIObject = GameObject.Find ("TutorialGUI");
		UITutorialScript = TutorialGUIObject.GetComponent<UITutorial> ();
		
		PlayerObject = GameObject.Find ("Player");
		PlayerScript = PlayerObject.GetComponent<PlayerManager> ();		
		PlayerScript.ActiveGameItemUseEventChanged +=new PlayerManager.ItemUseEventHandler (Instance_ActiveGameItemUseEventChanged);
		
		MainRootScript.ActiveMainGameEventChanged +=new MainRoot.MainGameEventHandler (Instance_ActiveMainGameEventChanged);
		MainRootScript.ActiveSceneEventChanged +=new MainRoot.SceneEventHandler (Instance_ActiveSceneEventChanged);
		
		WalkPlay ();
	}
	
	/// <summary>
	/// Removing through a new delegate works because delegates compare equal when they share target
	/// and method. This must run before Destroy, since the events otherwise keep references to
	/// these handlers.
	/// </summary>
	public void ReleaseEvent()
	{
		PlayerScript.ActiveGameItemUseEventChanged -=new PlayerManager.ItemUseEventHandler (Instance_ActiveGameItemUseEventChanged);
		MainRootScript.ActiveMainGameEventChanged -=new MainRoot.MainGameEventHandler (Instance_ActiveMainGameEventChanged);
		MainRootScript.ActiveSceneEventChanged -=new MainRoot.SceneEventHandler (Instance_ActiveSceneEventChanged);
		
		if(ShadowPrefabObject != null)
		{
			GameObject.Destroy (ShadowPrefabObject);
			ShadowPrefabObject = null;
		}
	}

	void Instance_ActiveSceneEventChanged (object sender, MainRoot.SceneEventChangeReason reason)
	{
		switch(reason)
		{
		case MainRoot.SceneEventChangeReason.MainGameScene:
			ResumeAnimation ();
			break;
			
		case MainRoot.SceneEventChangeReason.MenuScene:
			PauseAnimation ();
			break;
		}
	}
	
	void Instance_ActiveMainGameEventChanged (object sender, MainRoot.MainGameEventChangeReason reason)
	{
		switch(reason)
		{
		case MainRoot.MainGameEventChangeReason.TimeOut:
		case MainRoot.MainGameEventChangeReason.Success:
			if(this.gameObject != null)
			{
				ReleaseEvent ();
				GameObject.Destroy (this.gameObject);
			}
			break;
		}
	}
	
	void Instance_ActiveGameItemUseEventChanged (object sender, PlayerManager.GameItemUseEventReason reason)
	{
		switch(reason)
		{
		case PlayerManager.GameItemUseEventReason.StopTimerUse:
		case PlayerManager.GameItemUseEventReason.RamboShotGun:
			
			break;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
		{			
			if(UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialFailed ||
				UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialNPCFailed ||
				UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialMonsterKillSuccess ||
				UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialManyMonsterKillSuccess)
			{
				// The parent tag minus its first three characters is parsed as a door number. If
				// parsing fails, TryParse leaves 0 and DestroyMonster is skipped; a tag shorter
				// than three characters makes Remove throw.
				string tag = this.transform.parent.tag.Remove (0,3);
				int doorIndex = 0;
				int.TryParse (tag, out doorIndex);
			
				if(doorIndex != 0)
					HouseScript.DestroyMonster(nMonsterID);
			
				ReleaseEvent();
				GameObject.Destroy (this.gameObject);
				return;
			}
		}
		
		if(bStop == true)
		{
			// In the tutorial, the timer only stops the animation. bStop stays set and keeps the
			// NPC still until the tutorial reaches TutorialNPC, and then the walk restarts.
			if(MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
			{
				fStopTimer -= Time.smoothDeltaTime;			
				if(fStopTimer <= 0.0f)
				{
					AnimationComponent.Stop ();
				}
			
				if(UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialNPC)
				{
					bStop = false;
					WalkPlay ();
				}
			}
			else
			{
				// Outside the tutorial, expiry removes the sleep effect, clears bStop and resumes
				// the clip at its saved time.
				fStopTimer -= Time.smoothDeltaTime;
				if(fStopTimer <= 0.0f)
				{
					if(TimeSleepPrefab != null)
					{
						GameObject.Destroy (TimeSleepPrefab);
						TimeSleepPrefab = null;
					}
					
					fStopTimer = 0.0f;
					bStop = false;
					ResumeAnimation();
				}
			}
		}
		
		// MoveColPlay returns true only on the arrival frame, because it clears bMove then; the
		// attack is skipped if the die clip is already playing.
		if(MoveColPlay () == true)
		{
			if(AnimationComponent.IsPlaying(DieClip.name) == false)
			{
				nEventType = HouseScript.Rand.Next (0, 2);
				
				PrevAniClip = AttackClip[nEventType];
				AnimationComponent.Play (AttackClip[nEventType].name);
			}
		}
		
		// After arrival, the NPC removes itself once the chosen attack clip finishes, provided the
		// animation is not paused. On the arrival frame the clip has just started, so IsPlaying is
		// true and nothing happens yet.
		if(bDie == false && bMove == false && bPaused == false)
		{
			if(AnimationComponent.IsPlaying(AttackClip[nEventType].name) == false)
			{
				string tag = this.transform.parent.tag.Remove (0,3);
				int doorIndex = 0;
				int.TryParse (tag, out doorIndex);
			
				if(doorIndex != 0)
					HouseScript.DestroyMonster(nMonsterID);
			
				ReleaseEvent();
				
				GameObject.Destroy (this.gameObject);
			}
		}
		
		if(bDie == true)
		{
			if(AnimationComponent.IsPlaying(DieClip.name) == false)
			{
				// A revived NPC passes its parent tag, id, position and rotation to
				// MobManager.CreateMobSetPosition before it is destroyed.
				if(Revival)
				{
					GameObject MonsterObject = GameObject.Find ("Monster");
					MobManager monsterMain = MonsterObject.GetComponent<MobManager> ();
					monsterMain.CreateMobSetPosition (this.transform.parent.tag, nMonsterID, this.transform.position, this.transform.rotation);
					
					ReleaseEvent();
					
					GameObject.Destroy (this.gameObject);
				}
				else
				{
					string tag = this.transform.parent.tag.Remove (0,3);
					int doorIndex = 0;
					int.TryParse (tag, out doorIndex);
				
					if(doorIndex != 0)
						HouseScript.DestroyMonster(nMonsterID);
					
					// A death during the TutorialNPC step marks that step as failed.
					if(UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialNPC)
					{
						UITutorialScript.enTutorialEvent = UITutorial.TutorialEvent.TutorialNPCFailed;
					}
					
					if(TimeSleepPrefab != null)
					{
						GameObject.Destroy (TimeSleepPrefab);
						TimeSleepPrefab = null;
					}
				
					ReleaseEvent();
					
					GameObject.Destroy (this.gameObject);
				}
			}
		}
	}
	
	void LateUpdate()
	{
		Vector3 LookAtLocation = PlayerObject.transform.position;
		this.transform.LookAt (LookAtLocation);
	}
	
	public bool MoveColPlay()
	{
		if(bStop == true || bMove == false || bDie == true)
		{
			return false;
		}
		
		Vector3 Position = PlayerObject.transform.position;
		// The player's height is replaced by the NPC's own, so movement stays horizontal.
		Position.y = this.transform.position.y;
		Vector3 MoveRayDirection = this.transform.position - Position;
		MoveRayDirection.Normalize ();

		// Step length per frame: at speed 0.8 and a smoothed frame of 0.02 s, the NPC moves 0.016
		// units.
		float fDistance = WomanWalkSpeed * Time.smoothDeltaTime;
		this.transform.position -= MoveRayDirection * fDistance;
		// Arrival is measured from the world origin, not from the player.
		float length = (this.transform.position - Vector3.zero).magnitude;
		
		if(length <= 6.0f)
		{
			bMove = false;
			return true;
		}
		
		return false;		
	}
	
	public void WalkPlay()
	{
		PrevAniClip = WalkClip;
		AnimationComponent.Play (WalkClip.name);
	}
	
	/// <summary>
	/// Unlike StopTutorialAnimation, this pauses the clip at once, and Update resumes it when
	/// fTimer runs out.
	/// </summary>
	public void StopAnimation(float fTimer)
	{
		bStop = true;
		fStopTimer = fTimer;
		
		PauseAnimation ();
	}

	void PauseAnimation()
	{
		// Reads PrevAniClip.name, so PrevAniClip must already be set; Start sets it through
		// WalkPlay.
		if (AnimationComponent != null)
		{
			fPrevAniTime = AnimationComponent[PrevAniClip.name].time;
			bPaused = true;
			AnimationComponent.Stop();
		}
	}
	
	void ResumeAnimation()
	{
		if (AnimationComponent != null)
		{
			if(PrevAniClip != null)
			{
				AnimationComponent.Play (PrevAniClip.name);
				// The time is restored after Play so the clip continues from where PauseAnimation
				// left it.
				AnimationComponent[PrevAniClip.name].time = fPrevAniTime;
				bPaused = false;
			}
		}
	}
	
	public void StopTutorialAnimation(float fTimer)
	{
		bStop = true;
		fStopTimer = fTimer;
	}
	
	public void DiePlay()
	{
		// The bDie check blocks a second call, so the blood effect and player damage happen once.
		if(bDie == false)
		{
			if(MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene)
			{
				string tagName = this.transform.parent.tag.Remove (0,3);
				int doorIndex = 0;
				int.TryParse (tagName, out doorIndex);
			}
			
			PrevAniClip = DieClip;
			// StopSameLayer stops the walk or attack clips on the same layer before the die clip
			// starts.
			AnimationComponent.Play (DieClip.name, PlayMode.StopSameLayer);
			bDie = true;
			
			
			GameObject.Instantiate (BloodPrefab, this.transform.position, this.transform.rotation);
			
			int PlayerCount = PlayerObject.transform.childCount;
			
			for(int i = 0; i < PlayerCount; ++i)
			{
				Transform PlayerChild = PlayerObject.transform.GetChild (i);
				// Only children tagged "Player" receive the damage call.
				if(PlayerChild.tag == "Player")
				{
					PlayerAnimation PlayerAnimationScript = PlayerChild.GetComponent<PlayerAnimation>();
					PlayerAnimationScript.UpdateNPCDamage(DieDamage, KeyChange, KeyChangeSec);
				}
			}
		}
	}
}
