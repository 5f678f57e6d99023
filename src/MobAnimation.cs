/*
 * Controls one monster from spawn to removal: it walks or runs toward the player, attacks once in
 * range, reacts to hits, slows and slam pushes, then dies and pays out score, gold and show-time
 * progress. Start finds the shared managers by scene object name and subscribes to item-use,
 * main-game and scene events, and the destroy paths in this class call ReleaseEvent before
 * destroying the object. Update is a per-frame state machine over the bHit, bStop, bDie, bMove and
 * bAttack flags, with an early-returning branch for missile monsters. Other code drives it through
 * HitPlay, DiePlay, CriDiePlay and the stop methods, and the parent tag, minus its first three
 * characters, gives the slot number reported to the house script and the game UI on removal.
 */
using UnityEngine;

/// <summary>
/// Expects AnimationComponent, the clip fields, audioSource, BloodPrefab and the prefabs for its
/// enabled features to be assigned, plus a BoxCollider on the same object, because the play and
/// event methods use them directly.
/// </summary>
public class MobAnimation : MonoBehaviour
{
    // SoundClip Path R
    private const string strPath = "Sound/Monster/";

    // SE Audio Clip Category
    private enum MonsterSoundList
    {
        /// <summary>
        /// SetMonsterSoundClip appends each member name to strPath, so the names must match the
        /// clip files under Resources; only Monster_Hit is loaded in this class.
        /// </summary>
        Monster_Hit,
        Monster_walk,
        Monster_die,
    }

    /// <summary>
    /// Passed to HouseScript.DestroyMonster when the monster leaves a numbered slot; starts at -1.
    /// </summary>
    [HideInInspector] public int nMonsterID = -1;
    /// <summary>
    /// Added to CurrentScore by DiePlay; CriDiePlay adds RewardCriScore instead.
    /// </summary>
    public int RewardScore = 100;
    public int RewardCriScore = 150;
    /// <summary>
    /// Show-time gauge gain for a normal kill, and the next field for a critical kill; neither is
    /// added for rush or show-time monsters or while ShowTime equals 1.
    /// </summary>
    public int RewardShowTimeScore = 20;
    public int RewardCriShowTimeScore = 40;
    /// <summary>
    /// Passed to each player debuff in AttackHitEvent and to the poison object in OvereatHitEvent.
    /// </summary>
    public float DebuffDelaySec = 0f;

    // Monster Move Rot Flag
    private bool bMove = true;

    // Monster State
    private bool bHit = false;
    /// <summary>
    /// Set by the first DiePlay or CriDiePlay; it blocks a second reward, and Update removes the
    /// object once the die clips end, or on the next frame when bDieEffect is set.
    /// </summary>
    private bool bDie = false;
    /// <summary>
    /// True while frozen by StopAnimation or StopTutorialAnimation; fStopTimer counts the freeze
    /// down, and WalkPlay and MoveColPlay do nothing while it holds.
    /// </summary>
    private bool bStop = false;
    /// <summary>
    /// Set by AttackHitEvent and OvereatHitEvent; from then on HitPlay, DiePlay and CriDiePlay
    /// ignore the monster and WalkPlay returns at once.
    /// </summary>
    private bool bAttack = false;

    /// <summary>
    /// When true before Start, the monster opens with RevivalClip, and MoveColPlay keeps it in
    /// place until RevivalEndEvent or a hit clears the flag.
    /// </summary>
    [HideInInspector] public bool bRevival = false;

    // ProbHouse
    private ProbHouseMain HouseScript;

    // MainRoot
    private MainRoot MainRootScript;

    // Player
    private GameObject PlayerObject;
    /// <summary>
    /// Creates the material drop at the slot when a kill rolls a material type.
    /// </summary>
    private MobManager mobManager;
    /// <summary>
    /// Supplies shot range, slow, slam and Rambo values and raises the item-use event.
    /// </summary>
    private PlayerManager PlayerScript;

    // Gamble Probability Factor
    private GambleManager gambleManagerScript;

    // GameDataManager
    private GameDataManager GameDataManagerScript;

    // OptionManager
    private GameOptionManager OptionManagerScript;

    // ClientData
    private ClientUserDataScript ClientDataScript;

    // ItemDataSetScript
    private GameItemDataScript itemDataScript;

    // UIMainGame
    private UIMainGame UIMainGameScript;

    // Tutorial
    private UITutorial UITutorialScript;



    /// <summary>
    /// Replaced in Start by this object's BoxCollider; disabled on death and when the attack event
    /// fires.
    /// </summary>
    public Collider MonsterCollider;

    // Monster Sound
    public AudioSource audioSource;
    /// <summary>
    /// Holds the clip most recently loaded by SetMonsterSoundClip.
    /// </summary>
    private AudioClip SoundClip;

    /// <summary>
    /// Legacy Animation component; every clip below is played and looked up by its name, so each
    /// must be added to this component.
    /// </summary>
    public Animation AnimationComponent = null;
    /// <summary>
    /// Start picks one index into nWalkClip; for fast monsters SetSlowAttack and Update still read
    /// WalkClip at that index, so WalkClip needs at least as many entries as RunClip.
    /// </summary>
    public AnimationClip[] WalkClip = new AnimationClip[2];
    /// <summary>
    /// Used instead of WalkClip when ZombieWalkSpeed is at least 1.2, indexed by the same
    /// nWalkClip.
    /// </summary>
    public AnimationClip[] RunClip = null;
    /// <summary>
    /// Played by RevivalPlay.
    /// </summary>
    public AnimationClip RevivalClip = null;

    /// <summary>
    /// Update returns the monster to WalkPlay as soon as this clip is no longer playing.
    /// </summary>
    public AnimationClip HitClip = null;
    /// <summary>
    /// One entry is chosen at random when the monster reaches attack range; nAttackAniClip
    /// remembers which, so Update can wait for that clip to end.
    /// </summary>
    public AnimationClip[] AttackClip = new AnimationClip[2];
    /// <summary>
    /// Attack clip for fast monsters; when null they use AttackClip like slow ones.
    /// </summary>
    public AnimationClip RunAttackClip = null;
    /// <summary>
    /// Attack clip for PoisonMonster, which Update checks before the fast and normal cases.
    /// </summary>
    public AnimationClip OvereatClip = null;
    /// <summary>
    /// Played by missile monsters once MissileStartDelaySec runs out; when it ends, the monster
    /// removes itself.
    /// </summary>
    public AnimationClip MissileClip = null;

    /// <summary>
    /// Update waits until neither DieClip nor CriDieClip is playing before removing a dead monster
    /// that has no die effect.
    /// </summary>
    public AnimationClip DieClip = null;
    public AnimationClip CriDieClip = null;
    public float bDieDealySec = 1f;

