using UnityEngine;

public class ChineseMobAnimation : MonoBehaviour
{
    private enum MonsterSoundList { Monster_Hit, Monster_walk, Monster_die };

    private const string strPath = "Sound/Monster/";

    // Script
    private bool bHit = false;
    private bool bDie = false;				// 몬스터 죽음
    private bool bStop = false;				// 몬스터 멈춤
    private bool bAttack = false;
    [HideInInspector]
    public bool bRevival = false;
    private ProbHouseMain HouseScript = null;
    private MainRoot MainRootScript = null;
    private GameObject PlayerObject = null;
    private MobManager mobManager = null;
    private PlayerManager PlayerScript = null;
    private GambleManager gambleManagerScript = null;
    private GameOptionManager OptionManagerScript = null;
    private GameDataManager GameDataManagerScript = null;
    private ClientUserDataScript ClientDataScript = null;
    private GameItemDataScript itemDataScript = null;
    private UIMainGame UIMainGameScript = null;

    // Component
    public Collider MonsterCollider = null;				// Monster Collider Check
    public AudioSource audioSource = null;
    private AudioClip SoundClip = null;

    public Animation AnimationComponent = null;
    public AnimationClip[] WalkClip = null;             // 좀비 walk 애니메이션
    public AnimationClip RevivalClip = null;            // 좀비 부활 애니메이션
    public AnimationClip HitClip = null;                // 좀비 피격 애니메이션
    public AnimationClip AttackClip = null;             // 좀비 물기 애니메이션
    public AnimationClip OvereatClip = null;            // 좀비 독이펙트 애니메이션
    public AnimationClip MissileClip = null;				// 좀비 미사일 발사 애니개션
    public AnimationClip DieClip = null;                // 좀비 죽음 애니메이션
    public AnimationClip CriDieClip = null;             // 좀비 Cri 죽음 애니메이션

    // Particle Effect
    public bool bDieEffect = false;                     // 파티클 이펙트 사용 여부
    public GameObject DieEffectPrefab = null;           // 좀비 죽음 이펙트
    public GameObject AmuletEffectPrefab = null;        // 좀비 AMULET 이펙트
    public GameObject BloodPrefab = null;				// 좀비 블러드
    public GameObject MissilePrefab = null;				// 좀비 미사일
    public GameObject PoisonPrefab = null;				// 독이펙트
    public GameObject SlowEffectPrefab = null;			// 슬로우 키 이펙트
    private GameObject TimeSleepPrefab = null;           // 타임슬립 이펙트
    private GameObject SlowEffectPrefabObject = null;	// 슬로우 키 이펙트 Object

    // GameObject
    private GameObject ShadowPrefabObject = null;		// 그림자 Object

    // 좀비 Animaton Clip
    private AnimationClip PrevAniClip = null;			// 이전 애니메이션 Clip 저장
    private float fPrevAniTime = 0.0f;                  // 이전 애니메이션 Time 저장

    // 몬스터 정보 변수
    [HideInInspector]
    public int nMonsterID = -1;                         // 몬스터 등록 ID
    private int nWalkRand = 0;							// Walk Rand값
    private float fStopTimer = 0.0f;					// 멈춤 Timer
    public int RewardScore = 100;					    // 몬스터 죽음시 보상 점수
    public int RewardCriScore = 150;					// 몬스터 크리 죽음시 보상 점수
    public int RewardGold = 1;                          // 몬스터 죽음시 보상 Gold
    public int RewardCriShowTimeScore = 40;             // 몬스터 크리 죽음시 타임슬립 점수

    public float DebuffDelaySec = 0.0f;					// 디버프제 유지 시간
    public bool PoisonMonster = false;					// Poison 몬스터인지 여부
    public bool AttackSpeedDecreaseMonster = false;		// Attack 속도 감소 몬스터 여부
    public float SpeedDecreaseRateValue = 0.0f;			// Attack 속도 감소 시 Damage 값
    public bool HealthDecreaseMonster = false;			// Heath 감소 몬스터 여부
    public float HelathDecreasePerSecValue = 0.0f;		// Heath 감소 시 Damage 값
    public bool SlowKeyMonster = false;					// SlowKey 몬스터 여부
    public float SlowKeyDecreaseRateValue = 0.0f;       // SlowKey 감소 시 Damage 값

    public bool MissileMonster = false;					// Missile 몬스터 여부
    public float MissileStartDelaySec = 0.0f;			// Missile 몬스터 처음 사작시 Delay 시간
    private bool bMissileAttack = false;				// Missile 몬스터의 공격 유무

    public int RewardShowTimeScore = 0;					// 몬스터 죽음시 타임슬립 점수
    public int MonsterHP = 0;                           // 몬스터 체력
    public int MonsterHitDamage = 10;                   // 몬스터 공격 Damage
    public int MissileHitDamage = 10;                   // 몬스터 공격 Missile Damage
    public float ZombieWalkSpeed = 1.4f;				// 좀비 Walk 속도
    [HideInInspector]
    public float ZombieDefaultWalkSpeed = 0.0f;         // 좀비 기본 Walk 속도
    public float ZombieAnimationSpeed = 1.0f;			// 좀비 Walk 애니메이션 속도

