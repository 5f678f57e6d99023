/*
 * Runs the in-game HUD for the main game and tutorial scenes. Awake finds the scripts this class
 * works with by scene object name, Start subscribes to MainRoot's game-event changes, and
 * SetMainGamePage binds the HUD sprites and labels and resets the counters. In StartWait, Update
 * counts down while it plays a rush or boss warning, a start banner or a wave banner, then raises
 * StartGame or StartTutorialGame; in StartGame it turns the arrow keys into camera-rotation
 * presses. Every frame it also refreshes the score, HP and show-time gauges, runs the timed
 * overlays, and counts down the debuffs that other scripts start through the public Set methods.
 * The per-frame refresh dereferences fields that SetMainGamePage binds, so that method has to run
 * first.
 */
using UnityEngine;
using System;
using System.Timers;
using System.Collections.Generic;
using System.Xml.Serialization;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityThreading;

public partial class UIMainGame : MonoBehaviour
{
	/// <summary>
	/// Member names double as sprite names: OnPausePress and OnPauseRelease pass pause_b and
	/// pause_on through ToString(), so renaming a member changes the sprite that is looked up.
	/// </summary>
	private enum MainGameTextureNameList
	{
		Damage_01 = 0,
		Damage_03,
		left_key,
		right_key,
		door,
		door_open,
		pause_b,
		pause_on,
		
		/// <summary>
		/// Follows the last name, so its value equals the number of names before it, which is 8.
		/// </summary>
		TotalCount,
	};
		
    MainRoot MainRootScript;
    GameGUIManager GUIManagerScript;
	CameraAroundRotate CameraScript;
	ProbHouseMain HouseMainScript;
	GameDataManager GameDataManagerScript;
	ClientUserDataScript ClientDataScript;
	UserScoreTableScript ScoreTableScript;
	GameItemDataScript itemDataScript;
    PlayerManager PlayerManagerScript;
    GUISound GUISoundScript;
	/// <summary>
	/// Public and never given a value by this class apart from being cleared in
	/// DestroyMainGamePage. UpdateCharacterState and the health drain in Update dereference it
	/// every frame.
	/// </summary>
	public PlayerAnimation CurrentPlayerScript;
	UIItemSelect UIItemSelectScript;
	UITutorial UITutorialScript;
	
    GameObject MainGameTopObject;
    GameObject MainGameTopLeftObject;
	UISprite DamagePoisonSprite, DamageWindowSprite, DamageHitSprite, DamageWindowBackSprite;
	GameObject MainWarningObject;
	/// <summary>
	/// Three warning sprites bound from MainWarningSprite0 to MainWarningSprite2. They fade in left
	/// to right and out right to left.
	/// </summary>
	UISprite[] MainWarningSprite = new UISprite[3];
	/// <summary>
	/// Per-door arrays of six entries. DisableDynamite and DisableFire index them with a 1-based
	/// house number minus one, and SetDoor labels them 1 to 6.
	/// </summary>
	UISprite[] DoorSprite = new UISprite[6];
	UISprite[] DoorBombGaugeSprite = new UISprite[6];
	UISprite[] DoorBombSprite = new UISprite[6];
	UISprite[] DoorFireSprite = new UISprite[6];
	UILabel[] DoorLabel = new UILabel[6];
	
    GameObject MainGameWaveObject;
	UISprite MainWaveSprite;
	UILabel MainWaveLabel;
	
    GameObject MainGameStartObject;
	UISprite MainStartCenterSprite;
	UISprite LeftButtonSprite, RightButtonSprite;
	UISprite MainItemSlot1Sprite, MainItemSlot2Sprite;
	UISprite LeftButtonTargetSprite, RightButtonTargetSprite, MainItemSlot2TargetSprite;
    UISprite MainRushSprite, MainShieldSprite, MainLeadSprite, MainRandomBoxSprite;
    UISprite MainHPBGSprite, MainHPSprite, MainShowTimeGageSprite;
    UISprite MainPauseSprite, MainDoorTargetSprite, MainKillSprite;
	UILabel CurrentKillLabel;
    UILabel CurrentScoreLabel;

	float fHitBloodTime = -1.0f;
	/// <summary>
	/// -1 means no hit overlay is running. SetHitDamage sets it to 1 second, and UpdateHitDamage
	/// counts it down only while it is zero or more.
	/// </summary>
	float fHitDamageTime = -1.0f;
	/// <summary>
	/// Remaining dynamite seconds per door. Release clears all six entries.
	/// </summary>
	public float[] HouseDynamiteLeftSec = new float[6];
	public float MaxDynamiteTime;
	float[] fDynamiteDelayTime = new float[6];
	int[] nDynamiteDrawTexture = new int[6];

	UISprite LeftCriticalSprite, RightCriticalSprite, CenterCriticalSprite;
	/// <summary>
	/// Each critical popup timer uses -1 for hidden. CriticalEnable sets it to 2 seconds, and
	/// UpdateCritical hides the sprite once it drops below zero.
	/// </summary>
	float fLeftCriticalTime = -1.0f;
	float fRightCriticalTime = -1.0f;
	float fCenterCriticalTime = -1.0f;
	/// <summary>
	/// Same -1 convention for the kill-count popup, which KillCountEnable starts at 2 seconds.
	/// </summary>
	float fKillCountTime = -1.0f;
	
	UISprite MainBerserkShineSprite, MainHeartShineSprite, MainShowTimeShineSprite;
	
	GameObject BossHPObject;
	UISprite BossHPSprite;
	/// <summary>
	/// Built by SetMainGamePage from the friend score table in reverse order.
	/// </summary>
	private List<TargetObjectData> TargetRankObjectList = new List<TargetObjectData>();
	GameObject MainTargetObject;
	UISprite MainTargetSprite, MainTargetHeroSprite;
	UILabel MainTargetNameLabel, MainTargetScoreLabel;
	UISprite MainCurrentDoorSprite, MainCurrentCharSprite;
	
	/// <summary>
	/// Makes the hide step in StartWait run once per countdown. It is reset when StartWait begins
	/// and set when the countdown reaches the hide threshold.
	/// </summary>
	bool bHideWave = false;
	/// <summary>
	/// True while any HUD button is held down. SetMainGameClick and SetTutorialGameClick return
	/// true early while it is set.
	/// </summary>
	bool bPressButton = false;

	/// <summary>
	/// Progress of the damage-window fill, from 0 to 1, over fHitDuration seconds. nHitType stays 0
	/// while the fill is growing and counts up every frame after it is full, which stops further
	/// fill writes.
	/// </summary>
	float fHitFactor = 0.0f;
	float fHitDuration = 0.0f;
	int nHitType = 0;

	/// <summary>
	/// The score last written to CurrentScoreLabel. UpdateScoring compares against it so the label
	/// is only reformatted when the score changes.
	/// </summary>
	int DrawCurrentScore = 0;
	float fScoreUpdateDeltaTime = 0.0f;

	/// <summary>
	/// Set when StartWait ends, and lets UpdateShowTimeGage run during StartGame.
	/// </summary>
	public bool bUpdateShowTime = false;
	bool bShowTimeWarning = false;
	float fShowWarningSec = 0.0f;
	
	/// <summary>
	/// Each debuff pairs a flag with a remaining-seconds counter that Update decreases by
	/// smoothDeltaTime. When a counter runs out, the matching SetDefault method clears it.
	/// </summary>
	float fPoisonSec = 0.0f;
	bool bPoison = false;
	float fKeyChangeSec = 0.0f;
	bool bKeyChange = false;
	bool bHealthDecrease = false;
	float fHealthDecreaseSec = 0.0f;
	/// <summary>
	/// Health lost per second while the drain debuff is on.
	/// </summary>
	float fHealthValuePerSec = 0.0f;
	float fHealthDecreaseRemain = 0.0f;
	bool bSlowKey = false;
	float fSlowKeySec = 0.0f;
	/// <summary>
	/// Passed to CameraScript.SetRotation on every arrow press; it is 0 when no slow-key debuff is
	/// active.
	/// </summary>
	float fSlowKeyDecreaseRate = 0.0f;
	
	/// <summary>
	/// Grows only while the event state is StartGame.
	/// </summary>
	float fMainGameTimer = 0.0f;
	/// <summary>
	/// StartWait countdown in seconds. Its starting value picks how long the warning or banner
	/// stays on screen.
	/// </summary>
	float fStartGamer = 0.0f;
	bool bFirstStart = false;
	float fWarningTimer = 0.0f;
	/// <summary>
	/// Gate for the warning fade sequence. It is 1 while a fade-in and fade-out cycle is playing,
	/// and OnWarningFinished sets it back to 0 so the next frame can start another cycle.
	/// </summary>
	int nWarningCount = 0;
	
	public bool bStaminaUpdate = false;
	
