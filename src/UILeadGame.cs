/*
 * Runs the lead-game popup. SetLeadGamePopupPage finds the popup's objects and greys out every
 * hero the player has not bought or has already selected, disabling its collider. It then hides
 * the hero list and starts a five-second countdown. Update ticks the countdown each frame and
 * pulses the label whenever the whole-second value changes; if no lead game was chosen by zero, it
 * asks the GUI manager to close the popup. OnLeadGameClick spends a lead-game item, which halts
 * the countdown, and swaps the button for the hero list; each hero button passes its index to the
 * GUI manager. On teardown, success events fire only when no lead game was chosen.
 */
using UnityEngine;

public class UILeadGame : MonoBehaviour
{
	private MainRoot MainRootScript;		// 메인 루트
	private GameDataManager DataManagerScript;	// 이너멀 데이터 매니저
	private GameGUIManager GUIManagerScript;	// GUI 매니저 크립트
	private ClientUserDataScript ClientDataScript;	// 사용자 데이터 
	private CharacterStateScript CharacterScript;		// 케릭터 상태
	private GameItemDataScript itemDataScript;

	private GameObject LeadGameButtonObject;	// 리드게임 활성화 버튼 오브젝트
	private GameObject LeadGameSelectObject;	// 리드게임 케릭터 리스트 오브젝트
	private UILabel LeadGameCountLabel;	// 카운트 다운 라벨
	private float fLeadGameCountTimer = 0f;	// 타이머
	/// <summary>
	/// Holds the timer value at the last pulse. It is compared by its truncated whole-second part,
	/// so the pulse fires once per second rather than every frame.
	/// </summary>
	private float fPrevGameCountTimer = 0f;	// 이전 타이머
	private bool bUpdateTimer = false;	// 타이머 구동
	private bool bLeadGame = false;

	/// <summary>
	/// Sized for six heroes. The setup loop indexes it by CharacterState.Length, so the two counts
	/// must agree.
	/// </summary>
	private UISprite[] LeadHeroSprite = new UISprite[6];	// 영웅 케릭터 스프라이트

	
	// Use this for initialization
	void Start ()
	{
		GameObject MainRoot = GameObject.Find("MainRoot");
		MainRootScript = MainRoot.GetComponent<MainRoot>();

		GameObject BWDGUIManager = GameObject.Find("BWDGUIManager");
		GUIManagerScript = BWDGUIManager.GetComponent<GameGUIManager>();

		GameObject GameDataManager = GameObject.Find("GameDataManager");
		DataManagerScript = GameDataManager.GetComponent<GameDataManager>();
		
		GameObject UserDataObject = GameObject.Find("ClientUserData");
		ClientDataScript = UserDataObject.GetComponent<ClientUserDataScript>();

		GameObject HeroDataObject = GameObject.Find("HeroDataSettings");
		CharacterScript = HeroDataObject.GetComponent<CharacterStateScript>();

		GameObject ItemDataObject = GameObject.Find ("GameItemDataSettings");
		itemDataScript = ItemDataObject.GetComponent<GameItemDataScript>();
	}
	
	void Update()
	{
		// 리드게임 선택
		if (bLeadGame == false && bUpdateTimer)
		{
			fLeadGameCountTimer -= Time.smoothDeltaTime;
			
			// Example: previous 5.0 and current 4.98 truncate to 5 and 4, so the pulse fires and
			// previous becomes 4.98. The next pulse comes when the timer drops below 4.
			if ((int)fPrevGameCountTimer != (int)fLeadGameCountTimer)
			{
				fPrevGameCountTimer = fLeadGameCountTimer;
				// Scale jumps to 2.5 and tweens down to 1.5 over one second, giving one shrinking
				// pop per tick.
				LeadGameCountLabel.gameObject.transform.localScale = new Vector3(2.5f, 2.5f, 1f);
				TweenScale Tweener = TweenScale.Begin(LeadGameCountLabel.gameObject, 1f, new Vector3(1.5f, 1.5f, 1f));
				Tweener.method = UITweener.Method.EaseOut;
			}
			
			// Shows the truncated value, so the label reads 4 within the first frame after
			// starting from 5.
			LeadGameCountLabel.text = ((int)fLeadGameCountTimer).ToString();
			
			if (fLeadGameCountTimer <= 0f)
			{
				// Clearing the flag first means the close request is sent only once, even though
				// the timer stays at or below zero.
				bUpdateTimer = false;
				GUIManagerScript.OnDestroyLeadGamePopup();
			}
			
		}
	}
	
