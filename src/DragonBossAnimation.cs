/*
 * Drives a dragon boss enemy through its animation states: idle, hit, a melee attack, a
 * three-missile attack and death. Start looks up the shared scene managers by object name and
 * subscribes to their events, and ReleaseEvent must run before the object is destroyed. Update
 * watches flags set by the public animation-event methods (AttackHitEvent, MissileCreateEvent,
 * HitEndEvent) and by HitPlay and DiePlay. When the active clip finishes, Update removes the boss
 * and reports to the house script. While no other state is active, a countdown that each hit
 * resets starts the melee attack when it reaches zero.
 */
using UnityEngine;

public class DragonBossAnimation : MonoBehaviour
{
    public Collider MonsterCollider;

    public AudioSource audioSource;
    private const string strPath = "Sound/Monster/";
    enum MonsterSoundList
    {
        Monster_Hit,
        Monster_walk,
        Monster_die,
    };

    private AudioClip SoundClip;
    

    public Animation AnimationComponent;
    public AnimationClip IdleClip;
    public AnimationClip AttackClip;
    public AnimationClip MissileAttackClip;
    
    public AnimationClip DieClip;
    public AnimationClip HitClip;

    public AudioClip AudioOpeningClip;
    public AudioClip AudioAttackClip;
    public AudioClip AudioDieClip;

    private ProbHouseMain HouseScript;
    private PlayerManager PlayerScript;
    private MainRoot MainRootScript;
    private GameOptionManager OptionManagerScript;
    private GameObject PlayerObject;
    private MobManager mobManager;
    private ClientUserDataScript ClientDataScript;
    private UIMainGame UIMainGameScript;

    public GameObject BloodPrefab;
    public GameObject MissileEffectDummy;
    public GameObject MissileWaitPrefab;
    public GameObject MissileActionPrefab;

    /// <summary>
    /// Number of hits still to be absorbed before HP damage applies; once it reaches zero it is
    /// clamped there, so every later hit deals damage.
    /// </summary>
    private int CryHitCount;
    /// <summary>
    /// Set by MissileCreateEvent; while true, Update waits for the missile clip to end and then
    /// removes the boss, and hit, hit-end and death handling are blocked.
    /// </summary>
    private bool MissileAttack;

    [HideInInspector]
    public int nMonsterID = -1;

    [HideInInspector]
    public int nCurrentHP = -1;

    [HideInInspector]
    public int nDefaultHP = -1;

    public float DefaultCryAttackDelay = 2.5f;
    /// <summary>
    /// Seconds left before Update starts the melee attack; counts down only while no other state is
    /// active and is reset by every HitPlay.
    /// </summary>
    private float fCryAttackDelay = 2.5f;
    public int RewardScore = 100;
    public int RewardGold = 0;
    public int MonsterHitDamage = 10;
    public int MissileHitDamage = 10;

    private bool bDie;
    private bool bAttack;
    /// <summary>
    /// Once true, Update does nothing and AttackPlay refuses to start, so the removal code cannot
    /// run twice.
    /// </summary>
    private bool bDestroy;
    
    void Start()
    {
        // Replaces whatever collider was assigned in the Inspector with this object's BoxCollider.
        MonsterCollider = GetComponent<BoxCollider>();

        GameObject HouseObj = GameObject.Find("HouseAnimation");
        HouseScript = HouseObj.GetComponent<ProbHouseMain>();
        GameObject MainRootObj = GameObject.Find("MainRoot");
        MainRootScript = MainRootObj.GetComponent<MainRoot>();
        GameObject RenderObj = GameObject.Find("GameOptionInfomation");
        OptionManagerScript = RenderObj.GetComponent<GameOptionManager>();
        GameObject ClientObj = GameObject.Find("ClientUserData");
        ClientDataScript = ClientObj.GetComponent<ClientUserDataScript>();
        PlayerObject = GameObject.Find("Player");
        GameObject MonsterObj = GameObject.Find("Monster");
        mobManager = MonsterObj.GetComponent<MobManager>();
        GameObject UIObj = GameObject.Find("MainGameGUI");
        UIMainGameScript = UIObj.GetComponent<UIMainGame>();

        PlayerScript = PlayerObject.GetComponent<PlayerManager>();

        // 이벤트 체인지 리턴
        PlayerScript = PlayerObject.GetComponent<PlayerManager>();
        // Removing a newly built delegate for the same method and instance in ReleaseEvent works
        // because delegates compare equal on target and method.
        PlayerScript.ActiveGameItemUseEventChanged += new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
        MainRootScript.ActiveMainGameEventChanged += new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
        MainRootScript.ActiveSceneEventChanged += new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);      