	public bool bChargeStamina = false;
	public bool bStaminaMessage = false;
	/// <summary>
	/// Stamina tween settings. Release restores them to these starting values.
	/// </summary>
	float fStaminaDuration = 0.3f;
	float fStaminaFactor = 0.0f;
	float fToStaminaAmount = 1.0f;
	float fFromStaminaAmount = 1.0f;
	
	public float fShowTimeFactor = 0.0f;
	public float fShowTimeDuration = 0.0f;
	
	public bool bGrenadeUse = false;
	public bool bHealthUse = false;
	
	public bool bBossPress = false;

	/// <summary>
	/// The score that would pass the current target friend, which is that friend's weekly high
	/// score plus one.
	/// </summary>
	public int nNextTargetScore = 0;
	int DrawNextTargetScore = 0;
	int PrevDrawNextTargetScore = 0;
	bool bTargetStart = false;
	
    /// <summary>
    /// Subscribes here rather than in Awake because Unity runs this object's Awake before its
    /// Start, so MainRootScript is already resolved.
    /// </summary>
    void Start()
	{
		MainRootScript.ActiveMainGameEventChanged += new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
	}
	
    /// <summary>
    /// Each lookup uses an exact scene object name. GameObject.Find returns null for a missing or
    /// inactive object, and the GetComponent call on that null then throws.
    /// </summary>
    void Awake()
	{
		GameObject mainroot = GameObject.Find("MainRoot");
		MainRootScript = mainroot.GetComponent<MainRoot> ();
		CameraScript = mainroot.GetComponent<CameraAroundRotate> ();
		
		GameObject BWDGUIManager = GameObject.Find("BWDGUIManager");
		GUIManagerScript = BWDGUIManager.GetComponent<GameGUIManager> ();

		GameObject houseanimation = GameObject.Find("HouseAnimation");
		HouseMainScript = houseanimation.GetComponent<ProbHouseMain> ();

		GameObject itemselect = GameObject.Find("ItemSelectGUI");
		UIItemSelectScript = itemselect.GetComponent<UIItemSelect> ();

		GameObject tutorial = GameObject.Find("TutorialGUI");
		UITutorialScript = tutorial.GetComponent<UITutorial> ();
		
		GameObject itemdata = GameObject.Find("GameItemDataSettings");
		itemDataScript = itemdata.GetComponent<GameItemDataScript> ();
		
		GameObject gamedata = GameObject.Find("GameDataManager");
		GameDataManagerScript = gamedata.GetComponent<GameDataManager> ();

		GameObject mainplayer = GameObject.Find("Player");
		PlayerManagerScript = mainplayer.GetComponent<PlayerManager> ();
		
		GameObject guisound = GameObject.Find("GUISound");
		GUISoundScript = guisound.GetComponent<GUISound> ();

		GameObject cdata = GameObject.Find("ClientUserData");
		ClientDataScript = cdata.GetComponent<ClientUserDataScript> ();
		
		GameObject scoreTable = GameObject.Find ("UserInfomationData");
		ScoreTableScript = scoreTable.GetComponent<UserScoreTableScript> ();
    }

    /// <summary>
    /// Reacts to MainRoot's event changes. StartGame refreshes the item slots, and StartWait sets
    /// up the boss bar, the countdown length and the intro animation for the next wave.
    /// </summary>
    void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
    {
        Debug.Log("Instance_ActiveMainGameEventChanged:: ");
		if ( reason == MainRoot.MainGameEventChangeReason.StartGame )
		{
			SetSlotItemTexture();
		}
		else if ( reason == MainRoot.MainGameEventChangeReason.StartWait )
		{
			// bBossPress blocks the left and right presses during a VayneBoss pattern. The boss HP
			// bar starts full for both boss kinds.
			bBossPress = false;
			if ( BossHPObject != null )
			{
				if ( GameDataManagerScript.PatternDesign[HouseMainScript.CurrentPatternType].DragonBoss == true
				   || GameDataManagerScript.PatternDesign[HouseMainScript.CurrentPatternType].VayneBoss == true )
				{
					if ( GameDataManagerScript.PatternDesign[HouseMainScript.CurrentPatternType].VayneBoss == true )
						bBossPress = true;
						
					BossHPUpdate(1.0f);
					BossHPObject.SetActive(true);
				}
				else
				{
					BossHPObject.SetActive(false);
				}
			}
				
			// Default countdown of 3 seconds, kept for the tutorial and for later waves. The rush
			// or boss branch raises it to 5.6 seconds and the first start raises it to 5.5
			// seconds.
			fStartGamer = 3.0f;
			fWarningTimer = 0.0f;
			
			bHideWave = false;
			// Slot 1 loses its collider and slot 2 gets one at every wave start.
			MainItemSlot1Sprite.collider.enabled = false;
			MainItemSlot2Sprite.collider.enabled = true;
			
			if ( MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene )
			{
				GameDataManagerScript.SetNextTutorial();
			}
			else
			if ( GameDataManagerScript.StartRushEnabled == 1
				|| BossHPObject.activeSelf == true )
			{
				fStartGamer = 5.6f;
				MainWarningObject.transform.localScale = Vector3.one;
				DamageWindowBackSprite.alpha = 0.0f;
				DamageWindowBackSprite.enabled = true;
				// Ping-pongs the red back overlay between alpha 0 and 1 every 0.5 seconds. Update
				// turns it off when the countdown reaches 1.5 seconds.
				TweenAlpha ta2 = TweenAlpha.Begin(DamageWindowBackSprite.transform.gameObject, 0.5f, 1.0f);
				ta2.method = UITweener.Method.EaseOut;
				ta2.style = UITweener.Style.PingPong;
			}
			else
			if ( bFirstStart == false )
			{
				// First wave of a session: the start banner plays. The end of its alpha tween
				// calls OnStartMoving, which chains to OnStartFinished, which shows the wave
				// banner.
				fStartGamer = 5.5f;
				bFirstStart = true;
				MainGameStartObject.SetActive(true);
				
				TweenAlpha ta = MainStartCenterSprite.GetComponent<TweenAlpha>();
		        ta.eventReceiver = gameObject;
		        ta.callWhenFinished  = "OnStartMoving";
			}
			else
			{
				// Later waves show only the wave banner. CurrentLevel is 0-based, so level 0
				// displays "1". The banner slides from x = -670, where it is parked, to x = -43.
				MainGameWaveObject.SetActive(true);
				MainGameWaveObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				MainWaveLabel.text = (ClientDataScript.CurrentLevel+1).ToString();
				Debug.Log("ClientDataScript.CurrentLevel:: " + MainWaveLabel.text);
				
				TweenPosition tp = TweenPosition.Begin(MainGameWaveObject, 0.15f, new Vector3(-43.0f, 0.0f, 0.0f));
				tp.method = UITweener.Method.EaseOut;
			}
		}
    }

	/// <summary>
	/// Hides every overlay and shine, restores the stamina fields, zeroes the dynamite timers and
	/// clears all debuffs. It dereferences the sprite fields, so they must already be bound.
	/// </summary>
	public void Release()
	{
		MainHeartShineSprite.enabled = false;
		MainBerserkShineSprite.enabled = false;
		MainShowTimeShineSprite.enabled = false;
		DamagePoisonSprite.enabled = false;
		DamageHitSprite.enabled = false;
		DamageWindowSprite.enabled = false;
		DamageWindowBackSprite.enabled = false;
		for ( int i = 0; i < 3; i++ )
		{
			MainWarningSprite[i].enabled = false;
		}
		bStaminaUpdate = false;
		
		bChargeStamina = false;
		bStaminaMessage = false;
		fStaminaDuration = 0.3f;
		fStaminaFactor = 0.0f;
		fToStaminaAmount = 1.0f;
		fFromStaminaAmount = 1.0f;
		
		for ( int i = 0; i < 6; i++ )
		{
			HouseDynamiteLeftSec[i] = 0.0f;
		}

		ReleaseDebuff();
	}
	
	/// <summary>
	/// Drops the HUD references. SetMainGamePage binds them again before the HUD is used.
	/// </summary>
	public void DestroyMainGamePage()
	{
		DamagePoisonSprite = null;;
		DamageHitSprite = null;;
		DamageWindowSprite = null;;
		DamageWindowBackSprite = null;;
		MainWarningObject = null;
		for ( int i = 0; i < 3; i++ )
		{
			MainWarningSprite[i] = null;
		}
		LeftButtonSprite = null;
		RightButtonSprite = null;
		MainItemSlot1Sprite = null;
		MainItemSlot2Sprite = null;;
		MainHPBGSprite = null;
		MainHPSprite = null;
		MainShowTimeGageSprite = null;
		MainPauseSprite = null;
		MainKillSprite = null;
		CurrentKillLabel = null;
		CurrentScoreLabel = null;
		MainGameWaveObject = null;
		MainWaveSprite = null;
		MainWaveLabel = null;

		CurrentPlayerScript = null;
		MainCurrentCharSprite = null;
	}

