/*
 * Drives the end-of-game result popup and the two buttons that leave it. SetResultPopupPage resets
 * the on-screen counters to zero (the high score to its previous value), finds the labels by name
 * and scales the popup in. While the scene reason is SuccessScene, Update then rolls each counter
 * toward its value in ClientDataScript every 0.02 seconds, with larger steps while the gap is
 * large. Once the rolled score passes the old high score, it also shows a best-score badge. Both
 * button handlers open at most one follow-up popup, reset the game state and return to the main
 * select scene. DestroyResultPopupPage clears the label references, which halts the counters.
 */
using UnityEngine;

public class UIResult : MonoBehaviour 
{
	MainRoot		MainRootScript		= null;	
	GameDataManager		DataManagerScript	= null;
	GameGUIManager	GUIManagerScript	= null;	
	ClientUserDataScript		ClientDataScript	= null;

	private bool	bResultPopupUpdate	= false;
	
	/// <summary>
	/// OnRestartClick and OnMainSceneClick read and clear these flags to decide which follow-up
	/// popup to open.
	/// </summary>
	public bool		bLevelUp		= false;
	public bool		bRankChange		= false;
	
	float 	fResultExpUpdateDeltaTime = 0.0f;
	float	fUpdateResultScoring = 1.0f;
	
	float	fAddExpUpdateDeltaTime = 0.0f;
	float	fAddGoldUpdateDeltaTime			= 0.0f;
	float	fAddLevelBonusScoreUpdateDeltaTime	= 0.0f;
	float	fAddHighScoreUpdateDeltaTime		= 0.0f;
	float	fAddMonsterDeadCountUpdateDeltaTime = 0.0f;
	
	/// <summary>
	/// Values currently shown on screen. Update moves each one toward its ClientDataScript
	/// counterpart.
	/// </summary>
	int		nEarnGold					= 0;
	int 	nEarnExp 					= 0;
	int 	nCurrentScore 				= 0;
	int 	nHighScore 					= 0;
	int		nMonsterDeadCount			= 0;
	
	bool	bBestSprite					= false;
	
	GameObject	ResultBestScoreObject		= null;
	
	UISprite	ResultPopupMainSprite 		= null;
	UISprite	ResultPopupRestartSprite	= null;
	UISprite	ResultBestScoreSprite		= null;
	UISprite	ResultBestScoreHandSprite	= null;
	
	UILabel		ResultExpLabel 				= null;
	
	UILabel		ResultEarnGoldLabel 		= null;
	UILabel		ResultScoreLabel 			= null;
	UILabel		ResultHighScoreLabel		= null;
	UILabel		ResultMonsterDeadCountLabel	= null;
	
	/// <summary>
	/// One label per material. SetResultPopupPage fills them as ResultMaterialCountLabel1 to
	/// ResultMaterialCountLabel4.
	/// </summary>
	UILabel[]	ResultMaterialCountLabel	= new UILabel[4]{null,null,null,null};
	
	
	/// <summary>
	/// UIRankChange reads this name as the score-table key for the friend's row.
	/// </summary>
	public string 	DiffUserUniqueName = string.Empty;
	
	// Use this for initialization
	void Start () 
	{
		GameObject tempObject = GameObject.Find("MainRoot");
		MainRootScript = tempObject.GetComponent<MainRoot>();

		GameObject tempObject3 = GameObject.Find("BWDGUIManager");
		GUIManagerScript = tempObject3.GetComponent<GameGUIManager>();

		GameObject tempObject4 = GameObject.Find("GameDataManager");
		DataManagerScript = tempObject4.GetComponent<GameDataManager>();

		GameObject tempObject5 = GameObject.Find("ClientUserData");
		ClientDataScript = tempObject5.GetComponent<ClientUserDataScript>();
	}
	
