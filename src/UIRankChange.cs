/*
 * Shows a popup comparing this user with the friend they overtook and animates the swap of their
 * ranks. SetRankChangePage must run first: it finds the widgets by name, fills both rows from the
 * shared score table, starts profile-texture loads and arms a one-second delay. Update then
 * attaches each texture once it arrives, counts the delay down and spins both rows through 180
 * degrees, after which it reveals the close button and the boast object. OnPopupClose shrinks the
 * popup and hands teardown to the GUI manager, and DestroyRankChangePage clears the references so
 * Update stops touching the widgets.
 */
using UnityEngine;

public class UIRankChange : MonoBehaviour 
{
	MainRoot	MainRootScript		= null;
    UserScoreTableScript        ScoreTableScript    = null;
	GameGUIManager	GUIManagerScript	= null;	
	ClientUserDataScript		ClientDataScript	= null;
	
	UIResult					UIResultScript		= null;
	
	GameObject		RankChangeCloseObject = null;
	GameObject		RankChangeBoastObject = null;
	
	GameObject		DiffOrderObject = null;
	GameObject		MyOrderObject = null;
	
	UITexture		DiffImageSprite		= null;
	UISprite		DiffRankSprite 		= null;
	UISprite		DiffSelectedSprite	= null;
	UILabel			DiffRankLabel 		= null;
	UILabel			DiffScoreLabel 		= null;
	UILabel			DiffNameLabel 		= null;
	
	UITexture		MyImageSprite		= null;						
	UISprite		MyRankSprite 		= null;
	UISprite		MySelectedSprite 	= null;
	
	UILabel			MyRankLabel 		= null;
	UILabel			MyScoreLabel 		= null;
	UILabel			MyNameLabel 		= null;


	UISprite		RankChangeCloseSprite = null;
	
	GameObject		RankObject0	= null;
	GameObject		RankObject1	= null;
	
	/// <summary>
	/// Seconds left before the flip starts. SetRankChangePage sets it to 1.0 and Update counts it
	/// down.
	/// </summary>
	float			fRankDelaySec = 0.0f;
	/// <summary>
	/// True while the flip runs. Update clears it once myRotValue reaches 180.
	/// </summary>
	bool			bRankChanged = false;
	/// <summary>
	/// Current flip angle in degrees, rising from 0 toward 180.
	/// </summary>
	float 			myRotValue = 0.0f;
	
	// Use this for initialization
	void Start () 
	{
		// Each lookup needs the named object to be active in the scene when Start runs; otherwise
		// Find returns null and GetComponent throws a NullReferenceException.
		GameObject tempObject = GameObject.Find("MainRoot");
		MainRootScript = tempObject.GetComponent<MainRoot>();

		GameObject tempObject3 = GameObject.Find("BWDGUIManager");
		GUIManagerScript = tempObject3.GetComponent<GameGUIManager>();

		GameObject tempObject4 = GameObject.Find("UserInfomationData");
		ScoreTableScript = tempObject4.GetComponent<UserScoreTableScript>();

		GameObject tempObject5 = GameObject.Find("ClientUserData");
		ClientDataScript = tempObject5.GetComponent<ClientUserDataScript>();

		GameObject tempObject6 = GameObject.Find("ResultGUI");
		UIResultScript = tempObject6.GetComponent<UIResult>();

	}
	
	// Update is called once per frame
	void Update() 
	{
		// Waits until the profile texture has arrived, then shows it once; enabling the sprite
		// stops this check from running again. While this user's entry is absent from the table
		// the check is skipped.
		if( MyImageSprite != null && MyImageSprite.enabled == false && 
		    ScoreTableScript.DicUserInfomationTableList.ContainsKey(ClientDataScript.UniqueID) &&
		    ScoreTableScript.DicUserInfomationTableList[ClientDataScript.UniqueID].profileTexture != null )
		{
			MyImageSprite.mainTexture =  ScoreTableScript.DicUserInfomationTableList[ClientDataScript.UniqueID].profileTexture;
			MyImageSprite.enabled = true;
		}		

		// Same deferred texture hookup for the overtaken friend, keyed by the name UIResult
		// recorded; it is skipped while that entry is absent from the table.
		if( DiffImageSprite != null && DiffImageSprite.enabled == false && 
		    ScoreTableScript.DicUserInfomationTableList.ContainsKey(UIResultScript.DiffUserUniqueName) &&
		    ScoreTableScript.DicUserInfomationTableList[UIResultScript.DiffUserUniqueName].profileTexture != null )
		{
			DiffImageSprite.mainTexture =  ScoreTableScript.DicUserInfomationTableList[UIResultScript.DiffUserUniqueName].profileTexture;
			DiffImageSprite.enabled = true;
		}	
		
		// The countdown only starts the flip once the time drops below zero, so the full delay
		// must pass first.
		if( fRankDelaySec > 0.0f )
		{
			fRankDelaySec -= Time.smoothDeltaTime;
			if( fRankDelaySec < 0.0f )
				bRankChanged = true;
		}
		
		if( bRankChanged )
		{
			// At 360 degrees per second the angle reaches 180 in about half a second. The last
			// step can pass 180 slightly, and that angle is still applied below.
			if( myRotValue < 180.0f )
			{
				myRotValue += 360.0f * Time.smoothDeltaTime;
			}
			else
			{
				// Once the flip ends, the close button becomes visible and clickable and the boast
				// object is shown. Clearing the flag freezes the rows at their final angle.
				RankChangeCloseSprite.enabled = true;
				RankChangeCloseSprite.collider.enabled = true;
				RankChangeBoastObject.SetActive(true);
				bRankChanged = false;			
			}
			
			Quaternion	v_relRot = Quaternion.Euler(0.0f, 0.0f, (myRotValue));
			// The rank objects turn the opposite way to the order objects. For example, at 90
			// degrees the order objects sit at 90 and the rank objects at 270.
			Quaternion	v_enemyRot = Quaternion.Euler(0.0f, 0.0f, (360.0f - myRotValue));
			
			MyOrderObject.transform.localRotation = v_relRot;
			RankObject0.transform.localRotation = v_enemyRot;			

			DiffOrderObject.transform.localRotation = v_relRot;
			RankObject1.transform.localRotation = v_enemyRot;

		}		
	}