    void Update()
    {
		// Outside the main game and tutorial scenes, the whole update is skipped, including the
		// shared refresh below.
		if ( MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene
		   || MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene )
		{
			;
		}
		else return;

		switch ( MainRootScript.MainGameEventReason )
		{
			case MainRoot.MainGameEventChangeReason.None:
			
			break;
		
			case MainRoot.MainGameEventChangeReason.StartWait:
				fStartGamer -= Time.smoothDeltaTime;

				if ( MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene )
				{
					// The tutorial plays no warning or banner. When the countdown reaches 0 it
					// raises StartTutorialGame instead of StartGame.
					if ( bHideWave == false && fStartGamer <= 1.0f )
					{
						bHideWave = true;
					}
					
					if ( fStartGamer <= 0.0f )
					{
						fStartGamer = 0.0f;
						MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.StartTutorialGame);
					}
				}
				else
				{
					if ( bHideWave == false )
					{
						if ( GameDataManagerScript.StartRushEnabled == 1
							|| BossHPObject.activeSelf == true )
						{
							// The warning waits 0.5 seconds into the countdown. After that,
							// fWarningTimer stays at or above 0.5, so a new cycle starts whenever
							// nWarningCount goes back to 0.
							if ( fWarningTimer >= 0.5f )
							{
								if ( nWarningCount == 0 )
								{
									nWarningCount = 1;
									for ( int i = 0; i < 3; i++ )
									{
										MainWarningSprite[i].alpha = 0.0f;
										MainWarningSprite[i].enabled = true;
										// Delays of 0, 0.2 and 0.4 seconds with 0.2-second fades,
										// so the third sprite is fully visible at 0.6 seconds. Its
										// finish calls OnWarningStarted, whose fade-out also takes
										// 0.6 seconds, so one cycle lasts about 1.2 seconds.
										TweenAlpha ta = TweenAlpha.Begin(MainWarningSprite[i].transform.gameObject, 0.2f, 1.0f);
										ta.method = UITweener.Method.EaseOut;
										ta.delay = i*0.2f;
										if ( i == 2 )
										{
											ta.eventReceiver = this.gameObject;
											ta.callWhenFinished = "OnWarningStarted";
										}
									}
								}
							}
							else
							{
								fWarningTimer += Time.smoothDeltaTime;
							}
						}
						
						// At 1.5 seconds left, the rush or boss warning is cut off at once.
						// Otherwise the wave banner collapses to zero height over 0.1 seconds, and
						// OnWaveFinished parks it again.
						if ( fStartGamer <= 1.5f )
						{
							bHideWave = true;
							if ( GameDataManagerScript.StartRushEnabled == 1
								|| BossHPObject.activeSelf == true )
							{
								DamageWindowBackSprite.alpha = 1.0f;
								DamageWindowBackSprite.enabled = false;
								for ( int i = 0; i < 3; i++ )
								{
									MainWarningSprite[i].alpha = 0.0f;
									MainWarningSprite[i].enabled = false;
								}
							}
							else
							{
								TweenScale ts = TweenScale.Begin(MainGameWaveObject, 0.1f, new Vector3(2.0f, 0.0f, 1.0f));
								ts.method = UITweener.Method.EaseOut;
								ts.eventReceiver = gameObject;
								ts.callWhenFinished  = "OnWaveFinished";
							}
						}
					}
					
					// Clamps the countdown to 0 and enables the show-time gauge before raising
					// StartGame.
					if ( fStartGamer <= 0.0f )
					{
						fStartGamer = 0.0f;

						bUpdateShowTime = true;
						MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.StartGame);
					}
				}
			break;
		
			case MainRoot.MainGameEventChangeReason.StartGame:
			fMainGameTimer += Time.smoothDeltaTime;
			
			if ( bUpdateShowTime == true )
				UpdateShowTimeGage();
			
			// Arrow keys call the same handlers as the on-screen buttons: key down maps to press
			// and key up maps to release.
			if ( Input.GetKeyDown(KeyCode.LeftArrow) )
            {
				OnLeftPress();
            }
			if ( Input.GetKeyUp(KeyCode.LeftArrow) )
            {
				OnLeftRelease();
            }
			if ( Input.GetKeyDown(KeyCode.RightArrow) )
            {
				OnRightPress();
            }
			if ( Input.GetKeyUp(KeyCode.RightArrow) )
            {
				OnRightRelease();
            }
		
			break;
		
			case MainRoot.MainGameEventChangeReason.Success:
		