    public bool EventMonster = false;

    /// <summary>
    /// When true, death spawns DieEffectPrefab, and AmuletEffectPrefab if assigned, instead of a
    /// die clip, and Update removes the object on the next active frame.
    /// </summary>
    public bool bDieEffect = false;
    public GameObject DieEffectPrefab = null;
    public GameObject AmuletEffectPrefab = null;

    /// <summary>
    /// Spawned 1.8 units above the monster on a surviving hit and on a clip death, and destroyed
    /// after one second.
    /// </summary>
    public GameObject BloodPrefab;
    private GameObject ShadowPrefabObject;

    /// <summary>
    /// Instantiated by MissileCreateEvent, which reads a MissileAction component from it.
    /// </summary>
    public GameObject MissilePrefab = null;
    /// <summary>
    /// Instantiated by OvereatHitEvent, which reads a PoisonDamage component from it.
    /// </summary>
    public GameObject PoisonPrefab = null;
    /// <summary>
    /// Instantiated once per slow and parented to the monster; SlowEffectPrefabObject keeps the
    /// instance so repeated slows reuse it and slow expiry or ReleaseEvent destroys it.
    /// </summary>
    public GameObject SlowEffectPrefab = null;
    /// <summary>
    /// Destroyed and cleared when a freeze ends and on the removal paths in Update.
    /// </summary>
    private GameObject TimeSleepPrefab = null;
    private GameObject SlowEffectPrefabObject;

    /// <summary>
    /// Last clip started here; every Play call except ResumeAnimation's sets it first, so a pause
    /// and resume always target the clip that was running.
    /// </summary>
    private AnimationClip PrevAniClip;
    /// <summary>
    /// Playback time saved by PauseAnimation and restored by ResumeAnimation.
    /// </summary>
    private float fPrevAniTime;

    /// <summary>
    /// Fixed in Start from ZombieWalkSpeed; selects run clips and the run attack clip.
    /// </summary>
    private bool bFastMonster = false;
    private int nWalkClip;
    /// <summary>
    /// Index of the attack clip started on arrival.
    /// </summary>
    private int nAttackAniClip;
    /// <summary>
    /// Seconds left in a freeze, reduced each frame by Time.smoothDeltaTime.
    /// </summary>
    private float fStopTimer;

    /// <summary>
    /// World units per second toward the player in MoveColPlay; 1.2 or more makes a fast runner. At
    /// 0.4 and about 60 frames a second the monster moves roughly 0.0067 units a frame.
    /// </summary>
    public float ZombieWalkSpeed = 0.4f;

    /// <summary>
    /// HitPlay subtracts damage from it and both death methods set it to 0; the tutorial fireball
    /// step resets a frozen missile monster to 40.
    /// </summary>
    public int MonsterHP = 40;
    /// <summary>
    /// Damage passed to the player in AttackHitEvent and to the poison object in OvereatHitEvent.
    /// </summary>
    public int MonsterHitDamage = 10;
    /// <summary>
    /// Damage given to each missile created by MissileCreateEvent.
    /// </summary>
    public int MissileHitDamage = 10;

    /// <summary>
    /// Attacks with OvereatClip and leaves a poison object instead of hitting the player directly.
    /// </summary>
    public bool PoisonMonster = false;
    /// <summary>
    /// With SpeedDecreaseRateValue and DebuffDelaySec, passed to the player's attack speed debuff
    /// when the attack lands.
    /// </summary>
    public bool AttackSpeedDecreaseMonster = false;
    public float SpeedDecreaseRateValue = 0f;

    /// <summary>
    /// With HelathDecreasePerSecValue and DebuffDelaySec, passed to the player's health drain
    /// debuff when the attack lands.
    /// </summary>
    public bool HealthDecreaseMonster = false;
    public float HelathDecreasePerSecValue = 0f;

    /// <summary>
    /// With SlowKeyDecreaseRateValue and DebuffDelaySec, passed to the player's slow key debuff
    /// when the attack lands.
    /// </summary>
    public bool SlowKeyMonster = false;
    public float SlowKeyDecreaseRateValue = 0f;

    /// <summary>
    /// Sends Update into the missile branch, which never calls MoveColPlay, so these monsters stay
    /// where they spawn; HitPlay also skips slam and slow for them.
    /// </summary>
    public bool MissileMonster = false;
    /// <summary>
    /// Seconds before MissileClip starts, counted down only while the missile monster is not hit,
    /// frozen or already firing.
    /// </summary>
    public float MissileStartDelaySec = 0f;
    /// <summary>
    /// Once set, HitPlay, DiePlay and CriDiePlay ignore the monster, and Update removes it after
    /// MissileClip ends.
    /// </summary>
    private bool bMissileAttack = false;


    /// <summary>
    /// Added to EarnGold on either kind of death.
    /// </summary>
    public int RewardGold = 0;

    /// <summary>
    /// While set, fSlowSec counts down and fSlowSpeed scales both walk animation speed and
    /// movement.
    /// </summary>
    private bool bSlowAttack = false;
    private float fSlowSec = 0f;
    private float fSlowSpeed = 1f;

    /// <summary>
    /// While set, Update pushes the monster away from the player at 1.8 units per second until
    /// fSlamSec reaches zero, and MoveColPlay stays idle.
    /// </summary>
    private bool bSlam = false;
    private float fSlamSec = 1f;
    /// <summary>
    /// Update resets it to false on every active frame, so a true value lasts at most until the
    /// next frame.
    /// </summary>
    public bool bDynamite = false;

    /// <summary>
    /// Show-time monsters drop no material, add no show-time score and skip DestroyMonster when
    /// they die with bDieEffect.
    /// </summary>
    [HideInInspector]public bool bShowTimeMonster = false;
    /// <summary>
    /// Set by SetStartRushMonster; a rush monster never moves through MoveColPlay, walks with a
    /// random clip speed, drops nothing and does not free a slot through DestroyMonster.
    /// </summary>
    private bool bStartRushMonster = false;

