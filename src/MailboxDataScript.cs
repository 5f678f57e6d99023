using UnityEngine;

/// <summary>
/// Mail kinds as stored in HVZ_InviteFriendTableInfoTStore.Invited. SqlTableEditor puts 1 to 3 in
/// the mailbox, where 3 is the operator's gift (DefineDs.UserInfomationData.GiftContents.OPERATOR)
/// and a row with GiftCashType is a friend's crystal gift; 5 marks a friend already invited.
/// </summary>
public class MailboxDataScript : MonoBehaviour
{
	public enum MailType
	{
		CASH_GIFT = 2,
		OPERATOR_GIFT_GOLD = 3,
		INVITE_FRIEND_SUCCESS = 5
	}
}
