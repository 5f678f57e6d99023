/*
 * Drives one gold-dropping monster in the main game scene. It walks toward the player until it is
 * near the world origin, waits there, then walks back toward its parent and removes itself once it
 * is past it. Start looks up scene managers by object name and subscribes to player-item and
 * MainRoot events, and each self-destroy path calls ReleaseEvent first. Each frame Update runs the
 * timed stop, hit recovery, movement through MoveColPlay, the idle wait and the death wait, while
 * outside callers drive HitPlay, DiePlay, CriDiePlay and StopAnimation.
 */
using UnityEngine;

public class GoldMobAnimation : MonoBehaviour
{
	// 몬스터 AudioClip 추가 (19.05.07)
	private const string strPath = "Sound/Monster/";
	// 몬스터 AudioClip 추가 (19.05.07)
	private enum MonsterSoundList
	{
		/// <summary>
		/// SetMonsterSoundClip uses these member names as asset names under strPath, so Monster_Hit
		/// loads "Sound/Monster/Monster_Hit" from Resources, and renaming a member changes the path
		/// it loads.
		/// </summary>
		Monster_Hit,
		Monster_walk,
		Monster_die,
	}
	/// <summary>
	/// bHit lasts until HitClip stops playing; bDie waits for the death clip to end; bStop marks a
	/// timed freeze counted down in Update.
	/// </summary>
	private bool bHit;
    private bool bDie;
    private bool bStop;
    private bool bAttack;

	[HideInInspector]
	public bool bRevival;

	[HideInInspector]
	public int nMonsterID = -1;

    private ProbHouseMain HouseScript;
    private MainRoot MainRootScript;

    private GameObject PlayerObject;
    private MobManager mobManager;

    // Player Event 01.18 
    private PlayerManager PlayerScript;
    // Gamble Event 02.19
    private GambleManager gambleManagerScript;
    // Option Event 02.21 
    private GameOptionManager OptionManagerScript;
	// GameData Event 02.22
	private GameDataManager GameDataManagerScript;
    // Item Data
    private GameItemDataScript itemDataScript;
    // Client Data
    private ClientUserDataScript ClientDataScript;

	public Collider MonsterCollider;
	public AudioSource audioSource;

	// 몬스터 AudioClip 추가 (19.04.08)
	private AudioClip SoundClip;

	public Animation AnimationComponent;

	public AnimationClip IdleClip;
	public AnimationClip WalkClip;
	public AnimationClip HitClip;
	public AnimationClip DieClip;
	public AnimationClip CriDieClip;
	public GameObject BloodPrefab;
    public GameObject CoinParentObject;
    public GameObject CoinPrefab;
	private GameObject TimeSleepPrefab;

	
	/// <summary>
	/// The clip to return to after a hit or a resume, together with the playback time that
	/// PauseAnimation saved from it.
	/// </summary>
	private AnimationClip PrevAniClip;
    private float fPrevAniTime;
	private float fStopTimer;
    /// <summary>
    /// Remaining hits; the hit that brings this to zero kills. Starting at 3, the first two hits
    /// pay HitRewardGold each (15 + 15), and the third calls DiePlay for RewardScore 100 and
    /// DieRewardGold 150.
    /// </summary>
    public int MonsterHitCount = 0;
    /// <summary>
    /// Seconds spent idle near the origin before the monster turns back; Update counts this down.
    /// </summary>
    public float MonsterWaitDealySec = 0;

    public int RewardScore = 100;

    public int RewardCriScore = 150;
    public int DieRewardGold = 150;
    public int HitRewardGold =15;
    /// <summary>
    /// The walk step per second is ZombieDefaultWalkSpeed × ZombieAnimationSpeed, so the defaults
    /// give 1 unit per second (about 0.017 per frame at 60 fps). ZombieAnimationSpeed also sets the
    /// walk clip's playback speed.
    /// </summary>
    public float ZombieAnimationSpeed = 1.0f;
    public float ZombieDefaultWalkSpeed = 1.0f;

	/// <summary>
	/// WalkPlay sets bJump for one walk-clip play, and the object only moves while bWalk is true,
	/// between JumpStartEvent and JumpEndEvent.
	/// </summary>
	private bool bJump = false;
	private bool bWalk = false;
	// 몬스터 이동
    private Vector3 TargetPos = Vector3.zero;
    /// <summary>
    /// Return-trip state. TargetPos is only assigned when the idle wait ends and is only used for
    /// facing; TargetPosDir sets the direction of movement.
    /// </summary>
    private Vector3 TargetPosDir = Vector3.zero;
    private float ZombieWalkSpeed = 1.4f;
	private float fDeltaTime = 0;
	private float fWalkTime = 0;
    /// <summary>
    /// Phase flags: approach (bMove), idle wait (bIdle), return trip (bComeback), then bDestroy
    /// once the monster is past its parent.
    /// </summary>
    private bool bMove = true;
    private bool bComeback = false;
    private bool bIdle = false;
    private bool bDestroy = false;