    // Animation Event 플래그 변수
    private bool bJump = false;							// BreakJump StartEvent
    private bool bWalk = false;							// BreakJump EndEvent
    private float fDeltaTime = 0.0f;					// BreakJump DelayTime
    private float fWalkTime = 0.0f;						// Walk Start DelayTime
    private bool bMove = true;							// Move Update
    [HideInInspector]
    public bool bShowTimeMonster = false;				// 타임 슬립 몬스터인지 확인

    // Slam
    private bool bSlam = false;							// 몬스터가 Slam 공격을 받는지에 대한 여부
    private float fSlamSec = 1.0f;						// Slam 시간

    // Slow
    private bool bSlowAttack = false;					// 몬스터가 슬로우 공격을 받는지에 대한 여부
    private float fSlowSec = 0.0f;						// Slow 시간
    private float fSlowSpeed = 0.0f;					// Slow 몬스터의 속도 감소 비율

    // 몬스터 죽음 대기시간
    public float bDieDealySec = 1.0f;					// 몬스터 죽음 대기시간

    /// <summary>
    /// Every lookup below is by scene object name. Each of these objects must exist before this
    /// monster spawns, or the GetComponent calls fail.
    /// </summary>
    private void Start()
    {
        // Monster Collider Init
        MonsterCollider = GetComponent<BoxCollider>();

        // Common Script 접근
        GameObject HouseRoot = GameObject.Find("HouseAnimation");
        HouseScript = HouseRoot.GetComponent<ProbHouseMain>();
        GameObject GameItemData = GameObject.Find("ClientUserData");
        ClientDataScript = GameItemData.GetComponent<ClientUserDataScript>();
        GameObject ItemDataObject = GameObject.Find("GameItemDataSettings");
        itemDataScript = ItemDataObject.GetComponent<GameItemDataScript>();
    
        // Main Root Script init
        GameObject MainRoot = GameObject.Find("MainRoot");
        MainRootScript = MainRoot.GetComponent<MainRoot>();

        GameObject GamlbeDataSetting = GameObject.Find("GambleProbDataSettings");
        gambleManagerScript = GamlbeDataSetting.GetComponent<GambleManager>();

        GameObject GameOptionInfo = GameObject.Find("GameOptionInfomation");
        OptionManagerScript = GameOptionInfo.GetComponent<GameOptionManager>();

        GameObject GameDataManager = GameObject.Find("GameDataManager");
        GameDataManagerScript = GameDataManager.GetComponent<GameDataManager>();

        // 코드에서 Canvas Find로 하는것은 글로벌 객체이고, 메인 게임 끝난후 자동으로 객체가 지워짐.
        // 인스펙터에서 붙은 것으로 해야 넘김. 아니면 객체가 지워짐.
        // 게임 시작시 Start에서 붙이면, 자동으로 처리가 됨.
        GameObject Canvas = GameObject.Find("MainGameGUI");
        UIMainGameScript = Canvas.GetComponent<UIMainGame>();

        // Player Init
        PlayerObject = GameObject.Find("Player");

        // Monster Manager
        GameObject Monster = GameObject.Find("Monster");
        mobManager = Monster.GetComponent<MobManager>();

        // Player Script init
        PlayerScript = PlayerObject.GetComponent<PlayerManager>();
        // These subscriptions must be removed in ReleaseEvent before the object is destroyed.
        // Otherwise the publishers keep calling handlers on a destroyed monster.
        PlayerScript.ActiveGameItemUseEventChanged += new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);

