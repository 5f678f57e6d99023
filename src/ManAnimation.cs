/*
 * Drives one walking NPC that moves toward the player and disappears once within 6 units of the
 * world origin; it hurts the player only when killed. Start picks one of two walk clips at random
 * and subscribes to player-item and MainRoot events, and ReleaseEvent removes them before each
 * self-destroy. Update handles tutorial failure and a timed stop that behaves differently in the
 * tutorial scene. It also handles movement through MoveColPlay, removal on arrival, and respawn or
 * removal after the die clip ends.
 */
using UnityEngine;

public class ManAnimation : MonoBehaviour {

	private bool bDie;
	private bool bStop;

	private float fStopTimer;

	private ProbHouseMain HouseScript;
	private MainRoot MainRootScript;

	private GameObject PlayerObject;

    // Player Event 01.18 
    private PlayerManager PlayerScript;
	// UI Tutorial 01.27
	private UITutorial UITutorialScript;

	public Animation AnimationComponent;

	/// <summary>
	/// WalkPlay picks index 0 or 1 at random, so both slots must hold a clip.
	/// </summary>
	public AnimationClip[] WalkClip = new AnimationClip[2];
	public AnimationClip DieClip;
	public GameObject BloodPrefab;
	private GameObject TimeSleepPrefab;

	private GameObject ShadowPrefabObject;
	
	private AnimationClip PrevAniClip;
    private float fPrevAniTime;

	/// <summary>
	/// When true, a finished death asks MobManager to spawn a mob in the same place instead of
	/// reporting the removal.
	/// </summary>
	public bool Revival;
	public bool KeyChange;
	public float KeyChangeSec;

    public float ManWalkSpeed = 0.8f;
    /// <summary>
    /// Passed with KeyChange and KeyChangeSec to every child of Player tagged "Player" when this
    /// NPC dies.
    /// </summary>
    public int DieDamage = 10;

	[HideInInspector]
	public int nMonsterID = -1;

	// 몬스터 이동
	private bool bMove = true;
	
	// Use this for initialization
	void Start () {
		GameObject rootObject = GameObject.Find("HouseAnimation");
		HouseScript = rootObject.GetComponent<ProbHouseMain>();

		GameObject rootObject1 = GameObject.Find("MainRoot");
		MainRootScript = rootObject1.GetComponent<MainRoot>();

		GameObject rootObject4 = GameObject.Find("TutorialGUI");
		UITutorialScript = rootObject4.GetComponent<UITutorial>();

		PlayerObject = GameObject.Find("Player");

		PlayerScript = PlayerObject.GetComponent<PlayerManager>();
		PlayerScript.ActiveGameItemUseEventChanged += new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
		

		MainRootScript.ActiveMainGameEventChanged += new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
		MainRootScript.ActiveSceneEventChanged += new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);