    // Use this for initialization

    void Start()
    {
		// Each lookup is by exact object name. A missing object makes the GetComponent call throw,
		// so these scene objects must exist before Start runs.
		GameObject rootObject = GameObject.Find("HouseAnimation");
        HouseScript = rootObject.GetComponent<ProbHouseMain>();

		GameObject clientdata = GameObject.Find("ClientUserData");
        ClientDataScript = clientdata.GetComponent<ClientUserDataScript>();

		GameObject itemDatasetting = GameObject.Find("GameItemDataSettings");
        itemDataScript = itemDatasetting.GetComponent<GameItemDataScript>();

		GameObject rootObject1 = GameObject.Find("MainRoot");
		MainRootScript = rootObject1.GetComponent<MainRoot>();

        GameObject rootObject2 = GameObject.Find("GameOptionInfomation");
        OptionManagerScript = rootObject2.GetComponent<GameOptionManager>();

		GameObject rootObject3 = GameObject.Find("GameDataManager");
		GameDataManagerScript = rootObject3.GetComponent<GameDataManager>();

        PlayerObject = GameObject.Find("Player");

		GameObject rootObject4 = GameObject.Find("Monster");
        mobManager = rootObject4.GetComponent<MobManager>();

        bComeback = false;
        bIdle = false;

        // Player Event 01.18 
        PlayerScript =  PlayerObject.GetComponent<PlayerManager>();
        // Each handler added here stays registered on longer-lived objects until ReleaseEvent
        // removes it.
        PlayerScript.ActiveGameItemUseEventChanged += new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);

