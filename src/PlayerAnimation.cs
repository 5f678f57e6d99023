/*
 * Drives the player character during play. It picks and times the attack, reload, throw,
 * stopwatch, wait and lose animations from touch or mouse input, raycasts from the screen to pick
 * a target, and applies damage to monsters through MobManager when CharacterHitEvent is called. It
 * also holds the player's HP and combat stats, applies incoming damage, shields, purge, show time
 * and attack-speed buffs and debuffs, and spawns their effect objects. Awake looks up the scene
 * objects and subscribes to MainRoot and PlayerManager events, Start shows the weapon meshes and
 * randomises the proc table positions, and Update dispatches each frame on MainRoot's scene and
 * game state. Several int stats are kept XORed with MainRoot's KeyCode, so they read correctly
 * only once Awake has set MainRootScript.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public class PlayerAnimation : MonoBehaviour
{
	//편의성을 위해서 목록 변수 하나로 관리한다.
	private int[] ProbCriticalArray = new int[100];
	/// <summary>
	/// These tables, together with the critical table declared just above, each have 100 slots: 1
	/// marks a slot where a critical, slam, shotgun or slow proc fires and 0 marks no proc. The
	/// Set*Chance methods fill them, and CharacterHitEvent reads one slot per call at a rotating
	/// position, so a chance of N gives exactly N procs in every 100 consecutive calls.
	/// </summary>
	private int[] ProbSlamArray = new int[100];
	private int[] ProbShotArray = new int[100];
	private int[] ProbSlowArray = new int[100];
	//--
	private int ScreenSizeX;
	/// <summary>
	/// ScreenSizeX, just above, is half the screen width. It is the boundary for GetGunCheck: only
	/// touches or clicks on the right half count as a trigger press.
	/// </summary>
	private int ScreenSizeY;
	private Camera PlayerCam;
	private Vector3 start;
	private Vector3 end;
	private int nScreenWidth;
	[HideInInspector]public RaycastHit rayHitInfo;
	/// <summary>
	/// Transform hit by the last shot's ray; CharacterHitEvent passes it to MobManager when
	/// bTargetMonster is set.
	/// </summary>
	private Transform MonsterTrans;
	private MainRoot MainRootScript;
	private UIMainGame UIMainGameScript;
	private UITutorial UITutorialScript;
	private MobManager mobManager;
    private GameDataManager GameDataManagerScript;
	private GameObject MonsterObject;
	private PlayerManager PlayerScript;
	private PlayerDamageSound DamageScript;
	private PlayerVoiceSound VoiceScript;
	private PlayerEffectSound EffectScript;
	private GameItemDataScript itemDataScript;
	private GUISound GUISoundScript;
	private GameOptionManager OptionManagerScript;
	private ProbHouseMain HouseScript;
	private CameraAroundRotate CameraScript;
	private GameGUIManager GUIManagerScript;
	private ClientUserDataScript ClientDataScript;
	public GameObject MonsterDamagePrefab;
	public GameObject GrenadeEffectPrefab;
	public GameObject PlayerShowTimeEffectPrefab;
	public GameObject PlayerShowTimeBreakEffectPrefab;
	public GameObject PlayerHealEffectPrefab;
	public GameObject PlayerShieldEffectPrefab;
	public GameObject PlayerShieldBreakEffectPrefab;
	public GameObject PlayerRelayEffectPrefab;
	private GameObject ShowTimeEffectPrefab;
	private GameObject HealEffectPrefab;
	private GameObject ShieldEffectPrefab;
	private GameObject RelayEffectPrefab;
	private Vector3 RayHitPos;
	public AudioSource audioSource;
	public AudioClip GrenadeSoundClip;
	public Animation AnimationComponent;
	public AnimationClip IdleClip;
	public AnimationClip ThrowClip;
	public AnimationClip StopwatchClip;
	public AnimationClip WaitClip;
	public AnimationClip LoseClip;
	public AnimationClip ReloadClip;
	public AnimationClip ATK_L_L;
	public AnimationClip ATK_L_R;
	public AnimationClip ATK_F_L;
	public AnimationClip ATK_F_R;
	public AnimationClip ATK_R_L;
	public AnimationClip ATK_R_R;
	private Ray ray;
	/// <summary>
	/// Alternates the left-hand and right-hand attack clips, flipping after every shot that plays
	/// an attack clip.
	/// </summary>
	private bool bLeft = true;
	/// <summary>
	/// Buffers a tutorial click made while an attack clip is still playing, so it fires as soon as
	/// the clip ends.
	/// </summary>
	private bool bAction = false;
	/// <summary>
	/// Horizontal direction of the last shot: -1 left, 0 front, 1 right. It is passed to
	/// UIMainGame.CriticalEnable when the shot is a critical.
	/// </summary>
	private int nCriPos = 0;
	public GameObject PlayerBodyObject;
	private Material PlayerBodyMaterial;
	/// <summary>
	/// Body colours for show time. UpdateShowTimeMaterialColor ping-pongs the body material between
	/// these two, and Release and DisableShowTime restore the grey one.
	/// </summary>
	private Color BodyOrgColor = new Color(150.0f/255.0f, 150.0f/255.0f, 150.0f/255.0f, 255.0f/255.0f);
	private Color BodyShowColor = new Color(190.0f/255.0f, 0.0f/255.0f, 0.0f/255.0f, 255.0f/255.0f);
	private Color BodyFromColor;
	private Color BodyToColor;
	/// <summary>
	/// Seconds for one colour leg, and the 0..1 progress through the current leg.
	/// </summary>
	private float fBodyDuration = 0.3f;
	private float fBodyFactor = 0.0f;
	/// <summary>
	/// Last clip started through Play, and its saved time. PauseAnimation records this clip's time
	/// and ResumeAnimation restarts it there, so each Play call here sets PrevAniClip first.
	/// ThrowPlay, StopwatchPlay and WaitPlay do not set it, so a pause during those resumes the
	/// clip set before them.
	/// </summary>
	private AnimationClip PrevAniClip;
	private float fPrevAniTime = 0.0f;
	public WeaponUpgradeData WeaponValueData;
	//구분이 필요하다.
	[HideInInspector] public float fDefaultSpeed = 1.0f;
	/// <summary>
	/// Effective attack-clip speed last written by SetAttackSpeed or the show-time variants;
	/// fDefaultSpeed, above, is the base they multiply.
	/// </summary>
	private float fCurrentSpeed = 0.0f;
	/// <summary>
	/// Each shot resets this delay to 0.5 s and increments nReloadCount. While the trigger is up
	/// the delay counts down, then a reload clip (even count) or the wait clip (count 10 or more)
	/// plays. The count starts at -1, and in C# -1 % 2 is -1, so no reload plays before the first
	/// shot.
	/// </summary>
	private float fReloadDelayTime = 0.5f;
	private int nReloadCount = -1;
	private bool bReload = false;
	/// <summary>
	/// Tells which clip bReload is waiting on: the wait clip when true, the reload clip when false.
	/// </summary>
	private bool bWaitAni = false;
	/// <summary>
	/// bLoseAnimation marks that the lose clip has started, and bLose marks it finished so Update
	/// stops replaying it. Success clears both.
	/// </summary>
	private bool bLoseAnimation = false;
	[HideInInspector]public bool bLose = false;
	/// <summary>
	/// Countdown before the lose clip starts; it is reset to 1 s once the clip starts.
	/// </summary>
	private float fAniDealyTime = 1.0f;
	/// <summary>
	/// Set while the throw or stopwatch clip plays. Either flag blocks a second throw or stopwatch
	/// and makes MainGameUpdate skip shooting until the clip ends.
	/// </summary>
	public bool bThrowPlay = false;
	private bool bStopwatchPlay = false;
	/// <summary>
	/// Set when the character-4 revive is used. Only Release clears it, so that revive works once
	/// per round.
	/// </summary>
	private bool bRevive = false;
	/// <summary>
	/// While purge is on, each debuff call spends one of nCurrentPurgeHoldingCount charges instead
	/// of applying. MainGameUpdate ends the purge once the charges reach 0.
	/// </summary>
	private bool bPurge = false;
	/// <summary>
	/// While set, the shield absorbs the next whole hit through UpdateShield.
	/// </summary>
	private bool bShield = false;
	//--
	//속도 관리
	private bool bAttackSpeedDown = false;
	private bool bAttackSpeedUp = false;
	/// <summary>
	/// Multipliers from the last decrease and increase calls; SetAttackSpeed uses each only while
	/// its matching flag is on.
	/// </summary>
	private float fAttackDecreaseValue = 0.0f;
	private float fAttackIncreaseValue = 0.0f;
	private int nCurrentPurgeHoldingCount = 0;
	/// <summary>
	/// Remaining seconds of the attack-speed debuff and buff, counted down in MainGameUpdate.
	/// </summary>
	private float fCurrentAttackSpeedHoldingSec = 0.0f;
	private float fCurrentAttackSpeedIncreaseHoldingSec = 0.0f;
	/// <summary>
	/// Status effect instances parented to the player, or null when absent. Each Update* method
	/// creates one only when it is null, so repeated calls keep a single instance.
	/// </summary>
	private GameObject AttackDecreasePrefab;
	private GameObject AttackSpeedPrefab;
	private GameObject ShieldPrefab;
	//--
	//타임
	[HideInInspector]public bool bShowTime = false;
	/// <summary>
	/// bShowTime, just above, marks show time; this field is its remaining seconds, counted down
	/// only while UIMainGame reports bUpdateShowTime.
	/// </summary>
	[HideInInspector]public float fShowTimeDelaySec = 0.0f;
	//--
	//데미지
	private int nDefaultCharacterHP = 0;
	/// <summary>
	/// Backing fields for the XOR-encoded properties at the end of the class; read and write them
	/// only through those properties.
	/// </summary>
	private int nCurrentCharacterHP = 0;
	private int nMonsterDamage = 0;
	private int nMonsterCriticalDamage = 0;
	private int nShowTimeMonsterDamage = 0;
	private int nShowTimeMonsterCriticalDamage = 0;
	private int nCriticalChance = 0;
	//--
	private int nDefaultCharacterStamina = 0;
	private int nCurrentCharacterStamina = 0;
	//--
	public int SelectedCharacter = 0;
	/// <summary>
	/// Set when the current shot's ray hit a Mob-tagged object that should take damage;
	/// CharacterHitEvent consumes and clears it.
	/// </summary>
	private bool bTargetMonster = false;
	public GameObject ShotFireEffectLeftParentObject;
	public GameObject ShotFireEffectRightParentObject;
	public GameObject ShotFireEffectPrefab;
	/// <summary>
	/// Muzzle-flash instances from CharacterHitEvent. Each destroys itself after 1 s, and
	/// MainGameUpdate destroys and clears them as soon as the trigger is released.
	/// </summary>
	public List<GameObject> ShotFireObjectList = new List<GameObject>();
	//--
	private int nStartRushFlag = 0;
	/// <summary>
	/// Seconds counted within the start-rush phases; StartRushFlag holds the phase, which is 0, 1
	/// or 2.
	/// </summary>
	private float fStartRushAttackDealySec = 0.0f;
	//--
	private int nSlamChance = 0;
	//--
	private int nShotRange = 0;
	private int nShotChance = 0;
	//--
	private int nSlowChance = 0;
	//--
	[HideInInspector]public int GoldChance = 0;
	//--
	private int CriticalProbPosition;
	/// <summary>
	/// CriticalProbPosition, above, and these three are the read positions into the proc tables.
	/// Start randomises them, and CharacterHitEvent advances each by one per call, wrapping from 99
	/// to 0.
	/// </summary>
	private int SlamProbPosition;
	private int ShotProbPosition;
	private int SlowProbPosition;
	//--
	
	//무기
	[HideInInspector]public System.Random Rand = new System.Random();
    /// <summary>
    /// Two firing clips per weapon type; PlayWeaponSound and CharacterHitEvent pick index 0 or 1 at
    /// random.
    /// </summary>
    public AudioClip[] WeaponType0_Clip = new AudioClip[2];
    public AudioClip[] WeaponType1_Clip = new AudioClip[2];
	/// <summary>
	/// Weapon textures are loaded from Resources with this prefix plus WeaponMaterialTextureName or
	/// SubWeaponMaterialTextureName.
	/// </summary>
	private string strWeaponTexturePath = "Prefabs/WeaponTexture/";//경로대신에 무기 이름으로 가자. 나중에 무기가 늘어나면 패치로만 해서 이전 유저는 Default무기로 갈 수 밖에 없음.
	/// <summary>
	/// Names of the child objects to show as the main and sub weapon; Start hides every other child
	/// whose name contains "Weapon_".
	/// </summary>
	public string WeaponObjectName = string.Empty;
	public string SubWeaponObjectName = string.Empty;
	public string WeaponMaterialTextureName = string.Empty;
	public string SubWeaponMaterialTextureName = string.Empty;
    //----
	
	private void Start() 
	{
		// Input boundary for GetGunCheck: an x at or beyond half the width is on the fire side.
		ScreenSizeX = Screen.width / 2;
		ScreenSizeY = Screen.height;
		
		if(PlayerBodyObject != null)
			PlayerBodyMaterial = PlayerBodyObject.renderer.material;
		
		nScreenWidth = Screen.width;
		// Rand.Next excludes its upper bound, so the critical position starts in 0..90 and the
		// others in 0..98. All of them stay in 0..99 once CharacterHitEvent starts advancing them.
		CriticalProbPosition = Rand.Next(0, 91);
		SlamProbPosition = Rand.Next(0, 99);
		ShotProbPosition = Rand.Next(0, 99);
		SlowProbPosition = Rand.Next(0, 99);
		
		fStartRushAttackDealySec = 0.0f;
		// Assigned through the XOR property so the flag reads back as 0; the raw backing field's
		// initial 0 would read back as KeyCode.
		StartRushFlag = 0;
    	
		
		
		// Starts on idle with PrevAniClip in step, so a pause before any other clip plays resumes
		// idle.
		PrevAniClip = IdleClip;
        AnimationComponent.Play(IdleClip.name);
		
        // Resets the combat flags and sets the attack clips to the default speed before weapon
        // setup.
        Release();
		
		
		// Walks the first-level children and, through SubChildWeapon, every descendant below them.
		// Each object whose name contains "Weapon_" is shown and re-textured when it equals the
		// main or sub weapon name, and hidden otherwise. Example: with WeaponObjectName
		// "Weapon_A", children "Weapon_A" and "Weapon_B" end up active and inactive.
		for(int a=0; a<this.transform.childCount; a++)
		{
			Transform cha = transform.GetChild(a);
			
        	for(int i=0; i<cha.childCount; i++)
        	{
            	Transform child = cha.transform.GetChild (i);
            	SubChildWeapon(child);
        	}
			
			if(cha.name.IndexOf("Weapon_") >= 0)
			{
				if(cha.name == WeaponObjectName)
				{
					cha.gameObject.SetActive(true);
					Texture weaponTexture = Resources.Load(strWeaponTexturePath + WeaponMaterialTextureName) as Texture;
					Material weaponMaterial = cha.gameObject.renderer.material;
					weaponMaterial.mainTexture = weaponTexture;
				}
				else if(cha.name == SubWeaponObjectName)
				{
					cha.gameObject.SetActive(true);
					Texture weaponTexture = Resources.Load(strWeaponTexturePath + SubWeaponMaterialTextureName) as Texture;
					Material weaponMaterial = cha.gameObject.renderer.material;
					weaponMaterial.mainTexture = weaponTexture;
				}
				else
				{
					cha.gameObject.SetActive(false);
				}
			}
		}
		
		// Any LeadSelectedCharacter other than -1 starts the round with the relay effect and a
		// PlayerManager grenade.
		if(ClientDataScript.LeadSelectedCharacter != -1)
		{
			SetRelay();
			PlayerScript.GrenadeUse();
		}
	}
	
	/// <summary>
	/// True when a touch on Android, or the held Fire1 button in the Windows editor, is on the
	/// right half of the screen; every other platform returns false. It is called each frame, so
	/// holding the trigger keeps firing.
	/// </summary>
	private bool GetGunCheck()
	{
		switch(Application.platform)
		{
		case RuntimePlatform.Android:
		
			for(int ti = 0; ti < Input.touchCount; ti++)
			{
				if(ScreenSizeX <= Input.GetTouch(ti).position.x)
					return true;
			}
			break;
		// Fire1 is read as held, not as pressed, so holding it fires continuously; a mouse x below
		// zero is rejected.
		case RuntimePlatform.WindowsEditor:
			if(Input.GetButton("Fire1"))
			{
				if(ScreenSizeX <= Input.mousePosition.x)
				{
					if(Input.mousePosition.x >= 0)
						return true;
				}
			}
			break;
		}
		return false;
	}
	
	/// <summary>
	/// Recursive form of the loop in Start. It handles each child's subtree first and then the
	/// child itself, applying the same show, texture or hide rule to every node whose name contains
	/// "Weapon_". A node can be visited twice, once in its parent's loop and once at the end of its
	/// own call, and each visit sets the same state.
	/// </summary>
	private void SubChildWeapon(Transform child)
	{
		for(int a=0; a<child.childCount; a++)
		{
            Transform cha = child.transform.GetChild(a);
			SubChildWeapon(cha);
			
			if(cha.name.IndexOf("Weapon_") >= 0)
			{
				if(cha.name == WeaponObjectName)
				{
					cha.gameObject.SetActive(true);
					Texture weaponTexture = Resources.Load(strWeaponTexturePath + WeaponMaterialTextureName) as Texture;
					Material weaponMaterial = cha.gameObject.renderer.material;
					weaponMaterial.mainTexture = weaponTexture;
				}
				else if(cha.name == SubWeaponObjectName)
				{
					cha.gameObject.SetActive(true);
					Texture weaponTexture = Resources.Load(strWeaponTexturePath + SubWeaponMaterialTextureName) as Texture;
					Material weaponMaterial = cha.gameObject.renderer.material;
					weaponMaterial.mainTexture = weaponTexture;
				}
				else
				{
					cha.gameObject.SetActive(false);
				}
			}
		}
		
		if(child.name.IndexOf("Weapon_") >= 0)
		{
			if(child.name == WeaponObjectName)
			{
				child.gameObject.SetActive(true);
				Texture weaponTexture = Resources.Load(strWeaponTexturePath + WeaponMaterialTextureName) as Texture;
				Material weaponMaterial = child.gameObject.renderer.material;
				weaponMaterial.mainTexture = weaponTexture;
			}
			else if(child.name == SubWeaponObjectName)
			{
				child.gameObject.SetActive(true);
				Texture weaponTexture = Resources.Load(strWeaponTexturePath + SubWeaponMaterialTextureName) as Texture;
				Material weaponMaterial = child.gameObject.renderer.material;
				weaponMaterial.mainTexture = weaponTexture;
			}
			else
			{
				child.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Returns to a neutral combat state. It clears the throw, stopwatch, purge, revive, buff and
	/// show-time flags, restores the body colour, destroys each status and effect instance it
	/// tracks, and recomputes attack speed. It is called from Start, on Failed and on Success.
	/// </summary>
	public void Release()
	{
		bLeft = true;
		bAction = false;
		bThrowPlay = false;
		bStopwatchPlay = false;
		
		nCurrentPurgeHoldingCount = 0;
		bRevive = false;
		bPurge = false;
		bAttackSpeedDown = false;
		bAttackSpeedUp = false;
		bShowTime = false;
		fShowTimeDelaySec = 0.0f;
		
		if(PlayerBodyMaterial != null)
			PlayerBodyMaterial.color = BodyOrgColor;
		
		// Called after the flags above are cleared, so every attack clip goes back to
		// fDefaultSpeed.
		SetAttackSpeed();
		
		if(AttackSpeedPrefab != null)
		{
			Destroy(AttackSpeedPrefab);
			AttackSpeedPrefab = null;
		}
		
		if(AttackDecreasePrefab != null)
		{
			Destroy(AttackDecreasePrefab);
			AttackDecreasePrefab = null;
		}
		
		if(ShieldPrefab != null)
		{
			Destroy(ShieldPrefab);
			ShieldPrefab = null;
		}
		
		if(ShowTimeEffectPrefab != null)
		{
			Destroy(ShowTimeEffectPrefab);
			ShowTimeEffectPrefab = null;
		}

		if(HealEffectPrefab != null)
		{
			Destroy(HealEffectPrefab);
			HealEffectPrefab = null;
		}

		if(ShieldEffectPrefab != null)
		{
			Destroy(ShieldEffectPrefab);
			ShieldEffectPrefab = null;
		}

		if(RelayEffectPrefab != null)
		{
			Destroy(RelayEffectPrefab);
			RelayEffectPrefab = null;
		}

		// Re-enables the idle state, which the lose sequence in Update disables.
		bTargetMonster = false;
		
		if(AnimationComponent != null)
			AnimationComponent[IdleClip.name].enabled = true;
	}
	
	/// <summary>
	/// Hard reset to idle: every clip is stopped before idle plays.
	/// </summary>
	public void DefaultAnimation()
	{
		if(AnimationComponent != null)
        {
			AnimationComponent.Stop();
			PrevAniClip = IdleClip;
			AnimationComponent.Play(IdleClip.name);
        }
	}
	
	
	/// <summary>
	/// Looks up scene objects by name. GameObject.Find returns null when an object is missing, so
	/// the GetComponent call that follows throws. Awake runs before Start, which relies on
	/// ClientDataScript and PlayerScript from here, and it sets MainRootScript, which every XOR
	/// property reads.
	/// </summary>
	private void Awake()
	{
		GameObject MainRootObject = GameObject.Find("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot>();
		CameraScript = MainRootObject.GetComponent<CameraAroundRotate>();
		PlayerCam = MainRootObject.transform.FindChild("Main Camera").camera;
		
		GameObject GameOptionInfomationObject = GameObject.Find("GameOptionInfomation");
		OptionManagerScript = GameOptionInfomationObject.GetComponent<GameOptionManager>();
		
		GameObject MainGUIObject = GameObject.Find("MainGUIObject");
		GameObject MainGameGUIObject = GameObject.Find("MainGameGUI");
		UIMainGameScript = MainGameGUIObject.GetComponent<UIMainGame>();
		
		GameObject TutorialGUIObject = GameObject.Find("TutorialGUI");
		UITutorialScript = TutorialGUIObject.GetComponent<UITutorial>();
		
		GameObject PlayerDamageObject = GameObject.Find("PlayerDamage");
		GameObject PlayerVoiceObject = GameObject.Find("PlayerVoice");
		GameObject PlayerEffectObject = GameObject.Find("PlayerEffect");
		DamageScript = PlayerDamageObject.GetComponent<PlayerDamageSound>();
		VoiceScript = PlayerVoiceObject.GetComponent<PlayerVoiceSound>();
		EffectScript = PlayerEffectObject.GetComponent<PlayerEffectSound>();
		
		GameObject GameDataManagerObject = GameObject.Find("GameDataManager");
		GameDataManagerScript = GameDataManagerObject.GetComponent<GameDataManager>();
		
		GameObject GameItemDataSettings = GameObject.Find("GameItemDataSettings");
		itemDataScript = GameItemDataSettings.GetComponent<GameItemDataScript>();
		
		GameObject ClientUserData = GameObject.Find("ClientUserData");
		ClientDataScript = ClientUserData.GetComponent<ClientUserDataScript>();
		
		GameObject GUIManagerObject = GameObject.Find("BWDGUIManager");
		GUIManagerScript = GUIManagerObject.GetComponent<GameGUIManager>();
        
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISoundScript = GUISoundObject.GetComponent<GUISound>();
		
        MonsterObject = GameObject.Find("Monster");
		mobManager = MonsterObject.GetComponent<MobManager>();
		
		GameObject HouseAnimationObject = GameObject.Find("HouseAnimation");
		HouseScript = HouseAnimationObject.GetComponent<ProbHouseMain>();
		
		// Subscribed here and removed in ReleaseEvent. ReleaseEvent must be called before this
		// object goes away, or MainRoot and PlayerManager keep delegates pointing to it.
		MainRootScript.ActiveMainGameEventChanged += Instance_ActiveMainGameEventChanged;
        MainRootScript.ActiveSceneEventChanged += Instance_ActiveSceneEventChanged;
		
        // Stops any clip that started playing automatically, so Start decides the first clip.
        AnimationComponent.Stop();
        
		GameObject Player = GameObject.Find("Player");
		PlayerScript = Player.GetComponent<PlayerManager>();
        PlayerScript.ActiveGameItemUseEventChanged += Instance_ActiveGameItemUseEventChanged;
	}
	
	public void ReleaseEvent()
	{
		MainRootScript.ActiveMainGameEventChanged -= Instance_ActiveMainGameEventChanged;
        MainRootScript.ActiveSceneEventChanged -= Instance_ActiveSceneEventChanged;
		PlayerScript.ActiveGameItemUseEventChanged -= Instance_ActiveGameItemUseEventChanged;
	}
	
	private void Instance_ActiveGameItemUseEventChanged(object sender, PlayerManager.GameItemUseEventReason reason)
    {
    	
    }
	
	/// <summary>
	/// The menu pauses the current clip at its time, and returning to the game scene resumes it,
	/// through PrevAniClip and fPrevAniTime.
	/// </summary>
	private void Instance_ActiveSceneEventChanged(object sender, MainRoot.SceneEventChangeReason reason)
	{
        switch (reason)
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
	/// Failed resets combat state and StartWait plays the wait clip. Success returns to idle,
	/// resets combat state and clears the lose flags, so the lose sequence can run again later.
	/// </summary>
	private void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
	{
		switch (reason) 
		{	
		case MainRoot.MainGameEventChangeReason.StartGame:
			break;
		case MainRoot.MainGameEventChangeReason.Failed:
			Release();
			break;
		case MainRoot.MainGameEventChangeReason.StartWait:
			WaitPlay();
			break;
		case MainRoot.MainGameEventChangeReason.Success:
		
			if(AnimationComponent != null)
			{
				PrevAniClip = IdleClip;
				AnimationComponent.Play(IdleClip.name);
			}
		
			Release();
			bLose = false;
			bLoseAnimation = false;
			break;
		}
	}
	
	/// <summary>
	/// Each frame, dispatches on MainRoot's static scene state: the game and tutorial scenes run
	/// MainGameUpdate, and the lead-game and success scenes play the lose clip once.
	/// </summary>
	private void Update()
	{
		switch(MainRoot.MainSceneEventReason)
		{
		case MainRoot.SceneEventChangeReason.MainGameScene:
		case MainRoot.SceneEventChangeReason.TutorialScene:
			// Once the start-wait clip ends, falls back to idle.
			if((MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartWait) && (!AnimationComponent.IsPlaying(WaitClip.name)))
			{
				PrevAniClip = IdleClip;
				AnimationComponent.Play(IdleClip.name);
			}
			
			MainGameUpdate();
			break;
		case MainRoot.SceneEventChangeReason.LeadGameScene:
		case MainRoot.SceneEventChangeReason.SuccessScene:
			// Lose sequence: wait 1 s of smoothed frame time, disable idle and play LoseClip, then
			// once it stops, stop all clips and set bLose so this block does nothing on later
			// frames.
			if(!bLose)
			{
				if(!bLoseAnimation)
				{
					fAniDealyTime -= Time.smoothDeltaTime;
					if(fAniDealyTime <= 0.0f)
					{
						bLoseAnimation = true;
						fAniDealyTime = 1.0f;
						
						AnimationComponent[IdleClip.name].enabled = false;
						PrevAniClip = LoseClip;
						AnimationComponent.Play(LoseClip.name);
					}
				}
				else
				{
					if(!AnimationComponent.IsPlaying(LoseClip.name))
					{
						AnimationComponent.Stop();
						bLose = true;
					}
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Per-frame game logic. It handles death and revives first and updates the show-time colour.
	/// In StartGame it then runs start rush, status timers, shooting and reload; in
	/// StartTutorialGame it runs the tutorial shooting variant.
	/// </summary>
	private void MainGameUpdate()
	{
		// A revive below raises HP again, so this check does not fire on the next frame. The other
		// branches switch MainRoot to a scene that Update does not route here.
		if(CurrentCharacterHP <= 0)//Player is Died
		{
			// Guest play ends at once: the character is destroyed and MainRoot goes to the loading
			// scene with no revive or result screen.
			if(MainRootScript.bGuestLogin == true)
			{
				GameObject Player = GameObject.Find("Player");
				PlayerManager PlayerManagerScript = Player.GetComponent<PlayerManager>();
				PlayerManagerScript.DestoryCharacter();
				MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);
				MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.StartLoadingScene);
			}
			else
			{
				UIMainGameScript.DisableHeartShine();
				GameDataManagerScript.DisableShowTime();
				UIMainGameScript.ReleaseDebuff();
				
				// Revive order: the character-4 revive (once per Release), then a type-5 random
				// box (consumed by setting it to 0), then the lead game if enabled, else the
				// success screen. Both revives set HP to half of PlayerManager's default,
				// truncated: a default of 301 gives 150.5, so 150.
				if((PlayerScript.CurrentCharacter == 4) && (bRevive == false))//Grenadier Cash Character
				{
					//카드보드튜토리얼은 여기 거칠 일 없다.
					bRevive = true;
					float nRelayHP = PlayerScript.GetDefaultCharacterHP() * 0.5f;
					CurrentCharacterHP = (int)nRelayHP;
					SetRelay();
					PlayerScript.GrenadeUse();
				}
				else if(itemDataScript.RandomBoxType == 5)
				{
					itemDataScript.RandomBoxType = 0;
					float nRelayHP = PlayerScript.GetDefaultCharacterHP() * 0.5f;
					CurrentCharacterHP = (int)nRelayHP;
					SetRelay();
					PlayerScript.GrenadeUse();
				}
				else if(GameDataManagerScript.LeadGameEnabled == 1)
				{
					MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.LeadGameWait);
					MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.LeadGameScene);
				}
				else
				{
					MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.Success);
					MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.SuccessScene);
				}
			}
		}
		
		UpdateShowTimeMaterialColor();
		
		switch(MainRootScript.MainGameEventReason)
		{
		case MainRoot.MainGameEventChangeReason.StartWait:
			UIMainGameScript.SetMainGameClick();
			break;
		case MainRoot.MainGameEventChangeReason.StartGame:
			bool bStartRushSkip = false;
			
			// Start rush: 1 s after the game starts, the grenade throw plays automatically (flag 0
			// to 1). After another second the wave UI opens (flag 1 to 2). Normal play and input
			// are skipped until the rush wave ends and UIMainWave clears StartRushEnabled.
			if(GameDataManagerScript.StartRushEnabled == 1)
			{
				bStartRushSkip = true;
				
				if(StartRushFlag == 0)
				{
					fStartRushAttackDealySec += Time.smoothDeltaTime;
					if(fStartRushAttackDealySec >= 1.0f)
					{
						StartRushFlag = 1;
						fStartRushAttackDealySec = 0.0f;
						ThrowPlay();
					}
				}
			}
			
			if((StartRushFlag == 1) && (GameDataManagerScript.StartRushEnabled == 1))
			{
				bStartRushSkip = true;
				fStartRushAttackDealySec += Time.smoothDeltaTime;
				if(fStartRushAttackDealySec >= 1.0f)
				{
					StartRushFlag = 2;
					GUIManagerScript.OpenUIWave();
				}
				
				// Once the throw clip ends, returns to idle while the start-rush timer runs.
				if(!AnimationComponent.IsPlaying(ThrowClip.name))
				{
					if(!AnimationComponent.IsPlaying(IdleClip.name))
					{
						PrevAniClip = IdleClip;
						AnimationComponent.Play(IdleClip.name);
					}
				}
			}
			
			if(bStartRushSkip == false)
			{
				if(bShowTime)
				{
					// Show time ticks only while UIMainGame allows it. On expiry,
					// GameDataManager's DisableShowTime is called rather than this class's own.
					if(UIMainGameScript.bUpdateShowTime)
					{
						fShowTimeDelaySec -= Time.smoothDeltaTime;
						if(fShowTimeDelaySec <= 0.0f)
						{
							GameDataManagerScript.DisableShowTime();
						}
					}
				}
				
				// A pending shield request stays set while a shield is already up, and applies on
				// the first frame after that shield breaks. Taking the request clears it, so it
				// applies once.
				if((GameDataManagerScript.ShieldEnabled == 1) && (bShield == false))
				{
					GameDataManagerScript.ShieldEnabled = 0;
					SetShield();
				}
				
				// Purge ends on the frame after its last charge is spent: with 3 charges, three
				// blocked debuffs bring the count to 0. Its shield visual goes with it.
				if((bPurge) && (nCurrentPurgeHoldingCount <= 0))
				{
					nCurrentPurgeHoldingCount = 0;
					bPurge = false;
					
					if(ShieldPrefab != null)
					{
						Destroy(ShieldPrefab);
						ShieldPrefab = null;
					}
				}

				// The debuff and the buff expire independently. Each expiry destroys its effect
				// object and recomputes speed from the flags still set.
				if(bAttackSpeedDown)
				{
					fCurrentAttackSpeedHoldingSec -= Time.smoothDeltaTime;
					if(fCurrentAttackSpeedHoldingSec <= 0.0f)
					{
						fCurrentAttackSpeedHoldingSec = 0.0f;
						bAttackSpeedDown = false;
					
						if(AttackDecreasePrefab != null)
						{
							Destroy(AttackDecreasePrefab);
							AttackDecreasePrefab = null;
						}
						
						SetAttackSpeed();
					}
				}
				
				if(bAttackSpeedUp)
				{
					fCurrentAttackSpeedIncreaseHoldingSec -= Time.smoothDeltaTime;
					if(fCurrentAttackSpeedIncreaseHoldingSec <= 0.0f)
					{
						fCurrentAttackSpeedIncreaseHoldingSec = 0.0f;
						bAttackSpeedUp = false;
					
						if(AttackSpeedPrefab != null)
						{
							Destroy(AttackSpeedPrefab);
							AttackSpeedPrefab = null;
						}
						
						SetAttackSpeed();
					}
				}

		        // When SetMainGameClick reports true, a held trigger only raycasts from the screen
		        // centre and calls HitMob with zero damage on a MobMaterial hit; no attack clip
		        // plays and bTargetMonster stays unset. The checks after it return to idle once
		        // the throw, stopwatch or attack clips end.
		        if (UIMainGameScript.SetMainGameClick()) 
				{
					if(GetGunCheck() == true)
					{
						//올라가있는 구조와
						Ray ShotRay = PlayerCam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
						// Ray through the viewport centre (0.5, 0.5), with no distance limit.
						if(Physics.Raycast(ShotRay, out rayHitInfo, Mathf.Infinity))
						{
							if(rayHitInfo.transform != null)
							{
								//올라가 있지지 않는 구조로 나누었다.
								if(rayHitInfo.transform.tag == "MobMaterial")
								{
									MonsterTrans = rayHitInfo.transform;
									mobManager.HitMob(MonsterTrans, 0, false, false, false);
								}
							}
						}
					}
					
					//--

		        	if (!AnimationComponent.IsPlaying(ThrowClip.name))
            		{
						if (!AnimationComponent.IsPlaying(IdleClip.name))
						{
							PrevAniClip = IdleClip;
							AnimationComponent.Play(IdleClip.name);
						}
            		}
					
		         	if(StopwatchClip != null)
					{
						if (!AnimationComponent.IsPlaying(StopwatchClip.name))
						{
							if (!AnimationComponent.IsPlaying(IdleClip.name))
							{
								PrevAniClip = IdleClip;
								AnimationComponent.Play(IdleClip.name);
							}
						}
					}

		           	if(!AnimationComponent.IsPlaying(ATK_L_L.name) || !AnimationComponent.IsPlaying(ATK_L_R.name) ||
						!AnimationComponent.IsPlaying(ATK_F_L.name) || !AnimationComponent.IsPlaying(ATK_F_R.name) ||
						!AnimationComponent.IsPlaying(ATK_R_L.name) || !AnimationComponent.IsPlaying(ATK_R_R.name))
		           	{
		        		if (!AnimationComponent.IsPlaying(ThrowClip.name))
		            	{
					        if (!AnimationComponent.IsPlaying(IdleClip.name))
							{
								PrevAniClip = IdleClip;
						        AnimationComponent.Play(IdleClip.name);
							}
		            	}
		        	}
		       	}
		       	else
		       	{
		        	// Throw and stopwatch flags are cleared once their clips end. While either
		        	// clip still plays, break leaves the switch and nothing else runs this frame.
		        	if(!AnimationComponent.IsPlaying(ThrowClip.name))
                    {
						bThrowPlay = false;
					}
					
					if(StopwatchClip != null)
					{
						if(!AnimationComponent.IsPlaying(StopwatchClip.name))
	                    {
							bStopwatchPlay = false;
						}
					}
					
					if(bThrowPlay || bStopwatchPlay)
						break;
			
		           	// A new shot starts only when no attack clip is playing, so clip length
		           	// divided by the speed from SetAttackSpeed sets the fire rate. Example: a 0.4
		           	// s clip at speed 1.25 allows one shot about every 0.32 s.
		           	if(AnimationComponent.IsPlaying(ATK_L_L.name) || AnimationComponent.IsPlaying(ATK_L_R.name) ||
						AnimationComponent.IsPlaying(ATK_F_L.name) || AnimationComponent.IsPlaying(ATK_F_R.name) ||
						AnimationComponent.IsPlaying(ATK_R_L.name) || AnimationComponent.IsPlaying(ATK_R_R.name))
		            {
		            }
		            else
		            {
						// Shot start: stop the idle, reload and wait clips, reset the 0.5 s reload
						// delay and count the shot toward the next reload.
						if(GetGunCheck() == true)
						{
							//재장전이 불가능이라면 초기화 한다.
							AnimationComponent.Stop(IdleClip.name);
					    	AnimationComponent.Stop(ReloadClip.name);
							
							fReloadDelayTime = 0.5f;
							bReload = false;
							bWaitAni = false;
							nReloadCount++;
							
							AnimationComponent.Stop(WaitClip.name);
							AnimationComponent.Stop(ReloadClip.name);
							bAction = false;
							
							//올라가있는 구조와
							Ray ShotRay = PlayerCam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
							if(Physics.Raycast(ShotRay, out rayHitInfo, Mathf.Infinity))
							{
								// HitEffect later spawns the hit prefab at RayHitPos, so main-game
								// shots place it at this position.
								RayHitPos = Vector3.zero;
								
								// Side is the ray direction crossed with the player's up, and its
								// dot with the player's forward picks the clip: below -0.24 left,
								// -0.24 to 0.26 front, above 0.26 right. Example: a dot of 0.1
								// plays a front clip with nCriPos 0, and a dot of 0.4 plays a
								// right clip with nCriPos 1.
								Vector3 Side = Vector3.Cross(ShotRay.direction, this.transform.up);
								float dot = Vector3.Dot(Side, this.transform.forward);
							
								// Cleared only for MobMaterial hits, which get a zero-damage
								// HitMob now and play no attack clip. Any other hit plays an
								// attack clip, and only tags containing "Mob" mark a target for
								// damage in CharacterHitEvent. A ray that hits nothing plays no
								// clip but still counts toward reload.
								bool bUnityTargetDelete = true;
								
								if(rayHitInfo.transform != null)
								{
									//올라가 있지지 않는 구조로 나누었다.
									if(rayHitInfo.transform.tag == "MobMaterial")
									{
										bUnityTargetDelete = false;
										
										MonsterTrans = rayHitInfo.transform;
										mobManager.HitMob(MonsterTrans, 0, false, false, false);
									}
									else
									{
										int nIndex = rayHitInfo.transform.tag.IndexOf("Mob", 0);
										if(nIndex != -1)
										{
											MonsterTrans = rayHitInfo.transform;
											bTargetMonster = true;
										}
									}
								}
					
							
								// Left and right variants alternate on every animated shot through
								// bLeft.
								if(bUnityTargetDelete == true)
								{
									if(bLeft)
									{	
										if(dot < -0.24)
										{
											PrevAniClip = ATK_L_L;
							                AnimationComponent.Play(ATK_L_L.name, PlayMode.StopSameLayer);
											nCriPos = -1;
										}
										else if((dot >= -0.24) && (dot <= 0.26))
										{
											PrevAniClip = ATK_F_L;
											AnimationComponent.Play(ATK_F_L.name, PlayMode.StopSameLayer);
											nCriPos = 0;
										}
										else
										{
							           		PrevAniClip = ATK_R_L;
							                AnimationComponent.Play(ATK_R_L.name, PlayMode.StopSameLayer);
											nCriPos = 1;
										}
													
										bLeft = false;
									}
									else
									{
										if(dot < -0.24)
										{
											PrevAniClip = ATK_L_R;
						                    AnimationComponent.Play(ATK_L_R.name, PlayMode.StopSameLayer);
											nCriPos = -1;
										}
										else if((dot >= -0.24 && (dot <= 0.26)))
										{
											PrevAniClip = ATK_F_R;
											AnimationComponent.Play(ATK_F_R.name, PlayMode.StopSameLayer);
											nCriPos = 0;
										}
										else
										{
											PrevAniClip = ATK_R_R;
							                AnimationComponent.Play(ATK_R_R.name, PlayMode.StopSameLayer);
											nCriPos = 1;
										}
					                    
										bLeft = true;
									}
								}
							}
	                    }
	                    else//딜레이가 필요한 구조
	                    {
							// Trigger released: muzzle flashes are destroyed at once instead of
							// waiting for their 1 s timers.
							for(int a=0; a<ShotFireObjectList.Count; a++)
							{
								if(ShotFireObjectList[a] != null)
								{
									Destroy(ShotFireObjectList[a]);
									ShotFireObjectList[a] = null;
								}
							}
							ShotFireObjectList.Clear();
	          
	                        // While a reload or wait clip runs, returns to idle when it finishes.
	                        // bReload stays set until the next shot, so no further reload is
	                        // scheduled in the meantime.
	                        if(bReload)
	                        {
					    		if(bWaitAni)
					    		{
									if(!AnimationComponent.IsPlaying(WaitClip.name))
									{
								        PrevAniClip = IdleClip;
								        AnimationComponent.Play(IdleClip.name);
									}
				    			}
				    			else
				    			{
									if(!AnimationComponent.IsPlaying(ReloadClip.name))
									{
								        PrevAniClip = IdleClip;
								        AnimationComponent.Play(IdleClip.name);
									}
				    			}
	                        }
	                        else
	                        {
				        		if(!AnimationComponent.IsPlaying(IdleClip.name))
								{
									PrevAniClip = IdleClip;
	                                AnimationComponent.Play(IdleClip.name);
								}
								
								// Reload schedule after the 0.5 s delay: at 10 or more shots the
								// wait clip plays and the count resets to 0; otherwise a reload
								// plays only when the count is even. Example: after 4 shots a
								// reload plays, after 3 nothing plays, and after 12 the wait clip
								// plays.
								if(nReloadCount >= 10)
								{
					            	fReloadDelayTime -= Time.smoothDeltaTime;
					            	if(fReloadDelayTime <= 0.0f)
					            	{
						            	nReloadCount = 0;
					                    PrevAniClip = WaitClip;
					                	AnimationComponent.Play(WaitClip.name);
					                    bWaitAni = true;
						        		bReload = true;
					            	}
								}
								else
								{
							    	int nReloadMode = nReloadCount % 2;
							    	if(nReloadMode == 0)
							    	{
							        	fReloadDelayTime -= Time.smoothDeltaTime;
							        	if(fReloadDelayTime <= 0.0f)
							        	{
							                PrevAniClip = ReloadClip;
							        		AnimationComponent.Play(ReloadClip.name);
											bWaitAni = false;
							        		bReload = true;
							        	}
							    	}
								}
	                        }
	                        
							// Releasing the trigger drops the pending target, so a
							// CharacterHitEvent after this frame deals no damage.
							bTargetMonster = false;
		            	}
		       		}
		       	}
			}
			break;
		// Tutorial variant: fires on Fire1 presses at the mouse position instead of held
		// screen-side input, and only during the listed tutorial events.
		case MainRoot.MainGameEventChangeReason.StartTutorialGame:
			if(UIMainGameScript.SetTutorialGameClick() == true)
			{
				PrevAniClip = IdleClip;
				AnimationComponent.Play(IdleClip.name);
			}
			else
			{
				if(!AnimationComponent.IsPlaying(ThrowClip.name))
				{
					bThrowPlay = false;
				}
					
				if(bThrowPlay || bStopwatchPlay)
					break;

		       	if(AnimationComponent.IsPlaying(ATK_L_L.name) || AnimationComponent.IsPlaying(ATK_L_R.name) ||
					AnimationComponent.IsPlaying(ATK_F_L.name) || AnimationComponent.IsPlaying(ATK_F_R.name) ||
					AnimationComponent.IsPlaying(ATK_R_L.name) || AnimationComponent.IsPlaying(ATK_R_R.name))
		        {
			        // A press during an attack clip is buffered with its ray and fired as soon as
			        // the clip ends.
			        if (Input.GetButtonDown("Fire1"))
			        {
			            ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
						RayHitPos = ray.GetPoint(2.0f);
						bAction = true;
					}
		        }
		       	else
		       	{
		        	if(((bAction) || (Input.GetButtonDown("Fire1"))) &&
						((UITutorialScript.enTutorialEvent ==  UITutorial.TutorialEvent.TutorialMonsterKill) ||
						(UITutorialScript.enTutorialEvent ==  UITutorial.TutorialEvent.TutorialManyMonsterKill) ||
						(UITutorialScript.enTutorialEvent ==  UITutorial.TutorialEvent.TutorialNPC) ||
						(UITutorialScript.enTutorialEvent ==  UITutorial.TutorialEvent.TutorialDynamite) ||
						(UITutorialScript.enTutorialEvent ==  UITutorial.TutorialEvent.TutorialFireball)))
		            {
			        	AnimationComponent.Stop(IdleClip.name);
				    	AnimationComponent.Stop(ReloadClip.name);
	
				    	// A buffered press keeps the ray saved when it was made; otherwise the ray
				    	// comes from the current mouse position. RayHitPos, 2 units along that
				    	// ray, is where HitEffect spawns.
				    	if(!bAction)
				    	{
			            	ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
							RayHitPos = ray.GetPoint(2.0f);
				    	}

						fReloadDelayTime = 0.5f;
						bReload = false;
						bWaitAni = false;
						nReloadCount++;
					
						AnimationComponent.Stop(WaitClip.name);
						AnimationComponent.Stop(ReloadClip.name);
						bAction = false;
						
						if(Physics.Raycast(ray, out rayHitInfo))
						{
							Vector3 Side = Vector3.Cross(ray.direction, this.transform.up);
							float dot = Vector3.Dot(Side, this.transform.forward);
							
							Debug.DrawLine(ray.origin, rayHitInfo.point, Color.red);

							bool bUnityTargetDelete = true;
			
							if(rayHitInfo.transform != null)
							{
								// In the tutorial, MobGamblebox hits get a zero-damage HitMob and
								// play no attack clip; other Mob-tagged hits are marked for
								// CharacterHitEvent damage.
								if(rayHitInfo.transform.tag == "MobGamblebox")
								{
									bUnityTargetDelete = false;
								
									MonsterTrans = rayHitInfo.transform;
									mobManager.HitMob(MonsterTrans, 0, false, false, false);
								}
								else
								{
									int nIndex = rayHitInfo.transform.tag.IndexOf("Mob", 0);
									if(nIndex != -1)
									{
										MonsterTrans = rayHitInfo.transform;
										bTargetMonster = true;
									}
								}
							}
							
							if(bUnityTargetDelete == true)
							{
								if(bLeft)
								{	
									if(dot < -0.24)
									{
										PrevAniClip = ATK_L_L;
					                	AnimationComponent.Play(ATK_L_L.name, AnimationPlayMode.Stop);
									}
									else if((dot >= -0.24) && (dot <= 0.26))
									{
										PrevAniClip = ATK_F_L;
										AnimationComponent.Play(ATK_F_L.name, AnimationPlayMode.Stop);
									}
									else
									{
						           		PrevAniClip = ATK_R_L;
										AnimationComponent.Play(ATK_R_L.name, AnimationPlayMode.Stop);
									}
								
									bLeft = false;
								}
								else
								{
									if(dot < -0.24)
									{
										PrevAniClip = ATK_L_R;
										AnimationComponent.Play(ATK_L_R.name, AnimationPlayMode.Stop);
									}
									else if((dot >= -0.24) && dot <= 0.26)
									{
										PrevAniClip = ATK_F_R;
										AnimationComponent.Play(ATK_F_R.name, AnimationPlayMode.Stop);
									}
									else
									{
										PrevAniClip = ATK_R_R;
										AnimationComponent.Play(ATK_R_R.name, AnimationPlayMode.Stop);
									}
		
									bLeft = true;
								}
							}
						}
		        	}
					else
					{
			        	if(bReload)
			        	{
					    	if(bWaitAni)
					    	{
								if(!AnimationComponent.IsPlaying(WaitClip.name))
								{
							        PrevAniClip = IdleClip;
							        AnimationComponent.Play(IdleClip.name);
								}
							}
							else
							{
								if(!AnimationComponent.IsPlaying(ReloadClip.name))
								{
							        PrevAniClip = IdleClip;
							        AnimationComponent.Play(IdleClip.name);
								}
							}
			        	}
						else
						{
							// Unlike the main game, idle is requested on every non-firing frame,
							// including during the reload delay.
							PrevAniClip = IdleClip;
							AnimationComponent.Play(IdleClip.name);
							
							if(nReloadCount >= 10)
							{
					        	fReloadDelayTime -= Time.smoothDeltaTime;
					        	if(fReloadDelayTime <= 0.0f)
					        	{
						        	nReloadCount = 0;
				                    PrevAniClip = WaitClip;
				                	AnimationComponent.Play(WaitClip.name);
				                    bWaitAni = true;
					        		bReload = true;
					        	}
							}
							else
							{
						    	int nReloadMode = nReloadCount % 2;
						    	if(nReloadMode == 0)
						    	{
						        	fReloadDelayTime -= Time.smoothDeltaTime;
						        	if(fReloadDelayTime <= 0.0f)
						        	{
						                PrevAniClip = ReloadClip;
						        		AnimationComponent.Play(ReloadClip.name);
										bWaitAni = false;
						        		bReload = true;
						        	}
						    	}
							}
						}
						
						bTargetMonster = false;
					}
         		}
				break;
			}
			break;
		}
	}

	//몬스터 보호막 관련 내용
	public void UpdateAttackSpeedIncrease(float fValue)
	{
		// The buff lasts 15 s. A repeat call restarts the timer and replaces the multiplier,
		// keeping one effect object 1.5 units above the player.
		bAttackSpeedUp = true;
		fCurrentAttackSpeedIncreaseHoldingSec = 15.0f;
		fAttackIncreaseValue = fValue;

		if(AttackSpeedPrefab == null)
		{
			Vector3 position = PlayerScript.transform.position;
			position.y += 1.5f;
			AttackSpeedPrefab = Instantiate(Resources.Load("Prefabs/Effects/STATUS_AttackSpeed"), position, PlayerScript.transform.rotation) as GameObject;
	        AttackSpeedPrefab.transform.parent = PlayerScript.transform;
		}

		SetAttackSpeed();
	}

	//몬스터 보호막 관련 내용
	public void UpdateAttackSpeedDecrease(float fSec, float fValue)
	{
		// During purge the debuff is dropped and one purge charge is spent. Otherwise a first
		// debuff applies to the clips at once, while one arriving during an active debuff only
		// replaces duration and value, which reach the clips at the next SetAttackSpeed call.
		if(bPurge == false)
		{
			if(bAttackSpeedDown == true)
			{
				bAttackSpeedDown = true;
				fAttackDecreaseValue = fValue;
				fCurrentAttackSpeedHoldingSec = fSec;
			}
			else
			{
				bAttackSpeedDown = true;
				fAttackDecreaseValue = fValue;
				fCurrentAttackSpeedHoldingSec = fSec;
				SetAttackSpeed();
			}
			
			if(AttackDecreasePrefab == null)
			{
				Vector3 position = PlayerScript.transform.position;
				position.y += 2.0f;
				AttackDecreasePrefab = Instantiate(Resources.Load("Prefabs/Effects/STATUS_AttackDecrease"), position, PlayerScript.transform.rotation) as GameObject;
		        AttackDecreasePrefab.transform.parent = PlayerScript.transform;
			}
		}
		else
		{
			nCurrentPurgeHoldingCount--;
		}
	}

	//몬스터 보호막 관련 내용
	public void UpdateHealthDecrease(float fSec, float fValue)
	{
		// The health debuff is applied by UIMainGame; purge blocks it the same way, spending one
		// charge.
		if(bPurge == false)
		{
			UIMainGameScript.SetHelathDecarease(fSec, fValue);
		}
		else
		{
			nCurrentPurgeHoldingCount--;
		}
	}

	//몬스터 보호막 관련 내용
	public void UpdateSlowKeyDecrease(float fSec, float fValue)
	{
		// The key-slow debuff is applied by UIMainGame; purge blocks it, spending one charge.
		if(bPurge == false)
		{
			UIMainGameScript.SetSlowKeyDecarease(fSec, fValue);
		}
		else
		{
			nCurrentPurgeHoldingCount--;
		}
	}

	//몬스터 보호막 관련 내용
	public void UpdatePurge()
	{
		// Starts a 3-charge purge. It clears the current UI debuffs and the attack-speed debuff,
		// shows the shield effect just below the player, and recomputes speed without the debuff.
		bPurge = true;
		nCurrentPurgeHoldingCount = 3;

		UIMainGameScript.ReleaseDebuff();
		fCurrentAttackSpeedHoldingSec = 0.0f;
		bAttackSpeedDown = false;
	
		if(AttackDecreasePrefab != null)
		{
			Destroy(AttackDecreasePrefab);
			AttackDecreasePrefab = null;
		}
		
		if(ShieldPrefab == null)
		{
			Vector3 position = PlayerScript.transform.position;
			position.y -= 0.1f;
			ShieldPrefab = Instantiate(Resources.Load("Prefabs/Effects/STATUS_Shield"), position, PlayerScript.transform.rotation) as GameObject;
	        ShieldPrefab.transform.parent = PlayerScript.transform;
		}

		SetAttackSpeed();
	}

	/// <summary>
	/// A shield absorbs the hit whole and breaks. Otherwise: vibrate if enabled, play the damage
	/// sound and voice, flash the UI, halve the damage with random box 8 (truncated, so 7 becomes
	/// 3), and lower HP, clamped at 0.
	/// </summary>
	public void UpdateHitDamage(int nDamage)
	{
		if(UpdateShield())
			return;

		if(OptionManagerScript.Vibration)
		{
			Handheld.Vibrate();
		}
		
		DamageScript.PlayDamageSound();
		VoiceScript.PlayDamageVoiceSound();

		UIMainGameScript.SetHitDamage();
		
		
		if(itemDataScript.RandomBoxType == 8)
		{
			float nDefenseHalf = (float)nDamage * 0.5f;
			nDamage = (int)nDefenseHalf;
		}

		// HP already at 0 takes no further damage.
		if(CurrentCharacterHP > 0)
		{
			CurrentCharacterHP = CurrentCharacterHP - nDamage;
		}
		
		if(CurrentCharacterHP < 0)
		{
			CurrentCharacterHP = 0;
		}
	}
	
	/// <summary>
	/// Rebuilds attack-clip speed from the base: buff multiplier, then debuff multiplier, then +50%
	/// in show time. Example: base 1, buff 1.5, debuff 0.5 and show time give 1 × 1.5 × 0.5 = 0.75,
	/// then 1.125. Only the six attack clips change.
	/// </summary>
	public void SetAttackSpeed()
	{
		fCurrentSpeed = fDefaultSpeed;
		if(bAttackSpeedUp == true)
		{
			fCurrentSpeed = fCurrentSpeed * fAttackIncreaseValue;
		}
		
		if(bAttackSpeedDown == true)
		{
			fCurrentSpeed = fCurrentSpeed * fAttackDecreaseValue;
		}
		
		if(bShowTime == true)
		{
			fCurrentSpeed = fCurrentSpeed + (fCurrentSpeed * 0.5f);
		}
		
		AnimationComponent[ATK_L_L.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_L_R.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_F_L.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_F_R.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_R_L.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_R_R.name].speed = fCurrentSpeed;
	}
	
	/// <summary>
	/// Sets attack speed to the base times the given factor, ignoring the buff, debuff and
	/// show-time flags; the next SetAttackSpeed call overwrites it.
	/// </summary>
	public void SetShowTimeAttackSpeed(float fAttackIncrease)
	{
		fCurrentSpeed = fDefaultSpeed;
		fCurrentSpeed = fCurrentSpeed * fAttackIncrease;
		AnimationComponent[ATK_L_L.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_L_R.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_F_L.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_F_R.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_R_L.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_R_R.name].speed = fCurrentSpeed;
	}
	
	/// <summary>
	/// Restores the base speed on the attack clips, whatever the buff or debuff flags are.
	/// </summary>
	public void DisableShowTimeAttackSpeed()
	{
		fCurrentSpeed = fDefaultSpeed;
		AnimationComponent[ATK_L_L.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_L_R.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_F_L.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_F_R.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_R_L.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_R_R.name].speed = fCurrentSpeed;
	}

	/// <summary>
	/// Plays the relay sound and spawns the relay effect under PlayerEffect, 1.3 units lower
	/// locally; Release destroys the instance held in RelayEffectPrefab. Does nothing when no
	/// prefab is assigned.
	/// </summary>
	public void SetRelay()
	{
		if(PlayerRelayEffectPrefab != null)
		{
			EffectScript.PlayRelaySound();

			GameObject PlayerEffect = GameObject.Find("PlayerEffect");	
			RelayEffectPrefab = Instantiate(PlayerRelayEffectPrefab, PlayerEffect.transform.position, PlayerEffect.transform.rotation) as GameObject;
			RelayEffectPrefab.transform.parent = PlayerEffect.transform;
			
			Vector3 Position = RelayEffectPrefab.transform.localPosition;
			Position.y -= 1.3f;
			RelayEffectPrefab.transform.localPosition = Position;
		}
	}
	
	/// <summary>
	/// True when an active shield took the hit, in which case the caller applies no damage.
	/// </summary>
	public bool UpdateShield()
	{
		if(bShield)
		{
			DisableShield();
			return true;
		}
		
		return false;
	}

	public void UpdatePoisonDamage(int nDamage, float fPoisonDelaySec)
	{
		if(UpdateShield())
			return;

		if(OptionManagerScript.Vibration)
		{
			Handheld.Vibrate();
		}
		
		DamageScript.PlayDamageSound();
		VoiceScript.PlayDamageVoiceSound();

		if(itemDataScript.RandomBoxType == 8)
		{
			float nDefenseHalf = (float)nDamage * 0.5f;
			nDamage = (int)nDefenseHalf;
		}

		if(CurrentCharacterHP > 0)
		{
			CurrentCharacterHP = CurrentCharacterHP - nDamage;
		}
		
		// Under purge the damage still applies, the poison duration sent to the UI becomes zero,
		// and one charge is spent.
		if(bPurge)
		{
			fPoisonDelaySec = 0.0f;
			nCurrentPurgeHoldingCount--;
		}
		
		UIMainGameScript.SetPoisonDamage(fPoisonDelaySec);
	}

	/// <summary>
	/// Missile hits play no damage sound or voice. In the tutorial scene, a missile hit sets the
	/// tutorial event to TutorialFailed.
	/// </summary>
	public void UpdateMissileDamage(int nDamage)
	{
		if(UpdateShield())
			return;

		if(OptionManagerScript.Vibration)
		{
			Handheld.Vibrate();
		}
		
		UIMainGameScript.SetHitDamage();

		if(itemDataScript.RandomBoxType == 8)
		{
			float nDefenseHalf = (float)nDamage * 0.5f;
			nDamage = (int)nDefenseHalf;
		}

		if(CurrentCharacterHP > 0)
		{
			CurrentCharacterHP = CurrentCharacterHP - nDamage;
		}
		
		if(CurrentCharacterHP < 0)
		{
			CurrentCharacterHP = 0;
		}
		
		if(MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
		{
			UITutorialScript.enTutorialEvent = UITutorial.TutorialEvent.TutorialFailed;
		}
	}

	/// <summary>
	/// Dynamite damage is handled exactly as a missile hit.
	/// </summary>
	public void UpdateDynamiteDamage(int nDamage)
	{
		UpdateMissileDamage(nDamage);
	}

	/// <summary>
	/// NPC hits can also swap keys for fKeyChangeSec; purge blocks the swap without spending a
	/// charge.
	/// </summary>
	public void UpdateNPCDamage(int nDamage, bool bKeyChange, float fKeyChangeSec)
	{
		if(UpdateShield())
			return;

		if(OptionManagerScript.Vibration)
		{
			Handheld.Vibrate();
		}
		
		UIMainGameScript.SetHitDamage();
		
		if(itemDataScript.RandomBoxType == 8)
		{
			float nDefenseHalf = (float)nDamage * 0.5f;
			nDamage = (int)nDefenseHalf;
		}

		if(CurrentCharacterHP > 0)
		{
			CurrentCharacterHP = CurrentCharacterHP - nDamage;
		}
		
		if(CurrentCharacterHP < 0)
		{
			CurrentCharacterHP = 0;
		}
		
		if((bKeyChange == true) && (bPurge == false))
		{
			UIMainGameScript.SetKeyChange(fKeyChangeSec);
		}
	}
	
	/// <summary>
	/// Spawns the hit prefab at RayHitPos with the player's rotation; nothing here destroys it.
	/// </summary>
	private void HitEffect()
	{
		Instantiate(MonsterDamagePrefab, RayHitPos, this.transform.rotation);
	}

	public void SetMaterialTexture()
	{

	}

	/// <summary>
	/// True when nValue appears at any index other than exceptionArray; used to redraw a slot until
	/// it differs from every other entry.
	/// </summary>
	private bool CheckSameNumber(int[] CriCombine, int nValue, int exceptionArray)
	{
		for(int i = 0; i < CriCombine.Length; i++)
		{
			if(i != exceptionArray)//자기 자신을 제외한 다른 목록과 비교
			{
				if(CriCombine[i] == nValue)
					return true;
			}
		}
			
		return false;
	}
	
	void PauseAnimation()
    {
        if (AnimationComponent != null)
        {
			// Saves the time of the clip last started through Play, then stops everything.
			fPrevAniTime = AnimationComponent[PrevAniClip.name].time;
			AnimationComponent.Stop();
        }
    }

    void ResumeAnimation()
    {
        if ((AnimationComponent != null) && (PrevAniClip != null))
        {
			// Restarts the saved clip and seeks it to the saved time.
			AnimationComponent.Play(PrevAniClip.name);
			AnimationComponent[PrevAniClip.name].time = fPrevAniTime;
        }
    }
	
	/// <summary>
	/// Ignored while a throw or stopwatch clip is in progress; MainGameUpdate clears the flag once
	/// the clip ends.
	/// </summary>
	public void ThrowPlay()
	{
		if(bThrowPlay == true || bStopwatchPlay == true)
			return;
		
	    bThrowPlay = true;
		AnimationComponent.Play(ThrowClip.name);
	}

	public void WaitPlay()
	{
        if (AnimationComponent != null)
        {
			AnimationComponent.Play(WaitClip.name);
        }
	}
	
	public void StopwatchPlay()
	{
		if(bThrowPlay == true || bStopwatchPlay == true)
			return;
		
	    bStopwatchPlay = true;
		AnimationComponent.Play(StopwatchClip.name);
   	}
	
	/// <summary>
	/// Heals nRate percent of the default HP, truncated, shows a healing effect for 1 s, and caps
	/// HP at the default. Example: a default of 250 and an nRate of 10 give 25, so 240 HP becomes
	/// 265 and is capped to 250.
	/// </summary>
	public void PosionRate(int nRate)
    {
		float nSum = DefaultCharacterHP * (nRate / 100.0f);
		
		CurrentCharacterHP += (int)nSum;
		
		Vector3 position = PlayerScript.transform.position;
		GameObject Revive = Instantiate(Resources.Load("Prefabs/Effects/STATUS_Healing"), position, PlayerScript.transform.rotation) as GameObject;
		Revive.transform.parent = PlayerScript.transform;
		Destroy(Revive, 1.0f);
		
		if(CurrentCharacterHP >= DefaultCharacterHP)
		{
			CurrentCharacterHP = DefaultCharacterHP;
		}
    }
	
	/// <summary>
	/// Rebuilds the critical table: every slot is set to 0, then CriticalChance distinct random
	/// slots are set to 1. CriticalChance can be at most 100, the number of distinct slots, and
	/// zero or less leaves the table empty.
	/// </summary>
	public void SetCriChance()
	{
		//------------if문때문에 크리 작동이 느렸음------------
		for(int i = 0; i < ProbCriticalArray.Length; i++)
		{
            ProbCriticalArray[i] = 0;
		}
		//------------------------------------------------------
		
		if(CriticalChance > 0)
        {
            // Distinct slot indices come from redrawing each value until no other entry equals it.
            // Example: a CriticalChance of 25 marks 25 slots, so exactly 25 of every 100
            // CharacterHitEvent calls read a 1.
            int[] CriCombine = new int[CriticalChance];
                
            for(int i = 0; i < CriCombine.Length; i++)
            {
                CriCombine[i] = Rand.Next(0, 100);
                while(CheckSameNumber(CriCombine, CriCombine[i], i))
                {
                    CriCombine[i] = Rand.Next(0, 100);
                }
            }
                
            for(int i = 0; i < CriCombine.Length; i++)
            {
                ProbCriticalArray[CriCombine[i]] = 1;
            }
        }
	}
	
	/// <summary>
	/// Same scheme as SetCriChance for the slam table, which CharacterHitEvent turns into the gold
	/// flag passed to HitMob.
	/// </summary>
	public void SetSlamChance()
	{
		//------------if문때문에 크리 작동이 느렸음------------
		for(int i = 0; i < ProbSlamArray.Length; i++)
		{
            ProbSlamArray[i] = 0;
		}
		//------------------------------------------------------
		
		if(SlamChance > 0)
        {
            int[] CriCombine = new int[SlamChance];
            
            for(int i = 0; i < CriCombine.Length; i++)
            {
                CriCombine[i] = Rand.Next(0, 100);
                while(CheckSameNumber(CriCombine, CriCombine[i], i))
                {
                    CriCombine[i] = Rand.Next(0, 100);
                }
            }

            for(int i = 0; i < CriCombine.Length; i++)
            {
                ProbSlamArray[CriCombine[i]] = 1;
            }
        }
	}
	
	/// <summary>
	/// Same scheme for the shotgun table, which is read only when ShotRange is nonzero.
	/// </summary>
	public void SetShotChance()
	{
		//------------if문때문에 크리 작동이 느렸음------------
		for(int i = 0; i < ProbShotArray.Length; i++)
		{
            ProbShotArray[i] = 0;
		}
		//------------------------------------------------------
		
		if(ShotChance > 0)
        {
            int[] CriCombine = new int[ShotChance];
            
            for(int i = 0; i < CriCombine.Length; i++)
            {
                CriCombine[i] = Rand.Next(0, 100);
                while(CheckSameNumber(CriCombine, CriCombine[i], i))
                {
                    CriCombine[i] = Rand.Next(0, 100);
                }
            }

            for(int i = 0; i < CriCombine.Length; i++)
            {
                ProbShotArray[CriCombine[i]] = 1;
            }
        }
	}
	
	/// <summary>
	/// Same scheme for the slow table, whose value is passed to HitMob as the slow flag.
	/// </summary>
	public void SetSlowChance()
	{
		//------------if문때문에 크리 작동이 느렸음------------
		for(int i = 0; i < ProbSlowArray.Length; i++)
		{
            ProbSlowArray[i] = 0;
		}
		//------------------------------------------------------
		
		if(SlowChance > 0)
        {
            int[] CriCombine = new int[SlowChance];
            
            for(int i = 0; i < CriCombine.Length; i++)
            {
                CriCombine[i] = Rand.Next(0, 100);
                while(CheckSameNumber(CriCombine, CriCombine[i], i))
                {
                    CriCombine[i] = Rand.Next(0, 100);
                }
            }

            for(int i = 0; i < CriCombine.Length; i++)
            {
                ProbSlowArray[CriCombine[i]] = 1;
            }
        }
	}
	
	/// <summary>
	/// Plays the heal sound and attaches the heal effect under PlayerEffect, 1.3 units lower
	/// locally; Release destroys it.
	/// </summary>
	public void SetHealUse()
	{
		if(PlayerHealEffectPrefab != null)
		{
			EffectScript.PlayHealSound();

			GameObject PlayerEffect = GameObject.Find("PlayerEffect");	
			HealEffectPrefab = Instantiate(PlayerHealEffectPrefab, PlayerEffect.transform.position, PlayerEffect.transform.rotation) as GameObject;
			HealEffectPrefab.transform.parent = PlayerEffect.transform;
			
			Vector3 Position = HealEffectPrefab.transform.localPosition;
			Position.y -= 1.3f;
			HealEffectPrefab.transform.localPosition = Position;
		}
	}
	
	/// <summary>
	/// Plays the grenade sound when effects are on, and spawns the explosion 4 units along the
	/// camera ray through screen point (width/2, 160), measured in pixels from the bottom-left.
	/// </summary>
	public void GrenadeUse()
	{
		if(OptionManagerScript.FX_Play)
		{
			audioSource.clip = GrenadeSoundClip;	
	        audioSource.Play();
		}

		Vector3 screenPos = new Vector3(nScreenWidth / 2, 160, 0);
        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(screenPos);
		Vector3 ExplosionPos = ray.GetPoint(4.0f);
		Instantiate(GrenadeEffectPrefab, ExplosionPos, this.transform.rotation);
	}
	
	/// <summary>
	/// Show time lasts 15 s, or 22.5 s for character 3. It restarts the colour pulse from grey
	/// toward red, attaches the show-time effect, and recomputes attack speed with the +50%.
	/// </summary>
	public void SetShowTime()
	{
		bShowTime = true;
		fShowTimeDelaySec = 15.0f;
		
		if(PlayerScript.CurrentCharacter == 3)//닌자
		{
			fShowTimeDelaySec = fShowTimeDelaySec * 1.5f;
		}
		
		//마테리얼 색을 바꾼다.
		BodyFromColor = BodyOrgColor;
		BodyToColor = BodyShowColor;
		fBodyDuration = 0.3f;
		fBodyFactor = 0.0f;
		
		//쇼타임 파근 이펙트
		if(PlayerShowTimeEffectPrefab != null)
		{
			GameObject PlayerEffect = GameObject.Find("PlayerEffect");	
			ShowTimeEffectPrefab = Instantiate(PlayerShowTimeEffectPrefab, PlayerEffect.transform.position, PlayerEffect.transform.rotation) as GameObject;
			ShowTimeEffectPrefab.transform.parent = PlayerEffect.transform;
		}
		//--
		
		SetAttackSpeed();
	}
	
	/// <summary>
	/// Ends show time and restores the body colour and attack speed. The break effect spawns only
	/// if a show-time effect was active, and it gets no destroy timer here.
	/// </summary>
	public void DisableShowTime()
	{
		bShowTime = false;
		fShowTimeDelaySec = 0.0f;
		
		//마테리얼 색을 원래대로한다.
		if(PlayerBodyMaterial != null)
			PlayerBodyMaterial.color = BodyOrgColor;
		
		fBodyDuration = 0.5f;
		fBodyFactor = 0.0f;
		//--
		
		//쇼타임 이펙트 제거
		if(ShowTimeEffectPrefab != null)
		{
			Destroy(ShowTimeEffectPrefab);
			ShowTimeEffectPrefab = null;
			
			//깨질 때 Break
			if(PlayerShowTimeBreakEffectPrefab != null)
			{
				GameObject PlayerEffect = GameObject.Find("PlayerEffect");	
				GameObject BreakEffect = Instantiate(PlayerShowTimeBreakEffectPrefab, PlayerEffect.transform.position, PlayerEffect.transform.rotation) as GameObject;
				BreakEffect.transform.parent = PlayerEffect.transform;
			}
			//--
		}
		//--
		
		SetAttackSpeed();
	}

	public void SetShield()
	{
		bShield = true;
		
		if(PlayerShieldEffectPrefab != null)
		{
			GameObject PlayerEffect = GameObject.Find("PlayerEffect");	
			ShieldEffectPrefab = Instantiate(PlayerShieldEffectPrefab, PlayerEffect.transform.position, PlayerEffect.transform.rotation) as GameObject;
			ShieldEffectPrefab.transform.parent = PlayerEffect.transform;
		}
	}
	
	/// <summary>
	/// Drops the shield and swaps its effect for a break effect that is destroyed after 3 s.
	/// </summary>
	public void DisableShield()
	{
		bShield = false;
		
		//쉴드 이펙트 제거
		if(PlayerShieldEffectPrefab != null)
		{
			Destroy(ShieldEffectPrefab);
			ShieldEffectPrefab = null;
			
			//깨질 때 Break
			if(PlayerShieldBreakEffectPrefab != null)
			{
				GameObject PlayerEffect = GameObject.Find("PlayerEffect");	
				GameObject BreakEffect = Instantiate(PlayerShieldBreakEffectPrefab, PlayerEffect.transform.position, PlayerEffect.transform.rotation) as GameObject;
				BreakEffect.transform.parent = PlayerEffect.transform;
				Destroy(BreakEffect, 3.0f);
			}
			//--
		}
		//--
	}
	
    /// <summary>
    /// Picks clip 0 or 1, since Rand.Next's upper bound is exclusive; an index past
    /// WeaponType0_Clip's length falls back to 0. Type 0 uses WeaponType0_Clip and any other value
    /// uses WeaponType1_Clip.
    /// </summary>
    public void PlayWeaponSound(int nWeaponType) 
    {
        if(OptionManagerScript.FX_Play) 
        {
            int RandPosition = Rand.Next(0, 2);
            if(RandPosition >= WeaponType0_Clip.Length)
            {
                RandPosition = 0;
            }

            if (nWeaponType == 0) 
            {
                audioSource.clip = WeaponType0_Clip[RandPosition];
                audioSource.Play();
            }
            else 
            {
                audioSource.clip = WeaponType1_Clip[RandPosition];
                audioSource.Play();
            }
        }
    }

    /// <summary>
    /// Applies one shot: sound and muzzle flash when effects are on, damage if a target was marked,
    /// then all four proc positions advance and the hit effect spawns. The positions advance on
    /// every call, whether or not there was a target.
    /// </summary>
    public void CharacterHitEvent(int nWeaponType) 
    {
        if(OptionManagerScript.FX_Play) 
        {
            int RandPosition = Rand.Next(0, 2);
            if (RandPosition >= WeaponType0_Clip.Length) 
            {
                RandPosition = 0;
            }

            if (nWeaponType == 0) 
            {
                audioSource.clip = WeaponType0_Clip[RandPosition];
                audioSource.Play();
				
                // Type 0 flashes at the left muzzle and other types at the right. Flashes are
                // tracked so that releasing the trigger can remove them early.
                if (ShotFireEffectLeftParentObject != null && ShotFireEffectPrefab != null) 
                {
					//총구화염
		            GameObject ShotFire = Instantiate(ShotFireEffectPrefab, ShotFireEffectLeftParentObject.transform.position, ShotFireEffectLeftParentObject.transform.rotation) as GameObject;
					Destroy(ShotFire, 1.0f);
					ShotFireObjectList.Add(ShotFire);
                }
            }
            else 
            {
                audioSource.clip = WeaponType1_Clip[RandPosition];
                audioSource.Play();
                if (ShotFireEffectRightParentObject != null && ShotFireEffectPrefab != null) 
                {
                    //총구화염
            		GameObject ShotFire = Instantiate(ShotFireEffectPrefab, ShotFireEffectRightParentObject.transform.position, ShotFireEffectRightParentObject.transform.rotation) as GameObject;
					Destroy(ShotFire, 1.0f);
					ShotFireObjectList.Add(ShotFire);
                }
            }
        }

		// The flag is cleared before damage, so one marked shot deals damage once.
		if(bTargetMonster == true)
		{
			bTargetMonster = false;
			int nDamage = 0;

			// A critical uses the critical damage, or its show-time variant during show time, and
			// shows the UI critical mark on side nCriPos. The gold and slow flags come from their
			// tables either way.
			if(ProbCriticalArray[CriticalProbPosition] > 0)
			{
				if(bShowTime == true)
					nDamage = ShowTimeMonsterCriticalDamage;
				else
					nDamage = MonsterCriticalDamage;
				
				UIMainGameScript.CriticalEnable(nCriPos);

				bool bAddGold = false;
				if(ProbSlamArray[SlamProbPosition] > 0)
				{
					bAddGold = true;
				}

				bool bSlow = false;
				if(ProbSlowArray[SlowProbPosition] > 0)
				{
					bSlow = true;
				}

				//크리티컬 몬스터 맞음
				mobManager.HitMob(MonsterTrans, nDamage, true, bAddGold, bSlow);
			}
			else
			{
				if(bShowTime == true)
					nDamage = ShowTimeMonsterDamage;
				else
					nDamage = MonsterDamage;
				
				bool bAddGold = false;
				if(ProbSlamArray[SlamProbPosition] > 0)
				{
					bAddGold = true;
				}
				
				bool bSlow = false;
				if(ProbSlowArray[SlowProbPosition] > 0)
				{
					bSlow = true;
				}

				mobManager.HitMob(MonsterTrans, nDamage, false, bAddGold, bSlow);
			}


			// Shotgun spread: when ShotRange is nonzero and the shot table hits, PlayerManager
			// gets the hit position, the damage just dealt and the range, and the RamboShotGun
			// item event is raised.
			if(ShotRange != 0)
			{
				if(ProbShotArray[ShotProbPosition] > 0)
				{
					PlayerScript.VecHitMonster = MonsterTrans.transform.position;
					PlayerScript.nRamboMonsterShotCount = 0;
					PlayerScript.RamboMonsterDamage = nDamage;
					PlayerScript.ShotRange = ShotRange;
					PlayerScript.OnActiveGameItemUseEventChanged(PlayerManager.GameItemUseEventReason.RamboShotGun);//샷건 킬
				}
			}
		}

				
		// Each position wraps from 99 to 0, so it cycles through all 100 table slots.
		if(CriticalProbPosition < 99)
		{
			CriticalProbPosition++;
		}
		else
		{
			CriticalProbPosition = 0;
		}
		
		if(SlamProbPosition < 99)
		{
			SlamProbPosition++;
		}
		else
		{
			SlamProbPosition = 0;
		}
		
		if(ShotProbPosition < 99)
		{
			ShotProbPosition++;
		}
		else
		{
			ShotProbPosition = 0;
		}
		
		if(SlowProbPosition < 99)
		{
			SlowProbPosition++;
		}
		else
		{
			SlowProbPosition = 0;
		}
		
		//명중 이펙트
        HitEffect();
    }

    /// <summary>
    /// Throw clip hook: spawns the local grenade effect and sound, then runs PlayerManager's
    /// grenade use.
    /// </summary>
    public void CharacterThrowEvent() 
    {
        GrenadeUse();
        PlayerScript.GrenadeUse();
    }

    /// <summary>
    /// Stopwatch clip hook: runs PlayerManager's timer item and plays the skill sound.
    /// </summary>
    public void CharacterStopwatchEvent()
    {
		PlayerScript.StopTimerUse();
        GUISoundScript.SkillTimerSound();
    }
	
	/// <summary>
	/// Show-time pulse: progress grows by frame time divided by duration (about 0.056 per frame at
	/// 1/60 s with the 0.3 s legs from SetShowTime). The colour is lerped, and at 1 the endpoints
	/// swap, so the body fades between grey and red until show time ends.
	/// </summary>
	private void UpdateShowTimeMaterialColor()
	{
		//타임 특수효과---
		if(bShowTime == true)
		{
			float nDelta = Time.smoothDeltaTime;

			fBodyFactor += 1.0f / fBodyDuration * nDelta;
			fBodyFactor = Mathf.Clamp01(fBodyFactor);

			if(fBodyFactor >= 1.0f)
			{
				fBodyFactor = 1.0f;
			}

			Color color = Color.Lerp(BodyFromColor, BodyToColor, fBodyFactor);
			if(PlayerBodyMaterial != null)
				PlayerBodyMaterial.color = color;
			
			if(fBodyFactor >= 1.0f)
			{
				fBodyFactor = 0.0f;
				
				if(BodyFromColor == BodyOrgColor)
				{
					BodyFromColor = BodyShowColor;
					BodyToColor = BodyOrgColor;
				}
				else
				{
					BodyFromColor = BodyOrgColor;
					BodyToColor = BodyShowColor;
				}
			}
		}
		//----
	}
	
	/// <summary>
	/// Each int stat below keeps its backing field as the value XOR MainRootScript.KeyCode and XORs
	/// again on read, which returns the value since x ^ k ^ k == x. They need MainRootScript set by
	/// Awake, and a backing field never assigned through its property reads as KeyCode, not 0.
	/// </summary>
	[HideInInspector]public int DefaultCharacterHP
    {
		get{int NoSavingValue=nDefaultCharacterHP^MainRootScript.KeyCode;return NoSavingValue;}
		set{nDefaultCharacterHP=value^MainRootScript.KeyCode;}
	}
	
	[HideInInspector]public int CurrentCharacterHP
    {
		get{int NoSavingValue=nCurrentCharacterHP^MainRootScript.KeyCode;return NoSavingValue;}
		set{nCurrentCharacterHP=value^MainRootScript.KeyCode;}
	}
	
	[HideInInspector]public int MonsterDamage
    {
		get{int NoSavingValue=nMonsterDamage^MainRootScript.KeyCode;return NoSavingValue;}
		set{nMonsterDamage=value^MainRootScript.KeyCode;}
	}
	
	[HideInInspector]public int MonsterCriticalDamage
    {
		get{int NoSavingValue=nMonsterCriticalDamage^MainRootScript.KeyCode;return NoSavingValue;}
		set{nMonsterCriticalDamage=value^MainRootScript.KeyCode;}
	}
	
	[HideInInspector]public int ShowTimeMonsterDamage
    {
		get{int NoSavingValue=nShowTimeMonsterDamage^MainRootScript.KeyCode;return NoSavingValue;}
		set{nShowTimeMonsterDamage=value^MainRootScript.KeyCode;}
	}
	
	[HideInInspector]public int ShowTimeMonsterCriticalDamage
    {
		get{int NoSavingValue=nShowTimeMonsterCriticalDamage^MainRootScript.KeyCode;return NoSavingValue;}
		set{nShowTimeMonsterCriticalDamage=value^MainRootScript.KeyCode;}
	}
	
	[HideInInspector]public int CriticalChance
    {
		get{int NoSavingValue=nCriticalChance^MainRootScript.KeyCode;return NoSavingValue;}
		set{nCriticalChance=value^MainRootScript.KeyCode;}
	}
	
	[HideInInspector]public int DefaultCharacterStamina
    {
		get{int NoSavingValue=nDefaultCharacterStamina^MainRootScript.KeyCode;return NoSavingValue;}
		set{nDefaultCharacterStamina=value^MainRootScript.KeyCode;}
	}
	
	[HideInInspector]public int CurrentCharacterStamina
    {
		get{int NoSavingValue=nCurrentCharacterStamina^MainRootScript.KeyCode;return NoSavingValue;}
		set{nCurrentCharacterStamina=value^MainRootScript.KeyCode;}
	}
	
	public int SlamChance
    {
		get{int NoSavingValue=nSlamChance^MainRootScript.KeyCode;return NoSavingValue;}
		set{nSlamChance=value^MainRootScript.KeyCode;}
	}
	
	public int ShotRange
    {
		get{int NoSavingValue=nShotRange^MainRootScript.KeyCode;return NoSavingValue;}
		set{nShotRange=value^MainRootScript.KeyCode;}
	}
	
	public int ShotChance
    {
		get{int NoSavingValue=nShotChance^MainRootScript.KeyCode;return NoSavingValue;}
		set{nShotChance=value^MainRootScript.KeyCode;}
	}
	
	public int SlowChance
    {
		get{int NoSavingValue=nSlowChance^MainRootScript.KeyCode;return NoSavingValue;}
		set{nSlowChance=value^MainRootScript.KeyCode;}
	}
	
	/// <summary>
	/// Start-rush phase (0, 1, 2), reset in Start through this property.
	/// </summary>
	[HideInInspector]public int StartRushFlag
    {
		get{int NoSavingValue=nStartRushFlag^MainRootScript.KeyCode;return NoSavingValue;}
		set{nStartRushFlag=value^MainRootScript.KeyCode;}
	}
}