		//초기 시작시 걷기
		WalkPlay();
	}

	public void ReleaseEvent()
	{
		// Player Event 01.18 
		PlayerScript.ActiveGameItemUseEventChanged -= new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
		
		MainRootScript.ActiveMainGameEventChanged -= new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
		MainRootScript.ActiveSceneEventChanged -= new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);
	}

	private void Instance_ActiveSceneEventChanged(object sender, MainRoot.SceneEventChangeReason reason)
	{
		switch(reason)
		{
		case MainRoot.SceneEventChangeReason.MainGameScene:
			ResumeAnimation();
			break;
		case MainRoot.SceneEventChangeReason.MenuScene:
			PauseAnimation();
			break;
		}
	}

	/// <summary>
	/// Besides None and Success, LeadGameWait also removes the NPC, and none of these report to
	/// HouseScript.
	/// </summary>
	private void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
	{
		if (reason == MainRoot.MainGameEventChangeReason.None 
		    || reason == MainRoot.MainGameEventChangeReason.LeadGameWait ||
		    reason == MainRoot.MainGameEventChangeReason.Success) 
		{
			if (this.gameObject != null)
			{
				ReleaseEvent();
				Destroy(this.gameObject);
			}
		}		
	}
	
	private void Instance_ActiveGameItemUseEventChanged(object sender,
	                                                    PlayerManager.GameItemUseEventReason reason)
	{
		if(reason == PlayerManager.GameItemUseEventReason.None)
		{
		}
        else if (reason == PlayerManager.GameItemUseEventReason.StopTimerUse)
        {

        }
        else if (reason == PlayerManager.GameItemUseEventReason.RamboShotGun)
        {
        }
	}
	
	// Update is called once per frame
	void Update () {
		if(MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
		{
			if(UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialFailed
			   || UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialNPCFailed)
			{
				// The number after the tag's first three characters is reported only when it
				// parses to a nonzero value.
				string pname = this.transform.parent.tag.Remove(0, 3);
				int count = 0;
				int.TryParse(pname, out count);
				
				if(count != 0)
				{
					HouseScript.DestroyMonster(nMonsterID);
				}
				
				ReleaseEvent();
				Destroy(this.gameObject);

				return;
			}
		}

		if(bStop)
		{
		
			// In the tutorial the animation stops once the timer runs out and stays stopped until
			// the tutorial reaches TutorialNPC, which starts a fresh walk.
			if(MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
			{
				fStopTimer -= Time.smoothDeltaTime;

				if(fStopTimer <= 0)
				{
					AnimationComponent.Stop();
				}

				if(UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialNPC)
				{
					bStop = false;
					WalkPlay();
				}

			}
			else
			{
				// Outside the tutorial the stop simply counts down and resumes the saved clip and
				// time.
				fStopTimer -= Time.smoothDeltaTime;
			
				if(fStopTimer <= 0)
				{
					if(TimeSleepPrefab != null)
					{
						Destroy(TimeSleepPrefab);
						TimeSleepPrefab = null;
					}

					fStopTimer = 0;
					bStop = false;
					
					ResumeAnimation();
				}
			}
		}

        MoveColPlay();

        // bMove is false without bDie only after MoveColPlay reports arrival, so reaching the
        // origin removes the NPC without any damage.
        if (!bDie && !bMove)
        {
			string pname = this.transform.parent.tag.Remove(0, 3);
			int count = 0;
			int.TryParse(pname, out count);
			
			if(count != 0)
			{
				HouseScript.DestroyMonster(nMonsterID);
			}

			if(TimeSleepPrefab != null)
			{
				Destroy(TimeSleepPrefab);
				TimeSleepPrefab = null;
			}
			
			ReleaseEvent();
			Destroy(this.gameObject);
        }

		if (bDie)
		{
			if (AnimationComponent.IsPlaying(DieClip.name) == false)
			{
				// Respawn passes the parent's tag, the ID and the current pose to MobManager
				// before this object is destroyed.
				if(Revival)
				{
					GameObject rootObject4 = GameObject.Find("Monster");
					MobManager mobManager = rootObject4.GetComponent<MobManager>();

					mobManager.CreateMobSetPosition(this.transform.parent.tag,nMonsterID, this.transform.position,this.transform.rotation);
					ReleaseEvent();
					Destroy(this.gameObject);
				}
				else
				{
					string pname = this.transform.parent.tag.Remove(0, 3);
					int count = 0;
					int.TryParse(pname, out count);
					
					if(count != 0)
					{
						HouseScript.DestroyMonster(nMonsterID);
					}

					// A death during the TutorialNPC stage marks the tutorial as failed.
					if(UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialNPC)
					{
						UITutorialScript.enTutorialEvent = UITutorial.TutorialEvent.TutorialNPCFailed;
					}
					
					ReleaseEvent();
					Destroy(this.gameObject);					
				}
			}
		}
	}

	private void LateUpdate()
	{
		// The NPC always turns to face the player, even while stopped or dying.
		base.transform.LookAt(PlayerObject.transform.position);
	}

    public bool MoveColPlay()
    {
		if(bStop == true)
		{
			return false;
		}

        if (!bMove || bDie)
        {
            return false;
        }

        Vector3 TargetPos = PlayerObject.transform.position;
        TargetPos.y = this.transform.position.y;

        Vector3 dir = this.transform.position - TargetPos;
        dir.Normalize();

		// At the default 0.8, one 60 fps frame moves about 0.013 units toward the player on the
		// horizontal plane.
		float walkspeed = ManWalkSpeed * Time.smoothDeltaTime;
		this.transform.position -= dir * walkspeed;

        // The arrival test measures from the world origin, not from the player, with a 6-unit
        // radius.
        float fDist = (this.transform.position - Vector3.zero).magnitude;

        if (fDist <= 6.0f)
        {
            bMove = false;
            return true;
        }

        return false;
    }

	public void WalkPlay()
	{
		// Next(0, 2) returns 0 or 1, choosing one of the two walk clips.
		int randNum = HouseScript.Rand.Next(0, 2);

		PrevAniClip = WalkClip[randNum];

		AnimationComponent.Play(WalkClip[randNum].name);
		
	}

	/// <summary>
	/// Saves and stops the clip at once, unlike StopTutorialAnimation.
	/// </summary>
	public void StopAnimation(float fTimer)
	{
		bStop = true;
		fStopTimer = fTimer;

        PauseAnimation();
	}

    void PauseAnimation()
    {
        if (AnimationComponent != null)
        {
            fPrevAniTime = AnimationComponent[PrevAniClip.name].time;
            AnimationComponent.Stop();
        }
    }

    void ResumeAnimation()
    {
        if (AnimationComponent != null)
        {
            if (PrevAniClip != null)
            {
                AnimationComponent.Play(PrevAniClip.name);
                AnimationComponent[PrevAniClip.name].time = fPrevAniTime;
            }
        }
    }

	// 게임 튜터리얼 정지
	public void StopTutorialAnimation(float fTimer)
	{
		bStop = true;
		fStopTimer = fTimer;
	}

	public void DiePlay()    
	{
		if (!bDie)
        {
			if(MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene)
			{
                string pname = this.transform.parent.tag.Remove(0, 3);
                int count = 0;
                int.TryParse(pname, out count);
			}

            if (this.gameObject != null)
            {
                PrevAniClip = DieClip;
                // StopSameLayer stops the walk clip so that the die clip can play; Update removes
                // the NPC once it ends.
                AnimationComponent.Play(DieClip.name, PlayMode.StopSameLayer);
            }

            bDie = true;

            if (this.gameObject != null)
            {
                Instantiate(BloodPrefab, this.transform.position, this.transform.rotation);
            }
            // Damage goes to each direct child of Player tagged "Player", and each must carry a
            // PlayerAnimation.
            for (int i = 0; i < PlayerObject.transform.childCount; i++)
            {
                Transform pchild = PlayerObject.transform.GetChild(i);

                if (pchild.tag == "Player")
                {
                    PlayerAnimation ptempController = pchild.GetComponent<PlayerAnimation>();

                    ptempController.UpdateNPCDamage(DieDamage, KeyChange, KeyChangeSec);
                }
            }
        }
	}
}