	// Update is called once per frame
	void Update() 
	{
		// The counters animate only on a success scene. Otherwise every animation below is paused.
		if( MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.SuccessScene )
			return;
		
		if( (ResultEarnGoldLabel != null) && (ClientDataScript.EarnGold != nEarnGold))
		{
			// Each counter keeps its own timer and advances at most once per 0.02 seconds. For
			// example, gold with a target of 35 goes 10, 20, 30, then 31 through 35, one at a
			// time.
			fAddGoldUpdateDeltaTime += Time.smoothDeltaTime;	
			if( fAddGoldUpdateDeltaTime > 0.02f)
			{
				fAddGoldUpdateDeltaTime = 0.0f;
				
				int nTempAddEarnGold = ClientDataScript.EarnGold - nEarnGold;
				if( nTempAddEarnGold > 10)
				{
					nEarnGold += 10;
				}
				else
				{
					nEarnGold += 1;
				}

				// The step never exceeds a positive gap, so this clamp matters when the gap is
				// negative. The else branch adds 1 and the clamp then snaps the value down to the
				// target.
				if( nEarnGold > ClientDataScript.EarnGold)
				{
					nEarnGold = ClientDataScript.EarnGold;
				}
			
				ResultEarnGoldLabel.text = nEarnGold.ToString();
			}
		}
		
		if( (ResultExpLabel != null) && (nEarnExp != ClientDataScript.EarnExp) )
		{
			fResultExpUpdateDeltaTime += Time.smoothDeltaTime;
			if( fResultExpUpdateDeltaTime > 0.02f)
			{
				fResultExpUpdateDeltaTime = 0.0f;
			
				int nAddEarnExp = ClientDataScript.EarnExp - nEarnExp;
				// Experience uses steps of 100, 10 or 1, chosen by the remaining gap.
				if( nAddEarnExp > 100)
				{
					nEarnExp += 100;
				}
				else if( nAddEarnExp > 10)
				{
					nEarnExp += 10;
				}	
				else
				{
					nEarnExp += 1;
				}
				
				if( nEarnExp > ClientDataScript.EarnExp)
				{
					nEarnExp = ClientDataScript.EarnExp;
				}	
	
				ResultExpLabel.text = nEarnExp.ToString();
			}
		}

		if( (ResultScoreLabel != null) && (nCurrentScore != ClientDataScript.CurrentScore))
		{
			fAddLevelBonusScoreUpdateDeltaTime += Time.smoothDeltaTime;
			if( fAddLevelBonusScoreUpdateDeltaTime > 0.02f)
			{
				fAddLevelBonusScoreUpdateDeltaTime = 0.0f;
				
				int nAddScore = ClientDataScript.CurrentScore - nCurrentScore;
				// Picks the largest step smaller than the remaining gap. For a gap of 123456, the
				// first tick adds 100000, leaving 23456. The next adds 10000, and so on down to
				// single points.
				if( nAddScore > 100000)
				{
					nCurrentScore += 100000;
				}
				else if( nAddScore > 10000)
				{
					nCurrentScore += 10000;
				}	
				else if( nAddScore > 1000)
				{
					nCurrentScore += 1000;
				}	
				else if( nAddScore > 100)
				{
					nCurrentScore += 100;
				}	
				else if( nAddScore > 10)
				{
					nCurrentScore += 10;
				}	
				else
				{
					nCurrentScore += 1;
				}
			
				if( nCurrentScore > ClientDataScript.CurrentScore)
				{
					nCurrentScore = ClientDataScript.CurrentScore;
				}
				
				string tempweekstr = nCurrentScore.ToString();
				System.Int32 tempstrcount = tempweekstr.Length;            
				// Same right-to-left comma insertion as elsewhere, for example 45000 becomes
				// "45,000".
				for (int i = tempstrcount - 3; i > 0; i -= 3)  
				{                
					tempweekstr = tempweekstr.Insert(i, ","); 
				}			
				ResultScoreLabel.text = tempweekstr;
			}
		}
		
		// The high score rolls only after the rolled current score has passed the previous high
		// score. It starts from ClientDataScript.HighScore and moves toward
		// ClientUserTable.WeekHighScore.
		if( (nCurrentScore > ClientDataScript.HighScore) && (ResultHighScoreLabel != null) && (nHighScore != ClientDataScript.ClientUserTable.WeekHighScore))
		{
			fAddHighScoreUpdateDeltaTime += Time.smoothDeltaTime;
			if( fAddHighScoreUpdateDeltaTime > 0.02f)
			{
				fAddHighScoreUpdateDeltaTime = 0.0f;
				
				int nAddHighScore = ClientDataScript.ClientUserTable.WeekHighScore - nHighScore;
				if( nAddHighScore > 100000)
				{
					nHighScore += 100000;
				}
				else if( nAddHighScore > 10000)
				{
					nHighScore += 10000;
				}	
				else if( nAddHighScore > 1000)
				{
					nHighScore += 1000;
				}	
				else if( nAddHighScore > 100)
				{
					nHighScore += 100;
				}	
				else if( nAddHighScore > 10)
				{
					nHighScore += 10;
				}	
				else
				{
					nHighScore += 1;
				}
			
				if( nHighScore > ClientDataScript.ClientUserTable.WeekHighScore)
				{
					nHighScore = ClientDataScript.ClientUserTable.WeekHighScore;
				}

				string tempweekstr = nHighScore.ToString();
				System.Int32 tempstrcount = tempweekstr.Length;            
				for (int i = tempstrcount - 3; i > 0; i -= 3)  
				{                
					tempweekstr = tempweekstr.Insert(i, ","); 
				}			
				ResultHighScoreLabel.text = tempweekstr;
			}
		}
		
		// The kill count uses steps of 1000, 100, 10 or 1, chosen by the remaining gap.
		if( (ResultMonsterDeadCountLabel != null) && (nMonsterDeadCount != ClientDataScript.MonsterDeadCount))
		{
			fAddMonsterDeadCountUpdateDeltaTime += Time.smoothDeltaTime;
			if( fAddMonsterDeadCountUpdateDeltaTime > 0.02f)
			{
				fAddMonsterDeadCountUpdateDeltaTime = 0.0f;
				
				int nAddMonsterDeadCount = ClientDataScript.MonsterDeadCount - nMonsterDeadCount;
				if( nAddMonsterDeadCount > 1000)
				{
					nMonsterDeadCount += 1000;
				}
				else if( nAddMonsterDeadCount > 100)
				{
					nMonsterDeadCount += 100;
				}	
				else if( nAddMonsterDeadCount > 10)
				{
					nMonsterDeadCount += 10;
				}	
				else
				{
					nMonsterDeadCount += 1;
				}
			
				if( nMonsterDeadCount > ClientDataScript.MonsterDeadCount)
				{
					nMonsterDeadCount = ClientDataScript.MonsterDeadCount;
				}

				ResultMonsterDeadCountLabel.text = nMonsterDeadCount.ToString();
			}
		}		

		// The activeSelf check makes the badge appear once per popup. Its hand tween then plays a
		// sound through OnHandSound.
		if ((ResultBestScoreObject != null) && (ClientDataScript.HighScore < nCurrentScore) && (ResultBestScoreObject.activeSelf == false) )
		{
			ResultBestScoreSprite.enabled = true;
			ResultBestScoreHandSprite.enabled = true;
			ResultBestScoreObject.SetActive(true);
											
			TweenScale	tempscale = ResultBestScoreHandSprite.GetComponent<TweenScale>();
			// When the hand's scale tween finishes, it calls OnHandSound on this object by name.
			tempscale.eventReceiver = this.transform.gameObject;
			tempscale.callWhenFinished = "OnHandSound";
		}		
	}
	