	public void OnPopupClose()
	{
		GameObject GUISoundObject	= GameObject.Find("GUISound");		
		GUISound	MainGUISound	= GUISoundObject.GetComponent<GUISound>();
		MainGUISound.PlayMainSceneGUIClickSound();

		GameObject PopupObject = GameObject.Find("RankChangePopupObject");	
		
		// Shrinks the popup to zero scale over 0.15 seconds. When the tween finishes it calls
		// OnCloseRankChangePopup on this object by name, so that string must match the method
		// name.
		TweenScale PopupTween = TweenScale.Begin(PopupObject, 0.15f, new Vector3(0.0f, 0.0f, 1.0f));
		PopupTween.eventReceiver = this.gameObject;
		PopupTween.callWhenFinished = "OnCloseRankChangePopup";
	}

	public void OnCloseRankChangePopup()
	{
		// Runs only after the close tween finishes, so the popup is removed after it has visibly
		// shrunk.
		GUIManagerScript.OnDestroyRankChangePopup();
	}

	public void OnRankChangeBoastClick()
	{
		GameObject GUISoundObject	= GameObject.Find("GUISound");		
		GUISound	MainGUISound	= GUISoundObject.GetComponent<GUISound>();
		MainGUISound.PlayMainSceneGUIClickSound();
		
		GUIManagerScript.OpenBoastFriendPopup();
	}
	
	public void SetBoastButton()
	{
				
	}
	
	UISprite GetSpriteObjectComponent(string ObjectName)
	{
		// GameObject.Find matches only active objects, so the target must be active when this is
		// called.
		GameObject tempObject = GameObject.Find(ObjectName);
		return tempObject.GetComponent<UISprite>();	
	}
	
	UILabel GetLabelObjectComponent(string ObjectName)
	{
		GameObject tempObject = GameObject.Find(ObjectName);
		return tempObject.GetComponent<UILabel>();	
	}
	
	UITexture GetTextureObjectComponent(string ObjectName)
	{
		GameObject tempObject = GameObject.Find(ObjectName);
		return tempObject.GetComponent<UITexture>();	
	}
	
	public void DestroyRankChangePage()
	{	
		// Clearing MyImageSprite and DiffImageSprite turns off Update's texture checks. Clearing
		// the rows stops anything from writing to widgets that are being destroyed.
		RankChangeCloseObject = null;
		RankChangeBoastObject = null;
		
		DiffOrderObject = null;
		MyOrderObject = null;
		
		RankObject0 = null;
		RankObject1 = null;
		
		DiffImageSprite		= null;
		DiffRankSprite 		= null;
		DiffSelectedSprite		= null;
		DiffRankLabel 		= null;
		DiffScoreLabel 		= null;
		DiffNameLabel 		= null;
		
		MyImageSprite		= null;						
		MyRankSprite 		= null;
		MySelectedSprite		= null;
		
		MyRankLabel 		= null;
		MyScoreLabel 		= null;
		MyNameLabel 		= null;
		
	}
	
