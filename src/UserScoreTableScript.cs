/*
 * Gathers friend records into a dictionary and derives friend lists, invite lists and weekly
 * rankings from it. SetUserFriend parses a server result into UserInfomationTable entries, then
 * SetDicFriendTable splits the dictionary into FriendUserTableList and InviteFriendUserTableList.
 * SetScoreFriendTable derives the week number from MainRoot's clock, rolls or clears stale weekly
 * scores and assigns ranks. ModifyScoreTable re-sorts the friends and reports rank changes to
 * UIResult and ClientUserData. SetScoreFriendTable, ModifyScoreTable and aa need the references
 * set in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//서버로부터 유저셋팅값을 불러옴
public class UserInfomationTable
{
	public int userID;
	
	public string LeftInviteTime			= string.Empty;	// 초대 남은 시간
	public string LeftSendTime 				= string.Empty;	// 요청 보내기 남은 시간
	public int WeekHighScore				;				// 이번주 최고 기록
	public int LastWeekScore				;				// 저번주 최고 기록	
	public int CurrentWeeks					;				// 이번주 번호
	public int LastWeeks					;				// 저번주 번호
	public int GoldMedal					;				// 금메달
	public int SilverMedal					;				// 은메달
	public int BronzeMedal					;				// 동메달
	public int BestScore					;				// 최고 기록
	public int BestKillCount				;				// 최고 기록 킬 카운트
	public int userLevel					;				// 유저 레벨
	public int userExp						;				// 유저 경험치
	public int userSelectedCharacter		;				// 유저 선택 캐릭터
	public int userSelectedWeapon			;				// 유저 선택 무기
	public int userSelectedWeaponLevel		;				// 유저 선택 무기 레벨
	public int CurrentFriendRankOrder			= 0; 		// 현재 랭킹
	public int PrevFriendRankOrder				= 0; 		// 이전주 랭킹
	public int LastFriendRankOrder				= 0; 		// 저번 랭킹
	
	public string user_id					= string.Empty;	
	public string nickname					= string.Empty;	
	public string profile_image_url			= string.Empty;	
	public string	hashed_talk_user_id		= string.Empty;
	
	public bool userMessageBlocked			= false;	
	public bool localUser					= false;	
	
	public bool		bFriend					= false;			// 서버 유지 필드
	public bool		bInvited				= false;			// 초대 되었음
	public bool		bSent					= false;			// 요청을 보냈음
	public bool		bBoasted				= false;			// 자랑 완료
	
	public long		InviteID				=0;					// 초대한 유저 ID
	
	public bool message_blocked			= false; 
	public bool install_application		= false; 
	
	public Texture2D	profileTexture		= null;
	public bool	imageLoading				= false;
	
	/// <summary>
	/// Downloads profile_image_url into profileTexture; URLs of 10 characters or fewer are skipped.
	/// When imageLoading is already true, it waits one frame and then continues to its own request.
	/// </summary>
	public IEnumerator SetUserTexture()
	{
		if( profile_image_url.Length >10 )
		{
			if( imageLoading == true)
		    {
					yield return null;
			}
			imageLoading = true;
			WWW wwwRequest = new WWW(profile_image_url);		   
		    yield return wwwRequest;
			if( wwwRequest.isDone )
				profileTexture  = wwwRequest.texture;	
		}		
	}
}

//점수대로 정렬
class UserScoreComparer : IComparer<UserInfomationTable>
{
    /// <summary>
    /// Compares y against x, giving descending order: with weekly highs 100 and 300, the 300 entry
    /// sorts first.
    /// </summary>
    public int Compare(UserInfomationTable x, UserInfomationTable y)
    {
        return y.WeekHighScore.CompareTo(x.WeekHighScore);
    }
}

class UserLastScoreComparer : IComparer<UserInfomationTable>
{
    public int Compare(UserInfomationTable x, UserInfomationTable y)
    {
        return y.LastWeekScore.CompareTo(x.LastWeekScore);
    }
}

//유저 데이터 테이블
public class UserScoreTableScript : MonoBehaviour 
{
	

	private MainRoot	MainRootScript = null;
	private ClientUserDataScript	ClientDataScript = null;
	private UIResult	UIResultScript	 = null;
	
	public List<UserInfomationTable> UserInfomationTableList		= new List<UserInfomationTable>();
	/// <summary>
	/// The lists hold references to the same objects as the dictionary, so score and rank changes
	/// made through one list show in the dictionary and the other lists.
	/// </summary>
	public List<UserInfomationTable> TotalUserTableList			= new List<UserInfomationTable>();
	public List<UserInfomationTable> FriendUserTableList			= new List<UserInfomationTable>();
	public List<UserInfomationTable> InviteFriendUserTableList		= new List<UserInfomationTable>();
	public List<UserInfomationTable> UserLastWeekTableList     	= new List<UserInfomationTable>();
	/// <summary>
	/// Keyed by user_id, or by hashed_talk_user_id when user_id is empty, which makes each id
	/// appear only once.
	/// </summary>
	public Dictionary<string,UserInfomationTable>	DicUserInfomationTableList = new Dictionary<string,UserInfomationTable>();
	
	// Use this for initialization
	void Start ()
	{
		// A missing ResultGUI, ClientUserData or MainRoot object makes GameObject.Find return
		// null, and the GetComponent call then throws.
		GameObject MainRootObject = GameObject.Find("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot>();
		
		GameObject	ClientDataObject = GameObject.Find("ClientUserData");
		ClientDataScript = ClientDataObject.GetComponent<ClientUserDataScript>();	
		
		GameObject	ResultGUIObject	= GameObject.Find("ResultGUI");
		UIResultScript = ResultGUIObject.GetComponent<UIResult>();
	}
	
	//멕시멈 스코어로 정렬
	public void SortScoreTable()
	{
		// List.Sort is not stable, so friends with equal WeekHighScore may swap places between
		// sorts and receive different rank numbers.
		FriendUserTableList.Sort( new UserScoreComparer() );
	}
	
	//정보 초기화
	public void Release()
	{
		UserInfomationTableList.Clear();	
		TotalUserTableList.Clear();	
		FriendUserTableList.Clear();	
		InviteFriendUserTableList.Clear();	
		UserLastWeekTableList.Clear();
		DicUserInfomationTableList.Clear();
	}
	
	//딕셔너리 리스트에서 TotalUserTableList 리스트로 할당
	public void SetDicTotalTable()
	{
		// Order follows Dictionary enumeration, which is not defined, so callers needing an order
		// must sort.
		TotalUserTableList.Clear();	
		
		foreach( KeyValuePair<string,UserInfomationTable> pair in DicUserInfomationTableList ) 
		{
         	TotalUserTableList.Add(pair.Value);
     	}
	}
	
	//딕셔너리 리스트에서 FriendUserTableList, InviteFriendUserTableList 리스트로 할당
	public void SetDicFriendTable()
	{
		FriendUserTableList.Clear();	
		InviteFriendUserTableList.Clear();	
		foreach( KeyValuePair<string,UserInfomationTable> pair in DicUserInfomationTableList ) 
		{
			// Installed friends go to the ranked list, and any uninstalled entry goes to invites
			// whatever bFriend is. An installed entry with bFriend false lands in neither list;
			// entries made by SetUserFriend have bFriend set.
			if( pair.Value.install_application && pair.Value.bFriend )
			{
				FriendUserTableList.Add(pair.Value);	
			}
			else if( !pair.Value.install_application || pair.Value.bFriend)		
			{						
				InviteFriendUserTableList.Add(pair.Value);	
			}
		}			
	}
	
	//딕셔너리 리스트에서 비교해서 스코어 리스트(FriendUserTableList)와 리뉴얼된 친구리스트(InviteFriendUserTableList) 딕셔너리로 셋팅	
	public void SetScoreFriendTable()
	{	
		// Week number is whole days since a fixed reference date divided by 7; 15 days gives Weeks
		// 2, and 6 days gives 0.
		System.DateTime		CompareTime	= new System.DateTime(2013, 9, 26);//2013년 9월 26일 이라는 날짜의 시간 설정
		System.TimeSpan		diffTime = MainRootScript.CurrentDateTime - CompareTime;//두 시간의 차이를 구하는 공식 (현재시간 - 기준날짜)
		int Weeks = diffTime.Days / 7;
		
		int BaseWeek = 0;
		// If the client's stored CurrentWeeks already equals Weeks, the client's LastWeeks becomes
		// BaseWeek; otherwise the client's older CurrentWeeks does.
		if( ClientDataScript.ClientUserTable.CurrentWeeks == Weeks )
		{
			BaseWeek = ClientDataScript.ClientUserTable.LastWeeks;
		}
		else
		{
			BaseWeek = ClientDataScript.ClientUserTable.CurrentWeeks;
		}

		UserLastWeekTableList.Clear();
		//주에 맞춰 저번주 & 이번주 잘못된 데이터 고침
		foreach( KeyValuePair<string,UserInfomationTable> pair in DicUserInfomationTableList ) 
		{
			// Example with Weeks 10: LastWeeks 9 lists the entry unchanged. Otherwise,
			// CurrentWeeks equal to BaseWeek moves WeekHighScore into LastWeekScore, zeroes it and
			// lists the entry. Otherwise, WeekHighScore is zeroed when LastWeeks is nonzero and
			// CurrentWeeks is not 10.
			if( Weeks -1 == pair.Value.LastWeeks )
			{
				UserLastWeekTableList.Add(pair.Value);
			}
			else if( BaseWeek == pair.Value.CurrentWeeks)
			{
				pair.Value.LastWeekScore = pair.Value.WeekHighScore;
				pair.Value.WeekHighScore = 0;
				UserLastWeekTableList.Add(pair.Value);
			}		
			else
			{
				if( pair.Value.LastWeeks != 0 && pair.Value.CurrentWeeks != Weeks )
				{
					pair.Value.WeekHighScore = 0;
				}
			}
		}
		
		// After sorting by LastWeekScore, descending, LastFriendRankOrder is numbered 1, 2, 3 in
		// list order.
		UserLastWeekTableList.Sort( new UserLastScoreComparer());	
		
		//프렌드 디스플레이용 랭크셋팅
		int nOrder = 1;
		int nCal = 0;
		foreach( UserInfomationTable pair in UserLastWeekTableList ) 
		{
			if( nCal == 1 && !pair.localUser)
			{
				nCal = 2;
			}
			pair.LastFriendRankOrder = nOrder;
			nOrder++;
			if( pair.localUser )
			{
				nCal = 1;
			}
		}

		// FriendUserTableList must already be filled by SetDicFriendTable; entries whose
		// WeekHighScore was zeroed above sink toward the end.
		SortScoreTable();
		
		//프렌드 디스플레이용 랭크셋팅
		nOrder = 1;
		nCal = 0;
		foreach( UserInfomationTable pair in FriendUserTableList ) 
		{
			if( nCal == 1 && !pair.localUser && pair.install_application)
			{
				nCal = 2;
			}
			// Current and previous ranks get the same position, so a later ModifyScoreTable
			// measures movement from this baseline.
			pair.CurrentFriendRankOrder = nOrder;
			pair.PrevFriendRankOrder = nOrder;
			nOrder++;
			if( pair.localUser )
			{
				nCal = 1;
			}
		}
		
	}
	
	public void ModifyScoreTable()
	{
		SortScoreTable();
		
		int nOrder = 1;
		int nCal = 0;
		foreach( UserInfomationTable pair in FriendUserTableList ) 
		{
			// nCal turns 1 at the local user, so the next non-local entry, the friend ranked just
			// below, goes to DiffUserUniqueName; if the local user is last, nothing is written.
			if( nCal == 1 && !pair.localUser)
			{
				nCal = 2;
				UIResultScript.DiffUserUniqueName = pair.user_id;
			}
			pair.CurrentFriendRankOrder = nOrder;
			nOrder++;
			if( pair.localUser )
			{
				nCal = 1;
			}
		}

		foreach( UserInfomationTable pair in FriendUserTableList ) 
		{
			if( pair.localUser )
			{
				// From rank 5 to rank 3 sets BeatFriendCount to 2 and flags bRankChange; an
				// unchanged or lower rank leaves both untouched, and Prev is then advanced so a
				// climb is counted once.
				if( pair.PrevFriendRankOrder > pair.CurrentFriendRankOrder )
				{
					ClientDataScript.BeatFriendCount = pair.PrevFriendRankOrder - pair.CurrentFriendRankOrder;
					UIResultScript.bRankChange = true;
				}
				pair.PrevFriendRankOrder = pair.CurrentFriendRankOrder;
			}
		}
	}
	
	/// <summary>
	/// Uses the client's LastWeeks as its base week, copies WeekHighScore into LastWeekScore
	/// without zeroing it, and zeroes WeekHighScore for every other entry.
	/// </summary>
	public void aa()
	{		
		System.DateTime		BaseTime	= new System.DateTime(2013, 9, 26);
		System.TimeSpan		diffTime = MainRootScript.CurrentDateTime - BaseTime;
		int Weeks = diffTime.Days / 7;
			
		//주에 맞춰 저번주 & 이번주 잘못된 데이터 고침
		foreach( KeyValuePair<string,UserInfomationTable> pair in DicUserInfomationTableList ) 
		{
			if( Weeks -1 == pair.Value.LastWeeks )
			{
				UserLastWeekTableList.Add(pair.Value);
			}
			else if( ClientDataScript.ClientUserTable.LastWeeks == pair.Value.CurrentWeeks)
			{
				pair.Value.LastWeekScore = pair.Value.WeekHighScore;			
				UserLastWeekTableList.Add(pair.Value);
			}		
			else
			{
				pair.Value.WeekHighScore = 0;
			}
		}
		
		UserLastWeekTableList.Sort( new UserLastScoreComparer());	
		
		int nOrder = 1;
		int nCal = 0;
		foreach( UserInfomationTable pair in UserLastWeekTableList ) 
		{
			if( nCal == 1 && !pair.localUser)
			{
				nCal = 2;
			}
			pair.LastFriendRankOrder = nOrder;
			nOrder++;
			if( pair.localUser )
			{
				nCal = 1;
			}
		}

		// SetScoreFriendTable clears UserLastWeekTableList and reassigns all ranks, so what
		// carries over from this method is the score changes made in the loop above.
		SetScoreFriendTable();
		
	}
	
	//유저설정
	public void SetUserFriend(string value)
	{
		MSWResultParser	ResultParser = new MSWResultParser(value);
		MSWRecordSet recordset = ResultParser.RecordSet;
		
		while( recordset.Read() ) 
		{
			string	user_id				= recordset.Fields["user_id"].ToString();
			string	nickname			= recordset.Fields["nickname"].ToString();
			string	profile_image_url	= recordset.Fields["profile_image_url"].ToString();
			string	hashed_talk_user_id	= recordset.Fields["hashed_talk_user_id"].ToString();
			string	message_blocked		= recordset.Fields["message_blocked"].ToString();
			// An empty user_id switches the key to hashed_talk_user_id and, below, sets
			// install_application false.
			string	dicKey				= user_id != string.Empty ? user_id : hashed_talk_user_id;

			// An existing key is left untouched, so the first record for a key wins and an entry
			// already present is never overwritten by a later row.
			if( DicUserInfomationTableList.ContainsKey(dicKey) == false )
			{
				UserInfomationTable	User = new UserInfomationTable();
				User.user_id = user_id;
				User.nickname = nickname;
				User.profile_image_url = profile_image_url;
				User.hashed_talk_user_id = hashed_talk_user_id;
				User.localUser = false;
				User.bFriend = true;
				
				if( user_id != string.Empty )
					User.install_application = true;
				else
					User.install_application = false;
				
				// Only the exact text false clears message_blocked; any other value, including
				// False or an empty field, sets it.
				if( message_blocked == "false")
					User.message_blocked = false;
				else
					User.message_blocked = true;

				// A row with an empty user_id is keyed by hashed_talk_user_id, so every uninstalled
				// friend is kept.
				DicUserInfomationTableList.Add( dicKey, User );		
			}
		}
		
		SetDicFriendTable();
	}
	
}