    /// <summary>
    /// Each lookup uses an exact scene object name; if an object is missing, Find returns null and
    /// reading its component throws before the monster starts moving.
    /// </summary>
    void Start()
    {
        // find Object
        MonsterCollider = GetComponent<BoxCollider>();

        GameObject tHouse = GameObject.Find("HouseAnimation");
        HouseScript = tHouse.GetComponent<ProbHouseMain>();

        GameObject tMain = GameObject.Find("MainRoot");
        MainRootScript = tMain.GetComponent<MainRoot>();

        GameObject tGamble = GameObject.Find("GambleProbDataSettings");
        gambleManagerScript = tGamble.GetComponent<GambleManager>();

        GameObject tOption = GameObject.Find("GameOptionInfomation");
        OptionManagerScript = tOption.GetComponent<GameOptionManager>();

        GameObject tData = GameObject.Find("ClientUserData");
        ClientDataScript = tData.GetComponent<ClientUserDataScript>();

        GameObject tItem = GameObject.Find("GameItemDataSettings");
        itemDataScript = tItem.GetComponent<GameItemDataScript>();

        GameObject tGameData = GameObject.Find("GameDataManager");
        GameDataManagerScript = tGameData.GetComponent<GameDataManager>();

        // UIMainGame
        GameObject tUIMainGame = GameObject.Find("MainGameGUI");
        UIMainGameScript = tUIMainGame.GetComponent<UIMainGame>();

        // Tutorial
        GameObject tTutaorial = GameObject.Find("TutorialGUI");
        UITutorialScript = tTutaorial.GetComponent<UITutorial>();

        PlayerObject = GameObject.Find("Player");

        GameObject tMob = GameObject.Find("Monster");
        mobManager = tMob.GetComponent<MobManager>();

        PlayerScript = PlayerObject.GetComponent<PlayerManager>();
        // The publishers hold these handlers, and through them this component, so every removal
        // path calls ReleaseEvent before Destroy.
        PlayerScript.ActiveGameItemUseEventChanged += Instance_ActiveGameItemUseEventChanged;
        MainRootScript.ActiveMainGameEventChanged += Instance_ActiveMainGameEventChanged;
        MainRootScript.ActiveSceneEventChanged += Instance_ActiveSceneEventChanged;

        // Set Monster Speed
        if(ZombieWalkSpeed >= 1.2f)
        {
            bFastMonster = true;
            nWalkClip = Random.Range(0, RunClip.Length);
        }
        else
        {
            bFastMonster = false;
            nWalkClip = Random.Range(0, WalkClip.Length);
        }

        // Play Walk Animation
        if(bRevival == true)
        {
            RevivalPlay();
        }
        else
        {
            WalkPlay();
        }
    }

    /// <summary>
    /// Unsubscribes the three handlers and destroys the slow effect and shadow children; removing a
    /// handler that is no longer subscribed does nothing with default event accessors, so a second
    /// call is harmless.
    /// </summary>
    public void ReleaseEvent()
    {
        PlayerScript.ActiveGameItemUseEventChanged -= Instance_ActiveGameItemUseEventChanged;
        MainRootScript.ActiveMainGameEventChanged -= Instance_ActiveMainGameEventChanged;
        MainRootScript.ActiveSceneEventChanged -= Instance_ActiveSceneEventChanged;

        if(SlowEffectPrefabObject != null)
        {
            Destroy(SlowEffectPrefabObject);
            SlowEffectPrefabObject = null;
        }

        if(ShadowPrefabObject != null)
        {
            Destroy(ShadowPrefabObject);
            ShadowPrefabObject = null;
        }

    }

    /// <summary>
    /// Pauses when the menu opens and resumes from the saved clip time on return to the main game;
    /// other scene reasons are ignored.
    /// </summary>
    void Instance_ActiveSceneEventChanged(object sender, MainRoot.SceneEventChangeReason reason)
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

    void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
    {
        // GameOver and Success remove every subscribed monster without telling the house script
        // about its slot.
        if(reason == MainRoot.MainGameEventChangeReason.GameOver ||
           reason == MainRoot.MainGameEventChangeReason.Success)
        {
            if(gameObject != null)
            {
                ReleaseEvent();
                Destroy(gameObject);
            }
        }
        // LeadGameWait removes only monsters whose bMove is false, which MoveColPlay sets on
        // reaching attack range, and frees their slot first.
        if(reason == MainRoot.MainGameEventChangeReason.LeadGameWait)
        {
            if(gameObject != null)
            {
                if (!bMove)
                {
                    // The parent tag minus its first three characters is parsed as the slot
                    // number; a tag shorter than three characters makes Remove throw, a
                    // non-numeric rest leaves 0, and slot 0 skips DestroyMonster.
                    string strObjectID = transform.parent.tag.Remove(0, 3);
                    int nObject = 0;
                    int.TryParse(strObjectID, out nObject);

                    if(nObject != 0)
                    {
                        HouseScript.DestroyMonster(nMonsterID);
                    }

                    // Time sleep

                    if (TimeSleepPrefab != null)
                    {
                        Destroy(TimeSleepPrefab);
                        TimeSleepPrefab = null;
                    }

                    ReleaseEvent();
                    Destroy(gameObject);
                }
            }
        }
    }


    /// <summary>
    /// A grenade gives every non-attacking monster a critical death through CriDiePlay, which
    /// ignores dead or missile-firing monsters.
    /// </summary>
    void Instance_ActiveGameItemUseEventChanged(object sender, PlayerManager.GameItemUseEventReason reason)
    {
        if(reason == PlayerManager.GameItemUseEventReason.GrenadeUse)
        {
            // Monsters already in their attack have bAttack set and survive the grenade.
            if(!bAttack)
            {
                CriDiePlay();
            }
        }
        if(reason == PlayerManager.GameItemUseEventReason.RamboShotGun)
        {
            if (!bDie && !bHit)
            {
                // Handlers run in subscription order, so the first monster in range raises
                // nRamboMonsterShotCount to 1 and all later monsters return here while it stays at
                // 1 or more.
                if(PlayerScript.nRamboMonsterShotCount >= 1)
                {
                    return;
                }

                Vector3 vecHitPosition = PlayerScript.VecHitMonster;

                float fDistance = (vecHitPosition - transform.position).magnitude;
                // ShotRange is scaled by 0.1: ShotRange 30 gives a 3 unit radius around
                // VecHitMonster.
                float fRange = PlayerScript.ShotRange * 0.1f;

                if(fDistance <= fRange)
                {
                    // HitPlay returns false when this hit drops HP to 0 or below, so DiePlay
                    // completes the kill and pays out.
                    if (!HitPlay(PlayerScript.RamboMonsterDamage, false, false))
                    {
                        DiePlay();
                    }
                    PlayerScript.nRamboMonsterShotCount++;
                }
            }
        }
    }

