/*
 * Runs the in-game tutorial as a state machine keyed on enTutorialEvent, showing a fading text
 * popup for each step. Each frame, Update calls SetTutorialEvent. That method does a state's
 * one-time setup on the first frame enPrevTutorialEvent differs from it: spawning tutorial
 * monsters, saving scores and starting the popup. The popup opens and closes through a chain of
 * NGUI tween callbacks into OnTweenEnd, stepped by ntest. When the close finishes, OnTweenEnd
 * calls SetNextTutorialEvent to pick the following state. Success states instead slide a banner in
 * and out, and its last tween calls SetNextTutorialEvent directly. SetTutorialPage looks up the
 * popup widgets the other methods use, so it has to run before any state past TutorialNone is set.
 */
using UnityEngine;

public class UITutorial : MonoBehaviour {

	MainRoot MainRootScript;
	SqlTableEditor SqlTableScript;
	GameDataManager DataManagerScript;
	GameGUIManager GUIManagerScript;
	ClientUserDataScript ClientDataScript;
	CameraAroundRotate CameraScript;
	UIMainGame UIMainGameScript;
	ProbHouseMain HouseMainScript;
	MobManager mobManagerScript;
	PlayerManager PlayerScript;
	GameItemDataScript itemDataScript;

	/// <summary>
	/// Current step; public so other components can move it, for example from TutorialMonsterKill,
	/// which SetNextTutorialEvent never leaves.
	/// </summary>
	public TutorialEvent enTutorialEvent = TutorialEvent.TutorialNone;
	/// <summary>
	/// Last step whose setup SetTutorialEvent has run. Copying the current step here makes each
	/// setup block fire once; setting both to the same value skips a setup entirely.
	/// </summary>
	public TutorialEvent enPrevTutorialEvent = TutorialEvent.TutorialNone;
	/// <summary>
	/// Which attack stage the player is in, kept across the Failed states so SetNextTutorialEvent
	/// knows which scores to restore and which door state to return to.
	/// </summary>
	TutorialEvent enAttackTutorialEvent = TutorialEvent.TutorialNone;
	ClickEvent enClickEvent = ClickEvent.None;

	/// <summary>
	/// Popup widgets found by name in SetTutorialPage. All three slots are filled, but the fade and
	/// fill code only uses slots 0 and 1.
	/// </summary>
	UISprite[] TutorialBackSprite = new UISprite[3];
	UILabel[] TutorialBigLabel = new UILabel[3];
	UILabel[] TutorialSmallLabel = new UILabel[3];
	GameObject TutorialPopupObject;
	GameObject TutorialTopObject;
	GameObject TutorialCenterObject;
	GameObject TutorialBottomObject;
	GameObject TutorialTargetObject;
	GameObject TutorialTargetObject2;
	UISprite TutorialSuccessSprite;
	UISprite TutorialTargetSprite;
	UISprite TutorialSkipSprite;

	/// <summary>
	/// True while the popup is opening or open. Update counts fClickSkip down only while it is set,
	/// and OnTweenEnd reads it to step ntest up (opening) or down (closing).
	/// </summary>
	bool bOpenWindow=false;
	/// <summary>
	/// While set, Update copies each back sprite's alpha into its fillAmount, so the panels wipe in
	/// and out as they fade.
	/// </summary>
	bool bUpdateSprite=false;
	bool bUpdateString=false;
	/// <summary>
	/// Set once the open sequence has finished; TutorialClickEvent only closes the popup then, and
	/// OnTweenEnd case 2 skips the label fade while it is set.
	/// </summary>
	bool bEnableSkip=false;
	/// <summary>
	/// Set when the closing chain has stepped ntest back to 0, so the next OnTweenEnd callback
	/// advances the state instead of tweening.
	/// </summary>
	bool bTweenEnd=false;
	bool bEnableSprite=false;

	/// <summary>
	/// Step index of the open/close tween chain: 0 is back sprite 0, 1 is back sprite 1, 2 is the
	/// small labels. OnTweenEnd keeps it in 0..2.
	/// </summary>
	public int ntest=0;
	/// <summary>
	/// Raised by a success state's setup and consumed on the same Update, which starts the success
	/// banner slide.
	/// </summary>
	bool bSuccess=false;

	bool bTutorialMonsterKillDraw=false;
	bool bTutorialDynamiteDraw=false;
	public bool bMoving = false;

	/// <summary>
	/// Scores saved when an attack stage's door state starts, written back to ClientDataScript when
	/// that stage fails.
	/// </summary>
	int PrevCurrentScore=0;
	int PrevShowTimeCurrentScore=0;

	/// <summary>
	/// Seconds of open-popup time before clicks count. Once it reaches 0, TutorialClickEvent clamps
	/// it there, and nothing in this class raises it again.
	/// </summary>
	float fClickSkip = 0.5f;

	/// <summary>
	/// Failure-timer flag and time. The TutorialSkillUse transition arms them with 5 seconds; every
	/// other transition clears both.
	/// </summary>
	bool bFailedCheck = false;
	float fFailedCheckTime = 5.0f;
	float fSuccessDelay = 0.0f;
	bool bTargetUpdate = false;
	/// <summary>
	/// House indexes the two target markers follow; UpdateCurrentTarget turns them into screen x
	/// positions.
	/// </summary>
	public int TargetHouse = 0;
	public int TargetHouse2 = 0;

	/// <summary>
	/// Countdown for the NPC step. When it runs out without a failure, the step counts as passed.
	/// </summary>
	float fNPCDelayTime = 0.0f;