        // The integer overload excludes the upper bound, so this is 5 to 8; with 5, the first four
        // hits only count down and the fifth deals damage.
        CryHitCount = Random.Range(5, 9);
        MissileAttack = false;
        bDestroy = false;
        
        
        // HP is shared with the house script, which also receives the damage in HitPlay.
        nCurrentHP = HouseScript.GetCurrentDragonHP();
        AnimationComponent.Play(IdleClip.name);
        fCryAttackDelay = DefaultCryAttackDelay;

        if (OptionManagerScript.FX_Play == true)
        {
            audioSource.clip = AudioOpeningClip;
            audioSource.loop = false;
            audioSource.Play();
        }
    }

    /// <summary>
    /// Must be called before Destroy on every removal path, or the managers keep invoking handlers
    /// on a destroyed component.
    /// </summary>
    public void ReleaseEvent()
    {
        PlayerScript.ActiveGameItemUseEventChanged -= new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
        MainRootScript.ActiveMainGameEventChanged -= new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
        MainRootScript.ActiveSceneEventChanged -= new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);      
    }

    private void Instance_ActiveSceneEventChanged(object sender, MainRoot.SceneEventChangeReason reason)
    {
    }

    private void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
    {
        // Ending the game for either reason removes the boss immediately, regardless of its
        // current animation.
        if (reason == MainRoot.MainGameEventChangeReason.Quit ||
            reason == MainRoot.MainGameEventChangeReason.Success)
        {
            if (gameObject != null)
            {
                ReleaseEvent();
                Destroy(gameObject);
            }
        }
    }

    private void Instance_ActiveGameItemUseEventChanged(object sender, PlayerManager.GameItemUseEventReason reason)
    {
    }

    void Update()
    {
        // Nothing runs outside the main game scene, so the attack countdown and clip checks pause
        // there.
        if (MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.MainGameScene)
        {
            return;
        }

        if (bDestroy == true)
        {
            return;
        }

        // 죽은경우..
        if (bDie == true)
        {
            //죽었을 경우
            if (AnimationComponent.IsPlaying(DieClip.name) == false)
            {
                //몬스터를 구조체에서 찾고 구조체 안에 데이터를 지워준다.
                string strLevel = (transform.parent.tag).Remove(0, 3);
                int nLevel = 0;
                // Parses whatever follows the first three characters of the parent's tag; a
                // non-numeric remainder leaves 0 and skips DestroyMonster, and a tag shorter than
                // three characters makes Remove throw.
                int.TryParse(strLevel, out nLevel);
                if (nLevel != 0)
                {
                    HouseScript.DestroyMonster(nMonsterID);
                }

                // Only the death path calls this; the missile and melee paths remove the boss
                // without it.
                HouseScript.SetDestroyDragon();

                ReleaseEvent();
                Destroy(gameObject);
                return;
            }
        }
        else if (MissileAttack == true)
        {
            // The missile path ends once the missile clip stops playing; the boss is then removed
            // without death rewards.
            if (AnimationComponent.IsPlaying(MissileAttackClip.name) == false)
            {

                MissileAttack = false;
                // Set before Destroy so later frames and AttackPlay stop acting on this object.
                bDestroy = true;

                //몬스터를 구조체에서 찾고 구조체 안에 데이터를 지워준다.
                string strLevel = (transform.parent.tag).Remove(0, 3);
                int nLevel = 0;
                int.TryParse(strLevel, out nLevel);
                if (nLevel != 0)
                {
                    HouseScript.DestroyMonster(nMonsterID);
                }

                ReleaseEvent();
                Destroy(gameObject);
                return;
            }
        }
        else if (bAttack == true)
        {
            // The melee path likewise removes the boss as soon as the attack clip stops.
            if (AnimationComponent.IsPlaying(AttackClip.name) == false)
            {
                
                bAttack = false;
                bDestroy = true;

                //몬스터를 구조체에서 찾고 구조체 안에 데이터를 지워준다.
                string strLevel = (transform.parent.tag).Remove(0, 3);
                int nLevel = 0;
                int.TryParse(strLevel, out nLevel);
                if (nLevel != 0)
                {
                    HouseScript.DestroyMonster(nMonsterID);
                }

                ReleaseEvent();
                Destroy(gameObject);
                return;
            }
        }
        else
        {
            // With the default 2.5, about 2.5 seconds without a hit starts AttackPlay.
            fCryAttackDelay -= Time.smoothDeltaTime;
            if (fCryAttackDelay <= 0.0f)
            {
                AttackPlay();
            }
        }   
    }

    void LateUpdate()
    {
        // Runs after Update each frame so the boss keeps facing the player object.
        transform.LookAt(PlayerObject.transform.position);
    }

    public void AttackPlay()
    {
        // Guards against restarting the attack clip every frame while Update keeps calling this
        // after the countdown reaches zero.
        if (bAttack == true || bDestroy == true)
        {
            return;
        }

        bAttack = true;

        //Stop
        AnimationComponent.Stop();
        // The animation state is re-enabled before playing it, following the preceding Stop.
        AnimationComponent[AttackClip.name].enabled = true;
        AnimationComponent.Play(AttackClip.name);
    }


    //몬스터 애니메이션 이벤트로 몬스터가 공격했음을 플레이어에게 전달함.
    public void AttackHitEvent()
    {
        // Keeps the attack state active even if the hit event arrives some other way.
        bAttack = true;
        // Disabling the collider stops further hits from reaching HitPlay once the attack lands.
        MonsterCollider.enabled = false;
        if (OptionManagerScript.FX_Play == true)
        {
            audioSource.clip = AudioAttackClip;
            audioSource.loop = false;
            audioSource.Play();
        }

        // Applies the damage to each direct child of the player object tagged "Player", not to the
        // player object itself.
        for (int i = 0; i < PlayerObject.transform.childCount; ++i)
        {
            Transform _Playerinfo = PlayerObject.transform.GetChild(i);

            if (_Playerinfo.tag == "Player")
            {
                PlayerAnimation PlayerAnimationInfo = _Playerinfo.GetComponent<PlayerAnimation>();
                PlayerAnimationInfo.UpdateHitDamage(MonsterHitDamage);
            }
        }
    }

    public void MissileCreateEvent()
    {
        // All three missiles spawn 2 units above the boss's pivot.
        Vector3 EffectInstancePos = transform.position;
        EffectInstancePos.y = EffectInstancePos.y + 2.0f;

        GameObject MissileObj = null;
        // The first missile is aimed at the camera's current position; the other two are given a
        // direction instead.
        MissileObj = (GameObject)Instantiate(MissileActionPrefab, EffectInstancePos, transform.rotation);

        GameObject PlayerObj = GameObject.Find("Main Camera");

        MissileAction MissileActionInfo = MissileObj.GetComponent<MissileAction>();
        MissileActionInfo.SetTargetPosition(PlayerObj.transform.position);
        MissileActionInfo.SetMissileDamage(MissileHitDamage);


        Vector3 TempCameraPos = PlayerObj.transform.position;
        TempCameraPos.y = EffectInstancePos.y;
        // Points from the camera, lifted to missile height, toward the boss, then normalized; e.g.
        // a camera straight in front along -z gives (0,0,1).
        Vector3 Dir = transform.position - TempCameraPos;
        Dir.Normalize();
        Vector3 ChangeDir = Dir;
        // Shifting x by 0.15 either way without renormalizing spreads the two extra missiles
        // sideways, e.g. (0,0,1) becomes (-0.15,0,1) and (0.15,0,1).
        ChangeDir.x = ChangeDir.x - 0.15f;
        MissileObj = (GameObject)Instantiate(MissileActionPrefab, EffectInstancePos, transform.rotation);
        MissileActionInfo = MissileObj.GetComponent<MissileAction>();
        MissileActionInfo.SetDirection(ChangeDir);
        MissileActionInfo.SetMissileDamage(MissileHitDamage);

        Vector3 ChangeDir2 = Dir;
        ChangeDir2.x = ChangeDir2.x + 0.15f;
        MissileObj = (GameObject)Instantiate(MissileActionPrefab, EffectInstancePos, transform.rotation);
        MissileActionInfo = MissileObj.GetComponent<MissileAction>();
        MissileActionInfo.SetDirection(ChangeDir2);
        MissileActionInfo.SetMissileDamage(MissileHitDamage);

        // Set after spawning so Update's missile branch takes over and removes the boss when the
        // clip ends.
        MissileAttack = true;
    }

    public bool HitPlay(float fDamage)
    {
        // Incoming damage is scaled to 70%, e.g. 50 becomes 35 and is truncated to int later.
        fDamage = fDamage * 0.7f;

        if (OptionManagerScript.FX_Play == true)
        {
            audioSource.clip = SetMonsterSoundClip(MonsterSoundList.Monster_Hit);
            audioSource.loop = false;
            audioSource.Play();
        }
        //피격 이펙트 생성(***현재는 프리팹)        
        Vector3 EffectInstancePos = transform.position;
        EffectInstancePos.y = EffectInstancePos.y + 1.8f;
        GameObject BokObj = null;
        BokObj = (GameObject)Instantiate(BloodPrefab, EffectInstancePos, transform.rotation);
        // The blood effect removes itself after one second.
        Destroy(BokObj, 1.0f);

        // Every hit pushes the melee attack back to the full delay, even while the boss is in
        // another state.
        fCryAttackDelay = DefaultCryAttackDelay;

        // Hits during the missile, death or melee states still play sound and blood but change no
        // state or HP.
        if (MissileAttack == false && bDie == false && bAttack == false)
        {
            //히트 애니메이션 플레이.
            AnimationComponent.Play(HitClip.name);
            // With a starting count of 6, hits 1–5 only count down and the sixth deals damage.
            CryHitCount--;
            if (CryHitCount <= 0)
            {
                CryHitCount = 0;

                // Both this local HP and the house script receive the same truncated damage, e.g.
                // 35 from a hit of 50.
                nCurrentHP = nCurrentHP - (int)fDamage;
                HouseScript.SetCurrentDragonHP((int)fDamage);
                if (nCurrentHP <= 0)
                {
                    DiePlay();
                }
                else if (CryHitCount < 3)
                {

                    //3발이내로 맞게 되면 미사일 공격 준비
                    if (AnimationComponent.IsPlaying(MissileAttackClip.name) == false)
                    {
                        // Since the count was just clamped to 0, this branch runs for every
                        // damaging hit that leaves HP above zero; the IsPlaying check keeps a
                        // playing missile clip from restarting.
                        AnimationComponent.Stop();
                        AnimationComponent[MissileAttackClip.name].enabled = true;
                        AnimationComponent.Play(MissileAttackClip.name);

                        // Called once per missile clip start, alongside the animation.
                        HouseScript.CreateDragonBossLevel();
                    }
                }


                // Sends HP as a fraction of the house's default HP, e.g. 350 of 1000 gives 0.35.
                UIMainGameScript.BossHPUpdate(((float)(nCurrentHP) / ((float)HouseScript.GetDefaultDragonHP())));
            }
        }

        // Returns false in every case.
        return false;
    }

    public void HitEndEvent()
    {
        // The hit clip returns to idle only if no missile, melee or death state has taken over.
        if (MissileAttack == true)
        {
            return;
        }

        if (bAttack == true)
        {
            return;
        }

        if (bDie == true)
        {
            return;
        }

        //StopAnimation
        AnimationComponent.Stop();

        //Idle
        AnimationComponent.Play(IdleClip.name);
    }

    public void DiePlay()
    {
        // Death is ignored while the missile or melee attack is active; those paths remove the
        // boss without rewards.
        if (MissileAttack == true)
        {
            return;
        }

        if (bAttack == true)
        {
            return;
        }

        // The bDie check makes the rewards, sound and effects apply once; Update then waits for
        // the die clip before removal.
        if (bDie == false)
        {
            MonsterCollider.enabled = false;
            if (OptionManagerScript.FX_Play == true)
            {
                audioSource.clip = AudioDieClip;
                audioSource.loop = false;
                audioSource.Play();
            }
            //몬스터 상태를 죽었음을 알려주는 것.
            nCurrentHP = 0;
            AnimationComponent.Stop();
            AnimationComponent.Play(DieClip.name);


            //피격 이펙트 생성(***현재는 프리팹)        
            Vector3 EffectInstancePos = transform.position;
            EffectInstancePos.y = EffectInstancePos.y + 1.8f;
            GameObject BokObj = null;
            BokObj = (GameObject)Instantiate(BloodPrefab, EffectInstancePos, transform.rotation);
            Destroy(BokObj, 1.0f);
            ClientDataScript.MonsterCountDown(4);
            bDie = true;

            // Score and gold rewards are added directly to the client data.
            ClientDataScript.CurrentScore = ClientDataScript.CurrentScore + RewardScore;
            ClientDataScript.EarnGold = ClientDataScript.EarnGold + RewardGold;
        }
    }

    //SoundClip Add
    private AudioClip SetMonsterSoundClip(MonsterSoundList SelectClipName)
    {
        // Builds the resource path from the enum member's name, e.g. Monster_Hit loads
        // "Sound/Monster/Monster_Hit"; Resources.Load yields null when no such clip exists.
        SoundClip = Resources.Load(strPath + SelectClipName, typeof(AudioClip)) as AudioClip;

        return SoundClip;
    }
}
