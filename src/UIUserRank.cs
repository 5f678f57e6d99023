/*
 * Drives one row of the friend ranking list. Start collects child widgets by name, points every
 * button message at this component, fills the row from UserTable (or only the nickname when bTest
 * is set), and then starts the heart cooldown through SetLeftSendTime. Each frame, Update shows
 * the profile texture once it arrives, counts difTotalSeconds down toward the next allowed heart
 * send, and adds in time spent while the app was paused. When the count reaches zero it calls
 * QueryLeftSendTime, which resets the heart sprites and posts a request. OnHeartStateClick shows a
 * different action for the local user, a friend still cooling down, and a friend who can receive a
 * heart.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIUserRank : MonoBehaviour {
	
	private MainRoot					MainRootScript				= null;
	private GameGUIManager				GUIManagerScript			= null;
	private ClientUserDataScript		ClientDataScript			= null;
	private UIUserInfo					UIUserInfoScript			= null;
	
	public UserInfomationTable			UserTable;
	
	public UIFont						WhiteNumberFont				= null;
	public UIFont						YellowNumberFont			= null;
	
	public GameObject					UserHeartObject				= null;

	private UILabel						RankLabel					= null;
	private UILabel						UserNameLabel				= null;
	private UILabel						UserScoreLabel				= null;
	private UILabel						UserLeftSendLabel			= null;
	
	private UISprite					BackSprite					= null;
	private UISprite					HeartBackSprite				= null;
	private UISprite					HeartSprite					= null;
	private UISprite					HeartStateSprite			= null;
	private UISprite					RankSprite					= null;
	private UISprite					UserSelectedSprite			= null;
	private UITexture					UserImageSprite				= null;
	
	/// <summary>
	/// Seconds left before another heart may be sent to this friend. A positive value means cooling
	/// down. SetLeftSendTime sets it and Update decreases it.
	/// </summary>
	private double						difTotalSeconds				= 0.0;
	
	/// <summary>
	/// While true, the countdown label replaces the heart icons, and fShowLeftSendTime counts down
	/// how long that display lasts.
	/// </summary>
	private bool						bShowLeftSend				= false;

	private float						fShowLeftSendTime			= 0.0f;
	
	public bool							bTest						= false;
	public bool							bLastWeek					= false;
	
	/// <summary>
	/// Local copy of UserTable.bSent. Update compares the two, so a send flagged on the shared
	/// table restarts the cooldown exactly once.
	/// </summary>
	private bool						bSent						= false;

	/// <summary>
	/// Set on resume. fPauseTimeInterval holds the realtime at pause, and after resume it holds the
	/// paused duration that Update subtracts once.
	/// </summary>
	private bool						PauseTime					= false;
	private float						fPauseTimeInterval			= 0.0f;

	// Use this for initialization
	void Start () 
	{
		GameObject MainRootObject		= GameObject.Find("MainRoot");
		MainRootScript					= MainRootObject.GetComponent<MainRoot>();
		
		GameObject GUIManagerObject		= GameObject.Find("BWDGUIManager");
		GUIManagerScript				= GUIManagerObject.GetComponent<GameGUIManager>();

		GameObject ClientDataObject		= GameObject.Find("ClientUserData");
		ClientDataScript				= ClientDataObject.GetComponent<ClientUserDataScript>();
		
		GameObject UserInfoObject		= GameObject.Find("UserInfoGUI");
		UIUserInfoScript				= UserInfoObject.GetComponent<UIUserInfo>();
		
		// Widgets are matched by object name. A name that is not found leaves its field null, and
		// the first later use of it throws.
		UILabel[] LabelComponents				= gameObject.GetComponentsInChildren<UILabel>();
		for ( int i = 0; i < LabelComponents.Length; ++i )
		{
			if ( LabelComponents[i].name == "RankLabel" )
				RankLabel						= LabelComponents[i];
			else if ( LabelComponents[i].name == "UserNameLabel" )
				UserNameLabel					= LabelComponents[i];
			else if ( LabelComponents[i].name == "UserScoreLabel" )
				UserScoreLabel					= LabelComponents[i];
			else if ( LabelComponents[i].name == "UserLeftSendLabel" )
			{
				UserLeftSendLabel				= LabelComponents[i];	
				// Hidden until the player taps a heart that is still on cooldown.
				UserLeftSendLabel.enabled		= false;
			}
		}
		
		UISprite[] SpriteComponents				= gameObject.GetComponentsInChildren<UISprite>();	
		for ( int i = 0; i < SpriteComponents.Length; ++i )
		{
			if ( SpriteComponents[i].name == "BackSprite" )
				BackSprite					= SpriteComponents[i];
			else if ( SpriteComponents[i].name == "HeartBackSprite" )
				HeartBackSprite				= SpriteComponents[i];
			else if ( SpriteComponents[i].name == "HeartSprite" )
				HeartSprite					= SpriteComponents[i];
			else if ( SpriteComponents[i].name == "HeartStateSprite" )
				HeartStateSprite			= SpriteComponents[i];
			else if ( SpriteComponents[i].name == "RankSprite" )
				RankSprite					= SpriteComponents[i];
			else if ( SpriteComponents[i].name == "UserSelectedSprite" )
				UserSelectedSprite			= SpriteComponents[i];
		}	
		
		UITexture[] TextureComponents			= gameObject.GetComponentsInChildren<UITexture>();
		for ( int i = 0; i < TextureComponents.Length; ++i )
		{
			if ( TextureComponents[i].name == "UserImageSprite" )
			{
				UserImageSprite					= TextureComponents[i];
				// Stays disabled until Update finds a profile texture on UserTable.
				UserImageSprite.enabled			= false;
			}
		}
		
		UIButtonMessage[] ButtonMessgeComponents	= gameObject.GetComponentsInChildren<UIButtonMessage>();
		for ( int i = 0; i < ButtonMessgeComponents.Length; ++i )
		{
			// Retargets every child button to this object, so clicks reach OnHeartStateClick and
			// OnUserRankClick here.
			ButtonMessgeComponents[i].target	= gameObject;	
		}
		
		if ( bLastWeek )
		{
			UserHeartObject.SetActive( false );
		}
		
		// In test mode only the nickname is shown. Rank, score and background are left as
		// authored, but SetLeftSendTime still runs below.
		if ( bTest )
		{
			UserNameLabel.text				= UserTable.nickname;
		}
		else
		{
			SetUserInfo();
		}
		
		SetLeftSendTime();
	}

	private void SetUserInfo()
	{
		if ( UserTable == null )
			return;

		//  set rankLabel
		int nRankOrder		= 0;
		if ( bLastWeek )
		{
			nRankOrder		= UserTable.LastFriendRankOrder;
		}
		else
		{
			nRankOrder		= UserTable.CurrentFriendRankOrder;
		}

		
		// Ranks 1 to 3 show a medal sprite and hide the number. Any other value, including 0,
		// shows the number in the label.
		if ( nRankOrder == 1 )
		{
			RankSprite.spriteName				= "1rank";
			RankSprite.MakePixelPerfect();
			RankSprite.enabled					= true;
			RankLabel.enabled					= false;
		}
		else if ( nRankOrder == 2 )
		{
			RankSprite.spriteName				= "2rank";
			RankSprite.MakePixelPerfect();
			RankSprite.enabled					= true;
			RankLabel.enabled					= false;
		}
		else if ( nRankOrder == 3 )
		{
			RankSprite.spriteName				= "3rank";
			RankSprite.MakePixelPerfect();
			RankSprite.enabled					= true;
			RankLabel.enabled					= false;
		}
		else
		{
			RankSprite.enabled					= false;
			RankLabel.enabled					= true;
			RankLabel.text						= nRankOrder.ToString();

		}
			
		
		//  set hero state
		UserSelectedSprite.spriteName			= "hero" + UserTable.userSelectedCharacter.ToString();
		
		// Tints the row whose nickname equals the static MainRoot.NickName.
		if ( MainRoot.NickName == UserTable.nickname )
		{
			BackSprite.color					= new Color( 0.5f, 1.0f, 0.0f, 1.0f );
		}
		//  set nickname
		UserNameLabel.text						= UserTable.nickname;
		
		int WeekScore						= 0;
		
		if ( bLastWeek )
			WeekScore						= UserTable.LastWeekScore;
		else
			WeekScore						= UserTable.WeekHighScore;
				
		
		// A score of zero or a negative score displays as "0".
		if ( WeekScore <= 0 )
		{
			UserScoreLabel.text				= "0";
		}
		else
		{
			string StrScore					= WeekScore.ToString();
			int nAppendCount				= StrScore.Length;
			
			// Inserts thousands separators from the right. For 1234567, the length is 7: 4 gives
			// "1234,567", 1 gives "1,234,567", and -2 ends the loop. For a 3-digit score the first
			// step reaches 0, so nothing is inserted.
			while ( nAppendCount > 0 )
			{
				nAppendCount				-= 3;
				if ( nAppendCount > 0 )
				{
					StrScore				= StrScore.Insert( nAppendCount, "," );
				}
			}
			
			UserScoreLabel.text				= StrScore;
		}
		
		
		// Only the local user's row changes its background and heart-state icon here. The icon
		// shows "heart_off" when either block flag is set.
		if ( UserTable.localUser )
		{
			BackSprite.spriteName		= "rank_me";
			BackSprite.MakePixelPerfect();
			
			if ( UserTable.message_blocked || UserTable.userMessageBlocked )
			{
				HeartStateSprite.spriteName	= "heart_off";
				HeartStateSprite.MakePixelPerfect();
				HeartStateSprite.enabled	= true;
			}
			else
			{
				HeartStateSprite.spriteName = "heart_me_on";
				HeartStateSprite.MakePixelPerfect();
				HeartStateSprite.enabled	= true;
			}
		}
		else
		{
		
		}
	}

	/// <summary>
	/// On pause, records realtimeSinceStartup. On resume, turns that into the length of the pause
	/// and flags Update to subtract it from the cooldown once, so time spent paused still counts.
	/// </summary>
	void OnApplicationPause ( bool boolean )
	{
		if ( boolean )
		{
			fPauseTimeInterval = Time.realtimeSinceStartup;
		}
		else
		{
			PauseTime = true;
			fPauseTimeInterval = Time.realtimeSinceStartup - fPauseTimeInterval;
		}
	} 
	
	// Update is called once per frame
	void Update () 
	{
		// The profile texture may load after Start. Once it is non-null it is assigned and the
		// widget is enabled, and the enabled check stops the assignment from repeating.
		if ( UserImageSprite != null && !UserImageSprite.enabled && UserTable.profileTexture != null )
		{
			UserImageSprite.mainTexture			= UserTable.profileTexture;
			UserImageSprite.enabled				= true;
		}

		if ( UserTable.bSent && !bSent )
		{
			bSent					= true;
			SetLeftSendTime();
		}

		// On the frame after resuming, the whole pause is subtracted instead of the frame delta.
		// For example, 90 s left and a 100 s pause give -10, so QueryLeftSendTime runs in that
		// same frame.
		if ( difTotalSeconds > 0 )
		{
			if ( PauseTime == true  )
			{
				PauseTime = false;
				difTotalSeconds -= fPauseTimeInterval;
			}
			else
				difTotalSeconds 		-= Time.smoothDeltaTime;
			
 			if ( difTotalSeconds <= 0 )
			{
				QueryLeftSendTime();
			}
		}
		
		if ( bShowLeftSend )
		{			
			fShowLeftSendTime	-= Time.smoothDeltaTime;
			// The cast truncates before dividing. For example, 125.7 s gives 125, which is 2 min 5
			// s and displays as "02:05".
			int nLeftMin			= (int)difTotalSeconds / 60;
			int nLeftSec			= (int)difTotalSeconds % 60;

			string StrTemp			= string.Empty;
			if ( nLeftSec < 10 )
			{
				StrTemp				= "0" + nLeftSec.ToString();
			}
			else
			{
				StrTemp				= nLeftSec.ToString();
			}
			
			string StrMinTemp		= string.Empty;
			if ( nLeftMin < 10 )
			{
				StrMinTemp			= "0" + nLeftMin.ToString();
			}
			else
			{
				StrMinTemp			= nLeftMin.ToString();
			}
			
			string StrLeft			= string.Format( "{0}:{1}", StrMinTemp, StrTemp );
			
			UserLeftSendLabel.text	= StrLeft;
			// After the 3-second display, the heart icons and the heart's collider come back.
			if ( fShowLeftSendTime < 0.0f )
			{
				bShowLeftSend		= false;
				UserLeftSendLabel.enabled	= false;
				HeartSprite.enabled	= true;
				HeartSprite.collider.enabled	= true;
				HeartStateSprite.enabled	= true;
			}
		}
	}
	
	public void OnHeartStateClick()
	{
		GameObject GUISoundObject		= GameObject.Find( "GUISound" );
		GUISound GUISoundScript			= GUISoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		
		// For the local user: if message_blocked is set, an OK popup says receiving must be
		// enabled first. Otherwise, a yes/no popup asks to block if not yet blocked, and the
		// connect UI with MessageBlocked opens if already blocked.
		if ( UserTable.localUser )
		{
			if ( UserTable.message_blocked )
			{
				GUIManagerScript.OpenMessagePopup( UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "카카오톡에서 먼저 수신설정을 하셔야합니다.\n\n카카오톡 > 더보기 > 카카오계정 >\n연결된 앱 관리 > [히어로즈 VS 좀비] >\n'카카오톡으로 메세지 수신' 체크" );
			}
			else
			{
				if ( !UserTable.userMessageBlocked )
				{
				    GUIManagerScript.OpenMessagePopup( UIMessagePopup.PopupType.MESSAGE_BLOCKED, UIMessagePopup.PopupStyle.POPUP_YESNO, "수신 거부를 하면 친구들에게 하트를 받을수 없습니다.\n수신거부 하시겠습니까? " );
				}
				else
				{
					GUIManagerScript.OpenConnectUI( UIConnect.ConnectFlag.MessageBlocked );
				}
			}
		}
		else if ( UserTable.bSent && bShowLeftSend == false )
		{
			fShowLeftSendTime		= 3;
			bShowLeftSend 			= true;
			UserLeftSendLabel.enabled	= true;
			HeartSprite.enabled		= false;
			HeartSprite.collider.enabled	= false;
			HeartStateSprite.enabled 	= false;
		}
		else
		{
			// For a recipient with either block flag, the heart collider is disabled and a notice
			// is shown. Otherwise the recipient's id and name and SendMessageType 1 are stored on
			// the GUI manager before the yes/no send popup opens.
			if ( UserTable.message_blocked || UserTable.userMessageBlocked )
			{
				HeartSprite.collider.enabled	= false;
				GUIManagerScript.OpenMessagePopup( UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "메세지 수신을 거부한 유저입니다." );
			}
			else
			{				
				GUIManagerScript.SetReceiveUniqueName( UserTable.user_id, UserTable.nickname );
				GUIManagerScript.SendMessageType		= 1;
				string Temp           = string.Format( "[64AAFF]{0}[-]님에게 [FF0000]영웅의 심장[-]과\n카카오톡 메세지를 보내시겠습니까?\n(정신력점수 +3점)", UserTable.nickname );
				GUIManagerScript.OpenMessagePopup( UIMessagePopup.PopupType.SENDHEART_SENDMESSAGE, UIMessagePopup.PopupStyle.POPUP_YESNO, Temp );
			}
		}
	}
		
	public void OnUserRankClick()
	{
		// Clicks on last-week rows are ignored. The table is handed to UIUserInfo before the popup
		// opens, because SetUserInfoPopupPage reads it.
		if ( !bLastWeek )
		{
			GameObject GUISoundObject		= GameObject.Find( "GUISound" );
			GUISound GUISoundScript			= GUISoundObject.GetComponent<GUISound>();
			GUISoundScript.PlayMainSceneGUIClickSound();			
			
			UIUserInfoScript.UserInfoTable			= UserTable;
			GUIManagerScript.OpenUIUserInfoPopup();
		}
	}
	
	public void SetLeftSendTime()
	{
		// The local user has no cooldown: both sent flags are cleared and only the state icon is
		// set.
		if ( UserTable.localUser )
		{
			UserTable.bSent			= false;
			bSent					= false;
			if ( UserTable.message_blocked || UserTable.userMessageBlocked )
			{
				HeartStateSprite.spriteName	= "heart_off";
				HeartStateSprite.MakePixelPerfect();
				HeartStateSprite.enabled	= true;
			}
			else
			{
				HeartStateSprite.spriteName = "heart_me_on";
				HeartStateSprite.MakePixelPerfect();
				HeartStateSprite.enabled	= true;
			}
		}
		else
		{
		
			// A LeftSendTime of 2 characters or fewer leaves difTotalSeconds unchanged. Longer
			// strings are parsed by Convert.ToDateTime, which throws on text it cannot parse.
			if ( UserTable.LeftSendTime.Length > 2 )
			{
				DateTime LastSendTime 	= Convert.ToDateTime( UserTable.LeftSendTime );
				DateTime Now 			= MainRootScript.CurrentDateTime;
				// This local named Time hides UnityEngine.Time inside this block.
				TimeSpan Time 			= Now.Subtract( LastSendTime );
			
				int nHeartMinute		= 60;
				double dPassedSeconds	= Time.TotalSeconds;
				// The cooldown is 60 minutes minus the time elapsed, measured against
				// MainRoot.CurrentDateTime. A send 20 min ago leaves 2400 s and shows "heart02". A
				// send 70 min ago gives -600 s, so QueryLeftSendTime runs immediately.
				difTotalSeconds			= ( nHeartMinute * 60 ) - dPassedSeconds;
				if ( difTotalSeconds > 0 )
				{
					HeartSprite.spriteName	= "heart02";
					HeartSprite.MakePixelPerfect();
				}
				else 
				{
					QueryLeftSendTime();
				}
			}
			else
			{
			}
		}
	}
	
	/// <summary>
	/// Ends the cooldown: it clears both sent flags, picks heart sprites according to the block
	/// flags, and starts the request coroutine.
	/// </summary>
	public void QueryLeftSendTime()
	{
		UserTable.bSent			= false;
		bSent					= false;
		if ( UserTable.message_blocked || UserTable.userMessageBlocked )
		{
			HeartSprite.spriteName	= "heart02";
			HeartSprite.MakePixelPerfect();
			
			HeartStateSprite.spriteName	= "heart_off";
			HeartStateSprite.MakePixelPerfect();
		}
		else
		{
			HeartSprite.spriteName	= "heart";
			HeartStateSprite.spriteName	= "heart_send";
			HeartSprite.MakePixelPerfect();
			HeartStateSprite.MakePixelPerfect();
		}
		StartCoroutine( SetUserSendMessageQuery() );
	}
	
	/// <summary>
	/// Posts one form whose statement deletes the invite row matching UserTable.InviteID, then
	/// waits for the request to complete. Nothing is read from the response.
	/// </summary>
	public IEnumerator SetUserSendMessageQuery()
	{
    	string RemoteScriptUrl;
        RemoteScriptUrl 						= "http://www.gamestudio.example/xe/hvz_1/TStore/selectupdatequerywrapper.php";
		
        WWWForm PostForm 						= new WWWForm();
		string query							= string.Format( "DELETE FROM HVZ_InviteFriendTableInfoTStore WHERE InviteCountID={0}", UserTable.InviteID );
		
		PostForm.AddField("mswtype", "singlequery");
		PostForm.AddField("mswdatabase", "compass2012");
		PostForm.AddField("mswstatement", query);
		PostForm.AddField("mswdata", "n.d.");
		
		WWW wwwRequest 							= new WWW( RemoteScriptUrl, PostForm );
        yield return wwwRequest;
		
		if ( wwwRequest.isDone )
		{

		}
	}
	
}