	public void OnHandSound()
	{
		GameObject GUISoundObject	= GameObject.Find("AddGUISound");		
		AddGUISound	MainGUISound	= GUISoundObject.GetComponent<AddGUISound>();
		MainGUISound.PlayGunSound();		
	}
	
	public void OnRestartClick()
	{
		GameObject GUISoundObject	= GameObject.Find("GUISound");		
		GUISound	MainGUISound	= GUISoundObject.GetComponent<GUISound>();
		MainGUISound.PlayMainSceneGUIRockClickSound();
		
		// StartRankType is the only difference between this handler and OnMainSceneClick: 1 here,
		// 0 there.
		GUIManagerScript.StartRankType = 1;

		// A level-up popup takes precedence. If both flags are set, only that popup opens and
		// bRankChange stays set.
		if( bLevelUp == true )
		{
			bLevelUp = false;
			GUIManagerScript.OpenUILevelUpPopup();
		}
		else if( bRankChange == true )
		{
			bRankChange = false;
			GUIManagerScript.OpenUIRankChangePopup();
		}
		
		MainRootScript.PlayGUIBGM();

		// Removes the player character and resets the game event before switching to the main
		// select scene.
		GameObject GamePlayerObject	= GameObject.Find("Player");		
		PlayerManager	PlayerManagerScript	= GamePlayerObject.GetComponent<PlayerManager>();
		PlayerManagerScript.DestoryCharacter();

		MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);	
		MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MainSelectScene);	
	}
	
	public void OnRestartPress()
	{
		// Press and release swap between the "_on" sprite and the normal sprite. MakePixelPerfect
		// resizes the widget to match the new sprite.
		if(ResultPopupRestartSprite != null)
		{
			ResultPopupRestartSprite.spriteName = "button_01_on";
			ResultPopupRestartSprite.MakePixelPerfect();			
		}
	}	
	
	public void OnRestartRelease()
	{
		if(ResultPopupRestartSprite != null)
		{
			ResultPopupRestartSprite.spriteName = "button_01";
			ResultPopupRestartSprite.MakePixelPerfect();			
		}
	}	

	public void OnMainSceneClick()
	{
		GameObject GUISoundObject	= GameObject.Find("GUISound");		
		GUISound	MainGUISound	= GUISoundObject.GetComponent<GUISound>();
		MainGUISound.PlayMainSceneGUIRockClickSound();
		
		GUIManagerScript.StartRankType = 0;

		if( bLevelUp == true )
		{
			bLevelUp = false;
			GUIManagerScript.OpenUILevelUpPopup();
		}
		else if( bRankChange == true )
		{
			bRankChange = false;
			GUIManagerScript.OpenUIRankChangePopup();
		}
		
		MainRootScript.PlayGUIBGM();
		
		GameObject GamePlayerObject	= GameObject.Find("Player");		
		PlayerManager	PlayerManagerScript	= GamePlayerObject.GetComponent<PlayerManager>();
		PlayerManagerScript.DestoryCharacter();
		
		MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);	
		MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MainSelectScene);	
		
	}
	
	public void OnMainScenePress()
	{
		if(ResultPopupMainSprite != null)
		{
			ResultPopupMainSprite.spriteName = "button_03_on";
			ResultPopupMainSprite.MakePixelPerfect();			
		}
	}	
	
	public void OnMainSceneRelease()
	{
		if(ResultPopupMainSprite != null)
		{
			ResultPopupMainSprite.spriteName = "button_03";
			ResultPopupMainSprite.MakePixelPerfect();			
		}
	}	

	UISprite GetSpriteObjectComponent(string ObjectName)
	{
		GameObject tempObject = GameObject.Find(ObjectName);
		return tempObject.GetComponent<UISprite>();	
	}
	
	UILabel GetLabelObjectComponent(string ObjectName)
	{
		GameObject tempObject = GameObject.Find(ObjectName);
		return tempObject.GetComponent<UILabel>();	
	}	
	
	public void DestroyResultPopupPage()
	{
		// Clearing the labels makes every counter check in Update fail, so nothing writes to
		// widgets that are being destroyed.
		bResultPopupUpdate = false;
		
		fResultExpUpdateDeltaTime	= 0.0f;
		
		ResultExpLabel 						= null;
		
		ResultEarnGoldLabel 		= null;	
		ResultScoreLabel 			= null;
		ResultHighScoreLabel 		= null;
		ResultMonsterDeadCountLabel 		= null;
		
		ResultPopupMainSprite 				= null;
		ResultPopupRestartSprite 			= null;
		
		ResultBestScoreSprite				= null;		

		fAddExpUpdateDeltaTime = 0.0f;
		fAddLevelBonusScoreUpdateDeltaTime	= 0.0f;
		fUpdateResultScoring = 0.0f;
		fAddHighScoreUpdateDeltaTime		= 0.0f;
		fAddMonsterDeadCountUpdateDeltaTime = 0.0f;
	}
	public void SetResultPopupPage()
	{
		fUpdateResultScoring = 1.0f;
		fResultExpUpdateDeltaTime = 0.0f;
		fAddExpUpdateDeltaTime = 0.0f;
	    fAddGoldUpdateDeltaTime	= 0.0f;
	    fAddLevelBonusScoreUpdateDeltaTime = 0.0f;
	    fAddHighScoreUpdateDeltaTime = 0.0f;
		fAddMonsterDeadCountUpdateDeltaTime = 0.0f;
		
		
		nEarnGold = 0;
		nEarnExp = 0;
		nCurrentScore = 0;
		// The high score starts from the stored value rather than zero, so it only rolls upward by
		// the amount of improvement.
		nHighScore = ClientDataScript.HighScore;
		nMonsterDeadCount = 0;	
		
		// The badge object is found before it is deactivated, because GameObject.Find returns only
		// active objects. Update reactivates it later.
		ResultBestScoreObject = GameObject.Find("ResultBestScoreObject");
		ResultBestScoreSprite = GetSpriteObjectComponent("ResultBestScoreSprite");
		ResultBestScoreSprite.enabled = false;
		ResultBestScoreHandSprite = GetSpriteObjectComponent("ResultBestScoreHandSprite");		
		ResultBestScoreHandSprite.enabled = false;
		ResultBestScoreObject.SetActive(false);
		
		
		ResultPopupRestartSprite = GetSpriteObjectComponent("ResultPopupRestartSprite");
		ResultPopupMainSprite = GetSpriteObjectComponent("ResultPopupMainSprite");
			
		ResultEarnGoldLabel	= GetLabelObjectComponent("ResultEarnGoldLabel");				
		ResultExpLabel 		= GetLabelObjectComponent("ResultExpLabel");		

		ResultScoreLabel 	= GetLabelObjectComponent("ResultScoreLabel");
		ResultHighScoreLabel 	= GetLabelObjectComponent("ResultHighScoreLabel");
		ResultMonsterDeadCountLabel 	= GetLabelObjectComponent("ResultMonsterDeadCountLabel");
		
		
		for( int i = 0 ; i < ResultMaterialCountLabel.Length ; i ++ )
		{
			// Material IDs step by 100 per label. For example, i=0 gives 20100 for label 1, and
			// i=3 gives 20400 for label 4. A material with no entry shows 0.
			int ItemNumber = 20000 + ((i+1) * 100);
			int nItemCount = 0;
			
			if( ClientDataScript.DicEarnMaterialList.ContainsKey(ItemNumber) == true )
				nItemCount = ClientDataScript.DicEarnMaterialList[ItemNumber] ^ MainRootScript.KeyCode;	
			
			string LabelName = "ResultMaterialCountLabel" + (i+1).ToString();
						
			ResultMaterialCountLabel[i] = GetLabelObjectComponent(LabelName);	
			ResultMaterialCountLabel[i].text = nItemCount.ToString();					
		}	
		
		ResultEarnGoldLabel.text = nEarnGold.ToString();				
		ResultExpLabel.text = nEarnExp.ToString();						
		ResultScoreLabel.text = nCurrentScore.ToString();
		ResultHighScoreLabel.text = nHighScore.ToString();				
		ResultMonsterDeadCountLabel.text = nMonsterDeadCount.ToString();						

		GameObject PopupObject = GameObject.Find("ResultPopupObject");	
		// Scales the popup up to full size over 0.15 seconds with ease-out.
		TweenScale PopupTween = TweenScale.Begin(PopupObject, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));	
		PopupTween.method = UITweener.Method.EaseOut;		
	}
}
