/*
 * Drives one row of a friend list in one of three modes chosen by nMessageType: 0 for invites, 1
 * for gifts and 2 for boasts. The creator (UIGiftFriend, for one) sets UserTable and nMessageType
 * right after instantiating the row, before Start runs. Start finds the child label, sprite and
 * image by name, then calls SetUserInfo to draw the row for that mode. Update shows the profile
 * texture once it appears on UserTable and greys out the button when the table is flagged as
 * invited or boasted. OnInviteClick passes the chosen friend to the GUI manager and opens the
 * matching confirmation popup.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIInviteFriend : MonoBehaviour {
	private MainRoot MainRootScript;
	private GameGUIManager GUIManagerScript;
	private ClientUserDataScript ClientDataScript;
	
	public UserInfomationTable UserTable;
	private UILabel UserNameLabel;
	private UISprite InviteBackSprite;
	private UISprite InviteFrontSprite;
	private UITexture UserImageSprite;
	
	/// <summary>
	/// 0 means invite, 1 gift and 2 boast; any other value leaves the row's label and button as
	/// they are.
	/// </summary>
	public int nMessageType;
	
	/// <summary>
	/// Seconds left in the invite wait, written by SetLeftInviteTime.
	/// </summary>
	private	double difTotalSeconds;
	/// <summary>
	/// bInvite and bBoast make Update call SetInvited or SetBoasted only once, on the first frame
	/// the table flag is seen as true.
	/// </summary>
	private bool bInvite = false;
	private bool bBoast = false;
	
	void Start () {
		GameObject MainRootObject = GameObject.Find("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot>();
		GameObject BWDGUIManager = GameObject.Find("BWDGUIManager");
		GUIManagerScript = BWDGUIManager.GetComponent<GameGUIManager>();
		GameObject ClientDataObject = GameObject.Find("ClientUserData");
		ClientDataScript = ClientDataObject.GetComponent<ClientUserDataScript>();
		UILabel[] Labels = this.GetComponentsInChildren<UILabel>();
		for (int i = 0, imax = Labels.Length; i < imax; i++) {
			if (Labels[i].name == "UserNameLabel") {
				UserNameLabel = Labels[i];
				continue;
			}
		}
		
		UISprite[] Sprites = this.GetComponentsInChildren<UISprite>();
		for (int i = 0, imax = Sprites.Length; i < imax; i++) {
			if (Sprites[i].name == "InviteBackSprite") {
				InviteBackSprite = Sprites[i];
			}
		}
		
		UITexture[] Textures = this.GetComponentsInChildren<UITexture>();
		for (int i = 0, imax = Textures.Length; i < imax; i++) {
			if (Textures[i].name == "UserImageSprite") {
				UserImageSprite = Textures[i];
				// The image stays hidden until Update finds a profileTexture on UserTable.
				UserImageSprite.enabled = false;
			}
		}
		
		UIButtonMessage[] buttonmessages = this.GetComponentsInChildren<UIButtonMessage>();
		for (int i = 0, imax = buttonmessages.Length; i < imax; i++) {
			// Points every child button's message at this row, so this component handles the
			// messages those buttons send.
			buttonmessages[i].target = transform.gameObject;
		}
		
		SetUserInfo();
	}
	
	private void SetUserInfo() {
		if (UserTable == null)
			return;
		
		if (nMessageType == 0) {
			UserNameLabel.text = UserTable.nickname.ToString();
			if (UserTable.bInvited) {
				InviteBackSprite.spriteName = "invite_off";
				InviteBackSprite.MakePixelPerfect();
				InviteBackSprite.enabled = true;
			}
			else {
				InviteBackSprite.spriteName = "invite_on";
				InviteBackSprite.MakePixelPerfect();
				InviteBackSprite.enabled = true;
			}
		}
		else if (nMessageType == 1) {
			string message = string.Format("{0}님에게 크리스탈을", UserTable.nickname);
			UserNameLabel.text = message;
			InviteBackSprite.spriteName = "gift_b";
			InviteBackSprite.MakePixelPerfect();
			InviteBackSprite.enabled = true;
		}
		else if (nMessageType == 2) {
			string message = string.Format("{0}님에게 카카오톡으로", UserTable.nickname);
			UserNameLabel.text = message;
			if (UserTable.bBoasted) {
				// A row that has already boasted loses its collider and is tinted grey, so it
				// can't be clicked again.
				InviteBackSprite.collider.enabled = false;
				InviteBackSprite.spriteName = "boast_b";
				InviteBackSprite.color = Color.gray;
				InviteBackSprite.MakePixelPerfect();
				InviteBackSprite.enabled = true;
			}
			else {
				InviteBackSprite.spriteName = "boast_b";
				InviteBackSprite.MakePixelPerfect();
				InviteBackSprite.enabled = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (UserTable == null)
			return;
		
		// Once UserTable.profileTexture is set, the image is assigned and enabled a single time;
		// the enabled check stops it from being reassigned every frame.
		if (UserImageSprite != null && !UserImageSprite.enabled) {
			if (UserTable.profileTexture != null) {
				UserImageSprite.mainTexture = UserTable.profileTexture;
				UserImageSprite.enabled = true;
			}
		}
		
		if (nMessageType == 0) {
			if (UserTable.bInvited && !bInvite) {
				bInvite = true;
				SetInvited();
			}
		}
		else if (nMessageType == 2) {
			if (UserTable.bBoasted && !bBoast) {
				bBoast = true;
				SetBoasted();
			}
		}
	}
	
	public void SetInvited() {
		InviteBackSprite.collider.enabled = false;
		InviteBackSprite.spriteName = "invite_off";
		InviteBackSprite.MakePixelPerfect();
	}
	
	public void SetBoasted() {
		InviteBackSprite.collider.enabled = false;
		InviteBackSprite.spriteName = "boast_b";
		InviteBackSprite.color = Color.gray;
		InviteBackSprite.MakePixelPerfect();
	}
	
	public void OnInviteClick() {
		if (nMessageType == 0) {
			if (UserTable.message_blocked
				||
				UserTable.bInvited) {
				GameObject SoundObject = GameObject.Find("GUISound");
				GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
				GUISoundScript.CancelSound();
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "이미 초대한 친구이거나\n초대할 수 없는 친구입니다.");
			}
			else {
				GameObject SoundObject = GameObject.Find("GUISound");
				GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
				GUISoundScript.PlayMainSceneGUIRockClickSound();
				// Daily cap of 20 invites: a count of 19 still opens the confirmation, while 20
				// shows the limit message instead.
				if (ClientDataScript.DayInviteCount < 20) {
					GUIManagerScript.SetReceiveUniqueName(UserTable.user_id, UserTable.nickname);
					string message = string.Format("[64AAFF]{0}[-]님에게 카카오톡으로\n초대메세지를 보내시겠습니까?\n(정신력점수 +20점)", UserTable.nickname);
					GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.INVITEFRIEND_SENDMESSAGE, UIMessagePopup.PopupStyle.POPUP_YESNO, message);
				}
				else {
					GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "하루에 20명까지 초대하실 수 있습니다.");
				}
			}
		}
		else if (nMessageType == 1) {
			// Gift mode plays no sound and doesn't check message blocking; it sets only the
			// receiver id and shows the manager's giftCash amount in the confirmation.
			GUIManagerScript.ReceiveUniqueName = UserTable.user_id;
			string message = string.Format("{0}님에게 크리스탈 {1}개를\n선물하시겠습니까?", UserTable.nickname, GUIManagerScript.giftCash);
			GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.GIFTCASH, UIMessagePopup.PopupStyle.POPUP_YESNO, message);
		}
		else if (nMessageType == 2) {
			if (UserTable.message_blocked
				||
				UserTable.userMessageBlocked) {
				GameObject SoundObject = GameObject.Find("GUISound");
				GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
				GUISoundScript.CancelSound();
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "메세지 수신을 거부한 유저입니다.");
			}
			else {
				GameObject SoundObject = GameObject.Find("GUISound");
				GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
				GUISoundScript.PlayMainSceneGUIRockClickSound();
				GUIManagerScript.SetReceiveUniqueName(UserTable.user_id, UserTable.nickname);
				GUIManagerScript.SendMessageType = 2;
				string message = string.Format("[64AAFF]{0}[-]님에게\n카카오톡 메세지로 자랑하시겠습니까?\n(정신력점수 +5점)", UserTable.nickname);
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.BOASTFRIEND_SENDMESSAGE, UIMessagePopup.PopupStyle.POPUP_YESNO, message);
			}
		}
	}
	
	public void OnInvitePress() {
	}
	
	public void OnInviteRelease() {
	}
	
	/// <summary>
	/// Does nothing unless LeftInviteTime has more than two characters. Otherwise the text is
	/// parsed with the current culture, and Convert.ToDateTime throws FormatException on text it
	/// can't read. The time left is 30 days (2,592,000 s) minus the time elapsed since then, so 31
	/// days elapsed gives -86,400 s, which triggers QueryLeftInviteTime.
	/// </summary>
	public void SetLeftInviteTime() {
		if (UserTable.LeftInviteTime.Length > 2) {
			DateTime dtLastTime = Convert.ToDateTime(UserTable.LeftInviteTime);
			DateTime dtCurTime = MainRootScript.CurrentDateTime;
			TimeSpan difference = dtCurTime.Subtract(dtLastTime);
			int max_invite_time = 30; 	//30 days
			double totalSeconds = difference.TotalSeconds;
			difTotalSeconds = max_invite_time*60*60*24 - totalSeconds;
			if (difTotalSeconds <= 0) {
				QueryLeftInviteTime();
			}
		}
	}
	
	public void QueryLeftInviteTime() {
		// Clears the invited flag locally before the request is sent. Update only reacts to the
		// flag becoming true, so the greyed sprite and disabled collider set by SetInvited stay as
		// they are.
		UserTable.bInvited = false;
		StartCoroutine(SetUserSendMessageQuery());
	}
	
	/// <summary>
	/// Posts a form naming a single statement that deletes the invite row with this table's
	/// InviteID, then yields until the request finishes; the response is not read.
	/// </summary>
	public IEnumerator SetUserSendMessageQuery() {		
		string RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/selectupdatequerywrapper.php";
		WWWForm PostForm = new WWWForm();
		string query = string.Format("DELETE FROM HVZ_InviteFriendTableInfoTStore WHERE InviteCountID={0}", UserTable.InviteID);
		PostForm.AddField("mswtype", "singlequery");
		PostForm.AddField("mswdatabase", "gamedb2012");
		PostForm.AddField("mswstatement", query);
		PostForm.AddField("mswdata", "n.d.");
		WWW wwwRequest = new WWW(RemoteScriptUrl, PostForm);
		yield return wwwRequest;
	}
}