    /// <summary>
    /// Runs only in the main game and tutorial scenes. Order per frame: tutorial failure removal,
    /// the missile branch which returns, then freeze countdown, rush wait freeze, slow expiry, slam
    /// push, and last the hit, move, attack and death handling.
    /// </summary>
    void Update()
    {

        if (MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene || MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
        {

            if(MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
            {
                // A failed tutorial removes each monster on its next frame, freeing its slot and,
                // for missile monsters, calling DisableFire for that slot.
                if(UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialFailed || UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialNPCFailed)
                {
                    string strObjectID = transform.parent.tag.Remove(0, 3);
                    int nObject = 0;
                    int.TryParse(strObjectID, out nObject);

                    if (nObject != 0)
                    {
                        
                        if (MissileMonster == true)
                        {
                            UIMainGameScript.DisableFire(nObject);
                           
                        }
                        HouseScript.DestroyMonster(nMonsterID);
                    }

                    // Time sleep

                    if (TimeSleepPrefab != null)
                    {
                        Destroy(TimeSleepPrefab);
                        TimeSleepPrefab = null;
                    }

                    ReleaseEvent();
                    Destroy(gameObject);

                    return;
                }
            }

            if(bDynamite == true)
            {
                bDynamite = false;
            }

            // 미라 몬스터인 경우
            if(MissileMonster)
            {
                // A missile monster recovering from a hit plays its walk clip through WalkPlay but
                // never advances, because MoveColPlay is not called in this branch.
                if (bHit == true)
                {

                    if (!this.AnimationComponent.IsPlaying(HitClip.name))
                    {


                        bHit = false;
                        WalkPlay();

                    }

                }
                else
                {
                    // After firing, the monster waits for MissileClip to end, then frees its slot
                    // unless it is a rush monster and removes itself.
                    if (bMissileAttack)
                    {
                        if (!this.AnimationComponent.IsPlaying(MissileClip.name) && gameObject != null)
                        {

                            if(!bStartRushMonster)
                            {
                                string strObjectID = transform.parent.tag.Remove(0, 3);
                                int nObject = 0;
                                int.TryParse(strObjectID, out nObject);
                                if (nObject != 0)
                                {
                                    UIMainGameScript.DisableFire(nObject);
                                    HouseScript.DestroyMonster(nMonsterID);
                                }
                            }
                            ReleaseEvent();
                            Destroy(gameObject);
                        }
                    }
                    else if (bStop == true)
                    {
                        // In the tutorial a frozen missile monster stops its clip when the timer
                        // runs out and stays frozen until the fireball step, which restores 40 HP
                        // and walks again.
                        if (MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
                        {
                            fStopTimer -= Time.smoothDeltaTime;

                            if (fStopTimer <= 0f)
                            {
                                AnimationComponent.Stop();
                            }

                            if(UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialFireball)
                            {
                                MonsterHP = 40;
                                bStop = false;
                                WalkPlay();

                            }

                        }
                        else
                        {
                            // Outside the tutorial the freeze ends when the timer reaches zero,
                            // and the clip resumes at the time saved by PauseAnimation.
                            fStopTimer -= Time.smoothDeltaTime;

                            if (fStopTimer <= 0f)
                            {
                                if (TimeSleepPrefab != null)
                                {
                                    Destroy(TimeSleepPrefab);
                                    TimeSleepPrefab = null;
                                }
                                fStopTimer = 0f;
                                bStop = false;
                                ResumeAnimation();
                            }
                        }

                    }
                    else
                    {
                        // With a delay of 2 and about 60 frames a second, the missile clip starts
                        // after roughly 120 frames; bMissileAttack then keeps this countdown from
                        // running again.
                        MissileStartDelaySec -= Time.smoothDeltaTime;

                        if (MissileStartDelaySec <= 0f)
                        {
                            PrevAniClip = MissileClip;
                            AnimationComponent.Play(MissileClip.name);

                            bMissileAttack = true;
                        }
                    }

                    // 미라 몬스터 죽을때

                    if (bDie == true)
                    {
                        // Checked after the branches above on every frame a missile monster is not
                        // in its hit clip, so a dead one is removed here even while frozen.
                        if (bDieEffect)
                        {

                            if (!bShowTimeMonster && !bStartRushMonster)
                            {
                                string strObjectID = transform.parent.tag.Remove(0, 3);
                                int nObject = 0;
                                int.TryParse(strObjectID, out nObject);
                                if (nObject != 0)
                                {
                                    UIMainGameScript.DisableFire(nObject);
                                    HouseScript.DestroyMonster(nMonsterID);

                                }
                            }

                            // Time sleep

                            if (TimeSleepPrefab != null)
                            {
                                Destroy(TimeSleepPrefab);
                                TimeSleepPrefab = null;
                            }

                            ReleaseEvent();
                            Destroy(gameObject);

                        }
                        else if (!this.AnimationComponent.IsPlaying(DieClip.name) && !this.AnimationComponent.IsPlaying(CriDieClip.name))
                        {
                            // Unlike the effect path above, show-time missile monsters do free
                            // their slot here; only rush monsters skip it.
                            if (!bStartRushMonster)
                            {
                                string strObjectID = transform.parent.tag.Remove(0, 3);
                                int nObject = 0;
                                int.TryParse(strObjectID, out nObject);
                                if (nObject != 0)
                                {
                                    UIMainGameScript.DisableFire(nObject);
                                    HouseScript.DestroyMonster(nMonsterID);
                                }
                            }
                            
                            // Time sleep

                            if (TimeSleepPrefab != null)
                            {
                                Destroy(TimeSleepPrefab);
                                TimeSleepPrefab = null;
                            }

                            ReleaseEvent();
                            Destroy(gameObject);

                        }
                    }
                }
                return;
            }
            

            // Freeze handling for other monsters; in the tutorial a frozen monster stays frozen
            // until a kill or rush step reports bMoving.
            if(bStop == true)
            {
                if(MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
                {
                    fStopTimer -= Time.smoothDeltaTime;

                    if (fStopTimer <= 0f)
                    {
                        AnimationComponent.Stop();
                    }

                    if(UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialMonsterKill ||
                       UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialManyMonsterKill ||
                       UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialRushModeDoor ||
                       UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialRushMode)
                    {

                        if(UITutorialScript.bMoving)
                        {
                            bStop = false;
                            WalkPlay();
                        }
                    }

                }
                else
                {
                    fStopTimer -= Time.smoothDeltaTime;

                    if (fStopTimer <= 0f)
                    {
                        if(TimeSleepPrefab != null)
                        {
                            Destroy(TimeSleepPrefab);
                            TimeSleepPrefab = null;
                        }
                        fStopTimer = 0f;
                        bStop = false;
                        ResumeAnimation();
                    }
                }
            }

            // While the tutorial sits at the rush wait step, every non-missile monster is forced
            // into a freeze on each frame and its clip stopped, with fStopTimer left as it is.
            if(UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialRushModeWait)
            {
                bStop = true;
                AnimationComponent.Stop();
            }

            // if Slow Player Attack Monster

            if (bSlowAttack == true)
            {
                Debug.Log("bSlowAttack");

                // When the slow expires, walk and run clip speeds return to 1, and MoveColPlay
                // stops scaling movement by fSlowSpeed.
                fSlowSec -= Time.smoothDeltaTime;

                if(fSlowSec <= 0f)
                {
                    if(SlowEffectPrefabObject)
                    {
                        Destroy(SlowEffectPrefabObject);
                        SlowEffectPrefabObject = null;
                    }

                    bSlowAttack = false;
                    AnimationState walkState = AnimationComponent[WalkClip[nWalkClip].name];
                    walkState.speed = 1.0f;
                    if(bFastMonster)
                    {
                        AnimationState walkState2 = AnimationComponent[RunClip[nWalkClip].name];
                        walkState2.speed = 1.0f;
                    }
                }
            }

            // if Slam Player Attack Monster

            if (bSlam == true)
            {
                // The player's height is replaced by the monster's so the push stays horizontal,
                // and the direction points from the player to the monster, so adding it moves the
                // monster away.
                Vector3 playerPosition = PlayerObject.transform.position;
                playerPosition.y = transform.position.y;
                Vector3 direction = transform.position - playerPosition;

                direction.Normalize();

                float speed = 1.8f;

                float moveValue = speed * Time.smoothDeltaTime;

                transform.position += direction * moveValue;

                fSlamSec -= Time.smoothDeltaTime;

                if (fSlamSec <= 0f)
                {
                    bSlam = false;
                }

            }

            // Monster Hit AnimationState
            if (bHit == true)
            {

                // Hit recovery waits for HitClip to finish, then WalkPlay also sets bMove again.
                if (!this.AnimationComponent.IsPlaying(HitClip.name))
                {
                    

                    bHit = false;
                    WalkPlay();

                }


            }
            else
            {
                // None Monster Hit AnimationState

                // Monster reached the player

                if (MoveColPlay())
                {
                    // MoveColPlay returns true only on the frame the monster first comes within
                    // range, since it sets bMove false, so the attack clip starts once.
                    if (PoisonMonster)
                    {
                        PrevAniClip = OvereatClip;
                        AnimationComponent.Play(OvereatClip.name);
                    }
                    else if (bFastMonster && RunAttackClip != null)
                    {
                        PrevAniClip = RunAttackClip;
                        AnimationComponent[RunAttackClip.name].enabled = true;
                        AnimationComponent.Play(RunAttackClip.name);
                    }
                    else
                    {
                        // Picks from the house script's shared random source; the chosen index
                        // drives both the clip played now and the end check below.
                        nAttackAniClip = HouseScript.Rand.Next(0, AttackClip.Length);
                        PrevAniClip = AttackClip[nAttackAniClip];
                        AnimationComponent[AttackClip[nAttackAniClip].name].enabled = true;
                        AnimationComponent.Play(AttackClip[nAttackAniClip].name);
                    }
                }


                // Monster wait or playing die

                if (bStop == false)
                {
                    // A monster that has reached range leaves once its attack clip stops playing:
                    // it frees its slot unless it is a rush monster, clears the sleep effect and
                    // destroys itself.
                    if (PoisonMonster)
                    {
                        if (bMove == false && !this.AnimationComponent.IsPlaying(OvereatClip.name))
                        {
                            if(!bStartRushMonster)
                            {
                                string strObjectID = transform.parent.tag.Remove(0,3);
                                int nObject = 0;
                                int.TryParse(strObjectID, out nObject);
                                if(nObject != 0)
                                {
                                    HouseScript.DestroyMonster(nMonsterID);
                                }


                            }
                            // Time sleep

                            if (TimeSleepPrefab != null)
                            {
                                Destroy(TimeSleepPrefab);
                                TimeSleepPrefab = null;
                            }

                            ReleaseEvent();
                            Destroy(gameObject);
                        }
                    }
                    else if (bFastMonster && RunAttackClip != null)
                    {
                        if (bMove == false && !this.AnimationComponent.IsPlaying(RunAttackClip.name))
                        {
                            if(!bStartRushMonster)
                            {
                                string strObjectID = transform.parent.tag.Remove(0, 3);
                                int nObject = 0;
                                int.TryParse(strObjectID, out nObject);
                                if (nObject != 0)
                                {
                                    HouseScript.DestroyMonster(nMonsterID);
                                }
                            }  

                            if(MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
                            {
                                UITutorialScript.enTutorialEvent = UITutorial.TutorialEvent.TutorialFailed;
                            }
                            // Time sleep

                            if (TimeSleepPrefab != null)
                            {
                                Destroy(TimeSleepPrefab);
                                TimeSleepPrefab = null;
                            }

                            ReleaseEvent();
                            Destroy(gameObject);
                        }
                    }
                    else
                    {
                        if (bMove == false && !this.AnimationComponent.IsPlaying(AttackClip[nAttackAniClip].name))
                        {
                            if(!bStartRushMonster)
                            {
                                string strObjectID = transform.parent.tag.Remove(0, 3);
                                int nObject = 0;
                                int.TryParse(strObjectID, out nObject);
                                if (nObject != 0)
                                {
                                    HouseScript.DestroyMonster(nMonsterID);
                                }
                            }
                            if (MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
                            {
                                if (UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialMonsterKill ||
                                    UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialManyMonsterKill ||
                                    UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialRushMode)
                                {
                                    UITutorialScript.enTutorialEvent = UITutorial.TutorialEvent.TutorialFailed;
                                }
                            }
                            // Time sleep

                            if (TimeSleepPrefab != null)
                            {
                                Destroy(TimeSleepPrefab);
                                TimeSleepPrefab = null;
                            }

                            ReleaseEvent();
                            Destroy(gameObject);
                        }
                    }
                }

                // Monster Die 
                if (bDie == true)
                {
                    // Dead monsters with a die effect are removed right away; show-time and rush
                    // monsters skip the slot release.
                    if (bDieEffect)
                    {
                        if (!bShowTimeMonster && !bStartRushMonster)
                        {
                            string strObjectID = transform.parent.tag.Remove(0, 3);
                            int nObject = 0;
                            int.TryParse(strObjectID, out nObject);
                            if (nObject != 0)
                            {
                                if(MissileMonster == true)
                                {
                                    UIMainGameScript.DisableFire(nObject);
                                }
                                HouseScript.DestroyMonster(nMonsterID);

                            }
                        }

                        // Time sleep

                        if (TimeSleepPrefab != null)
                        {
                            Destroy(TimeSleepPrefab);
                            TimeSleepPrefab = null;
                        }

                        ReleaseEvent();
                        Destroy(gameObject);

                        
                    }
                    else if (!this.AnimationComponent.IsPlaying(DieClip.name) && !this.AnimationComponent.IsPlaying(CriDieClip.name))
                    {
                        // Without a die effect, removal waits until neither die clip is playing;
                        // rush monsters skip the slot release.
                        if(!bStartRushMonster)
                        {
                            string strObjectID = transform.parent.tag.Remove(0, 3);
                            int nObject = 0;
                            int.TryParse(strObjectID, out nObject);
                            if (nObject != 0)
                            {
                                HouseScript.DestroyMonster(nMonsterID);

                            }
                        }

                        // Time sleep

                        if (TimeSleepPrefab != null)
                        {
                            Destroy(TimeSleepPrefab);
                            TimeSleepPrefab = null;
                        }

                        ReleaseEvent();
                        Destroy(gameObject);

                        
                    }
                }
            }
        }
    }

    private void LateUpdate()
    {
        // Runs after Update's movement, turning the monster to face the player's full position, so
        // a height difference between them also tilts it.
        transform.LookAt(PlayerObject.transform.position);
    }

    /// <summary>
    /// Calling it again while slowed restarts the timer with fresh player values and reuses the
    /// existing effect object.
    /// </summary>
    public void SetSlowAttack()
    {
        bSlowAttack = true;
        // SpeedReductionSec is scaled by 0.1 and SpeedReduction is read as a percentage: 30 and 50
        // give 3 seconds at half speed.
        fSlowSec = PlayerScript.SpeedReductionSec * 0.1f;
        fSlowSpeed = PlayerScript.SpeedReduction * 0.01f;

        if(SlowEffectPrefabObject == null)
        {
            SlowEffectPrefabObject = (GameObject)Instantiate(SlowEffectPrefab, transform.position, transform.rotation);
            SlowEffectPrefabObject.transform.parent = transform;
        }
        
        AnimationState walkState = AnimationComponent[WalkClip[nWalkClip].name];
        walkState.speed = 1.0f * fSlowSpeed;
        if (bFastMonster)
        {
            AnimationState walkState2 = AnimationComponent[RunClip[nWalkClip].name];
            walkState2.speed = 1.0f * fSlowSpeed;
        }
    }

    public void SetStartRushMonster()
    {
        bStartRushMonster = true;
    }

    /// <summary>
    /// Steps the monster toward the player and reports arrival. Any blocking state, a rush monster
    /// or the tutorial scene leaves it in place and returns false, so in the tutorial monsters only
    /// move by animation.
    /// </summary>
    public bool MoveColPlay()
    {
        if (bRevival)
        {
            return false;
        }
        if (bStop || bAttack || bDie)
        {
            return false;
        }
        if (bMove == false)
        {
            return false;
        }
        if (bSlam)
        {
            return false;
        }
        if(bStartRushMonster)
        {
            return false;
        }
        if(MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
        {
            return false;
        }

        // Monster move to player
        Vector3 playerPosition = PlayerObject.transform.position;
        // The player's height is replaced by the monster's so the monster moves only horizontally.
        playerPosition.y = transform.position.y;
        Vector3 direction = transform.position - playerPosition;

        direction.Normalize();

        // A speed of 0.4 slowed to 0.5 covers 0.2 units per second.
        float nMoveValue = ZombieWalkSpeed;

        if(bSlowAttack)
        {
            nMoveValue *= fSlowSpeed;
        }

        float moveValue = nMoveValue * Time.smoothDeltaTime;

        // The direction points from the player to the monster, so subtracting it moves the monster
        // toward the player.
        transform.position -= direction * moveValue;


        // Monster attack
        float distance = (transform.position - Vector3.zero).magnitude;

        // Distance is measured from the world origin, not from the player, so the attack starts
        // within 3.6 units of the origin wherever the player stands.
        if (distance <= 3.6f)
        {
            bMove = false;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Also sets bMove, so a hit landing after the monster reached range but before its attack
    /// event fires sends it walking again.
    /// </summary>
    public void WalkPlay()
    {
        if (bStop || bAttack)
        {
            return;
        }

        bMove = true;
        // Rush monsters always use a walk clip, even when fast, at a random speed between 0.6 and
        // 1.3.
        if(bStartRushMonster)
        {
            AnimationState walkState = AnimationComponent[WalkClip[nWalkClip].name];
            float nAnimationSpeed = Random.Range(0.6f, 1.3f);
            walkState.speed = nAnimationSpeed;
            PrevAniClip = WalkClip[nWalkClip];
            AnimationComponent.Play(WalkClip[nWalkClip].name);
        }
        else if(bFastMonster)
        {
            PrevAniClip = RunClip[nWalkClip];
            AnimationComponent.Play(RunClip[nWalkClip].name);
        }
        else
        {
            PrevAniClip = WalkClip[nWalkClip];
            AnimationComponent.Play(WalkClip[nWalkClip].name);
        }
    }

    /// <summary>
    /// SlamRange is scaled by 0.1: SlamRange 10 gives one second of push, about 1.8 units at the
    /// speed Update uses.
    /// </summary>
    private void SlamPlay()
    {
        bSlam = true;
        fSlamSec = PlayerScript.SlamRange * 0.1f;
    }


    /// <summary>
    /// Sets bRevival so MoveColPlay keeps the monster in place until RevivalEndEvent or a hit
    /// clears it.
    /// </summary>
    public void RevivalPlay()
    {
        bRevival = true;
        PrevAniClip = RevivalClip;
        AnimationComponent.Play(RevivalClip.name);
    }

    // Hit State
    public bool HitPlay(int nDamage, bool bSlam, bool bSlow)
    {
        // Returns true when the monster survives or the hit is ignored, and false when HP is or
        // becomes zero or less, so the caller must then call DiePlay. The bSlam parameter hides
        // the field of the same name; SlamPlay sets the field.
        if(bMissileAttack)
        {
            return true;
        }
        if (bAttack)
        {
            return true;
        }

        // Hit Sound
        if (OptionManagerScript.FX_Play)
        {
            audioSource.clip = SetMonsterSoundClip(MonsterSoundList.Monster_Hit);
            audioSource.loop = false;
            audioSource.Play();
        }

        // HP 40 with 15 damage leaves 25, plays HitClip and spawns blood; a further 30 leaves -5
        // and returns false without the hit clip or blood. The hit sound plays before this check,
        // even for a dead monster.
        if (MonsterHP > 0)
        {
            

            // hit state
            bRevival = false;
            bHit = true;

            MonsterHP -= nDamage;

            if (MonsterHP <= 0)
            {
                return false;
            }

            PrevAniClip = HitClip;
            AnimationComponent.Play(HitClip.name);

            // Slam and slow apply only to non-missile monsters.
            if (!MissileMonster)
            {
                if (bSlam == true)
                {
                    SlamPlay();
                }

                if (bSlow == true)
                {

                    SetSlowAttack();

                }
            }

            Vector3 vecPosition = transform.position;
            vecPosition.y += 1.8f;

            GameObject bloodInstance = (GameObject)Instantiate(BloodPrefab, vecPosition, transform.rotation);
            Destroy(bloodInstance, 1.0f);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Freezes for fTimer seconds and saves the clip time, so Update can resume the same clip at
    /// the same point.
    /// </summary>
    public void StopAnimation(float fTimer)
    {
        bStop = true;
        fStopTimer = fTimer;
        PauseAnimation();
    }

    private void PauseAnimation()
    {
        if (AnimationComponent != null)
        {
            // Reads the state of PrevAniClip by name, so a play method must have run first;
            // ResumeAnimation, by contrast, checks PrevAniClip for null.
            fPrevAniTime = AnimationComponent[PrevAniClip.name].time;
            AnimationComponent.Stop();
        }
    }

    private void ResumeAnimation()
    {
        // Restarting the clip and then setting its time continues playback from where
        // PauseAnimation stopped it.
        if (AnimationComponent != null && PrevAniClip != null)
        {
            AnimationComponent.Play(PrevAniClip.name);
            AnimationComponent[PrevAniClip.name].time = fPrevAniTime;
        }
    }

    /// <summary>
    /// Freezes without pausing the clip; the tutorial branch in Update stops the animation when
    /// fStopTimer reaches zero.
    /// </summary>
    public void StopTutorialAnimation(float fTimer)
    {
        bStop = true;
        fStopTimer = fTimer;
    }

    /// <summary>
    /// Normal kill: ignored while firing a missile or after the attack event, and only the first
    /// call sets bDie. It may drop a material, disables the collider, shows either the die effect
    /// or DieClip with blood, then adds score and gold and counts the monster down.
    /// </summary>
    public void DiePlay()
    {
        if(bMissileAttack)
        {
            return;
        }
        if (bAttack)
        {
            return;
        }

        if (bDie == false)
        {

            // A result above 0 is the material type to drop; rush and show-time kills skip the
            // drop, and tutorial kills skip creating it.
            int nProb = gambleManagerScript.GetMaterialType();

            if (nProb > 0 && !bShowTimeMonster && !bStartRushMonster)
            {
                // The drop point is the slot object named MobObject plus the slot number under
                // Monster, raised 0.5 and moved 0.7 toward negative z, not the monster's own
                // position.
                string strObjectID = transform.parent.tag.Remove(0, 3);
                int nObject = 0;
                int.TryParse(strObjectID, out nObject);

                string strPlayArea = "MobObject";
                strPlayArea += nObject.ToString();

                GameObject mthUnit = GameObject.Find("Monster");

                Transform examplePlayArea = mthUnit.transform.FindChild(strPlayArea);

                Vector3 vecPosition = examplePlayArea.position;
                vecPosition.y += 0.5f;
                vecPosition.z -= 0.7f;
                if (MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.TutorialScene)
                {
                    mobManager.CreateMaterialSetPosition(vecPosition, transform.rotation, nProb);
                }
            }
            // HP forced to 0 makes later HitPlay calls return false without damage, and clearing
            // bHit keeps Update's hit branch from restarting the walk.
            MonsterCollider.enabled = false;
            MonsterHP = 0;
            bHit = false;

            // The effect path plays no die clip, so Update removes the monster on the next frame
            // instead of waiting.
            if (bDieEffect)
            {
                Vector3 vecPosition = transform.position;
                vecPosition.y += 1.8f;

                GameObject dieInstance = (GameObject)Instantiate(DieEffectPrefab, vecPosition, transform.rotation);
                Destroy(dieInstance, 1.0f);

                // Amulet
                if (AmuletEffectPrefab != null)
                {
                    vecPosition = transform.position;
                    GameObject amuletInstance = (GameObject)Instantiate(AmuletEffectPrefab, vecPosition, transform.rotation);
                    Destroy(amuletInstance, 1.5f);
                }
            }
            else
            {

                PrevAniClip = DieClip;
                AnimationComponent.Play(DieClip.name);
                Vector3 vecPosition = transform.position;
                vecPosition.y += 1.8f;

                GameObject bloodInstance = (GameObject)Instantiate(BloodPrefab, vecPosition, transform.rotation);

                Destroy(bloodInstance, 1.0f);
            }

            bDie = true;
            ClientDataScript.CurrentScore += RewardScore;
            ClientDataScript.EarnGold += RewardGold;

            // Show-time score is capped at the target: current 90, reward 20 and target 100 store
            // 100 and call SetShowTime.
            if(bStartRushMonster == false && bShowTimeMonster == false && GameDataManagerScript.ShowTime != 1)
            {
                ClientDataScript.CurrentShowTimeScore += RewardShowTimeScore;
                
                if(ClientDataScript.CurrentShowTimeScore >= GameDataManagerScript.GetCurrentShowTimeScore())
                {
                    ClientDataScript.CurrentShowTimeScore = GameDataManagerScript.GetCurrentShowTimeScore();
                    GameDataManagerScript.SetShowTime();
                }

                // Tutorial kills advance the tutorial; otherwise the tag chooses the count-down
                // argument: MobZombie gives 0, MobMirra 1 and any other tag -1.
                if(MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
                {
                    ClientDataScript.TutorialMonsterCountDown();
                    GameDataManagerScript.SetNextTutorial();
                }
                else if(this.tag == "MobZombie")
                {
                    ClientDataScript.MonsterCountDown(0);
                }
                else if (this.tag == "MobMirra")
                {
                    ClientDataScript.MonsterCountDown(1);
                }
                else
                {
                    ClientDataScript.MonsterCountDown(-1);
                }

            }
            else
            {
                // Rush and show-time monsters, and kills while ShowTime equals 1, add no show-time
                // score but are still counted down the same way.
                if (MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
                {
                    ClientDataScript.TutorialMonsterCountDown();
                    GameDataManagerScript.SetNextTutorial();
                }
                else if (this.tag == "MobZombie")
                {
                    ClientDataScript.MonsterCountDown(0);
                }
                else if (this.tag == "MobMirra")
                {
                    ClientDataScript.MonsterCountDown(1);
                }
                else
                {
                    ClientDataScript.MonsterCountDown(-1);
                }
            }
        }
    }

    /// <summary>
    /// Same flow as DiePlay, but plays CriDieClip and uses the critical reward fields.
    /// </summary>
    public void CriDiePlay()
    {
        if(bMissileAttack)
        {
            return;
        }
        if (bAttack)
        {
            return;
        }

        if (bDie == false)
        {

            int nProb = gambleManagerScript.GetMaterialType();

            if (nProb > 0 && !bShowTimeMonster && !bStartRushMonster)
            {
                string strObjectID = transform.parent.tag.Remove(0, 3);
                int nObject = 0;
                int.TryParse(strObjectID, out nObject);

                string strPlayArea = "MobObject";
                strPlayArea += nObject.ToString();

                GameObject mthUnit = GameObject.Find("Monster");

                Transform examplePlayArea = mthUnit.transform.FindChild(strPlayArea);

                Vector3 vecPosition = examplePlayArea.position;
                vecPosition.y += 0.5f;
                vecPosition.z -= 0.7f;
                if (MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.TutorialScene)
                {
                    mobManager.CreateMaterialSetPosition(vecPosition, transform.rotation, nProb);
                }
            }
            MonsterCollider.enabled = false;
            MonsterHP = 0;
            bHit = false;

            if (bDieEffect)
            {
                Vector3 vecPosition = transform.position;
                vecPosition.y += 1.8f;

                GameObject dieInstance = (GameObject)Instantiate(DieEffectPrefab, vecPosition, transform.rotation);
                Destroy(dieInstance, 1.0f);

                // Amulet
                if(AmuletEffectPrefab != null)
                {
                    vecPosition = transform.position;
                    GameObject amuletInstance = (GameObject)Instantiate(AmuletEffectPrefab, vecPosition, transform.rotation);
                    Destroy(amuletInstance, 1.5f);
                }
            }
            else
            {
                // Rush monsters play the critical death at a random speed between 0.6 and 1.5.
                if (bStartRushMonster == true)
                {
                    AnimationState dieState = AnimationComponent[CriDieClip.name];
                    float nAnimationSpeed = Random.Range(0.6f, 1.5f);
                    dieState.speed = nAnimationSpeed;
                }
                PrevAniClip = CriDieClip;
                AnimationComponent.Play(CriDieClip.name);
                Vector3 vecPosition = transform.position;
                vecPosition.y += 1.8f;

                GameObject bloodInstance = (GameObject)Instantiate(BloodPrefab, vecPosition, transform.rotation);
                Destroy(bloodInstance, 1.0f);
            }

            bDie = true;

            // RandomBoxType 7 doubles the stored critical reward before it is paid; the bDie guard
            // keeps this to once per monster.
            if(itemDataScript.RandomBoxType == 7)
            {
                RewardCriScore *= 2;
            }
            ClientDataScript.CurrentScore += RewardCriScore;
            ClientDataScript.EarnGold += RewardGold;

            if (bStartRushMonster == false && bShowTimeMonster == false && GameDataManagerScript.ShowTime != 1)
            {
                ClientDataScript.CurrentShowTimeScore += RewardCriShowTimeScore;

                if (ClientDataScript.CurrentShowTimeScore >= GameDataManagerScript.GetCurrentShowTimeScore())
                {
                    ClientDataScript.CurrentShowTimeScore = GameDataManagerScript.GetCurrentShowTimeScore();
                    GameDataManagerScript.SetShowTime();
                }

                if (MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
                {
                    ClientDataScript.TutorialMonsterCountDown();
                    GameDataManagerScript.SetNextTutorial();
                }
                else if (this.tag == "MobZombie")
                {
                    ClientDataScript.MonsterCountDown(0);
                }
                else if (this.tag == "MobMirra")
                {
                    ClientDataScript.MonsterCountDown(1);
                }
                else
                {
                    ClientDataScript.MonsterCountDown(-1);
                }
            }
            else
            {
                if (MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
                {
                    ClientDataScript.TutorialMonsterCountDown();
                    GameDataManagerScript.SetNextTutorial();
                }
                else if (this.tag == "MobZombie")
                {
                    ClientDataScript.MonsterCountDown(0);
                }
                else if (this.tag == "MobMirra")
                {
                    ClientDataScript.MonsterCountDown(1);
                }
                else
                {
                    ClientDataScript.MonsterCountDown(-1);
                }
            }
        }
    }

    /// <summary>
    /// bAttack makes later hits and deaths ignored; damage and each enabled debuff then go to every
    /// direct child of the player tagged Player.
    /// </summary>
    public void AttackHitEvent()
    {
        bAttack = true;
        MonsterCollider.enabled = false;

        for(int i = 0; i < PlayerObject.transform.childCount; i++)
        {
            Transform playerTransform = PlayerObject.transform.GetChild(i);

            if(playerTransform.tag == "Player")
            {
                PlayerAnimation playerScript = playerTransform.GetComponent<PlayerAnimation>();
                playerScript.UpdateHitDamage(MonsterHitDamage);
                if(AttackSpeedDecreaseMonster)
                {
                    playerScript.UpdateAttackSpeedDecrease(DebuffDelaySec, SpeedDecreaseRateValue);
                }
                if(HealthDecreaseMonster)
                {
                    playerScript.UpdateHealthDecrease(DebuffDelaySec, HelathDecreasePerSecValue);
                }
                if(SlowKeyMonster)
                {
                    playerScript.UpdateSlowKeyDecrease(DebuffDelaySec, SlowKeyDecreaseRateValue);
                }
            }
        }
    }

    /// <summary>
    /// Marks the attack as landed and leaves a poison object at the monster, configured with
    /// MonsterHitDamage and DebuffDelaySec.
    /// </summary>
    public void OvereatHitEvent()
    {
        bAttack = true;
        MonsterCollider.enabled = false;
        GameObject poisonObject = (GameObject)Instantiate(PoisonPrefab, transform.position, transform.rotation);
        PoisonDamage Damage = poisonObject.GetComponent<PoisonDamage>();
        Damage.SetPoisonDamageValue(MonsterHitDamage, DebuffDelaySec);
    }

    /// <summary>
    /// Fires from 2 units above the monster toward the Main Camera position taken at creation, with
    /// MissileHitDamage.
    /// </summary>
    public void MissileCreateEvent()
    {
        Vector3 vecCreatePosition = transform.position;

        vecCreatePosition.y += 2f;

        GameObject missileObject = (GameObject)Instantiate(MissilePrefab, vecCreatePosition, transform.rotation);
        MissileAction missileAction = missileObject.GetComponent<MissileAction>();
        GameObject TargetFace = GameObject.Find("Main Camera");
        missileAction.SetTargetPosition(TargetFace.transform.position);
        missileAction.SetMissileDamage(MissileHitDamage);
    }

    /// <summary>
    /// Ends the revival state and starts walking; WalkPlay still returns early if the monster is
    /// frozen or has attacked.
    /// </summary>
    public void RevivalEndEvent()
    {
        bRevival = false;
        WalkPlay();
    }



    // Set Monster SoundClip

    private AudioClip SetMonsterSoundClip(MonsterSoundList SelectClipName)
    {

        // Loads strPath plus the enum member name from Resources on each call; a missing asset
        // gives null, and the as cast also gives null for a non-clip asset.
        SoundClip = Resources.Load(strPath + SelectClipName, typeof(AudioClip)) as AudioClip;

        return SoundClip;

    }
}