        // 이벤트 핸들러 추가
        MainRootScript.ActiveMainGameEventChanged += new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
        MainRootScript.ActiveSceneEventChanged += new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);

        // Zombie Init
        int nInt = HouseScript.Rand.Next(1, 3);
        int nPoint = HouseScript.Rand.Next(1, 10);
        string strNum = string.Format("0.{0}{1}", nInt, nPoint);
        // The invariant culture makes '.' parse as the decimal point whatever the device locale
        // is. A locale that uses a comma could otherwise misread or reject the string.
        fWalkTime = float.Parse(strNum, System.Globalization.CultureInfo.InvariantCulture);

        // The integer Random.Range excludes its upper bound, so this picks 0 or 1. WalkClip must
        // hold at least two clips.
        nWalkRand = Random.Range(0, 2);

        // A reviving monster plays its revival clip first. RevivalEndEvent clears bRevival and
        // starts walking, and MoveColPlay does nothing until then.
        if (bRevival)
            RevivalPlay();
        else
            WalkPlay();
    }

	/// <summary>
	/// This is called before every Destroy(gameObject) in this class. It unsubscribes from the
	/// player and MainRoot events and removes the child effects this monster created.
	/// </summary>
	public void ReleaseEvent() 
    {
        // 이벤트 핸들러 삭제
        PlayerScript.ActiveGameItemUseEventChanged -= new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
        MainRootScript.ActiveMainGameEventChanged -= new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
        MainRootScript.ActiveSceneEventChanged -= new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);

        if(ShadowPrefabObject != null)
        {
            // The shadow and slow effect are destroyed here explicitly rather than left to the
            // parent's destruction.
            Destroy(ShadowPrefabObject);    // 강제로 부모객체 이벤트만 죽음
            ShadowPrefabObject = null;
        }

        if(SlowEffectPrefabObject != null)
        {
            Destroy(SlowEffectPrefabObject);    // 강제로 부모객체 이벤트만 죽음
            SlowEffectPrefabObject = null;
        }
    }

    private void Instance_ActiveSceneEventChanged(object sender, MainRoot.SceneEventChangeReason reason)
    {
        switch (reason)
        {
            // Returning to the main game resumes the saved clip at its saved time. Opening the
            // menu pauses it.
            case MainRoot.SceneEventChangeReason.MainGameScene:
                ResumeAnimation();
                break;
            case MainRoot.SceneEventChangeReason.MenuScene:
                PauseAnimation();
                break;
        };
    }

    private void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
    {
        // On Wait or Success every live monster removes itself. Destroy is deferred to the end of
        // the frame, so ReleaseEvent runs first to stop further callbacks in the meantime.
        if (reason == MainRoot.MainGameEventChangeReason.Wait ||
            reason == MainRoot.MainGameEventChangeReason.Success)
        {
            if (gameObject != null)
            {
                ReleaseEvent();	// 객체 삭제 전 실행
                Destroy(gameObject);    // 죽은것 처리 이전에 이벤트 갱신됨.
            }
        }

        // On LeadGameWait only monsters that have stopped moving (bMove false, having reached the
        // centre) are removed. Walking monsters stay.
        if(reason == MainRoot.MainGameEventChangeReason.LeadGameWait)
        {
            // 게임오버시 이동을 멈춘 몬스터를 삭제
            if (gameObject != null)
            {
                if (!bMove)
                {
                    // GameOver시 Lead에서 게임을 계속 진행하면 버튼으로 바로 삭제해서 게임오버 즉시 삭제해준다.
                    string strTag = transform.parent.tag;
                    string strParseTag = strTag.Remove(0, 3);
                    int nParseNumber = 0;
                    int.TryParse(strParseTag, out nParseNumber);
                    if (nParseNumber != 0)
                    {
                        HouseScript.DestroyMonster(nMonsterID);
                    }

                    if (TimeSleepPrefab != null)
                    {
                        Destroy(TimeSleepPrefab);   // 타임슬립 이펙트
                        TimeSleepPrefab = null;
                    }

                    ReleaseEvent();	// 객체 삭제 전 실행
                    Destroy(gameObject);    // Lead 아이템 사용
                }
            }
        }
    }

    private void Instance_ActiveGameItemUseEventChanged(object sender, PlayerManager.GameItemUseEventReason reason)
    {
        // The grenade kills every monster except one that is already in its attack.
        if (reason == PlayerManager.GameItemUseEventReason.GrenadeUse)
        {
            if (bAttack == false)
                CriDiePlay();
        }
        else if (reason == PlayerManager.GameItemUseEventReason.RamboShotGun)
        {
            // 기존 몬스터가 죽은 상태이거나, 현재 몬스터가 죽는 상태에서는 Shotgun으로 죽을 필요가 없으므로 예외처리
            if (bDie == true || bHit == true)
                return;

            // Shotgun이 모든 몬스터를 죽일 뻔한 증상 처리
            // 중복으로 데미지 처리되었는지 확인
            if (PlayerScript.nRamboMonsterShotCount >= 1)
                return;

            // 몬스터 위치
            Vector3 vecSelect = PlayerScript.VecHitMonster;

            // 몬스터와 선택된 몬스터 간의 길이(이는 선택된 몬스터와 다른 몬스터와의 길이를 계산한다.)
            float fLength = (vecSelect - this.transform.position).magnitude;

            // 데미지 입힐 범위
            float fSelect = (PlayerScript.ShotRange * 0.1f);
            if (fLength <= fSelect)
            {
                // 데미지를 입혀서 
                if (HitPlay(PlayerScript.RamboMonsterDamage, false, false))
                {
                    // return 유지
                }
                else
                {
                    // 몬스터 Hp 0 이면 죽음 연출을 하라
                    DiePlay();
                }

                // 중복으로 Damage 입히는것을 방지하기 위한 Count 변수
                PlayerScript.nRamboMonsterShotCount++;
            }
        }
    }

    private void Update()
    {
        // All per-frame logic runs only in the main game scene. While the menu is shown, every
        // timer and movement is frozen.
        if (MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene)
        {
            // Missile monsters never walk to the centre. They wait out MissileStartDelaySec, play
            // the missile clip, and then remove themselves.
            if (MissileMonster)
            {
                // 애니메이션 상태 체크
                if (bHit)
                {
                    if (!AnimationComponent.IsPlaying(HitClip.name))
                    {
                        bHit = false;

                        // Walk로 전환
                        WalkPlay();
                    }
                }
                else
                {
                    if (bMissileAttack)
                    {
                        // Once the missile clip has finished, the monster frees its fire button
                        // and house slot and removes itself without dying. The missile itself is
                        // spawned by MissileCreateEvent from the animation.
                        if (!AnimationComponent.IsPlaying(MissileClip.name))
                        {
                            // 죽을 경우 Mat 생성 및 Mat 생성 확률 계산
                            if (gameObject != null)
                            {
                                string strTag = transform.parent.tag;
                                string strParseTag = strTag.Remove(0, 3);
                                int nParseNumber = 0;
                                int.TryParse(strParseTag, out nParseNumber);
                                if (nParseNumber != 0)
                                {
                                    // Btn Flame Disable
                                    UIMainGameScript.DisableFire(nParseNumber);

                                    HouseScript.DestroyMonster(nMonsterID);
                                }

                                ReleaseEvent();	// 객체 삭제 전 실행
                                Destroy(gameObject);    // 죽은것 처리 이전에 이벤트 갱신됨.
                            }
                        }
                    }
                    else
                    {
                        // Before the first shot this counts down every frame. Once it reaches 0
                        // the missile clip plays exactly once, because bMissileAttack stays true.
                        MissileStartDelaySec -= Time.smoothDeltaTime;
                        if (MissileStartDelaySec <= 0.0f)
                        {
                            PrevAniClip = MissileClip;
                            AnimationComponent.Play(MissileClip.name);
                            bMissileAttack = true;
                        }
                    }

                    // 몬스터 사망 상태 체크
                    if (bDie)
                    {
                        // 몬스터가 죽으니 Fire 위치에 있는 몬스터 ID를 지우고 초기화하라.
                        string strTag = transform.parent.tag;
                        string strParseTag = strTag.Remove(0, 3);
                        int nParseNumber = 0;
                        int.TryParse(strParseTag, out nParseNumber);
                        if (nParseNumber != 0)
                        {
                            // Btn Flame Disable
                            UIMainGameScript.DisableFire(nParseNumber);

                            HouseScript.DestroyMonster(nMonsterID);
                        }

                        if (TimeSleepPrefab != null)
                        {
                            Destroy(TimeSleepPrefab);   // 타임슬립 이펙트
                            TimeSleepPrefab = null;
                        }

                        ReleaseEvent();	// 객체 삭제 전 실행
                        Destroy(gameObject);    // 죽은것 처리 이전에 이벤트 갱신됨.
                    }
                }
            }
            else
            {
                // 멈춤
                if (bStop)
                {
                    // The stop timer runs only here. When it expires, the time-sleep effect is
                    // removed and the clip resumes at the time PauseAnimation saved.
                    fStopTimer -= Time.smoothDeltaTime;
                    if (fStopTimer <= 0.0f)
                    {
                        if (TimeSleepPrefab != null)
                        {
                            Destroy(TimeSleepPrefab);   // 타임슬립 이펙트
                            TimeSleepPrefab = null;
                        }

                        fStopTimer = 0.0f;
                        bStop = false;

                        ResumeAnimation();
                    }
                }

                if (bSlowAttack)
                {
                    // The slow lasts fSlowSec. When it ends, the slow effect object is removed.
                    // SetSlowAttack only restarts the timer if the effect already exists.
                    fSlowSec -= Time.smoothDeltaTime;
                    if (fSlowSec <= 0.0f)
                    {
                        bSlowAttack = false;
                        if (SlowEffectPrefabObject)
                        {
                            Destroy(SlowEffectPrefabObject);
                            SlowEffectPrefabObject = null;
                        }
                    }
                }

                // 슬램 공격
                if (bSlam)
                {
                    Vector3 vecPlayerPos = PlayerObject.transform.position;
                    vecPlayerPos.y = this.transform.position.y;

                    // The vector points from the player to the monster with the height levelled,
                    // so adding it pushes the monster straight away from the player.
                    Vector3 vecMobPos = this.transform.position - vecPlayerPos;
                    vecMobPos.Normalize();
                    // The knock-back moves at 1.8 units per second for fSlamSec. For example,
                    // SlamRange 10 gives 1.0 s and about 1.8 units of push.
                    float fSlamSpeed = 1.8f;
                    float fSlamSpeedValue = fSlamSpeed * Time.smoothDeltaTime;
                    transform.position += vecMobPos * fSlamSpeedValue;

                    fSlamSec -= Time.smoothDeltaTime;
                    if (fSlamSec <= 0.0f)
                        bSlam = false;
                }

                // 애니메이션 상태 체크
                if (bHit)
                {
                    // 피격되면 Stop하게되므로, 다시 Pause() 시켜야함.
                    // Pause() 상황에서 피격이 발생할 경우 상황 해결 필요.
                    if (!AnimationComponent.IsPlaying(HitClip.name))
                    {
                        bHit = false;
                    }
                }
                else
                {
                    // Attack 애니메이션
                    if (MoveColPlay())
                    {
                        if (PoisonMonster)
                        {
                            PrevAniClip = OvereatClip;
                            AnimationComponent.Play(OvereatClip.name);
                        }
                        else
                        {
                            // The attack clip state is enabled explicitly before playing, so that
                            // Play starts from an enabled state.
                            AnimationComponent[AttackClip.name].enabled = true;
                            PrevAniClip = AttackClip;
                            AnimationComponent.Play(AttackClip.name);
                        }
                    }


                    // 멈춤 상태에서는 애니메이션 시간 체크를 하지 않는다.(Pause 함수가 Animation Pause 시킨다.)
                    if (!bStop)
                    {
                        // OverEat 상황일 경우
                        if (PoisonMonster)
                        {
                            // A poison monster that has reached the centre removes itself when the
                            // overeat clip ends. The poison is spawned from the clip's event.
                            if (bMove == false)
                            {
                                if (!AnimationComponent.IsPlaying(OvereatClip.name))
                                {
                                    string strTag = transform.parent.tag;
                                    string strParseTag = strTag.Remove(0, 3);
                                    int nParseNumber = 0;
                                    int.TryParse(strParseTag, out nParseNumber);
                                    if (nParseNumber != 0)
                                    {
                                        HouseScript.DestroyMonster(nMonsterID);
                                    }

                                    if (TimeSleepPrefab != null)
                                    {
                                        Destroy(TimeSleepPrefab);   // 타임슬립 이펙트
                                        TimeSleepPrefab = null;
                                    }

                                    ReleaseEvent();	// 객체 삭제 전 실행
                                    Destroy(gameObject);    // 죽은것 처리 이전에 이벤트 갱신됨.
                                }
                            }
                        }
                        // Zombie 상황일 경우
                        else
                        {
                            // 만약 벽(Limit) 충돌과 플레이어 밀렸을때 Attack가 끝까지 oplay 안되면 강제로 소멸함.
                            if (bMove == false)
                            {
                                // A melee monster at the centre removes itself when the attack
                                // clip ends. The damage is applied from AttackHitEvent during the
                                // clip.
                                if (!AnimationComponent.IsPlaying(AttackClip.name))
                                {
                                    string strTag = transform.parent.tag;
                                    string strParseTag = strTag.Remove(0, 3);
                                    int nParseNumber = 0;
                                    int.TryParse(strParseTag, out nParseNumber);
                                    if (nParseNumber != 0)
                                    {
                                        HouseScript.DestroyMonster(nMonsterID);
                                    }

                                    if (TimeSleepPrefab != null)
                                    {
                                        Destroy(TimeSleepPrefab);   // 타임슬립 이펙트
                                        TimeSleepPrefab = null;
                                    }

                                    ReleaseEvent();	// 객체 삭제 전 실행
                                    Destroy(gameObject);    // 죽은것 처리 이전에 이벤트 갱신됨.
                                }
                            }
                        }
                    }

                    // 몬스터 사망 상태 체크
                    if (bDie)
                    {
                        // 몬스터가 죽으니 Fire 위치에 있는 몬스터 ID를 지우고 초기화하라.
                        string strTag = transform.parent.tag;
                        string strParseTag = strTag.Remove(0, 3);
                        int nParseNumber = 0;
                        int.TryParse(strParseTag, out nParseNumber);
                        if (nParseNumber != 0)
                        {
                            if (MissileMonster)
                            {
                                // Btn Flame Disable
                                UIMainGameScript.DisableFire(nParseNumber);
                            }

                            HouseScript.DestroyMonster(nMonsterID);
                        }

                        if (TimeSleepPrefab != null)
                        {
                            Destroy(TimeSleepPrefab);   // 타임슬립 이펙트
                            TimeSleepPrefab = null;
                        }

                        ReleaseEvent();	// 객체 삭제 전 실행
                        Destroy(gameObject);    // 죽은것 처리 이전에 이벤트 갱신됨.
                    }
                }
            }
        }
    }

    private void LateUpdate()
    {
        // Facing the player is applied in LateUpdate, after all movement for the frame, so the
        // rotation matches the final position.
        transform.LookAt(PlayerObject.transform.position);
    }

    // 슬로우 키 처리
    public void SetSlowAttack()
    {
        // Repeated slow hits restart the duration and speed factor but reuse the one effect
        // object.
        bSlowAttack = true;
        // SpeedReductionSec is scaled by 0.1 to give seconds, and SpeedReduction by 0.01 to give a
        // speed multiplier. For example, 50 and 40 give a 5 s slow at 0.4 times walk speed.
        fSlowSec = PlayerScript.SpeedReductionSec * 0.1f;
        fSlowSpeed = PlayerScript.SpeedReduction * 0.01f;

        if (SlowEffectPrefabObject == null)
        {
            SlowEffectPrefabObject = (GameObject)Instantiate(SlowEffectPrefab, transform.position, transform.rotation);
            SlowEffectPrefabObject.transform.parent = transform;
        }
    }

    // 충돌 체크 함수
    public bool MoveColPlay()
    {
        // No movement happens while reviving, stopped, attacking, dead, arrived or knocked back.
        // The false return means "not arrived".
        if (bRevival || bStop || bAttack || bDie || !bMove || bSlam)
        {
            return false;
        }

        if (bJump)
        {
            // The monster moves only between the clip's JumpStartEvent and JumpEndEvent, which
            // gives a step-wise gait in time with the animation.
            if (bWalk)
            {
                Vector3 vecPlayerPos = PlayerObject.transform.position;
                vecPlayerPos.y = this.transform.position.y;

                Vector3 vecMobPos = this.transform.position - vecPlayerPos;
                vecMobPos.Normalize();

                // The walk speed is rebuilt every frame from the default speed and the animation
                // speed. For example, 1.4 × 1.0 moves 1.4 units per second, and a slow of 0.4
                // makes it 0.56.
                ZombieWalkSpeed = ZombieDefaultWalkSpeed * ZombieAnimationSpeed;
                float fWalkSpeed = ZombieWalkSpeed;

                if (bSlowAttack)
                    fWalkSpeed *= fSlowSpeed;

                float fSpeed = fWalkSpeed * Time.smoothDeltaTime;
                // Subtracting the away-from-player vector moves the monster toward the player on a
                // level plane.
                transform.position -= vecMobPos * fSpeed;
            }

            // Animation Play End가 아직 끝나지 않았다면(진행중이라면)
            // 애니메이션은 실행되어야 하므로 Update문을 Return 시킨다.
            if (!bHit)
            {
                // When the walk clip ends, bJump is cleared. The branch below then waits fWalkTime
                // before replaying the walk, which gives the pause between steps.
                if (!AnimationComponent.IsPlaying(WalkClip[nWalkRand].name))
                {
                    fDeltaTime = 0.0f;
                    bJump = false;
                }
            }
        }
        else
        {
            fDeltaTime += Time.smoothDeltaTime;
            if (fDeltaTime >= fWalkTime)
            {
                WalkPlay();
            }
        }

        // Center와 충돌 계산
        float fLength = (this.transform.position - Vector3.zero).magnitude;
        if (fLength <= 3.6f)
        {
            bMove = false;
            return true;
        }

        return false;
    }

    // Walk 애니메이션 플레이
    public void WalkPlay()
    {
        // Walking never restarts while stopped or attacking. The stop resumes the saved clip
        // instead.
        if (bStop || bAttack)
        {
            return;
        }

        bJump = true;
        bWalk = false;
        fDeltaTime = 0.0f;
        AnimationComponent[WalkClip[nWalkRand].name].speed = ZombieAnimationSpeed;

        PrevAniClip = WalkClip[nWalkRand];
        AnimationComponent.Play(WalkClip[nWalkRand].name);
    }

    // 슬램 공격
    private void SlamPlay()
    {
        bSlam = true;
        // SlamRange is scaled by 0.1 to give the knock-back duration in seconds.
        fSlamSec = PlayerScript.SlamRange * 0.1f;
    }

    // 피격 애니메이션 플레이
    public bool HitPlay(int nDamage, bool bSlam, bool bSlow)
    {
        // While firing a missile or attacking, hits are ignored and reported as "still alive", so
        // callers do not start a death.
        if (bMissileAttack)
            return true;

        if (bAttack)
            return true;

        if (OptionManagerScript.FX_Play)
        {
            audioSource.clip = SetMonsterSoundClip(MonsterSoundList.Monster_Hit);
            audioSource.loop = false;
            audioSource.Play();
        }

        // The hit sound above plays even when HP is already 0. This block applies only to a living
        // monster.
        if (MonsterHP > 0)
        {
            bHit = true;
            bWalk = false;
            MonsterHP -= nDamage;

            // 몬스터가 죽으면 바로 이곳에서 종료하여 애니메이션으로 데미지를 입어도 무시되게 한다.
            if (MonsterHP <= 0)
            {
                return false;
            }

            PrevAniClip = HitClip;
            AnimationComponent.Play(HitClip.name);

            // Missile monsters take damage but are never knocked back or slowed.
            if (MissileMonster == false)
            {
                if (bSlam)
                    SlamPlay();
                if (bSlow)
                    SetSlowAttack();
            }

            Vector3 BlppdPos = transform.position;
            BlppdPos.y += 1.8f;
            GameObject BloodObject = (GameObject)Instantiate(BloodPrefab, BlppdPos, transform.rotation);
            Destroy(BloodObject, 1.0f);

            return true;
        }

        // A false return here means the monster was already at 0 HP.
        return false;
    }

    // 애니메이션 시간 멈춤
    public void StopAnimation(float fTimer)
    {
        bStop = true;			// 멈춤 플래그
        fStopTimer = fTimer;	// 멈춤 Timer

        PauseAnimation();
    }

    // 이전 애니메이션 Stop
    private void PauseAnimation()
    {
        if (AnimationComponent != null)
        {
            // Animation.Stop rewinds the clip, so its time is saved first and restored by
            // ResumeAnimation. PrevAniClip must have been set by an earlier Play.
            fPrevAniTime = AnimationComponent[PrevAniClip.name].time;
            AnimationComponent.Stop();
        }
    }

    // 이전 애니메이션 Resume
    private void ResumeAnimation()
    {
        if (AnimationComponent != null && PrevAniClip != null)
        {
            // Play restarts from 0, so the saved time is written back afterwards.
            AnimationComponent.Play(PrevAniClip.name);
            AnimationComponent[PrevAniClip.name].time = fPrevAniTime;
        }
    }

    // 사망 애니메이션 플레이
    public void DiePlay()
    {
        // 이동불가 (죽었으므로)
        // 몬스터 멈춤
        if (bMissileAttack)
            return;

        if (bAttack)
            return;

        // 이중으로 Gamble 객체를 생성하지 않게 한다.
        if (!bDie)
        {
            // 죽을 경우 Mat 생성 및 Mat 생성 확률 계산
            int nShuffleMat = gambleManagerScript.GetMaterialType();
            if (nShuffleMat > 0)
            {
                string strTag = transform.parent.tag;
                string strParseTag = strTag.Remove(0, 3);
                int nParseNumber = 0;
                int.TryParse(strParseTag, out nParseNumber);
                string ParentsName = "MobObject";
                // Materials drop at the "MobObject" + slot-number child of Monster, offset up 0.5
                // and back 0.7 on z. That child must exist for the slot.
                ParentsName += nParseNumber.ToString();

                GameObject Monster = GameObject.Find("Monster");
                Transform MatPosition = Monster.transform.FindChild(ParentsName);
                Vector3 MatVector = MatPosition.position;
                MatVector.y = MatVector.y + 0.5f;
                MatVector.z = MatVector.z - 0.7f;
                mobManager.CreateMaterialSetPosition(MatVector, transform.rotation, nShuffleMat);
            }

            // Collder Active = false
            MonsterCollider.enabled = false;
            MonsterHP = 0;

            bHit = false;	// 중복 방지를 위한 작업

            // 패러클 이펙트 사용
            if (bDieEffect)
            {
                Vector3 DieEffectPos = transform.position;
                DieEffectPos.y += 1.8f;

                GameObject DieEffectObject = (GameObject)Instantiate(DieEffectPrefab, DieEffectPos, transform.rotation);
                Destroy(DieEffectObject, 1.0f);

                if (AmuletEffectPrefab != null)
                {
                    DieEffectPos = transform.position;
                    GameObject AmuletEffectObject = (GameObject)Instantiate(AmuletEffectPrefab, DieEffectPos, transform.rotation);
                    Destroy(AmuletEffectObject, 1.5f);
                }
            }
            // Animation 사용
            else
            {
                // 사망 애니메이션
                PrevAniClip = DieClip;
                AnimationComponent.Play(DieClip.name);

                // 그림자 삭제 및 총상 효과 생성
                Vector3 BlppdPos = transform.position;
                BlppdPos.y += 1.8f;
                GameObject BloodObject = (GameObject)Instantiate(BloodPrefab, BlppdPos, transform.rotation);
                Destroy(BloodObject, 1.0f);
            }

            bDie = true;

            ClientDataScript.CurrentScore += RewardScore;
            ClientDataScript.EarnGold += RewardGold;

            // 아이템 타임슬립 사용시 몬스터 Kill하면 시간 방해하지 않도록 방지
            if (!bShowTimeMonster && GameDataManagerScript.ShowTime != 1)
            {
                // 몬스터 죽었을때 타임슬립 상승수치
                ClientDataScript.CurrentShowTimeScore += RewardShowTimeScore;

                // 타임슬립 게이지가 100%가 되었을 때
                if (ClientDataScript.CurrentShowTimeScore >= GameDataManagerScript.GetCurrentShowTimeScore())
                {
                    ClientDataScript.CurrentShowTimeScore = GameDataManagerScript.GetCurrentShowTimeScore();
                    GameDataManagerScript.SetShowTime();
                }

                ClientDataScript.MonsterCountDown(2);   // 몬스터 죽인 Count
            }
            else
            {
                // Kills that do not feed the gauge are counted in MonsterDeadCount instead of
                // MonsterCountDown.
                ClientDataScript.MonsterDeadCount++;    // UI retry Count
            }
        }
    }

    // 사망 애니메이션 플레이 Cri
    public void CriDiePlay()
    {
        // 이동불가 (죽었으므로)
        // 몬스터 멈춤
        if (bMissileAttack)
            return;

        if (bAttack)
            return;

        // 이중으로 Gamble 객체를 생성하지 않게 한다.
        if (!bDie)
        {
            // 죽을 경우 Mat 생성 및 Mat 생성 확률 계산
            int nShuffleMat = gambleManagerScript.GetMaterialType();
            if (nShuffleMat > 0)
            {
                string strTag = transform.parent.tag;
                string strParseTag = strTag.Remove(0, 3);
                int nParseNumber = 0;
                int.TryParse(strParseTag, out nParseNumber);
                string ParentsName = "MobObject";
                ParentsName += nParseNumber.ToString();

                GameObject Monster = GameObject.Find("Monster");
                Transform MatPosition = Monster.transform.FindChild(ParentsName);
                Vector3 MatVector = MatPosition.position;
                MatVector.y = MatVector.y + 0.5f;
                MatVector.z = MatVector.z - 0.7f;
                mobManager.CreateMaterialSetPosition(MatVector, transform.rotation, nShuffleMat);
            }

            // Collder Active = false
            MonsterCollider.enabled = false;
            MonsterHP = 0;

            bHit = false;	// 중복 방지를 위한 작업

            // 패러클 이펙트 사용
            if (bDieEffect)
            {
                Vector3 DieEffectPos = transform.position;
                DieEffectPos.y += 1.8f;

                GameObject DieEffectObject = (GameObject)Instantiate(DieEffectPrefab, DieEffectPos, transform.rotation);
                Destroy(DieEffectObject, 1.0f);

                if (AmuletEffectPrefab != null)
                {
                    DieEffectPos = transform.position;
                    GameObject AmuletEffectObject = (GameObject)Instantiate(AmuletEffectPrefab, DieEffectPos, transform.rotation);
                    Destroy(AmuletEffectObject, 1.5f);
                }
            }
            // Animation 사용
            else
            {
                // 사망 Cri 애니메이션
                PrevAniClip = CriDieClip;
                AnimationComponent.Play(CriDieClip.name);

                // 그림자 삭제 및 총상 효과 생성
                Vector3 BlppdPos = transform.position;
                BlppdPos.y += 1.8f;
                GameObject BloodObject = (GameObject)Instantiate(BloodPrefab, BlppdPos, transform.rotation);
                Destroy(BloodObject, 1.0f);
            }

            bDie = true;

            // Speed Up 아이템 효과
            if (itemDataScript.RandomBoxType == 7)
            {
                RewardCriScore *= 2;
            }

            ClientDataScript.CurrentScore += RewardCriScore;
            ClientDataScript.EarnGold += RewardGold;

            // 아이템 타임슬립 사용시 몬스터 Kill하면 시간 방해하지 않도록 방지
            if (!bShowTimeMonster && GameDataManagerScript.ShowTime != 1)
            {
                // 몬스터 죽었을때 타임슬립 상승수치 2배
                ClientDataScript.CurrentShowTimeScore += RewardCriShowTimeScore;

                // 타임슬립 게이지가 100%가 되었을 때
                if (ClientDataScript.CurrentShowTimeScore >= GameDataManagerScript.GetCurrentShowTimeScore())
                {
                    ClientDataScript.CurrentShowTimeScore = GameDataManagerScript.GetCurrentShowTimeScore();
                    GameDataManagerScript.SetShowTime();
                }

                ClientDataScript.MonsterCountDown(2);   // 몬스터 죽인 Count
            }
            else
            {
                // Unlike DiePlay, a critical kill during show time still calls MonsterCountDown.
                ClientDataScript.MonsterCountDown(2);   // 몬스터 죽인 Count
            }
        }
    }

    // 부활 애니메이션 플레이
    public void RevivalPlay()
    {
        bRevival = true;

        PrevAniClip = RevivalClip;
        AnimationComponent.Play(RevivalClip.name);
    }

    // 공격 애니메이션 - Event Attack
    public void AttackHitEvent()
    {
        // Once set, bAttack is never cleared here. It blocks further hits, deaths, critical kills
        // and walking until the monster removes itself.
        bAttack = true;

        // Attack시 충돌은 제거한다.
        MonsterCollider.enabled = false; // 중복으로 가해지는 Damage 방지

        // Damage and debuffs go to every direct child of the player tagged "Player".
        for (int i = 0; i < PlayerObject.transform.childCount; ++i)
        {
            Transform playerTransformChild = PlayerObject.transform.GetChild(i);
            if (playerTransformChild.tag == "Player")
            {
                PlayerAnimation playerAnimationScript = playerTransformChild.GetComponent<PlayerAnimation>();
                playerAnimationScript.UpdateHitDamage(MonsterHitDamage);
                if (AttackSpeedDecreaseMonster)
                    playerAnimationScript.UpdateAttackSpeedDecrease(DebuffDelaySec, SpeedDecreaseRateValue);
                if (HealthDecreaseMonster)
                    playerAnimationScript.UpdateHealthDecrease(DebuffDelaySec, HelathDecreasePerSecValue);
                if (SlowKeyMonster)
                    playerAnimationScript.UpdateSlowKeyDecrease(DebuffDelaySec, SlowKeyDecreaseRateValue);
            }
        }
    }

    // 이벤트 공격 애니메이션 - Event Attack
    public void OvereatHitEvent()
    {
        bAttack = true;

        // Attack시 충돌은 제거한다.
        MonsterCollider.enabled = false; // 중복으로 가해지는 Damage 방지

        // The poison object is spawned at the monster's feet with the monster's rotation.
        GameObject PoisonObject = (GameObject)Instantiate(PoisonPrefab, transform.position, transform.rotation);
        PoisonDamage poisonScript = PoisonObject.GetComponent<PoisonDamage>();
        poisonScript.SetPoisonDamageValue(MonsterHitDamage, DebuffDelaySec);
    }

    // 미사일 공격 후 생성 Missile Monster
    public void MissileCreateEvent()
    {
        Vector3 vecMissilePosition = transform.position;
        vecMissilePosition.y += 2.0f;

        // 좀비 미사일 발싸
        GameObject tmpMissileObject = (GameObject)Instantiate(MissilePrefab, vecMissilePosition, transform.rotation);
        MissileAction tmpMissileActionScript = tmpMissileObject.GetComponent<MissileAction>();

        // 타겟 좌표 설정
        GameObject MainCamera = GameObject.Find("Main Camera");
        // The missile is aimed at where the main camera is when it is fired.
        tmpMissileActionScript.SetTargetPosition(MainCamera.transform.position);
        tmpMissileActionScript.SetMissileDamage(MissileHitDamage);
    }

    // 부활 AnimationEnd
    public void RevivalEndEvent()
    {
        bRevival = false;

        // Walk로 전환
        WalkPlay();
    }

    // Animation StartEvent
    public void JumpStartEvent()
    {
        // These two animation events bound the part of the walk clip in which MoveColPlay actually
        // moves the monster.
        bWalk = true;
    }

    // Animation EndEvent
    public void JumpEndEvent()
    {
        bWalk = false;
    }

    private AudioClip SetMonsterSoundClip(MonsterSoundList SelectClipName)
    {
        // The path is strPath plus the enum name, for example "Sound/Monster/Monster_Hit", loaded
        // from a Resources folder each time it is called.
        SoundClip = Resources.Load(strPath + SelectClipName, typeof(AudioClip)) as AudioClip;
        return SoundClip;
    }
}