	/// <summary>
	/// Caches components from named scene objects. GameObject.Find returns null for a missing or
	/// inactive object, so a missing one makes the GetComponent call throw here.
	/// </summary>
	void Start () {
		GameObject NewObj;

		NewObj = GameObject.Find ("MainRoot");

		MainRootScript = NewObj.GetComponent <MainRoot> ();
		CameraScript = NewObj.GetComponent<CameraAroundRotate>();
		SqlTableScript = NewObj.GetComponent <SqlTableEditor> ();

		NewObj= GameObject.Find ("BWDGUIManager");
		GUIManagerScript = NewObj.GetComponent <GameGUIManager> ();

		NewObj= GameObject.Find ("GameDataManager");
		DataManagerScript = NewObj.GetComponent <GameDataManager> ();

		NewObj= GameObject.Find ("ClientUserData");
		ClientDataScript = NewObj.GetComponent <ClientUserDataScript> ();

		NewObj = GameObject.Find ("MainGameGUI");
		UIMainGameScript = NewObj.GetComponent<UIMainGame> ();

		NewObj =  GameObject.Find ("GameItemDataSettings");
		itemDataScript = NewObj.GetComponent<GameItemDataScript> ();

		NewObj = GameObject.Find ("HouseAnimation");
		HouseMainScript = NewObj.GetComponent<ProbHouseMain> ();

		NewObj = GameObject.Find ("Monster");
		mobManagerScript = NewObj.GetComponent<MobManager> ();

		NewObj = GameObject.Find ("Player");
		PlayerScript = NewObj.GetComponent<PlayerManager> ();

		// Subscribes to scene changes; DestroyTutorialPage removes this same handler.
		MainRootScript.ActiveSceneEventChanged += new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);
	}

	/// <summary>
	/// Pauses the popup's alpha tweens by disabling them when the menu scene comes up, and
	/// re-enables them on return to the tutorial scene. A disabled tween stops advancing, so the
	/// fade chain resumes where it stopped.
	/// </summary>
	void Instance_ActiveSceneEventChanged(object sender, MainRoot.SceneEventChangeReason reason)
	{
		switch(reason)
		{
		case MainRoot.SceneEventChangeReason.TutorialScene:
			if(TutorialPopupObject != null)
			{
				TweenAlpha[] TweenList = TutorialPopupObject.GetComponentsInChildren<TweenAlpha>();
				if(TweenList != null)
				{
					for(int i=0; i<TweenList.Length; i++)
					{
						TweenList[i].enabled = true;
					}
				}
			}
			
			break;
		case MainRoot.SceneEventChangeReason.MenuScene:
			if(TutorialPopupObject != null)
			{
				TweenAlpha[] TweenList = TutorialPopupObject.GetComponentsInChildren<TweenAlpha>();
				if(TweenList != null)
				{
					for(int i=0; i<TweenList.Length; i++)
					{
						TweenList[i].enabled = false;
					}
				}
			}
			
			break;
		}
	}

	/// <summary>
	/// Resets the tutorial's monster death counter; called both when the page is built and when it
	/// is torn down.
	/// </summary>
	public void Release()
	{
		ClientDataScript.TutorialMonsterDeadCount = 0;
	}

	/// <summary>
	/// Leaves the tutorial and returns to the main select scene. The reward flag is raised from 0
	/// to 1 only, so a larger value is left as is.
	/// </summary>
	public void DestroyTutorialPage()
	{
		Release ();

		GUIManagerScript.StartRankType = 0;

		if (ClientDataScript.TutorialReward == 0) {
			ClientDataScript.TutorialReward =1;
		}

		MainRootScript.PlayGUIBGM();

		GameObject NewObj = GameObject.Find ("Player");
		PlayerManager PlayerScript = NewObj.GetComponent<PlayerManager> ();
		PlayerScript.DestoryCharacter ();

		// Removing a new delegate works because delegates with the same target and method compare
		// equal, so this drops the handler added in Start.
		MainRootScript.ActiveSceneEventChanged -= new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);
		MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);
		MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MainSelectScene);
	}

	/// <summary>
	/// Does nothing outside the tutorial scene. The order matters: SetTutorialEvent runs before the
	/// bSuccess and bUpdateString checks, so flags it raises take effect in the same frame.
	/// </summary>
	void Update () {
		if (MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.TutorialScene)
			return;

		// After 5 seconds of smoothed frame time in the final state, the popup is destroyed; this
		// check repeats on every later frame while the state remains TutorialSuccess.
		if (enTutorialEvent == TutorialEvent.TutorialSuccess) {
			fSuccessDelay += Time.smoothDeltaTime;
			if(fSuccessDelay >= 5.0f)
				GUIManagerScript.OnDestroyTutorialPopup();
		}
		SetTutorialEvent();

		if (bSuccess) {
			bSuccess =false;
			EnableSuccessSprite();
		}
		if (bUpdateString) {
			UpdateTutorialString();
		}
		if ( bUpdateSprite) {
			for(int i=0; i< 2; i++){
				if(TutorialBackSprite[i] != null)
					TutorialBackSprite[i].fillAmount = TutorialBackSprite[i].alpha;
			}
		}
		if (bOpenWindow) {
			fClickSkip -= Time.smoothDeltaTime;
		}

		// 튜토리얼 히어로 공격
		if (enTutorialEvent == TutorialEvent.TutorialMonsterKill) {
			if(bTutorialMonsterKillDraw) {
				// Waits until the camera has scrolled right to x 39.5 before swapping the
				// move-button hint for the two house markers and starting marker tracking.
				if(CameraScript.x >= 39.5) {
					bMoving = true;
					UIMainGameScript.MainGameTargetEnable(0, false);

					TutorialTargetObject.SetActive(true);
					TutorialTargetObject2.SetActive(true);
					bTargetUpdate = true;

					bTutorialMonsterKillDraw = false;
				}
			}
		}

		// Shows the single marker once and calls OnRightRelease, which ends any held right-move
		// input before the player clears the bomb.
		if (enTutorialEvent == TutorialEvent.TutorialDynamite) {
			if(bTutorialDynamiteDraw) {

				TutorialTargetObject.SetActive(true);
				UIMainGameScript.OnRightRelease();
				bTargetUpdate = true;
				bTutorialDynamiteDraw = false;
			}
		}

		if (enTutorialEvent == TutorialEvent.TutorialNPC) {
			// Counts down the 3 seconds set when entering TutorialNPC; reaching zero means the
			// player did not attack the person, so the step succeeds.
			if(fNPCDelayTime > 0.0f) {
				fNPCDelayTime -= Time.smoothDeltaTime;
				if(fNPCDelayTime <= 0.0f) {
					enTutorialEvent = TutorialEvent.TutorialNPCSuccess;
				}
			}
		}

		if(bTargetUpdate) {
			UpdateCurrentTarget();
		}
	}

	/// <summary>
	/// Keeps each active marker over its house as the camera scrolls. The x position is 20 + 240
	/// per house, minus 12 per camera unit. For example, with TargetHouse 5 and camera x 39.5, the
	/// marker sits at 20 + 1200 - 474 = 746.
	/// </summary>
	public void UpdateCurrentTarget()
	{
		float fPos=0.0f;
		Vector3 vecScale;

		if (TutorialTargetObject.activeSelf == true) {
			fPos = 20.0f + 240.0f * TargetHouse - (CameraScript.x * 12.0f);
			vecScale = TutorialTargetObject.transform.localPosition;
			vecScale.x = fPos;
			TutorialTargetObject.transform.localPosition = vecScale;
		}
		if (TutorialTargetObject2.activeSelf == true) {
			fPos = 20.0f + 240.0f * TargetHouse2 - (CameraScript.x * 12.0f);
			vecScale = TutorialTargetObject2.transform.localPosition;
			vecScale.x = fPos;
			TutorialTargetObject2.transform.localPosition = vecScale;
		}
	}

	/// <summary>
	/// Returns null when no active object has this name; callers in SetTutorialPage dereference the
	/// result without a check.
	/// </summary>
	UISprite GetSpriteObjectComponent(string ObjectName)
	{
		GameObject NewObj = GameObject.Find(ObjectName);
		if(NewObj == null)
			return null;
		
		return NewObj.GetComponent<UISprite>();
	}

	UILabel GetLabelObjectComponent(string ObjectName)
	{
		GameObject NewObj = GameObject.Find(ObjectName);
		if(NewObj == null)
			return null;
		return NewObj.GetComponent<UILabel>();
	}

	/// <summary>
	/// Acts on the pending click action and returns true when one was handled. Next resets the main
	/// game event. ReturnShop destroys the player and goes to the select scene. ReturnStage returns
	/// true without doing anything; None returns false.
	/// </summary>
	bool ClickEventUpdate()
	{
		switch(enClickEvent) {
		case ClickEvent.Next:
			MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);
			return true;
		case ClickEvent.ReturnShop:
			GameObject NewObj = GameObject.Find("Player");
			PlayerManager PlayerScript = NewObj.GetComponent<PlayerManager> ();
			PlayerScript.DestoryCharacter ();
			
			MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);
			MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MainSelectScene);
			return true;
		case ClickEvent.ReturnStage:
			return true;
		}
		return false;
	}

	/// <summary>
	/// Runs each state's setup once, using the enPrevTutorialEvent guard. Failure states set the
	/// current step to an earlier door state, and that door's setup runs again because the saved
	/// step is still the failure state.
	/// </summary>
	void SetTutorialEvent()
	{
		switch(enTutorialEvent)
		{
		case TutorialEvent.TutorialNone:
			break;

		case TutorialEvent.TutorialStart:
			if( enPrevTutorialEvent != enTutorialEvent) {
				EnableTutorialSprite();

				bOpenWindow = true;
				enPrevTutorialEvent = enTutorialEvent;

				// MainGameBottonObject 숨기기
				GameObject NewObj = GameObject.Find("MainGameBottonObject");
				NewObj.SetActive(false);

				UIMainGameScript.TutorialHideUI(true, false);
				UIMainGameScript.TutorialHideUI(false, false);
				UIMainGameScript.TutorialButtonEnable(false, false, false);
			}
			break;

		case TutorialEvent.TutorialDoor:
			if(enPrevTutorialEvent != enTutorialEvent) {
				EnableTutorialSprite();
				UIMainGameScript.TutorialHideUI(true, true);
				UIMainGameScript.MainGameTargetEnable(2, true);
				UIMainGameScript.TutorialButtonEnable(true, false, false);

				bOpenWindow = true;
				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialNPCDoor:
			if(enPrevTutorialEvent != enTutorialEvent) {
				EnableTutorialSprite();

				// The door states that spawn monsters call CreateTutorialMonster with 0 to 4. The
				// RushMode door calls CreateShowTimeMonster instead.
				PlayerScript.TutorialCreateCharacter(true);

				bOpenWindow = true;

				HouseMainScript.CreateTutorialMonster(4);
				
				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialNPCSuccess:
			if (enPrevTutorialEvent != enTutorialEvent) {
				bSuccess = true;
				bOpenWindow = true;
				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialOpenDoor:
			if(enPrevTutorialEvent != enTutorialEvent) {
				EnableTutorialSprite();

				PlayerScript.TutorialCreateCharacter(true);

				bOpenWindow = true;
				// Scores are saved before monsters spawn, so a failure can undo points earned in
				// this attempt.
				PrevCurrentScore = ClientDataScript.CurrentScore;
				PrevShowTimeCurrentScore = ClientDataScript.CurrentShowTimeScore;

				HouseMainScript.CreateTutorialMonster(0);
				// Defers the marker display to Update, which waits for the camera to reach the
				// target area.
				bTutorialMonsterKillDraw = true;
				
				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialMoveButton:
			if(enPrevTutorialEvent != enTutorialEvent) {
				EnableTutorialSprite();
				UIMainGameScript.MainGameTargetEnable(0, true);

				bOpenWindow = true;
				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialFailed:
		case TutorialEvent.TutorialNPCFailed:
			if(enPrevTutorialEvent != enTutorialEvent) {
				// Hides both markers so they are not left over the houses when the failure popup
				// opens.
				TutorialTargetObject.SetActive(false);
				TutorialTargetObject2.SetActive(false);

				EnableTutorialSprite();

				bOpenWindow = true;
				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialMonsterKillSuccess:
			if(enPrevTutorialEvent != enTutorialEvent) {
				bSuccess = true;
				TutorialTargetObject.SetActive(false);
				TutorialTargetObject2.SetActive(false);
				bOpenWindow = true;
				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialAllOpenDoor:
			if(enPrevTutorialEvent != enTutorialEvent) {
				PrevCurrentScore = ClientDataScript.CurrentScore;
				PrevShowTimeCurrentScore = ClientDataScript.CurrentShowTimeScore;
				PlayerScript.TutorialCreateCharacter(true);
				EnableTutorialSprite();

				bOpenWindow = true;

				HouseMainScript.CreateTutorialMonster(1);

				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialManyMonsterKillSuccess:
			if (enPrevTutorialEvent != enTutorialEvent) {
				bSuccess = true;
				bOpenWindow = true;
				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialDynamiteDoor:
			if(enPrevTutorialEvent != enTutorialEvent) {
				PrevCurrentScore = ClientDataScript.CurrentScore;
				PrevShowTimeCurrentScore = ClientDataScript.CurrentShowTimeScore;
				EnableTutorialSprite();
				
				bOpenWindow = true;
				// Update picks this up on the same frame and shows the bomb marker.
				bTutorialDynamiteDraw = true;
				HouseMainScript.CreateTutorialMonster(2);

				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialDynamiteSuccess:
			if(enPrevTutorialEvent != enTutorialEvent) {
				bSuccess = true;
				bOpenWindow = true;
				TutorialTargetObject.SetActive(false);
				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialFireballDoor:
			if(enPrevTutorialEvent != enTutorialEvent) {
				PrevCurrentScore = ClientDataScript.CurrentScore;
				PrevShowTimeCurrentScore = ClientDataScript.CurrentShowTimeScore;

				EnableTutorialSprite();
				PlayerScript.TutorialCreateCharacter(true);

				bOpenWindow = true;

				HouseMainScript.CreateTutorialMonster(3);

				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialFireballSuccess:
			if(enPrevTutorialEvent != enTutorialEvent) {
				bSuccess = true;
				bOpenWindow = true;
				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialExplain:
			if(enPrevTutorialEvent != enTutorialEvent) {
				EnableTutorialSprite();
				bOpenWindow = true;
				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialRushModeDoor:
			if (enPrevTutorialEvent != enTutorialEvent) {
				bOpenWindow = true;

				// Starts show-time directly, without EnableTutorialSprite, so no popup opens here
				// and OnTweenEnd does not advance from this state.
				HouseMainScript.CreateShowTimeMonster();
				DataManagerScript.SetShowTime();

				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialRushModeWait:
			if(enPrevTutorialEvent != enTutorialEvent) {
				EnableTutorialSprite();
				UIMainGameScript.TutorialButtonEnable(true, false, true);

				bOpenWindow = true;

				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialRushModeSuccess:
			if (enPrevTutorialEvent != enTutorialEvent) {
				bSuccess = true;
				bOpenWindow = true;
				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialSkillUse:
			if(enPrevTutorialEvent != enTutorialEvent) {
				EnableTutorialSprite();
				bOpenWindow = true;
				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialSkillUsed:
			if(enPrevTutorialEvent != enTutorialEvent) {
				EnableTutorialSprite();
				bOpenWindow = true;
				enPrevTutorialEvent = enTutorialEvent;
				// Disarms the failure timer that the TutorialSkillUse transition started.
				bFailedCheck = false;
			}
			break;

		case TutorialEvent.TutorialSkillUsedMonsterKillSuccess:
			if(enPrevTutorialEvent != enTutorialEvent) {
				EnableTutorialSprite();
				bOpenWindow = true;
				enPrevTutorialEvent = enTutorialEvent;
			}
			break;

		case TutorialEvent.TutorialSuccess:
			if(enPrevTutorialEvent != enTutorialEvent) {
				EnableTutorialSprite();

				enPrevTutorialEvent = enTutorialEvent;
			}
			break;
		}
	}	


	/// <summary>
	/// Chooses the step after the current one; OnTweenEnd calls it when a popup closes and
	/// OnSuccessEnd calls it after the banner leaves. States that start an attack stage also record
	/// it in enAttackTutorialEvent, for use on failure.
	/// </summary>
	void SetNextTutorialEvent()
	{
		switch(enTutorialEvent)
		{
		case TutorialEvent.TutorialStart:
			enTutorialEvent = TutorialEvent.TutorialDoor;
			break;
			
		case TutorialEvent.TutorialDoor:
			UIMainGameScript.MainGameTargetEnable(2, false);
			enTutorialEvent = TutorialEvent.TutorialOpenDoor;
			break;

		case TutorialEvent.TutorialOpenDoor:
			enTutorialEvent = TutorialEvent.TutorialMoveButton;
			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;

		case TutorialEvent.TutorialMoveButton:
			// Unlike the other steps, this sets both the current and the saved step to
			// TutorialMonsterKill, so SetTutorialEvent runs no setup. Update's camera check then
			// takes over.
			UIMainGameScript.TutorialButtonEnable(true, true, false);
			enTutorialEvent = TutorialEvent.TutorialMonsterKill;
			enPrevTutorialEvent = enTutorialEvent;
			enAttackTutorialEvent = enTutorialEvent;
			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;

		// Rolls back to the start of the failed stage. The death counter is reset to the value
		// that stage began with: 0 for the first kill stage, 2 for the many-zombie stage, 8 for
		// fireball and rush mode. The dynamite stage leaves the counter unchanged. The NPC check
		// is a separate if, so it applies whatever the chain above did.
		case TutorialEvent.TutorialFailed:
		case TutorialEvent.TutorialNPCFailed:
			if(enAttackTutorialEvent == TutorialEvent.TutorialMonsterKill) {
				ClientDataScript.TutorialMonsterDeadCount = 0;
				ClientDataScript.CurrentScore = PrevCurrentScore;
				ClientDataScript.CurrentShowTimeScore = PrevShowTimeCurrentScore;
				UIMainGameScript.TutorialFailedUpdate();
				UIMainGameScript.TutorialButtonEnable(true, false, false);
				enTutorialEvent = TutorialEvent.TutorialOpenDoor;
			}
			else if(enAttackTutorialEvent == TutorialEvent.TutorialManyMonsterKill) {
				ClientDataScript.TutorialMonsterDeadCount = 2;
				ClientDataScript.CurrentScore = PrevCurrentScore;
				ClientDataScript.CurrentShowTimeScore = PrevShowTimeCurrentScore;
				UIMainGameScript.TutorialFailedUpdate();
				enTutorialEvent = TutorialEvent.TutorialAllOpenDoor;
			}
			else if(enAttackTutorialEvent == TutorialEvent.TutorialDynamite) {
				ClientDataScript.CurrentScore = PrevCurrentScore;
				ClientDataScript.CurrentShowTimeScore = PrevShowTimeCurrentScore;
				UIMainGameScript.TutorialFailedUpdate();
				enTutorialEvent = TutorialEvent.TutorialDynamiteDoor;
			}
			else if(enAttackTutorialEvent == TutorialEvent.TutorialFireball) {
				ClientDataScript.TutorialMonsterDeadCount = 8;
				ClientDataScript.CurrentScore = PrevCurrentScore;
				ClientDataScript.CurrentShowTimeScore = PrevShowTimeCurrentScore;
				enTutorialEvent = TutorialEvent.TutorialFireballDoor;
			}
			else if(enAttackTutorialEvent == TutorialEvent.TutorialRushMode) {
				ClientDataScript.TutorialMonsterDeadCount = 8;
				enTutorialEvent = TutorialEvent.TutorialRushModeDoor;
			}

			if(enAttackTutorialEvent == TutorialEvent.TutorialNPC) {
				enTutorialEvent = TutorialEvent.TutorialNPCDoor;
			}

			bFailedCheck = false;
			fFailedCheckTime = 0.0f;

			break;

		case TutorialEvent.TutorialMonsterKillSuccess:
			// Success cases hide the banner that OnSuccessEnd slid away, before the next step's
			// popup opens.
			TutorialSuccessSprite.enabled = false;
			enTutorialEvent = TutorialEvent.TutorialAllOpenDoor;

			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;

		case TutorialEvent.TutorialAllOpenDoor:
			enTutorialEvent = TutorialEvent.TutorialManyMonsterKill;
			enAttackTutorialEvent = enTutorialEvent;

			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;

		case TutorialEvent.TutorialManyMonsterKillSuccess:
			TutorialSuccessSprite.enabled = false;
			enTutorialEvent = TutorialEvent.TutorialNPCDoor;
			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;

		case TutorialEvent.TutorialNPCDoor:
			enTutorialEvent = TutorialEvent.TutorialNPC;
			enAttackTutorialEvent = enTutorialEvent;
			// Starts the NPC countdown read by Update; the step passes after 3 seconds.
			fNPCDelayTime = 3.0f;
			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;

		case TutorialEvent.TutorialNPCSuccess:
			TutorialSuccessSprite.enabled = false;
			enTutorialEvent = TutorialEvent.TutorialDynamiteDoor;
			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;

		case TutorialEvent.TutorialDynamiteDoor:
			enTutorialEvent = TutorialEvent.TutorialDynamite;
			enAttackTutorialEvent = enTutorialEvent;
			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;

		case TutorialEvent.TutorialDynamiteSuccess:
			TutorialSuccessSprite.enabled = false;
			enTutorialEvent = TutorialEvent.TutorialFireballDoor;
			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;

		case TutorialEvent.TutorialFireballDoor:
			enTutorialEvent = TutorialEvent.TutorialFireball;
			enAttackTutorialEvent = enTutorialEvent;
			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;

		case TutorialEvent.TutorialFireballSuccess:
			enTutorialEvent = TutorialEvent.TutorialSuccess;
			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;

		case TutorialEvent.TutorialExplain:
			enTutorialEvent = TutorialEvent.TutorialRushModeDoor;
			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;

		case TutorialEvent.TutorialRushModeWait:
			enTutorialEvent = TutorialEvent.TutorialRushMode;
			enAttackTutorialEvent = enTutorialEvent;
			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;

		case TutorialEvent.TutorialRushModeSuccess:
			enTutorialEvent = TutorialEvent.TutorialSuccess;
			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;

		case TutorialEvent.TutorialSkillUse:
			enTutorialEvent = TutorialEvent.TutorialSkillUsedMonsterKill;
			// Sets the saved step too, so SetTutorialEvent does no setup for
			// TutorialSkillUsedMonsterKill.
			enPrevTutorialEvent = enTutorialEvent;
			bFailedCheck = true;
			fFailedCheckTime = 5.0f;	// 해당 아이템 제한시간보다 조금 여유있게 유지
			break;

		case TutorialEvent.TutorialSkillUsed:
			enTutorialEvent = TutorialEvent.TutorialSkillUsedMonsterKillSuccess;
			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;

		case TutorialEvent.TutorialSkillUsedMonsterKillSuccess:
			enTutorialEvent = TutorialEvent.TutorialSuccess;
			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;

		case TutorialEvent.TutorialSuccess:
			// The final step tears the popup down when its text window closes; Update also tears
			// it down on its own after 5 seconds.
			GUIManagerScript.OnDestroyTutorialPopup();
			bFailedCheck = false;
			fFailedCheckTime = 0.0f;
			break;
		}
	}

	/// <summary>
	/// Called from Update for as long as bUpdateString is set. A case that writes text clears the
	/// flag. A state with no case, an empty case, or a TutorialFailed attempt from a stage without
	/// its own text leaves the flag set, so the lookup repeats on each frame. Strings use NGUI
	/// colour markup, with [RRGGBB] opening a colour and [-] closing it.
	/// </summary>
	void UpdateTutorialString()
	{
		switch(enTutorialEvent)
		{
		case TutorialEvent.TutorialStart:
			bUpdateString = false;
			TutorialSmallLabel[0].text = "[FFB700]세계[-]를 구원해줄 [FFB700]히어로[-]님이 나타나길\n오랜시간 기다려왔습니다.";
			TutorialSmallLabel[1].text = "당신의 [FFB700]능력[-]으로 [FFB700]좀비[-]를 막아주세요";
			break;

		case TutorialEvent.TutorialDoor:
			bUpdateString = false;
			TutorialSmallLabel[0].text = "[FFB700]상단[-]에 표시된 [FFB700]숫자[-]는 문의 번호이며\n[E00000]빨간색[-]이 되면 좀비가 나타납니다.";
			TutorialSmallLabel[1].text = "아래쪽 좌우 버튼을 누르면\n좌우로 이동할 수 있습니다.";
			break;

		case TutorialEvent.TutorialOpenDoor:
			bUpdateString = false;
			TutorialSmallLabel[0].text = "상단에 있는 문의 색이 [E00000]빨간색[-]으로 변했습니다.";
			TutorialSmallLabel[1].text = "빨간색으로 변한 문은\n무언가 나타난다는 알림입니다.";
			break;

		case TutorialEvent.TutorialMoveButton:
			bUpdateString = false;
			TutorialSmallLabel[0].text = "좀비가 나타났습니다!\n오른쪽으로 이동 하여";
			TutorialSmallLabel[1].text = "[E00000]5번방[-]과 [E00000]6번방[-]의 좀비가\n다가오기 전에 좀비를 처치해 주세요.";
			break;

		case TutorialEvent.TutorialNPCFailed:
			bUpdateString = false;
			TutorialSmallLabel[0].text = "[FFB700]사람[-]을 공격해서는 안됩니다!";
			TutorialSmallLabel[1].text = "다시 도전해보세요!";
			break;

		case TutorialEvent.TutorialFailed:
			// Only the kill-type stages and the dynamite stage have failure text; other stages
			// keep whatever labels were already showing.
			if(enAttackTutorialEvent == TutorialEvent.TutorialMonsterKill || enAttackTutorialEvent == TutorialEvent.TutorialManyMonsterKill || enAttackTutorialEvent == TutorialEvent.TutorialFireball) {
				bUpdateString = false;
				TutorialSmallLabel[0].text = "좀비에게 공격받기 전에\n좀비를 처치해 주세요.";
				TutorialSmallLabel[1].text = "다시 도전해보세요!";
			}
			if(enAttackTutorialEvent == TutorialEvent.TutorialDynamite) {
				bUpdateString = false;
				TutorialSmallLabel[0].text = "폭탄은 미리 터트리지 않으면\n강력한 데미지를 입게됩니다.";
				TutorialSmallLabel[1].text = "다시 도전해보세요!";
			}
			break;

		case TutorialEvent.TutorialMonsterKillSuccess:

			break;

		case TutorialEvent.TutorialAllOpenDoor:
			bUpdateString = false;
			TutorialSmallLabel[0].text = "역시 [FFB700]믿음직한[-] 히어로이시군요!\n이번엔 모든 문의 색이 [E00000]빨간색[-]으로 변했습니다.";
			TutorialSmallLabel[1].text = "다수의 좀비가 쏟아져 나오니 좌우로 빠르게 움직여\n 많은 좀비를 처치하세요.";
			break;

		case TutorialEvent.TutorialNPCDoor:
			bUpdateString = false;
			TutorialSmallLabel[0].text = "[FFB700]사람[-]을 공격해서는 안됩니다!";
			TutorialSmallLabel[1].text = "사람을 공격하게 되면\n [E00000]체력[-]이 감소하거나 좀비로 부활하니 주의하세요.";
			break;

		case TutorialEvent.TutorialDynamiteDoor:
			bUpdateString = false;
			TutorialSmallLabel[0].text = "문에 시한폭탄이 설치되었습니다.\n터지지 않도록 빠르게 제거해야 합니다.";
			TutorialSmallLabel[1].text = "폭탄이 설치된 [E00000]5번방[-]으로 이동하여\n빠르게 제거하세요.";
			break;

		case TutorialEvent.TutorialFireballDoor:
			bUpdateString = false;
			TutorialSmallLabel[0].text = "불을 쏘는 좀비는 불을 피하거나\n먼저 처치하는 것이 상책입니다..";
			TutorialSmallLabel[1].text = "문에 불 마크가 나타난 뒤\n좀비가 출현하니 각별히 주의하세요.";
			break;

		case TutorialEvent.TutorialExplain:
			bUpdateString = false;
			TutorialSmallLabel[0].text = "[FFB700]왼쪽상단[-]의 붉은막대는\n히어로의 [E00000]체력[-]을 표시하며";
			TutorialSmallLabel[1].text = "푸른막대는 좀비의 저주게이지입니다.\n저주게이지가 가득차면 좀비들이 마구 몰려오니 조심하세요.";
			break;

		case TutorialEvent.TutorialRushModeWait:
			bUpdateString = false;
			TutorialSmallLabel[0].text = "히어로님 좀비가 많아서 당황하셨어요?";
			TutorialSmallLabel[1].text = "당황하지 마시고 아이템을 사용해보세요\n아이템을 사용하면 히어로의 능력이 강해집니다.";
			break;

		case TutorialEvent.TutorialRushModeSuccess:

			break;

		case TutorialEvent.TutorialSuccess:
			// The flag is cleared before the nested Update call, so that call does not come back
			// into this case.
			bUpdateString = false;
			Update();

			GameObject NewObj = GameObject.Find("ConnectGUI");
			UIConnect ConnectScript = NewObj.GetComponent<UIConnect>();
			// Asks the connection GUI to run the tutorial reward query once, when the closing text
			// is first written.
			ConnectScript.TutorialRewardQuery();

			TutorialSmallLabel[0].text = "역시! 최고의 자질을 지닌 히어로시군요!";
			TutorialSmallLabel[1].text = "위기에 빠진 세계를 구하는 일은\n당신의 손에 맡겨져 있습니다.\n당신의 능력을 보여주세요.";
			break;

		case TutorialEvent.TutorialSkillUse:
			bUpdateString = false;
			TutorialSmallLabel[0].text = "[FFB700]상단[-]에 표시된 [FFB700]숫자[-]는 문의 번호이며\n[E00000]빨간색[-]이 되면 좀비가 나타납니다.";
			TutorialSmallLabel[1].text = "문번호가 빠르게 깜빡이는 곳은\n [E00000]시한폭탄[-]이 생성된 곳이니 빠르게 제거해야 합니다.";
			break;

		case TutorialEvent.TutorialSkillUsed:
			bUpdateString = false;
			TutorialSmallLabel[0].text = "[FFB700]상단[-]에 표시된 [FFB700]숫자[-]는 문의 번호이며\n[E00000]빨간색[-]이 되면 좀비가 나타납니다.";
			TutorialSmallLabel[1].text = "문번호가 빠르게 깜빡이는 곳은\n [E00000]시한폭탄[-]이 생성된 곳이니 빠르게 제거해야 합니다.";
			break;

		case TutorialEvent.TutorialSkillUsedMonsterKillSuccess:
			bUpdateString = false;
			TutorialSmallLabel[0].text = "[FFB700]상단[-]에 표시된 [FFB700]숫자[-]는 문의 번호이며\n[E00000]빨간색[-]이 되면 좀비가 나타납니다.";
			TutorialSmallLabel[1].text = "문번호가 빠르게 깜빡이는 곳은\n [E00000]시한폭탄[-]이 생성된 곳이니 빠르게 제거해야 합니다.";
			break;
		}
	}

	/// <summary>
	/// Closes an open popup when the player clicks. It only acts after fClickSkip has run out and
	/// the open sequence has finished (bEnableSkip), so a click during the fade-in does nothing.
	/// </summary>
	public void TutorialClickEvent()
	{
		if(fClickSkip <= 0) {
			fClickSkip = 0.0f;
			if(bEnableSkip) {
				DisableTutorialSprite();
			}
		}
	}
	/// <summary>
	/// Fades the back sprites in, with the second one delayed 0.3 seconds, and fades the labels
	/// over 0.15 seconds. Only the second back sprite reports to OnTweenEnd. With false, only the
	/// flags change.
	/// </summary>
	public void EnableTutorialSprite(bool bEnable)
	{
		bUpdateSprite = true;
		bOpenWindow = bEnable;

		float fAlpha=0.0f;
		if(bEnable) {
			fAlpha = 1.0f;
		}


		if(bEnable) {
			TweenAlpha TweenInfo = TweenAlpha.Begin (TutorialBackSprite[0].gameObject, 0.3f, fAlpha);
			TweenInfo.method = UITweener.Method.EaseOut;

			TweenAlpha TweenInfo2 = TweenAlpha.Begin (TutorialBackSprite[1].gameObject, 0.3f, fAlpha);
			TweenInfo2.method = UITweener.Method.EaseOut;
			TweenInfo2.delay = 0.3f;
			TweenInfo2.eventReceiver = this.gameObject;
			TweenInfo2.callWhenFinished = "OnTweenEnd";
			
			for(int i=0; i< 2; i++){
				TweenAlpha.Begin (TutorialSmallLabel[i].gameObject, 0.15f, fAlpha);
			}
		}
		else {
		}
	}

	/// <summary>
	/// Starts the open chain: bEnableSprite makes OnTweenEnd step ntest upward with target alpha 1,
	/// and bUpdateString refreshes the labels on the next Update.
	/// </summary>
	public void EnableTutorialSprite()
	{
		bUpdateSprite = true;
		bUpdateString = true;
		bEnableSprite = true;
		OnTweenEnd();
	}

	/// <summary>
	/// Starts the close chain from the open state. Clearing bEnableSkip first lets OnTweenEnd case
	/// 2 fade the labels out instead of skipping them.
	/// </summary>
	public void DisableTutorialSprite()
	{
		bEnableSkip = false;
		TutorialSkipSprite.enabled = false ;
		bUpdateSprite = true;
		bEnableSprite = false;
		OnTweenEnd();
	}

	/// <summary>
	/// Slides the success banner from x -600 to 0 in 0.15 seconds; its finish callback starts the
	/// exit slide.
	/// </summary>
	public void EnableSuccessSprite()
	{
		TutorialSuccessSprite.enabled = true ;
		
		Vector3 Pos = TutorialSuccessSprite.transform.localPosition;
		Pos.x = -600.0f;
		TutorialSuccessSprite.transform.localPosition = Pos;
		Pos.x = 0.0f;

		TweenPosition TweenInfo = TweenPosition.Begin (TutorialSuccessSprite.gameObject, 0.15f, Pos);
		TweenInfo.method = UITweener.Method.EaseOut;
		TweenInfo.delay = 0.0f;
		TweenInfo.eventReceiver = this.gameObject;
		TweenInfo.callWhenFinished = "OnSuccessEnd";
	}

	/// <summary>
	/// Holds the banner for 1.5 seconds, then slides it to x 600. The finish callback advances the
	/// tutorial, which is how success states move on without a click.
	/// </summary>
	public void OnSuccessEnd()
	{
		Vector3 Pos = TutorialSuccessSprite.transform.localPosition;
		Pos.x = 600.0f;

		TweenPosition TweenInfo = TweenPosition.Begin (TutorialSuccessSprite.gameObject, 0.15f, Pos);
		TweenInfo.method = UITweener.Method.EaseIn;
		TweenInfo.delay = 1.5f;
		TweenInfo.eventReceiver = this.gameObject;
		TweenInfo.callWhenFinished = "SetNextTutorialEvent";
	}

	/// <summary>
	/// One step of the popup animation; each tween it starts calls back here when done. Opening
	/// with ntest 0 fades back sprite 0 (ntest becomes 1), then back sprite 1 (2), then the labels
	/// (3). At 3 it is clamped back to 2, and the skip prompt appears. The labels' callback then
	/// lands in case 2 with bEnableSkip set, so the chain stops. Closing walks 2, 1, 0 with alpha 0
	/// and reaches -1, which is clamped back to 0 with bTweenEnd set. The next callback then
	/// advances the state.
	/// </summary>
	public void OnTweenEnd()
	{
		if(bTweenEnd) {
			bUpdateSprite = false;
			if(ntest == 0){
				bTweenEnd = false;

				// The explain step opens the wave UI instead of advancing, so
				// SetNextTutorialEvent's TutorialExplain case is not reached from here.
				if(enTutorialEvent == TutorialEvent.TutorialExplain) {
					GUIManagerScript.OpenUIWave();
				}
				else {
					SetNextTutorialEvent();
				}
			}
			return;
		}
		
		bOpenWindow = false; 
		
		float fAlpha=0.0f;
		if(bEnableSprite) {
			bOpenWindow = true; 
			fAlpha = 1.0f;
		}
		
		switch(ntest) {
		case 0:
			TweenAlpha TweenInfo = TweenAlpha.Begin (TutorialBackSprite[0].gameObject, 0.3f, fAlpha);
			TweenInfo.method = UITweener.Method.EaseOut;
			TweenInfo.eventReceiver = this.gameObject;
			TweenInfo.callWhenFinished = "OnTweenEnd";
			break;
			
		case 1:
			TweenAlpha TweenInfo2 = TweenAlpha.Begin (TutorialBackSprite[1].gameObject, 0.3f, fAlpha);
			TweenInfo2.method = UITweener.Method.EaseOut;
			TweenInfo2.eventReceiver = this.gameObject;
			TweenInfo2.callWhenFinished = "OnTweenEnd";
			break;

		case 2:
			if(!bEnableSkip) {
					TweenAlpha.Begin (TutorialSmallLabel[0].gameObject, 0.15f, fAlpha);
					TweenAlpha TweenInfo3 = TweenAlpha.Begin (TutorialSmallLabel[1].gameObject, 0.15f, fAlpha);
					TweenInfo3.eventReceiver = this.gameObject;
					TweenInfo3.callWhenFinished = "OnTweenEnd";
			}
			break;
		}
		if(bOpenWindow) {
			ntest++;
		}
		else {
			ntest--;
		}
		
		if(ntest == -1) {
			ntest++;
			bTweenEnd = true;
		}
		
		if(ntest == 3) {
			ntest--;
			bEnableSkip = true;
			TutorialSkipSprite.enabled = true ;
			bUpdateSprite = false;
			

			// The first popup's panels are forced fully filled, since Update has stopped mirroring
			// alpha into fillAmount.
			if(enTutorialEvent == TutorialEvent.TutorialStart) {
				for(int i=0; i< 2; i++){
					TutorialBackSprite[i].fillAmount = 1.0f;
				}
			}
		}	
	}
	
	/// <summary>
	/// Hides the marker for slot 1 or 2; any other value is ignored.
	/// </summary>
	public void TutorialTargetEnable(int nHouse)
	{
		if(nHouse == 1) {
			TutorialTargetObject.SetActive(false);
		}
		else if(nHouse == 2) {
			TutorialTargetObject2.SetActive(false);
		}
	}

	/// <summary>
	/// Builds the tutorial page: it hides the top-right HUD when starting, resets the player and
	/// houses, and then caches every popup widget by name. The markers are found before they are
	/// deactivated, because GameObject.Find cannot find them afterwards.
	/// </summary>
	public void SetTutorialPage(bool bStart)
	{
		if(bStart) {
			GameObject NewObj = GameObject.Find ("MainGameTopRightObject");
			NewObj.SetActive(false);
		}

		PlayerScript.TutorialCreateCharacter(false);
		HouseMainScript.SetMainGameHouse ();

		TutorialPopupObject = GameObject.Find("TutorialPopupObject");
		TutorialTopObject = GameObject.Find ("TutorialTopObject");
		TutorialCenterObject = GameObject.Find ("TutorialCenterObject");
		TutorialBottomObject = GameObject.Find ("TutorialBottomObject");
		TutorialTargetObject = GameObject.Find ("TutorialTargetObject");
		TutorialTargetObject2 = GameObject.Find ("TutorialTargetObject2");
		TutorialTargetObject.SetActive(false);
		TutorialTargetObject2.SetActive(false);

		// Looks up objects named with suffixes 0 to 2 and starts each of them invisible; the big
		// labels are also disabled and are never turned back on in this class.
		for(int i=0; i < TutorialBackSprite.Length; i++) {
			string SpriteName = "TutorialBackSprite" + i.ToString();
			TutorialBackSprite[i] = GetSpriteObjectComponent(SpriteName);
			TutorialBackSprite[i].alpha = 0.0f;
			
			string LabelName = "TutorialBigLabel" + i.ToString();
			TutorialBigLabel[i] = GetLabelObjectComponent(LabelName);
			TutorialBigLabel[i].alpha = 0.0f;
			
			TutorialBigLabel[i].enabled = false;
			
			LabelName = "TutorialSmallLabel" + i.ToString();
			TutorialSmallLabel[i] = GetLabelObjectComponent(LabelName);
			TutorialSmallLabel[i].alpha = 0.0f;
		}

		TutorialSuccessSprite = GetSpriteObjectComponent("TutorialSuccessSprite");
		TutorialSuccessSprite.enabled = false;

		TutorialSkipSprite = GetSpriteObjectComponent("TutorialSkipSprite");
		TutorialSkipSprite.enabled = false;
		
		// Clears the monster death counter so each tutorial run starts from zero kills.
		Release ();
	}
	
	enum ClickEvent {
		None,
		ReturnStage,
		Next,
		ReturnShop
	};

	public enum TutorialEvent {
		TutorialNone,
		TutorialStart,
		TutorialDoor,					// 1번 집 튜토리얼 상태
		TutorialOpenDoor,				// 몬스터 생성
		TutorialMoveButton,				// 1번집 튜토리얼 끝남과 동시에 잠깐 기다려줌
		TutorialMonsterKill,			// 좀비 잡기 튜토리얼
		TutorialMonsterKillSuccess,		// 좀비 잡기 튜토리얼 끝
		TutorialAllOpenDoor,			// 모든 문에서 몬스터 생성
		TutorialManyMonsterKill,		// 다수 좀비 잡기 튜토리얼
		TutorialManyMonsterKillSuccess,	// 다수 좀비 잡기 튜토리얼 끝

		TutorialNPCDoor,
		TutorialNPC,
		TutorialNPCSuccess,

		TutorialDynamiteDoor,
		TutorialDynamite,				// 시한폭탄 제거 튜토리얼
		TutorialDynamiteSuccess,		// 시한폭탄 제거 튜토리얼 끝

		TutorialFireballDoor,
		TutorialFireball,				// 불 쏘는 좀비 잡기 튜토리얼
		TutorialFireballSuccess,		// 불 쏘는 좀비 잡기 튜토리얼 끝

		TutorialExplain,				// 체력/저주게이지 설명

		TutorialRushModeDoor,
		TutorialRushModeWait,			// 몬스터가 많이 나타나 당황한 유저에게 정보전달
		TutorialRushMode,				// 러쉬모드 튜토리얼
		TutorialRushModeSuccess,		// 러쉬모드 튜토리얼 끝

		TutorialSkillUse,				// 시한폭탄잡기때 아이템사용후 시작
		TutorialSkillUsedMonsterKill,	// 일정시간이 지난후에 시작. 시한폭탄잡기전까지 제한시간 남음
		TutorialSkillUsed,				// 시한폭탄 잡기 튜토리얼
		TutorialSkillUsedMonsterKillSuccess,	// 시한폭탄 잡기 튜토리얼 끝

		TutorialSkip,					// 스킵버튼 나타나는 튜토리얼

		TutorialSuccess,
		TutorialFailed,
		TutorialNPCFailed			// NPC를 공격했음
	};
}