	public void SetRankChangePage()
	{
		// The boast object is found while it is still active and then hidden. Update shows it
		// again once the flip ends.
		RankChangeCloseSprite	= GetSpriteObjectComponent("RankChangeCloseSprite");
		RankChangeBoastObject = GameObject.Find("RankChangeBoastObject");
		
		DiffOrderObject = GameObject.Find("DiffOrderObject");
		MyOrderObject = GameObject.Find("MyOrderObject");
		
		RankChangeBoastObject.SetActive(false);
		
		DiffImageSprite	= GetTextureObjectComponent("DiffImageSprite");						
		DiffRankSprite 	= GetSpriteObjectComponent("DiffRankSprite");
		DiffSelectedSprite	= GetSpriteObjectComponent("DiffSelectedSprite");
		
		DiffRankLabel 	= GetLabelObjectComponent("DiffRankLabel");
		DiffScoreLabel 	= GetLabelObjectComponent("DiffScoreLabel");
		DiffNameLabel 	= GetLabelObjectComponent("DiffNameLabel");
		
		MyImageSprite	= GetTextureObjectComponent("MyImageSprite");						
		MyRankSprite 	= GetSpriteObjectComponent("MyRankSprite");
		MySelectedSprite	= GetSpriteObjectComponent("MySelectedSprite");
		
		MyRankLabel 	= GetLabelObjectComponent("MyRankLabel");
		MyScoreLabel 	= GetLabelObjectComponent("MyScoreLabel");
		MyNameLabel 	= GetLabelObjectComponent("MyNameLabel");

		RankObject0	= GameObject.Find("RankObject0");
		RankObject1	= GameObject.Find("RankObject1");
				
		// The friend's row is filled only if UIResult's recorded name is a key in the table. The
		// rank label replaces the rank sprite in that case.
		if( ScoreTableScript.DicUserInfomationTableList.ContainsKey(UIResultScript.DiffUserUniqueName) == true)
		{
			DiffRankSprite.enabled = false;
			DiffRankLabel.enabled = true;
			
			DiffRankLabel.text = ScoreTableScript.DicUserInfomationTableList[UIResultScript.DiffUserUniqueName].CurrentFriendRankOrder.ToString();
			
			DiffNameLabel.text = ScoreTableScript.DicUserInfomationTableList[UIResultScript.DiffUserUniqueName].nickname;
			
			string tempweekstr1 = ScoreTableScript.DicUserInfomationTableList[UIResultScript.DiffUserUniqueName].WeekHighScore.ToString();
			System.Int32 tempweek1 = tempweekstr1.Length;            
			// Inserts thousands separators from the right, so earlier indices stay valid. For
			// example, "1234567" has length 7, so i=4 gives "1234,567" and then i=1 gives
			// "1,234,567". Strings of three characters or fewer are left as they are.
			for (int i = tempweek1 - 3; i > 0; i -= 3)  
			{                
				tempweekstr1 = tempweekstr1.Insert(i, ","); 
			}
			DiffScoreLabel.text = tempweekstr1;
			
			DiffSelectedSprite.spriteName = "hero" + ScoreTableScript.DicUserInfomationTableList[UIResultScript.DiffUserUniqueName].userSelectedCharacter.ToString();
			
			// Starts a texture load only when the entry is not already loading. Update picks the
			// texture up when it arrives.
			if(ScoreTableScript.DicUserInfomationTableList[UIResultScript.DiffUserUniqueName].imageLoading == false)
				StartCoroutine(ScoreTableScript.DicUserInfomationTableList[UIResultScript.DiffUserUniqueName].SetUserTexture());	
		}
		
		if( ScoreTableScript.DicUserInfomationTableList.ContainsKey(ClientDataScript.UniqueID) == true)
		{
			MyRankSprite.enabled = false;
			MyRankLabel.enabled = true;
			
			MyRankLabel.text = ScoreTableScript.DicUserInfomationTableList[ClientDataScript.UniqueID].CurrentFriendRankOrder.ToString();
			
			// This user's name comes from the client data, not from the table entry.
			MyNameLabel.text = ClientDataScript.userNickName;
			
			string tempweekstr = ScoreTableScript.DicUserInfomationTableList[ClientDataScript.UniqueID].WeekHighScore.ToString();
			System.Int32 tempstrcount = tempweekstr.Length;            
			for (int i = tempstrcount - 3; i > 0; i -= 3)  
			{                
				tempweekstr = tempweekstr.Insert(i, ","); 
			}
			MyScoreLabel.text = tempweekstr;
			
			MySelectedSprite.spriteName = "hero" + ScoreTableScript.DicUserInfomationTableList[ClientDataScript.UniqueID].userSelectedCharacter.ToString();
			
			if(ScoreTableScript.DicUserInfomationTableList[ClientDataScript.UniqueID].imageLoading == false)
				StartCoroutine(ScoreTableScript.DicUserInfomationTableList[ClientDataScript.UniqueID].SetUserTexture());	
		}
		
		// The close button stays hidden and its collider off until the flip completes, so the
		// popup cannot be closed mid-animation.
		RankChangeCloseSprite.enabled = false;
		RankChangeCloseSprite.collider.enabled = false;
		fRankDelaySec = 1.0f;
	}
}