			break;
		}
		
		// This refresh runs in every event state of the two scenes, not only during StartGame.
		UpdateStmainaValue();
		UpdateScoring();
		UpdateCharacterState();
		UpdateHouseImage();
		UpdateHitDamage();
		UpdateCritical();
		UpdateKillCount();
		UpdateCurrentDoor();

		// The target readout is only kept up to date when there is at least one friend to chase.
		if ( ScoreTableScript.FriendUserTableList.Count > 0 )
		{
			UpdateTarget();
		}

		// Key swap and slow key only change how OnLeftPress and OnRightPress call the camera. Here
		// they just expire.
		if ( bKeyChange == true )
		{
			fKeyChangeSec -= Time.smoothDeltaTime;
			if ( fKeyChangeSec <= 0.0f )
			{
				SetDefaultKey();
			}
		}
		
		if ( bPoison == true )
		{
			fPoisonSec -= Time.smoothDeltaTime;
			if ( fPoisonSec <= 0.0f )
			{
				fPoisonSec = 0.0f;
				bPoison = false;
			}
		}
		
		if ( bHealthDecrease == true )
		{
			fHealthDecreaseSec -= Time.smoothDeltaTime;
			if ( fHealthDecreaseSec <= 0.0f )
			{
				// On expiry this also starts a 0.15-second tween back to white on the HP
				// background.
				SetDefaultHelathDecarease();
			}
			else
			{
				// The fraction dropped by the cast is carried to the next frame. For example, 30 HP
				// per second at 60 fps gives 0.5 per frame, which removes 1 HP every second frame.
				fHealthDecreaseRemain += fHealthValuePerSec*Time.smoothDeltaTime;
				float DecreaseValue = fHealthDecreaseRemain;
				fHealthDecreaseRemain -= (int)DecreaseValue;
				CurrentPlayerScript.CurrentCharacterHP -= (int)DecreaseValue;
			}
		}
		
		if ( bSlowKey == true )
		{
			fSlowKeySec -= Time.smoothDeltaTime;
			if ( fSlowKeySec <= 0.0f )
			{
				SetDefaultSlowKey();
			}
		}
    }
	
	void UpdateStmainaValue()
	{
	}
	
	/// <summary>
	/// Reformats the score label with comma grouping only when the score rises. A lower score than
	/// the one drawn leaves the label unchanged; TutorialFailedUpdate writes it directly instead.
	/// </summary>
	void UpdateScoring()
	{
		if ( DrawCurrentScore == ClientDataScript.CurrentScore )
		{
			return;
		}

		if ( ClientDataScript.CurrentScore > DrawCurrentScore )
		{
			DrawCurrentScore = ClientDataScript.CurrentScore;
			if ( CurrentScoreLabel != null )
			{
				string strCurrentScore = DrawCurrentScore.ToString();
				// A minus sign skips grouping, so negative scores are shown as plain digits.
				int pointpos = strCurrentScore.IndexOf('-');	// 음수
				
				if ( pointpos < 0 )
				{
					int ilength = strCurrentScore.Length;
					int ipos = ilength;
					
					// Commas are inserted from the right, so earlier positions do not shift. For
					// example, "1234567" gets a comma at 4 to give "1234,567", then at 1 to give
					// "1,234,567". With "123" the position reaches 0 at once and no comma is
					// added.
					while ( ipos > 0 )
					{
						ipos -= 3;
						if ( ipos > 0 )
							strCurrentScore = strCurrentScore.Insert(ipos, ",");
					}
				}
				
				CurrentScoreLabel.text = strCurrentScore;
			}
		}
	}
	
	/// <summary>
	/// Starts a 1-second hit overlay. The damage window fills from 0 to full over 0.15 seconds
	/// while the back overlay is fully opaque.
	/// </summary>
	public void SetHitDamage()
	{
		DamageWindowSprite.spriteName = "damage";
		DamageWindowSprite.MakePixelPerfect();
		DamageWindowSprite.fillAmount = 0.0f;
		DamageWindowSprite.enabled = true;
		
		DamageWindowBackSprite.alpha = 1.0f;
		DamageWindowBackSprite.enabled = true;

		DamageHitSprite.fillAmount = 0.0f;
		DamageHitSprite.enabled = false;

		fHitFactor = 0.0f;
		fHitDuration = 0.15f;
		nHitType = 0;
		fHitDamageTime = 1.0f;
	}
	
	/// <summary>
	/// At 60 fps each frame adds about 0.111 to the factor, so the fill completes in about 9
	/// frames. After that nHitType moves past 0 and the fill is left alone. When the 1-second timer
	/// runs out, all three hit sprites are hidden and the timer returns to -1.
	/// </summary>
	void UpdateHitDamage()
	{
		if ( fHitDamageTime >= 0.0f )
		{
			float deltaTime = Time.smoothDeltaTime;
			fHitFactor += 1.0f/fHitDuration*deltaTime;
			fHitFactor = Mathf.Clamp01(fHitFactor);
			if ( fHitFactor >= 1.0f )
			{
				fHitFactor = 1.0f;
			}
			float Amount = Mathf.Lerp(0.0f, 1.0f, fHitFactor);
			if ( Amount >= 1.0f )
			{
				Amount = 1.0f;
			}
			if ( Amount <= 0.0f )
			{
				Amount = 0.0f;
			}
			if ( nHitType == 0 )
			{
				DamageWindowSprite.fillAmount = Amount;
			}

			if ( fHitFactor >= 1.0f )
			{
				nHitType++;
			}

			fHitDamageTime -= Time.smoothDeltaTime;
			if ( fHitDamageTime <= 0.0f )
			{
				fHitDamageTime = -1.0f;

				DamageWindowBackSprite.enabled = false;

				DamageHitSprite.enabled = false;
				DamageWindowSprite.enabled = false;
			}
		}
	}

	/// <summary>
	/// The HP fill is current over default HP, computed in float because fCurrentHP is a float. For
	/// example, 30 of 150 gives 0.2, which starts the heart shine.
	/// </summary>
	void UpdateCharacterState()
    {
		int nMaxHP = CurrentPlayerScript.DefaultCharacterHP;
		float fCurrentHP = CurrentPlayerScript.CurrentCharacterHP;
		float fFactor = fCurrentHP/nMaxHP;
		MainHPSprite.fillAmount = fFactor;
		if ( fFactor <= 0.2f )
		{
			// The enabled check starts the pulsing tween only once. It stays on until
			// DisableHeartShine or Release, even if HP rises again.
			if ( MainHeartShineSprite.enabled == false )
			{
				MainHeartShineSprite.alpha = 0.0f;
				MainHeartShineSprite.enabled = true;
				TweenAlpha ta = TweenAlpha.Begin(MainHeartShineSprite.gameObject, 0.3f, 1.0f);
				ta.style = UITweener.Style.PingPong;
			}
		}
		
		// Outside show time, the gauge shows progress toward the show-time threshold. The float
		// cast avoids integer division: 50 of 200 gives 0.25 rather than 0.
		if ( GameDataManagerScript.ShowTime != 1 )
		{
			int nMaxShowTimeScore = GameDataManagerScript.GetCurrentShowTimeScore();
			int nCurrentShowTimeScore = ClientDataScript.CurrentShowTimeScore;
			fFactor = (float)nCurrentShowTimeScore/nMaxShowTimeScore;
			MainShowTimeGageSprite.fillAmount = fFactor;
		}
    }
	
	/// <summary>
	/// During show time, the gauge drains from full to empty over fShowTimeDuration seconds. With
	/// the 15 seconds set by SetShowTimeWarning, each frame at 60 fps takes away about 0.0011.
	/// </summary>
	void UpdateShowTimeGage()
	{
		if ( GameDataManagerScript.ShowTime == 1 )
		{
			float deltaTime = Time.smoothDeltaTime;
			fShowTimeFactor += 1.0f/fShowTimeDuration*deltaTime;
			fShowTimeFactor = Mathf.Clamp01(fShowTimeFactor);
			if ( fShowTimeFactor >= 1.0f )
			{
				fShowTimeFactor = 1.0f;
			}
			float Amount = Mathf.Lerp(1.0f, 0.0f, fShowTimeFactor);
			if ( Amount >= 1.0f )
			{
				Amount = 1.0f;
			}
			if ( Amount <= 0.0f )
			{
				Amount = 0.0f;
			}
			
			MainShowTimeGageSprite.fillAmount = Amount;

			if ( fShowTimeFactor >= 1.0f )
			{
			}
		}
	}
	
	/// <summary>
	/// Three independent timers. Each sprite is hidden on the frame its countdown drops below zero,
	/// and the timer goes back to -1.
	/// </summary>
	void UpdateCritical()
	{
		if ( fLeftCriticalTime >= 0.0f )
		{
			fLeftCriticalTime -= Time.smoothDeltaTime;
			if ( fLeftCriticalTime < 0.0f )
			{
				fLeftCriticalTime = -1.0f;
				LeftCriticalSprite.enabled = false;
			}
		}
		
		if ( fRightCriticalTime >= 0.0f )
		{
			fRightCriticalTime -= Time.smoothDeltaTime;
			if ( fRightCriticalTime < 0.0f )
			{
				fRightCriticalTime = -1.0f;
				RightCriticalSprite.enabled = false;
			}
		}

		if ( fCenterCriticalTime >= 0.0f )
		{
			fCenterCriticalTime -= Time.smoothDeltaTime;
			if ( fCenterCriticalTime < 0.0f )
			{
				fCenterCriticalTime = -1.0f;
				CenterCriticalSprite.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// On expiry it hides the kill popup, stops the label's pulse tween and resets its scale to 1.
	/// The next KillCountEnable can then re-enable the same tween from a normal size.
	/// </summary>
	void UpdateKillCount()
	{
		if ( fKillCountTime >= 0.0f )
		{
			fKillCountTime -= Time.smoothDeltaTime;
			if ( fKillCountTime < 0.0f )
			{
				fKillCountTime = -1.0f;
				MainKillSprite.MakePixelPerfect();
				MainKillSprite.enabled = false;
				TweenScale ts = CurrentKillLabel.GetComponent<TweenScale>();
				if ( ts != null )
				{
					ts.enabled = false;
				}
				CurrentKillLabel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				CurrentKillLabel.enabled = false;
			}
		}
	}
	
	public void UpdateCurrentDoor()
	{
	}
	
	/// <summary>
	/// The check runs before the recompute, so it uses the previous frame's gap. Example: score
	/// 1000 with a 0.1 bonus counts as 1100, and a target of 1500 leaves 400. Once the gap is at or
	/// below 0, the next frame calls MainTargetChange.
	/// </summary>
	public void UpdateTarget()
	{
		if ( DrawNextTargetScore <= 0 )
		{
			MainTargetChange();
		}
		
		float fCurrentScore = ClientDataScript.CurrentScore;
		fCurrentScore += fCurrentScore * ClientDataScript.GetScoreBonus();
		
		DrawNextTargetScore = nNextTargetScore - (int)fCurrentScore;
	}
	
	public void UpdateStaminaValue()
	{
	}
	
	public void UpdateStaminaMessage()
	{
	}

	/// <summary>
	/// Computes the same HP fill, heart shine and show-time fill as UpdateCharacterState.
	/// </summary>
	void UpdateBossState()
    {
		int nMaxHP = CurrentPlayerScript.DefaultCharacterHP;
		float fCurrentHP = CurrentPlayerScript.CurrentCharacterHP;
		float fFactor = fCurrentHP/nMaxHP;
		MainHPSprite.fillAmount = fFactor;
		if ( fFactor <= 0.2f )
		{
			if ( MainHeartShineSprite.enabled == false )
			{
				MainHeartShineSprite.alpha = 0.0f;
				MainHeartShineSprite.enabled = true;
				TweenAlpha ta = TweenAlpha.Begin(MainHeartShineSprite.gameObject, 0.3f, 1.0f);
				ta.style = UITweener.Style.PingPong;
			}
		}
		
		if ( GameDataManagerScript.ShowTime != 1 )
		{
			int nMaxShowTimeScore = GameDataManagerScript.GetCurrentShowTimeScore();
			int nCurrentShowTimeScore = ClientDataScript.CurrentShowTimeScore;
			fFactor = (float)nCurrentShowTimeScore/nMaxShowTimeScore;
			MainShowTimeGageSprite.fillAmount = fFactor;
		}
    }

	/// <summary>
	/// Ends every debuff at once. The health reset also tweens the HP background back to white.
	/// </summary>
	public void ReleaseDebuff()
	{
		bPoison = false;
		fPoisonSec = 0.0f;
		
		SetDefaultKey();
		SetDefaultHelathDecarease();
		SetDefaultSlowKey();
	}

	/// <summary>
	/// The overlay starts white and tweens linearly to a colour with alpha 0 over fTimer seconds,
	/// so it fades out as the poison countdown in Update runs down.
	/// </summary>
	public void SetPoisonDamage(float fTimer)
	{
		fPoisonSec = fTimer;
		bPoison = true;
		
		DamagePoisonSprite.color = Color.white;
		DamagePoisonSprite.enabled = true;
		
		Color dw = new Vector4(255.0f, 255.0f, 255.0f, 0.0f);
		TweenColor tc = TweenColor.Begin(DamagePoisonSprite.transform.gameObject, fPoisonSec, dw);
		tc.method = UITweener.Method.Linear;
	}
	/// <summary>
	/// While this is active, OnLeftPress and OnRightPress pass the opposite direction flag to the
	/// camera, until Update's countdown calls SetDefaultKey.
	/// </summary>
	public void SetKeyChange(float fTimer)
	{
		fKeyChangeSec = fTimer;
		bKeyChange = true;
	}
	public void SetDefaultKey()
	{
		fKeyChangeSec = 0.0f;
		bKeyChange = false;
	}
	/// <summary>
	/// fValue is HP lost per second, which Update applies through the fractional carry. The HP
	/// background pulses red until SetDefaultHelathDecarease runs.
	/// </summary>
	public void SetHelathDecarease(float fSec, float fValue)
	{
		bHealthDecrease = true;
		fHealthDecreaseSec = fSec;
		fHealthValuePerSec = fValue;
		
		TweenColor tc = TweenColor.Begin(MainHPBGSprite.transform.gameObject, 0.5f, Color.red);
		tc.method = UITweener.Method.EaseInOut;
		tc.style = UITweener.Style.PingPong;
	}
	public void SetDefaultHelathDecarease()
	{
		bHealthDecrease = false;
		fHealthDecreaseSec = 0.0f;
		fHealthValuePerSec = 0.0f;
		fHealthDecreaseRemain = 0.0f;
		
		TweenColor tc = TweenColor.Begin(MainHPBGSprite.transform.gameObject, 0.15f, Color.white);
		tc.method = UITweener.Method.EaseInOut;
		tc.style = UITweener.Style.Once;
	}
	/// <summary>
	/// fValue is passed unchanged to CameraScript.SetRotation on each arrow press until fSec runs
	/// out.
	/// </summary>
	public void SetSlowKeyDecarease(float fSec, float fValue)
	{
		bSlowKey = true;
		fSlowKeySec = fSec;
		fSlowKeyDecreaseRate = fValue;
	}
	public void SetDefaultSlowKey()
	{
		bSlowKey = false;
		fSlowKeySec = 0.0f;
		fSlowKeyDecreaseRate = 0.0f;
	}
	
	/// <summary>
	/// Starts show time: the gauge drains over 15 seconds, switches to the gauge_combo2 sprite, and
	/// two shine sprites pulse every 0.3 seconds.
	/// </summary>
	public void SetShowTimeWarning()
	{
		fShowTimeFactor = 0.0f;
		fShowTimeDuration = 15.0f;
		bShowTimeWarning = true;
		MainBerserkShineSprite.enabled = true;
		MainBerserkShineSprite.alpha = 0.0f;
		TweenAlpha ta = TweenAlpha.Begin(MainBerserkShineSprite.gameObject, 0.3f, 1.0f);
		ta.method = UITweener.Method.Linear;
		ta.style = UITweener.Style.PingPong;
		
		MainShowTimeGageSprite.spriteName = "gauge_combo2";
		MainShowTimeShineSprite.enabled = true;
		MainShowTimeShineSprite.alpha = 0.0f;
		ta = TweenAlpha.Begin(MainShowTimeShineSprite.gameObject, 0.3f, 1.0f);
		ta.method = UITweener.Method.Linear;
		ta.style = UITweener.Style.PingPong;
	}
	
	public void DisableHeartShine()
	{
		MainHeartShineSprite.enabled = false;
	}
	
	/// <summary>
	/// Restores the normal gauge sprite and hides both shines. Zeroing the factor and duration also
	/// resets the drain for the next show time.
	/// </summary>
	public void DisableShowTimeWarning()
	{
		fShowTimeFactor = 0.0f;
		fShowTimeDuration = 0.0f;
		bShowTimeWarning = false;
		
		MainBerserkShineSprite.alpha = 0.0f;
		MainBerserkShineSprite.enabled = false;
		
		MainShowTimeGageSprite.spriteName = "gauge_combo";
		MainShowTimeShineSprite.alpha = 0.0f;
		MainShowTimeShineSprite.enabled = false;
	}
	
	public void SetDoor()
    {
        for (int n = 0; n < 6; n++)
            DoorLabel[n].text = (n + 1).ToString();
    }

	/// <summary>
	/// Guest logins get the click sound but no menu. SetMainGamePage also hides the pause sprite
	/// for guests.
	/// </summary>
	public void OnPauseClick()
	{
		GameObject guisound = GameObject.Find("GUISound");
		GUISound cs = guisound.GetComponent<GUISound> ();
		cs.PlayMainSceneGUIRockClickSound();
		
		if ( MainRootScript.bGuestLogin == false )
		{
			GUIManagerScript.OpenMainMenuPopup();
		}
	}
	
	public void OnPausePress()
	{
		Debug.Log("OnPausePress");
		MainPauseSprite.spriteName = MainGameTextureNameList.pause_b.ToString();
		MainPauseSprite.MakePixelPerfect();
		bPressButton = true;
	}
	public void OnPauseRelease()
	{
		Debug.Log("OnPauseRelease");
		MainPauseSprite.spriteName = MainGameTextureNameList.pause_on.ToString();
		MainPauseSprite.MakePixelPerfect();
		bPressButton = false;
	}
	
	/// <summary>
	/// bPressButton is set before the early returns, so a blocked press still counts as a held
	/// button for the click checks. Presses are blocked during a VayneBoss wave, a start rush, or
	/// when the house type is 1.
	/// </summary>
	public void OnLeftPress()
	{
		bPressButton = true;
		
		if ( bBossPress == true )
		{
			return;
		}

		if ( GameDataManagerScript.StartRushEnabled == 1 )
		{
			return;
		}
		
		if ( HouseMainScript.SetHouseType == 1 )
		{
			return;
		}
		
		if ( bKeyChange == true )
		{
			// With keys swapped, left sends false, which is the flag a right press sends normally.
			CameraScript.SetRotation(false, fSlowKeyDecreaseRate);
		}
		else
		{
			CameraScript.SetRotation(true, fSlowKeyDecreaseRate);
		}
	}
	
	/// <summary>
	/// Not gated like the press, so rotation always stops on release.
	/// </summary>
	public void OnLeftRelease()
	{
		bPressButton = false;
		CameraScript.bRot = false;
	}
	
	public void OnRightPress()
	{
		bPressButton = true;
		
		if ( bBossPress == true )
		{
			return;
		}
		
		if ( GameDataManagerScript.StartRushEnabled == 1 )
		{
			return;
		}

		if ( HouseMainScript.SetHouseType == 1 )
		{
			return;
		}
		
		if ( bKeyChange == true )
		{
			CameraScript.SetRotation(true, fSlowKeyDecreaseRate);
		}
		else
		{
			CameraScript.SetRotation(false, fSlowKeyDecreaseRate);
		}
	}

	public void OnRightRelease()
	{
		bPressButton = false;
		CameraScript.bRot = false;
	}
	
	/// <summary>
	/// Shows the pressed sprite and nudges it half a unit down and to the left.
	/// </summary>
	public void OnItemSlot1Press()
    {
		MainItemSlot1Sprite.spriteName = "hppower_b";
		MainItemSlot1Sprite.MakePixelPerfect();
		
		Vector3 vp = MainItemSlot1Sprite.transform.localPosition;
		vp.x = vp.x - 0.5f;
		vp.y = vp.y - 0.5f;
		MainItemSlot1Sprite.transform.localPosition = vp;
		bPressButton = true;
	}
	
	/// <summary>
	/// Slot 1 works only in StartGame. Slot 2 also accepts StartTutorialGame.
	/// </summary>
	public void OnItemSlot1Click()
    {
		if ( MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartGame )
			PlayerManagerScript.ItemSlot1Click();
	}
	
	public void OnItemSlot1Release()
    {
		MainItemSlot1Sprite.spriteName = "hppower_b";
		MainItemSlot1Sprite.MakePixelPerfect();

		bPressButton = false;
	}
	
	public void OnItemSlot2Press()
    {
		MainItemSlot2Sprite.spriteName = "bomb_b";
		MainItemSlot2Sprite.MakePixelPerfect();
		Vector3 vp = MainItemSlot2Sprite.transform.localPosition;
		MainItemSlot2Sprite.transform.localPosition = vp;
		bPressButton = true;
	}
	
	public void OnItemSlot2Click()
    {
		if ( MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartGame
			|| MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame )
			PlayerManagerScript.ItemSlot2Click();
    }
	
	/// <summary>
	/// Returns to the bomb_b_on sprite that SetSlotItemTexture shows for an available grenade.
	/// </summary>
	public void OnItemSlot2Release()
    {
		MainItemSlot2Sprite.spriteName = "bomb_b_on";
		MainItemSlot2Sprite.MakePixelPerfect();

		bPressButton = false;
    }

	public void OnStaminaChargeClick()
	{
	}
	
	/// <summary>
	/// Parks the wave banner back at x = -670 and deactivates it, so the next wave can slide it in
	/// again.
	/// </summary>
	public void OnWaveFinished()
	{
		MainGameWaveObject.transform.localPosition = new Vector3(-670.0f, 0.0f, 0.0f);
		MainGameWaveObject.SetActive(false);
    }
    
	/// <summary>
	/// Finish callback of the start center sprite's alpha tween. It reveals the back sprite, waits
	/// 1 second, then slides the start group to x = 1050 over 0.3 seconds and chains to
	/// OnStartFinished.
	/// </summary>
	public void OnStartMoving()
	{
        GameObject.Find("MainStartCenterBackSprite").GetComponent<UISprite>().enabled = true;
		GameObject.Find("MainStartCenterBackSprite").GetComponent<TweenAlpha>().enabled = true;
		
		TweenPosition tp = TweenPosition.Begin(MainGameStartObject, 0.3f, new Vector3(1050f, 0f, 0f));
        tp.delay = 1.0f;
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = "OnStartFinished";
	}
	/// <summary>
	/// Hides the start group and plays the same wave-banner slide-in as the later-wave branch, with
	/// a 0.1-second delay.
	/// </summary>
	public void OnStartFinished()
	{
        MainGameStartObject.SetActive(false);
		MainGameWaveObject.SetActive(true);
		MainGameWaveObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		MainWaveLabel.text = (ClientDataScript.CurrentLevel+1).ToString();
		
		TweenPosition tp = TweenPosition.Begin(MainGameWaveObject, 0.15f, new Vector3(-43.0f, 0.0f, 0.0f));
        tp.method = UITweener.Method.EaseOut;
        tp.delay = 0.1f;
	}

	/// <summary>
	/// Fades out in reverse order: sprite 2 with no delay, sprite 1 after 0.2 seconds and sprite 0
	/// after 0.4 seconds. Sprite 0, the last to finish, calls OnWarningFinished.
	/// </summary>
	public void OnWarningStarted()
	{
		for ( int i = 2; i >= 0; i-- )
		{
			TweenAlpha ta = TweenAlpha.Begin(MainWarningSprite[i].transform.gameObject, 0.2f, 0.0f);
			ta.method = UITweener.Method.EaseOut;
			ta.delay = (2-i)*0.2f;
			if ( i == 0 )
			{
				ta.eventReceiver = this.gameObject;
				ta.callWhenFinished = "OnWarningFinished";
			}
		}
	}
	public void OnWarningFinished()
	{
		nWarningCount = 0;
	}

	/// <summary>
	/// Logs each name before the lookup, so the last logged name identifies a lookup that then
	/// fails.
	/// </summary>
	UISprite GetSpriteObjectComponent(string ObjectName)
	{
        Debug.Log(ObjectName);
		GameObject gameObject = GameObject.Find(ObjectName);
		return gameObject.GetComponent<UISprite>();
	}

	UILabel GetLabelObjectComponent(string ObjectName)
	{
		GameObject gameObject = GameObject.Find(ObjectName);
		return gameObject.GetComponent<UILabel>();
	}
	
	/// <summary>
	/// Rebinds every HUD element by name, sets starting visibility and positions, rebuilds the
	/// target list, resets the wave and score counters, and finally calls Release. It is called
	/// each time the page is set up, not just once.
	/// </summary>
	public void SetMainGamePage()
	{
		MainGameTopLeftObject = GameObject.Find("MainGameTopLeftObject");

		DamagePoisonSprite = GetSpriteObjectComponent("DamagePoisonSprite");

		DamageWindowSprite = GetSpriteObjectComponent("DamageWindowSprite");
		DamageHitSprite = GetSpriteObjectComponent("DamageHitSprite");
		DamageWindowBackSprite = GetSpriteObjectComponent("DamageWindowBackSprite");
		DamageWindowBackSprite.enabled = false;
		
		for ( int i = 0; i < 3; i++ )
		{
			string strName = "MainWarningSprite" + i.ToString();
			MainWarningSprite[i] = GetSpriteObjectComponent(strName);
			MainWarningSprite[i].enabled = false;
		}
		
        // The HP and show-time gauges are bound before the item slots because UpdateCharacterState
        // writes their fill every frame.
        GameObject gameObject = GameObject.Find("MainHPSprite");
		MainHPSprite = gameObject.GetComponent<UISprite>();
        gameObject = GameObject.Find("MainShowTimeGageSprite");
		MainShowTimeGageSprite = gameObject.GetComponent<UISprite>();
        
		MainItemSlot1Sprite = GetSpriteObjectComponent("MainItemSlot1Sprite");
		MainItemSlot2Sprite = GetSpriteObjectComponent("MainItemSlot2Sprite");
		MainItemSlot2TargetSprite = GetSpriteObjectComponent("MainItemSlot2TargetSprite");
		MainItemSlot2TargetSprite.enabled = false;
		// Both item slots start hidden and without colliders. SetSlotItemTexture, called below,
		// shows the ones that are available.
		MainItemSlot1Sprite.enabled = false;
		MainItemSlot1Sprite.collider.enabled = false;
		MainItemSlot2Sprite.enabled = false;
		MainItemSlot2Sprite.collider.enabled = false;

		MainHPBGSprite = GetSpriteObjectComponent("MainHPBGSprite");
        MainPauseSprite = GetSpriteObjectComponent("MainPauseSprite");
		// Guests get no visible or clickable pause button.
		if ( MainRootScript.bGuestLogin )
		{
			MainPauseSprite.enabled = false;
			MainPauseSprite.collider.enabled = false;
		}

		MainKillSprite = GetSpriteObjectComponent("MainKillSprite");
		MainKillSprite.enabled = false;
		CurrentKillLabel = GetLabelObjectComponent("CurrentKillLabel");
		CurrentKillLabel.enabled = false;
		CurrentScoreLabel = GetLabelObjectComponent("CurrentScoreLabel");
		
		MainGameWaveObject = GameObject.Find("MainGameWaveObject");
		MainWaveSprite = GetSpriteObjectComponent("MainWaveSprite");
		MainWaveLabel = GetLabelObjectComponent("MainWaveLabel");
		// The wave banner starts off-screen at x = -670 and inactive. The start group waits at x =
		// -1050, and OnStartMoving slides it across to x = 1050.
		MainGameWaveObject.transform.localPosition = new Vector3(-670.0f, 0.0f, 0.0f);
		MainGameWaveObject.SetActive(false);
		bHideWave = false;
		
		MainWarningObject = GameObject.Find("MainWarningObject");
		
		MainGameStartObject = GameObject.Find("MainGameStartObject");
		MainStartCenterSprite = GetSpriteObjectComponent("MainStartCenterSprite");
		MainGameStartObject.transform.localPosition = new Vector3(-1050.0f, 0.0f, 0.0f);
		MainGameStartObject.SetActive(false);
        
		LeftCriticalSprite = GetSpriteObjectComponent("LeftCriticalSprite");
		LeftCriticalSprite.enabled = false;
		RightCriticalSprite = GetSpriteObjectComponent("RightCriticalSprite");
		RightCriticalSprite.enabled = false;
		CenterCriticalSprite = GetSpriteObjectComponent("CenterCriticalSprite");
		CenterCriticalSprite.enabled = false;
		
		MainBerserkShineSprite = GetSpriteObjectComponent("MainBerserkShineSprite");
		MainHeartShineSprite = GetSpriteObjectComponent("MainHeartShineSprite");
		MainShowTimeShineSprite = GetSpriteObjectComponent("MainShowTimeShineSprite");
		
		MainRushSprite = GetSpriteObjectComponent("MainRushSprite");
		MainShieldSprite = GetSpriteObjectComponent("MainShieldSprite");
		MainLeadSprite = GetSpriteObjectComponent("MainLeadSprite");
		MainRandomBoxSprite = GetSpriteObjectComponent("MainRandomBoxSprite");
		
		bHealthUse = false;
		bGrenadeUse = false;

		BossHPObject = GameObject.Find("BossHPObject");
		Debug.Log(BossHPObject);
		BossHPSprite = GetSpriteObjectComponent("BossHPSprite");
		// Found while still active because GameObject.Find cannot see inactive objects. Later code
		// toggles it only through this stored reference.
		BossHPObject.SetActive(false);

		int nListCount = ScoreTableScript.FriendUserTableList.Count;
		TargetRankObjectList.Clear();
		for ( int i = 0; i < nListCount; i++ )
		{
			TargetObjectData newTargetObjectData;
			newTargetObjectData = new TargetObjectData();
			// Copies the friend list in reverse, so index 0 holds the last entry. The list is
			// cleared first, so each call rebuilds TargetRankObjectList.
			newTargetObjectData.UserTable = ScoreTableScript.FriendUserTableList[nListCount-1-i];
			newTargetObjectData.RankOrder = ScoreTableScript.FriendUserTableList[nListCount-1-i].CurrentFriendRankOrder;
			TargetRankObjectList.Add(newTargetObjectData);
		}
		
		// Index 0 holds the last friend entry, and the +1 means that matching the high score is
		// not enough to pass it. For example, 5000 becomes 5001.
		if ( nListCount > 0 )
		{
			nNextTargetScore = TargetRankObjectList[0].UserTable.WeekHighScore+1;
		}

		SetSlotItemTexture();
		SetItemTexture();
		
		bPressButton = false;
		fStartGamer = 3.0f;
		fMainGameTimer = 0.0f;
		bFirstStart = false;
		fScoreUpdateDeltaTime = 0.0f;

		// Setting DrawCurrentScore to the current score keeps UpdateScoring from reformatting at
		// once. The label shows plain digits until the score next rises.
		DrawCurrentScore = ClientDataScript.CurrentScore;
		CurrentScoreLabel.text = ClientDataScript.CurrentScore.ToString();
     
		// Runs last so the sprites it hides and the fields it resets are already bound.
		Release();
	}
	
	public void OnTargetChange()
	{
	}

	/// <summary>
	/// Both slots are hidden first. Outside the tutorial, each is shown again only if it has not
	/// been used this game and the player owns at least one.
	/// </summary>
	public void SetSlotItemTexture()
	{
		MainItemSlot1Sprite.enabled = false;
		MainItemSlot1Sprite.collider.enabled = false;
		MainItemSlot2Sprite.enabled = false;
		MainItemSlot2Sprite.collider.enabled = false;

		if ( MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.TutorialScene )
		{
			if ( bHealthUse == false && itemDataScript.HealthQuantity > 0 )
			{
				MainItemSlot1Sprite.enabled = true;
				MainItemSlot1Sprite.collider.enabled = true;
				MainItemSlot1Sprite.spriteName = "hppower_b_on";
				MainItemSlot1Sprite.MakePixelPerfect();
			}
			if ( bGrenadeUse == false && itemDataScript.GrenadeQuantity > 0 )
			{
				MainItemSlot2Sprite.enabled = true;
				MainItemSlot2Sprite.collider.enabled = true;
				MainItemSlot2Sprite.spriteName = "bomb_b_on";
				MainItemSlot2Sprite.MakePixelPerfect();
			}
		}
	}
	
	/// <summary>
	/// All four start-item icons are dimmed to gray at half alpha. Rush, shield and lead turn full
	/// white when owned, while the random box icon stays dimmed here.
	/// </summary>
	public void SetItemTexture()
	{
		Color color = Color.gray;
		MainRushSprite.color = color;
		MainShieldSprite.color = color;
		MainLeadSprite.color = color;
		MainRandomBoxSprite.color = color;
		MainRushSprite.alpha = 0.5f;
		MainShieldSprite.alpha = 0.5f;
		MainLeadSprite.alpha = 0.5f;
		MainRandomBoxSprite.alpha = 0.5f;
		color = Color.white;
		if ( itemDataScript.StartRushQuantity > 0 )
		{
			MainRushSprite.color = color;
			MainRushSprite.alpha = 1.0f;
		}
		if ( itemDataScript.ShieldQuantity > 0 )
		{
			MainShieldSprite.color = color;
			MainShieldSprite.alpha = 1.0f;
		}
		if ( itemDataScript.LeadGameQuantity > 0 )
		{
			MainLeadSprite.color = color;
			MainLeadSprite.alpha = 1.0f;
		}
	}
	/// <summary>
	/// Returns true while a HUD button is held. Otherwise, releasing P opens the main menu for
	/// non-guests, and the method returns false.
	/// </summary>
	public bool SetMainGameClick()
	{
		if ( bPressButton )
		{
			return true;
		}            

		if ( Input.GetKeyUp(KeyCode.P) && MainRootScript.bGuestLogin == false )
		{
			GUISoundScript.PlayMainSceneGUIClickSound();
			GUIManagerScript.OpenMainMenuPopup();
		}
		
		return false;
	}
	
	/// <summary>
	/// Active only in StartTutorialGame. A Fire1 release that is not on a HUD button is forwarded
	/// to the tutorial as a click.
	/// </summary>
	public bool SetTutorialGameClick()
	{
		if ( MainRootScript.MainGameEventReason != MainRoot.MainGameEventChangeReason.StartTutorialGame )
		{
			return false;
		}
		
		if ( bPressButton )
		{
			return true;
		}            
		
		if (  Input.GetButtonUp ("Fire1") && bPressButton == false )
		{
			UITutorialScript.TutorialClickEvent();
		}
		
		return false;
	}

	public void TutorialHideUI(bool bDoor, bool bEnable)
	{
		if ( bDoor )
		{
			MainGameTopLeftObject.SetActive(bEnable);
		}
		else
		{
			MainGameTopLeftObject.SetActive(bEnable);
		}
	}
	
	/// <summary>
	/// Only bSlot and bGrenadeUse affect the result: it re-shows the grenade slot with its collider
	/// if the grenade is unused.
	/// </summary>
	public void TutorialButtonEnable(bool bEnable, bool bActive, bool bSlot)
	{
		if ( bSlot == true )
		{
			if ( bGrenadeUse == false )
			{
				MainItemSlot2Sprite.enabled = true;
				MainItemSlot2Sprite.collider.enabled = true;
				MainItemSlot2Sprite.spriteName = "bomb_b_on";
			}
		}
	}
	
	/// <summary>
	/// The null checks let this run after DestroyMainGamePage has cleared the slot sprites.
	/// </summary>
	public void MainGameButtonEnable(bool bEnable, bool bSlot)
	{
		if ( bSlot == true )
		{
			if ( MainItemSlot1Sprite != null )
			{
				MainItemSlot1Sprite.enabled = bEnable;
				MainItemSlot1Sprite.collider.enabled = bEnable;
			}
			if ( MainItemSlot2Sprite != null )
			{
				MainItemSlot2Sprite.enabled = bEnable;
				MainItemSlot2Sprite.collider.enabled = bEnable;
			}
		}
	}
	
	/// <summary>
	/// Type 1 toggles the grenade slot highlight and its alpha tween. Type 2 toggles the door
	/// highlight with its alpha and scale tweens, and type 0 changes nothing.
	/// </summary>
	public void MainGameTargetEnable(int nType, bool bEnable)
	{
		if ( nType == 0 )
		{
		}
		else if ( nType == 1 )
		{
			MainItemSlot2TargetSprite.enabled = bEnable;
			TweenAlpha ta1 = MainItemSlot2TargetSprite.GetComponent<TweenAlpha>();
			ta1.enabled = bEnable;
		}
		else if ( nType == 2 )
		{
			MainDoorTargetSprite.enabled = bEnable;
			TweenAlpha ta1 = MainDoorTargetSprite.GetComponent<TweenAlpha>();
			ta1.enabled = bEnable;
			
			TweenScale ts3 = MainDoorTargetSprite.GetComponent<TweenScale>();
			ts3.enabled = bEnable;
		}
	}
	
	/// <summary>
	/// Position -1 is left, 0 is center, and any other value is right; nothing happens in the
	/// tutorial. The popup doubles its current scale, shrinks back to 1 over 0.2 seconds, then its
	/// callback lifts it to y = 300. The integer Random.Range excludes its upper bound, so tilt and
	/// jitter fall from -10 to 9.
	/// </summary>
	public void CriticalEnable(int nPos)
	{
		if ( MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.TutorialScene )
		{
			if ( nPos == -1 )
			{
				fLeftCriticalTime = 2.0f;
				LeftCriticalSprite.enabled = true;
				Vector3 vs = LeftCriticalSprite.transform.localScale;
				vs.x *= 2.0f;
				vs.y *= 2.0f;
				LeftCriticalSprite.transform.localScale = vs;
				TweenScale ts = TweenScale.Begin(LeftCriticalSprite.gameObject, 0.2f, Vector3.one);
				ts.method = UITweener.Method.EaseOut;
				ts.eventReceiver = gameObject;
				ts.callWhenFinished  = "OnLeftCriticalScaleEnd";
				
				Vector3 vr = new Vector3(0.0f, 0.0f, (int)(UnityEngine.Random.Range(-10, 10)));
				LeftCriticalSprite.transform.localRotation = Quaternion.Euler(vr);
				Vector3 vp = LeftCriticalSprite.transform.localPosition;
				vp.x = -230.0f;
				vp.y = 60.0f;
				vp.x += UnityEngine.Random.Range(-10, 10);
				vp.y += UnityEngine.Random.Range(-10, 10);
				LeftCriticalSprite.transform.localPosition = vp;
			}
			else if ( nPos == 0 )
			{
				fCenterCriticalTime = 2.0f;
				CenterCriticalSprite.enabled = true;
				Vector3 vs = CenterCriticalSprite.transform.localScale;
				vs.x *= 2.0f;
				vs.y *= 2.0f;
				CenterCriticalSprite.transform.localScale = vs;
				TweenScale ts = TweenScale.Begin(CenterCriticalSprite.gameObject, 0.2f, Vector3.one);
				ts.method = UITweener.Method.EaseOut;
				ts.eventReceiver = gameObject;
				ts.callWhenFinished  = "OnCenterCriticalScaleEnd";
				
				Vector3 vr = new Vector3(0.0f, 0.0f, (int)(UnityEngine.Random.Range(-10, 10)));
				CenterCriticalSprite.transform.localRotation = Quaternion.Euler(vr);
				Vector3 vp = CenterCriticalSprite.transform.localPosition;
				vp.x = 0.0f;
				vp.y = 60.0f;
				vp.x += UnityEngine.Random.Range(-10, 10);
				vp.y += UnityEngine.Random.Range(-10, 10);
				CenterCriticalSprite.transform.localPosition = vp;
			}
			else
			{
				fRightCriticalTime = 2.0f;
				RightCriticalSprite.enabled = true;
				Vector3 vs = RightCriticalSprite.transform.localScale;
				vs.x *= 2.0f;
				vs.y *= 2.0f;
				RightCriticalSprite.transform.localScale = vs;
				TweenScale ts = TweenScale.Begin(RightCriticalSprite.gameObject, 0.2f, Vector3.one);
				ts.method = UITweener.Method.EaseOut;
				ts.eventReceiver = gameObject;
				ts.callWhenFinished  = "OnRightCriticalScaleEnd";
				
				Vector3 vr = new Vector3(0.0f, 0.0f, (int)(UnityEngine.Random.Range(-10, 10)));
				RightCriticalSprite.transform.localRotation = Quaternion.Euler(vr);
				Vector3 vp = RightCriticalSprite.transform.localPosition;
				vp.x = 230.0f;
				vp.y = 60.0f;
				vp.x += UnityEngine.Random.Range(-10, 10);
				vp.y += UnityEngine.Random.Range(-10, 10);
				RightCriticalSprite.transform.localPosition = vp;
			}
		}
	}
	
	/// <summary>
	/// Runs only if the popup is still shown, then moves it up to y = 300 over 0.15 seconds.
	/// UpdateCritical hides it when its 2 seconds are up.
	/// </summary>
	public void OnLeftCriticalScaleEnd()
	{
		if ( LeftCriticalSprite.enabled == true )
		{
			Vector3 vp = LeftCriticalSprite.transform.localPosition;
			vp.y = 300.0f;
			TweenScale ts = TweenScale.Begin(LeftCriticalSprite.gameObject, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));
			TweenPosition ts2 = TweenPosition.Begin(LeftCriticalSprite.gameObject, 0.15f, vp);
			ts2.method = UITweener.Method.EaseInOut;
		}
	}
	public void OnRightCriticalScaleEnd()
	{
		if ( RightCriticalSprite.enabled == true )
		{
			Vector3 vp = RightCriticalSprite.transform.localPosition;
			vp.y = 300.0f;
			TweenScale ts = TweenScale.Begin(RightCriticalSprite.gameObject, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));
			TweenPosition ts2 = TweenPosition.Begin(RightCriticalSprite.gameObject, 0.15f, vp);
			ts2.method = UITweener.Method.EaseInOut;
		}
	}
	public void OnCenterCriticalScaleEnd()
	{
		if ( CenterCriticalSprite.enabled == true )
		{
			Vector3 vp = CenterCriticalSprite.transform.localPosition;
			vp.y = 300.0f;
			TweenScale ts = TweenScale.Begin(CenterCriticalSprite.gameObject, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));
			TweenPosition ts2 = TweenPosition.Begin(CenterCriticalSprite.gameObject, 0.15f, vp);
			ts2.method = UITweener.Method.EaseInOut;
		}
	}
	
	/// <summary>
	/// Shows the tutorial or main-game kill count for 2 seconds. The icon pops from 1.5 to 1 over
	/// 0.15 seconds. The label's pulse tween is created on the first call and re-enabled on later
	/// calls after UpdateKillCount disabled it.
	/// </summary>
	public void KillCountEnable()
	{
		fKillCountTime = 2.0f;
		MainKillSprite.enabled = true;
		if ( MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene )
			CurrentKillLabel.text = ClientDataScript.TutorialMonsterDeadCount.ToString();
		else
			CurrentKillLabel.text = ClientDataScript.MonsterDeadCount.ToString();
		Vector3 vs = Vector3.one;
		vs.x *= 1.5f;
		vs.y *= 1.5f;
		MainKillSprite.transform.localScale = vs;
		TweenScale ts = TweenScale.Begin(MainKillSprite.gameObject, 0.15f, Vector3.one);
		ts.method = UITweener.Method.EaseOut;
		CurrentKillLabel.enabled = true;
		TweenScale ts2 = CurrentKillLabel.GetComponent<TweenScale>();
		if ( ts2 == null )
		{
			ts2 = TweenScale.Begin(CurrentKillLabel.gameObject, 0.5f, new Vector3(1.2f, 1.2f, 1.0f));
			ts2.style = UITweener.Style.PingPong;
			ts2.method = UITweener.Method.EaseInOut;
		}
		else if ( ts2.enabled == false )
		{
			ts2.enabled = true;
		}
	}
	
	/// <summary>
	/// nHouseNumber is 1-based. The loops reset that door's dynamite UI only when at least one
	/// open-house entry has both dynamite flags set.
	/// </summary>
	public void DisableDynamite(int nHouseNumber)
	{
		for ( int i = 1; i < 7; i++ )
		{
			foreach ( OpenHouseData ohdata in HouseMainScript.OpenHouseDataList )
			{
				if ( ohdata.bUICreatedDynamite && ohdata.bStartMessageDynamite && i == nHouseNumber )
				{
                    DoorLabel[i-1].enabled = true;
                    DoorBombSprite[i-1].enabled = false;
                    DoorBombGaugeSprite[i-1].fillAmount = 0.0f;
					DoorBombGaugeSprite[i-1].enabled = false;
					fDynamiteDelayTime[i-1] = 0.0f;
					nDynamiteDrawTexture[i-1] = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Same matching as DisableDynamite, using the missile flags. It hides the fire sprite and
	/// stops its alpha tween.
	/// </summary>
	public void DisableFire(int nHouseNumber)
	{
		for ( int i = 1; i < 7; i++ )
		{
			foreach ( OpenHouseData ohdata in HouseMainScript.OpenHouseDataList )
			{
				if ( ohdata.bUICreatedMissile && ohdata.bStartMessageMissile && i == nHouseNumber )
				{
                    DoorFireSprite[i-1].enabled = false;
                    DoorFireSprite[i-1].alpha = 0.0f;

					TweenAlpha ta = DoorFireSprite[i-1].GetComponent<TweenAlpha>();
					if ( ta.enabled == true )
					{
						ta.enabled = false;
					}
				}
			}
		}
	}

	public void BossHPEnable(bool bEnable)
	{
		BossHPObject.SetActive(bEnable);
	}
	
	/// <summary>
	/// fillValue is the bar fraction. StartWait sets it to 1 for a full bar.
	/// </summary>
	public void BossHPUpdate(float fillValue)
	{
		BossHPSprite.fillAmount = fillValue;
	}
	
	/// <summary>
	/// Writes the score and show-time gauge directly, bypassing UpdateScoring's rise-only rule, so
	/// a lower score is shown. The label gets plain digits with no commas.
	/// </summary>
	public void TutorialFailedUpdate()
	{
		DrawCurrentScore = ClientDataScript.CurrentScore;
		CurrentScoreLabel.text = DrawCurrentScore.ToString();

		int nMaxShowTimeScore = GameDataManagerScript.GetCurrentShowTimeScore();
		int nCurrentShowTimeScore = ClientDataScript.CurrentShowTimeScore;
		float fFactor = (float)nCurrentShowTimeScore/nMaxShowTimeScore;
		MainShowTimeGageSprite.fillAmount = fFactor;
	}
}
