/*
 * Shows one mailbox entry. Start picks the message text from the entry's gift fields and switches
 * between the message view and the notice view. Update fills in the sender's profile image once
 * UserTable has a texture, and the button handler forwards the entry to the mailbox UI. Start
 * finds the user table, price table and mailbox objects by name, so those scene objects must
 * exist, and UserTableInfo and the flags must be set before Start runs.
 */
using UnityEngine;

public class MailboxAddHeart : MonoBehaviour {
	private UserScoreTableScript ScoreTableScript;
    private PriceTableScript PriceTableDataScript;
	private UIMailbox UIMailboxScript;
	
	private UILabel heartMessageLabel;
	public GameObject NoticeObject;
	public GameObject MessageObject;

	public UserInfomationTable UserTable;
	private UITexture UserImageSprite;

	public UserMailboxTable UserTableInfo;

	/// <summary>
	/// OnMailboxAddHeart does not send this value; it sends UserTableInfo's own InviteCountID and
	/// GiftCashType.
	/// </summary>
	public long InviteCountID;
	public int MessagePos;
	public int GiftCashType;
	public bool bNotice;
	public bool bTestHeart;
	
	// Use this for initialization
	void Start () {
		GameObject DataSettingObject = GameObject.Find("UserInfomationData");
		ScoreTableScript = DataSettingObject.GetComponent<UserScoreTableScript>();

		GameObject PriceSettingObject = GameObject.Find("PriceDataSettings");
        PriceTableDataScript = PriceSettingObject.GetComponent<PriceTableScript>();

		GameObject UIMailboxObject = GameObject.Find("MailboxGUI");
		UIMailboxScript = UIMailboxObject.GetComponent<UIMailbox>();

		UILabel[] UIMailSendLabel = GetComponentsInChildren<UILabel>();
		foreach(UILabel tempLabel in UIMailSendLabel) {
			switch (tempLabel.name) {
				//메일 내용
                case "heartMessageLabel":	
					heartMessageLabel = tempLabel;

					// Precedence: the test flag first, then operator gifts, then player cash
					// gifts, then the default player-gift text.
					if (bTestHeart) {
						heartMessageLabel.text = "테스트 하트 받기";
					} else if(UserTableInfo.Invited == (int)DefineDs.UserInfomationData.GiftContents.OPERATOR) {
						string GiftStr = string.Empty;

						// Only the first nonzero amount is shown, checked in the order cash, gold,
						// coin. With cash 5 and gold 100, only the cash line appears, and with all
						// three at zero a fixed one-unit message is used.
						if(UserTableInfo.GiftCash > 0) {
							GiftStr = string.Format("운영자님이 크리스탈을 {0}개 보내셨습니다.", UserTableInfo.GiftCash);
						} else if(UserTableInfo.GiftGold > 0) {
							GiftStr = string.Format("운영자님이 골드를 {0}개 보내셨습니다.", UserTableInfo.GiftGold);
						} else if(UserTableInfo.GiftCoin > 0) {
							GiftStr = string.Format("운영자님이 영웅의 심장을 {0}개 보내셨습니다.", UserTableInfo.GiftCoin);
						} else {
							GiftStr = string.Format("운영자님이 영웅의 심장을 1개 보내셨습니다.");
						}	

						heartMessageLabel.text = GiftStr;
					} else if(UserTableInfo.GiftCashType > 0) {	
						string GiftStr = string.Empty;
						// GiftCashType is 1-based, so type 3 reads CashDataList[2].PurchaseCash as
						// the amount.
						int tempGiftType = UserTableInfo.GiftCashType-1;
						// A sender missing from the loaded user dictionary is shown as Unknown,
						// which avoids a failed dictionary lookup.
						if (ScoreTableScript.DicUserInfomationTableList.ContainsKey(UserTableInfo.SendUniqueName)) {
							UserInfomationTable tempTable = ScoreTableScript.DicUserInfomationTableList[UserTableInfo.SendUniqueName];	
							GiftStr = string.Format("{0}님이 크리스탈을 {1}개 보내셨습니다.", tempTable.nickname, PriceTableDataScript.CashDataList[tempGiftType].PurchaseCash);
						} else {
							GiftStr = string.Format("Unknown님이 크리스탈을 {0}개 보내셨습니다.", PriceTableDataScript.CashDataList[tempGiftType].PurchaseCash);
						}
						heartMessageLabel.text = GiftStr;
					} else {
						string GiftStr = string.Empty;
						if (ScoreTableScript.DicUserInfomationTableList.ContainsKey(UserTableInfo.SendUniqueName)) {
							UserInfomationTable tempTable = ScoreTableScript.DicUserInfomationTableList[UserTableInfo.SendUniqueName];	
							GiftStr = string.Format("{0}님이 영웅의 심장을 보내셨습니다.", tempTable.nickname);
						} else {
							GiftStr = string.Format("Unknown님이 영웅의 심장을 보내셨습니다.");
						}
						heartMessageLabel.text = GiftStr;
					}
					break;
			}
		}

		if (!bNotice) {
			MessageObject.SetActive(true);
			NoticeObject.SetActive(false);
		} else {	
			MessageObject.SetActive(false);
			NoticeObject.SetActive(true);
		}

		//공지라면 이미지를 가져오지 말자
		if (!bNotice) {
			UITexture[] UIMailSendTexture = GetComponentsInChildren<UITexture>();
			foreach(UITexture tempTexture in UIMailSendTexture) {
				switch (tempTexture.name) {
					//프로필 이미지                
	                case "UserImageSprite": 
						UserImageSprite = tempTexture;
						// Kept hidden until Update assigns a profile texture, so the image shows
						// only once a texture is set.
						UserImageSprite.enabled = false;
						break;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!bNotice) {
			if (UserTableInfo.Invited != (int)DefineDs.UserInfomationData.GiftContents.OPERATOR) {
				if (UserImageSprite != null) {
					// Update polls each frame until UserTable's texture is non-null, then enables
					// the image and stops reassigning it. Operator gifts never get an image.
					if (!UserImageSprite.enabled) {
						if(UserTable != null) {
							if (UserTable.profileTexture != null) {
								UserImageSprite.mainTexture = UserTable.profileTexture;
								UserImageSprite.enabled = true;
							}
						}
					}
				}
			}
		}
	}
	
	public void Release() {
		UserTableInfo.Release();
		UserTableInfo = null;
	}
	
	public void OnMailboxAddHeart() {
		GameObject GUISoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();	
		GUISoundScript.PlayMainSceneGUIRockClickSound();	
		// Sends the list position together with the entry's own ID, gift cash type and invite
		// kind, so the mailbox can act on this entry.
		UIMailboxScript.MailboxAddHeart(MessagePos, UserTableInfo.InviteCountID, UserTableInfo.GiftCashType, UserTableInfo.Invited);
	}
}