		MainRootScript.ActiveMainGameEventChanged += new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
		MainRootScript.ActiveSceneEventChanged += new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);
    }

	/// <summary>
	/// Must run before this object is destroyed, or the publishers keep calling handlers on a
	/// destroyed component.
	/// </summary>
	public void ReleaseEvent()
	{
		// Player Event 01.18 
		PlayerScript.ActiveGameItemUseEventChanged -= new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
				
		MainRootScript.ActiveMainGameEventChanged -= new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
		MainRootScript.ActiveSceneEventChanged -= new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);
	}

	/// <summary>
	/// Saves and stops the current clip when the menu opens, and restarts it at the saved time when
	/// the main game returns.
	/// </summary>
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
	/// Ends the monster on None or Success without calling HouseScript.DestroyMonster, unlike the
	/// removals in Update.
	/// </summary>
	private void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
	{
		if (reason == MainRoot.MainGameEventChangeReason.None 
		    || reason == MainRoot.MainGameEventChangeReason.Success) 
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
	}
    // Update is called once per frame
    void Update()
    {
		// Outside the main game scene every timer, move and removal check is frozen.
		if(MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.MainGameScene)
		{
			return;
		}
        
		if (bDestroy)
        {
			if (this.gameObject != null)
			{
				// The parent's tag minus its first three characters is read as a number. A tag
				// such as "abc12" gives 12 and reports the removal; if the rest does not parse,
				// count is 0 and nothing is reported. A tag shorter than three characters makes
				// Remove throw.
				string pname = this.transform.parent.tag.Remove(0, 3);
				int count = 0;
				int.TryParse(pname, out count);
				
				if(count != 0)
				{
					HouseScript.DestroyMonster(nMonsterID);
				}
				
				ReleaseEvent();
				Destroy(this.gameObject);
			}
            
            return;
        }

		if(bStop)
		{
			// Counts down the time passed to StopAnimation, then resumes the clip and time that
			// PauseAnimation saved.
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

		if (bHit)
		{
			if (AnimationComponent.IsPlaying(HitClip.name) == false)
			{
				bHit = false;
				
				// Returns to the walk or idle clip that was running before the hit.
				AnimationComponent.Play(PrevAniClip.name);

			}
		}
		else
		{

            // Hit recovery skips movement and death checks, so a monster is frozen in place for
            // the whole hit clip.
            MoveColPlay();

            if (bIdle && !bStop)
            {
                PrevAniClip = IdleClip;
                AnimationComponent.Play(IdleClip.name);

                   // The wait runs only while the scene is the main game, no timed stop is active and
                   // the monster is not playing a hit clip, so pauses, stops and hits lengthen it.
                   MonsterWaitDealySec -= Time.smoothDeltaTime;

                if(MonsterWaitDealySec <= 0)
                {
                    bMove = true;
                    bComeback = true;
                    bIdle = false;

                    // The direction runs from the parent, flattened to this height, to the
                    // monster. With the parent at (0,0,20) and the monster at (0,0,3.6),
                    // TargetPosDir is (0,0,-1) and TargetPos becomes (0,0,15), which lies back
                    // toward the parent.
                    Vector3 tempPos = this.transform.parent.position;
                    tempPos.y = this.transform.position.y;
                    TargetPosDir = this.transform.position - tempPos;
                    TargetPosDir.Normalize();
                    TargetPos =  TargetPos - (TargetPosDir * 15.0f);

                    WalkPlay();
                }
            }

			if (bDie)
			{
				// Removal waits until DieClip is no longer playing, then reports the parent's tag
				// number the same way as the bDestroy branch.
				if (AnimationComponent.IsPlaying(DieClip.name) == false)
				{
					string pname = this.transform.parent.tag.Remove(0, 3);
					int count = 0;
					int.TryParse(pname, out count);
			
					if(count != 0)
					{
						HouseScript.DestroyMonster(nMonsterID);
					}
			
					ReleaseEvent();
				    Destroy(this.gameObject);	
				}
			}
		}
    }
    private void LateUpdate()
    {
        if (bComeback)
        {
            // During the return trip the monster faces TargetPos; otherwise it keeps facing the
            // player.
            base.transform.LookAt(TargetPos);
        }
        else
        {
                base.transform.LookAt(PlayerObject.transform.position);
        }
    }

    /// <summary>
    /// Returns true only on the frame a phase ends: arrival near the origin in the approach, or
    /// passing the parent on the return. Otherwise it moves and returns false.
    /// </summary>
    public bool MoveColPlay()
    {
        if (bIdle)
        {
            return false;
        }

        if (bDie || !bMove || bDestroy)
        {
            return false;
        }

        if (bComeback)
        {
			if(bJump == true)
			{
				if(bWalk)
				{
                    // Moves against TargetPosDir, that is, toward the parent.
                    ZombieWalkSpeed = ZombieDefaultWalkSpeed * ZombieAnimationSpeed;

				    float walkspeed = (ZombieWalkSpeed);

				    float fCalSpeed	= walkspeed * Time.smoothDeltaTime;

                    transform.position -= TargetPosDir * fCalSpeed;
                }

                // Once the walk clip ends outside a hit, bJump clears, and the next frame's
                // WalkPlay starts another step.
                if (!bHit && AnimationComponent.IsPlaying(WalkClip.name) == false)
				{
					fDeltaTime = 0;
					bJump = false;
				}
			}
			else
			{
				if(!bJump && !bWalk)
					WalkPlay();
			}

            Vector3 tempPos = this.transform.parent.position;
            tempPos.y = this.transform.position.y;
            Vector3 dir = this.transform.position - tempPos;

             // dir is not normalized, so the dot product is the distance along the parent's
             // forward axis. A result of -1 or less means the monster is at least one unit behind
             // the parent.
             float dot = Vector3.Dot(this.transform.parent.forward, dir);

             if(dot <= -1)
             {
                 bDestroy = true;

                  return true;
             }
        }
        else
        {
			if(bJump == true)
			{
				if(bWalk)
				{
                    Vector3 playerpos = PlayerObject.transform.position;
                    playerpos.y = this.transform.position.y;
                    // This local hides the TargetPos field. The approach step moves toward the
                    // player on the horizontal plane without touching the return target.
                    Vector3 TargetPos = this.transform.position - playerpos;

                    TargetPos.Normalize();
                    ZombieWalkSpeed = ZombieDefaultWalkSpeed * ZombieAnimationSpeed;

				    float walkspeed = (ZombieWalkSpeed);

				    float fCalSpeed	= walkspeed * Time.smoothDeltaTime;

                    transform.position -= TargetPos * fCalSpeed;

                }

                if (!bHit && AnimationComponent.IsPlaying(WalkClip.name) == false)
				{
					fDeltaTime = 0;
					bJump = false;
				}
			}
			else
			{
				if(!bJump && !bWalk)
					WalkPlay();
			}

            // 플레이어 와의 거리를 재서 접촉을 시작한다.

            float fCalc = 0.0f;

            // The stop check measures distance from the world origin, not from the player. At 3.6
            // units or closer the monster switches to idle.
            fCalc = (this.transform.position - Vector3.zero).magnitude ;

            if (fCalc <= 3.6f)
            {
                bMove = false;
                bIdle = true;

                return true;
            }
		}
        return false;
    }

	/// <summary>
	/// Does nothing during a timed stop. Otherwise it restarts the walk clip at
	/// ZombieAnimationSpeed and clears bWalk until JumpStartEvent fires.
	/// </summary>
	public void WalkPlay()
	{
        if(bStop)
        {
            return;
        }

        bJump = true;
        bWalk = false;

        fDeltaTime = 0;

		AnimationComponent[WalkClip.name].speed = ZombieAnimationSpeed;

		PrevAniClip = WalkClip;
		AnimationComponent.Play(WalkClip.name);
	}

	/// <summary>
	/// The hit sound plays even when MonsterHitCount is already zero, but then no gold, animation
	/// or effects follow.
	/// </summary>
	public void HitPlay()
	{
        //hit sfx play
        if (OptionManagerScript.FX_Play)
        {
			// AudioClip Change (19.05.07)
			audioSource.clip = SetMonsterSoundClip(MonsterSoundList.Monster_Hit);
            audioSource.loop = false;
            audioSource.Play();
        }

        if (MonsterHitCount > 0)
        {
            MonsterHitCount--;

            bHit = true;
            bWalk = false;

            if (MonsterHitCount <= 0)
            {
                // The killing hit returns before the blood and coin spawn below, because DiePlay
                // spawns its own blood.
                DiePlay();
                return;
            }
            else
            {
                ClientDataScript.EarnGold += HitRewardGold;
                AnimationComponent.Play(HitClip.name);
            }

            Vector3 Temppos = this.transform.position;
            Temppos.y += 1.8f;

            // The blood effect appears 1.8 units above the monster's feet and is destroyed after
            // one second.
            GameObject blood1 =(GameObject)Instantiate(BloodPrefab, Temppos, this.transform.rotation);
            Destroy(blood1, 1.0f);

            //Coin이 따라 오게 했던 이팩트
            Instantiate(CoinPrefab, CoinParentObject.transform.position, CoinParentObject.transform.rotation);
            

        }
	}

	/// <summary>
	/// Freezes the current clip for fTimer seconds; Update resumes it when the countdown reaches
	/// zero.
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
            // Saves the position in PrevAniClip so that ResumeAnimation can continue from the same
            // point.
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

	/// <summary>
	/// The bDie guard makes repeat calls pay nothing. Disabling the collider stops further hits
	/// from reaching the dead monster.
	/// </summary>
	public void DiePlay()    
	{
        if (!bDie)
        {
            MonsterCollider.enabled = false;

            bHit = false;
            bIdle = false;
            PrevAniClip = DieClip;
            AnimationComponent.Play(DieClip.name);

            Vector3 Temppos = this.transform.position;
            Temppos.y += 1.8f;

            GameObject blood1 = (GameObject)Instantiate(BloodPrefab, Temppos, this.transform.rotation);
            Destroy(blood1, 1.0f);

            bDie = true;

            // 點收 累加
            ClientDataScript.CurrentScore += RewardScore;
            ClientDataScript.EarnGold += DieRewardGold;
        }
	}

    public void CriDiePlay()
    {
        if (!bDie)
        {
            MonsterCollider.enabled = false;

            bHit = false;
            bIdle = false;
            PrevAniClip = CriDieClip;
            AnimationComponent.Play(CriDieClip.name);

            Vector3 Temppos = this.transform.position;
            Temppos.y += 1.8f;

            GameObject blood1 = (GameObject)Instantiate(BloodPrefab, Temppos, this.transform.rotation);
            Destroy(blood1, 1.0f);

            // When RandomBoxType is 7, the critical reward is doubled on this instance, so the
            // defaults give 300 score instead of 150.
            bDie = true;

            //------------------------------------------
            //2012.06.20 - 필살기 보상점수 반영
            if (itemDataScript.RandomBoxType == 7)
            	{ RewardCriScore *= 2; }

            // 點收 累加
            ClientDataScript.CurrentScore += RewardCriScore;
            ClientDataScript.EarnGold += DieRewardGold;
            //------------------------------------------

            ClientDataScript.MonsterCountDown(-1);


        }
    }

	/// <summary>
	/// Opens the window in which MoveColPlay moves the monster during the walk clip.
	/// </summary>
	public void JumpStartEvent()
	{
		bWalk = true;
	}

	/// <summary>
	/// Closes that movement window.
	/// </summary>
	public void JumpEndEvent()
	{
		bWalk = false;
	}

	// 몬스터 AudioClip 추가 (19.04.08)
	private AudioClip SetMonsterSoundClip(MonsterSoundList SelectClipName)
	{
		// Loads the clip anew on each call and returns null if no AudioClip exists at that path.
		SoundClip = Resources.Load(strPath + SelectClipName.ToString(), typeof(AudioClip)) as AudioClip;

		return SoundClip;
		
	}
}
