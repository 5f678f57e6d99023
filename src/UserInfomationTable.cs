/*
 * Value structs that pair a user table with a list position, list index, rank order or flag for
 * list rows, plus a delegate that takes a billing string.
 */
using UnityEngine;

public struct BoastFriendData
{
	public UserInfomationTable FriendTable;
	public int nListID;
	public Vector3 ListPos;
}

public struct GiftFriendData
{
	public UserInfomationTable FriendTable;
	public int nListID;
	public Vector3 ListPos;
}

public struct InviteFriendObjectData
{
	public UserInfomationTable UserTable;
	public Vector3 ListPos;
}

public struct RankObjectData
{
	public UserInfomationTable UserTable;
	public Vector3 ListPos;
	public bool bKakao;
}

public struct TargetObjectData
{
	public UserInfomationTable UserTable;
	public int RankOrder;
}

public delegate void PayBilling(string Billing);