	private UILabel GetLabelObjectComponent(string ObjectName)
	{
		GameObject CurrentObject = GameObject.Find(ObjectName);
		UILabel temporaryLabel = CurrentObject.GetComponent<UILabel>();
		return temporaryLabel;
	}
	
	private UISprite GetSpriteObjectComponent(string ObjectName)
	{
		GameObject CurrentObject = GameObject.Find(ObjectName);
		UISprite temporarySprite = CurrentObject.GetComponent<UISprite>();
		return temporarySprite;
	}
	
	// 리드 게임 팝업 파괴
	public void DestroyLeadGamePopupPage()
	{
		// bLeadGame is left untouched here, so the check below can still see whether the player
		// chose a lead game.
		LeadGameSelectObject = null;
		LeadGameCountLabel = null;
		fLeadGameCountTimer = 0f;
		bUpdateTimer = false;
		
		// Success events are sent from here only when the countdown path closed the popup. After a
		// lead-game choice, this method sends none.
		if (bLeadGame == false)
		{
			MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.Success);
			MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.SuccessScene);
		}
	}
	
	// 영웅 선택 버튼 0
	public void OnHeroClick0()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIClickSound();
		
		// Index 0 matches the LeadHeroSprite0 button. Setup disables the colliders of unowned and
		// already-selected heroes, so those buttons cannot send their index.
		GUIManagerScript.leadtest(0);
	}
	
	// 영웅 선택 버튼 1
	public void OnHeroClick1()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIClickSound();
		
		GUIManagerScript.leadtest(1);
	}
	
	// 영웅 선택 버튼 2
	public void OnHeroClick2()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIClickSound();
		
		GUIManagerScript.leadtest(2);
	}
	
	// 영웅 선택 버튼 3
	public void OnHeroClick3()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIClickSound();
		
		GUIManagerScript.leadtest(3);
	}
	
	// 영웅 선택 버튼 4
	public void OnHeroClick4()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIClickSound();
		
		GUIManagerScript.leadtest(4);
	}
	
	// 영웅 선택 버튼 5
	public void OnHeroClick5()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIClickSound();
		
		GUIManagerScript.leadtest(5);
	}
	
	public void OnLeadGameClick()
	{
		// Decrements only while positive, so the quantity never goes below zero. The lead game is
		// still entered when it is already zero.
		if(itemDataScript.LeadGameQuantity > 0) {
			itemDataScript.LeadGameQuantity --;
		}

		bLeadGame = true;
		// Relies on SetLeadGamePopupPage having found both objects first.
		LeadGameButtonObject.SetActive(false);
		LeadGameSelectObject.SetActive(true);
	}
	
	// 리드 게임 팝업 페이지 세팅
	public void SetLeadGamePopupPage()
	{
		LeadGameButtonObject = GameObject.Find("LeadGameButtonObject");
		// The hero list is found while still active, because GameObject.Find skips inactive
		// objects; it is hidden only at the end of setup.
		LeadGameSelectObject = GameObject.Find("LeadGameSelectObject");
		
		LeadGameCountLabel = GetLabelObjectComponent("LeadGameCountLabel");
		
		for (int i = 0; i < CharacterScript.CharacterState.Length; i++)
		{
			string strSpriteName = "LeadHeroSprite" + i.ToString();
			LeadHeroSprite[i] = GetSpriteObjectComponent(strSpriteName);
			
			// A hero is disabled when CharacterPurchase is anything other than 1, or when it is
			// the character already selected for play.
			if (CharacterScript.CharacterState[i].CharacterPurchase != 1 || ClientDataScript.SelectedCharacter == i)
			{
				LeadHeroSprite[i].color = Color.gray;
				LeadHeroSprite[i].alpha = 0.5f;
				LeadHeroSprite[i].collider.enabled = false;
			}
		}
		
		LeadGameSelectObject.SetActive(false);
		// Both timers start at 5, so the first pulse fires as soon as the truncated value drops to
		// 4.
		fLeadGameCountTimer = 5f;
		fPrevGameCountTimer = 5f;
		bUpdateTimer = true;
		bLeadGame = false;
	}
}
