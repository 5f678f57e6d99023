/*
 * Drives the start-menu rank page: a scrolling friend ranking, a countdown to the weekly rank
 * reset, the start-coin recovery timer and the MP box gauge. SetStartRankPage must run first; it
 * finds the labels, hooks the scroll view's drag-finished event and calls SetRank, which lays out
 * one entry per friend plus a trailing bKakao placeholder and builds the first twenty rows. Each
 * frame Update swaps rows in blocks of ten as the list scrolls and refreshes the timers.
 * DestroyRankPage undoes this and nulls the labels, so Update's per-label checks skip them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIStartRank : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
        // Each name must exist in the scene when this starts, because Find returns null for a
        // missing object and the GetComponent call on it would then throw.
        GameObject mainRoot = GameObject.Find("MainRoot");
        MainRootScript = mainRoot.GetComponent<MainRoot>();

		GameObject GUIManagerObject = GameObject.Find("BWDGUIManager");
        GUIManagerScript = GUIManagerObject.GetComponent<GameGUIManager>();
		GameObject ClientUserData = GameObject.Find ("ClientUserData");
        ClientDataScript = ClientUserData.GetComponent<ClientUserDataScript>();
		GameObject UIuserInfo = GameObject.Find("UserInfomationData");
		ScoreTableScript = UIuserInfo.GetComponent<UserScoreTableScript>();

		GameObject StartMenu =GameObject.Find ("StartMenuGUI");
        UIStartMenuScript = StartMenu.GetComponent<UIStartMenu>();
		
        GameObject ItemSelect = GameObject.Find ("ItemSelectGUI");
        UIItemSelectScript = ItemSelect.GetComponent<UIItemSelect>();
		
        GameObject ReulstPopup = GameObject.Find ("ResultGUI");
        UIResultScript = ReulstPopup.GetComponent<UIResult>();
		
		GameObject MpPopup = GameObject.Find("MpPopupGUI");
		UIMpPopupScript =  MpPopup.GetComponent<UIMpPopup>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The countdown and the coin labels update only while SetStartRankPage has assigned the
		// labels; the row window updates only while RankDragPanel is set.
		UpdateWeekTime();
		UpdateStartCoin();
		UpdateRankList();
	}

    /// <summary>
    /// Keeps a sliding window of live rows around the scroll position. Rows are 56 units apart and
    /// grouped in blocks of ten, and a block change creates one block ahead and destroys one block
    /// behind. Keys in CurrentUserRankObjectList are list index plus one.
    /// </summary>
    void UpdateRankList()
    {
        if (RankDragPanel == null) return;

        Vector3 vPanelPos = RankDragPanel.transform.localPosition;

        // Whole rows scrolled past after removing the panel's 27-unit offset; for example y = 587
        // gives 560 / 56 = 10 rows, which is block 1.
        int nPageCount = (int)((vPanelPos.y-27)/56);
		int nListPageCountg = nPageCount / 10;
		if(nListPageCountg !=nCurrentListPos)
		{
            // Scrolling above the top gives a negative block, which is ignored without changing
            // nCurrentListPos.
            if (nListPageCountg < 0) return;
			if(nListPageCountg > nCurrentListPos)
			{
				nCurrentListPos = nListPageCountg;
				// Scrolling down to block n creates from row 20+(n-1)*10 and destroys from row
				// (n-1)*10, ten rows each; for n = 1 that builds rows 20 to 29 and removes rows 0
				// to 9, leaving rows 10 to 29 alive.
				int nInstantiateStartPage = 20 + (nCurrentListPos-1) * 10;
				int nInstantiateEndPage = nInstantiateStartPage + 10;
				int nDestroyStartPage = (nCurrentListPos-1) * 10;
				int nDestroyEndPage = nDestroyStartPage+10;

				if(nDestroyStartPage <0)
					nDestroyStartPage = 0;
				// Near the end of the list the creation range is cut to the list length and the
				// destroy range is emptied (end 0), so the last rows stay alive.
				if(nInstantiateEndPage > TotalUserRankObjectList.Count)
				{
					nInstantiateEndPage = TotalUserRankObjectList.Count;
					nDestroyEndPage = 0;
				}

				Vector3 vScale = new Vector3(1, 1, 1);

				for(int i=nInstantiateStartPage; i<nInstantiateEndPage; i++)
				{
					Vector3 vPosition = TotalUserRankObjectList[i].ListPos;
					GameObject UserRankObject = null;

					// bKakao entries carry no user table and never get a row object here.
					if(TotalUserRankObjectList[i].bKakao == true)
						continue;

					// The key check stops a row from being built twice when the window passes over
					// rows that are still alive.
					if(!CurrentUserRankObjectList.ContainsKey(i+1))
					{
                        UserRankObject = (GameObject)Instantiate(UserRankPrefab);
                        UserRankObject.transform.parent = RankPopupObject.transform;
						UserRankObject.transform.localScale = vScale;
						UserRankObject.transform.localPosition = vPosition;
						UIUserRank UIUserRank = UserRankObject.GetComponent<UIUserRank>();
						UIUserRank.UserTable = TotalUserRankObjectList[i].UserTable;

						CurrentUserRankObjectList.Add(i+1, UserRankObject);
					}
				}

                for (int i = nDestroyStartPage; i < nDestroyEndPage; i++)
				{
					// Only keyed rows are destroyed, and removing the key lets a later scroll back
					// build the row again.
					if(CurrentUserRankObjectList.ContainsKey(i+1))
					{
                        GameObject.Destroy(CurrentUserRankObjectList[i + 1]);
                        CurrentUserRankObjectList[i + 1] = null;
                        CurrentUserRankObjectList.Remove(i + 1);
					}
				}
			}
			else if(nListPageCountg < nCurrentListPos)
			{
				nCurrentListPos = nListPageCountg;
				// Scrolling up to block n rebuilds rows n*10 to n*10+9 and destroys from row
				// 20+n*10; going from block 1 to block 0 builds rows 0 to 9 and removes rows 20 to
				// 29, which restores the first twenty.
				int nInstantiateStartPage = nCurrentListPos * 10;
				int nInstantiateEndPage = nInstantiateStartPage + 10;
				if(nInstantiateStartPage < 0)
					nInstantiateStartPage =0;
				int nDestroyStartPage =20 + nCurrentListPos * 10;
				int nDestroyEndPage = nDestroyStartPage+10;
				// The destroy start is clamped to the list length; indices past it have no key, so
				// the loop below removes nothing there.
				if(nDestroyStartPage > TotalUserRankObjectList.Count)
				{
					nDestroyStartPage = TotalUserRankObjectList.Count;
				}
				
				Vector3 vScale = new Vector3(1, 1, 1);
				
				for(int i=nInstantiateStartPage; i<nInstantiateEndPage; i++)
				{
					Vector3 vPosition = TotalUserRankObjectList[i].ListPos;
					GameObject UserRankObject = null;

                    if (TotalUserRankObjectList[i].bKakao == true)
                        continue;
					
					if(!CurrentUserRankObjectList.ContainsKey(i+1))
					{
                        UserRankObject = (GameObject)Instantiate(UserRankPrefab);
                        UserRankObject.transform.parent = RankPopupObject.transform;
                        UserRankObject.transform.localScale = vScale;
                        UserRankObject.transform.localPosition = vPosition;
                        UIUserRank UIUserRank = UserRankObject.GetComponent<UIUserRank>();
                        UIUserRank.UserTable = TotalUserRankObjectList[i].UserTable;

                        CurrentUserRankObjectList.Add(i + 1, UserRankObject);
					}
				}
				
                for (int i = nDestroyStartPage; i < nDestroyEndPage; i++)
				{
					if(CurrentUserRankObjectList.ContainsKey(i+1))
					{
                        GameObject.Destroy(CurrentUserRankObjectList[i + 1]);
                        CurrentUserRankObjectList[i + 1] = null;
                        CurrentUserRankObjectList.Remove(i + 1);
					}
				}
			}
		}
        
    }

    /// <summary>
    /// Counts difRankSeconds down by the smoothed frame time and shows it as days, hours, minutes
    /// and seconds. The TimeSpan built from seconds alone does the split; for example 90061 seconds
    /// shows as 1 day, 1 hour, 1 minute and 1 second. The countdown pauses while the label is null.
    /// </summary>
    void UpdateWeekTime()
    {
        if (MainLeftRankTimeLabel != null)
        {
			difRankSeconds -= Time.smoothDeltaTime;
			TimeSpan t = new TimeSpan(0,0,(int)difRankSeconds);
			int nday = (int)t.Days;
			int nhour =(int)t.Hours;
			int ngminute = (int) t.Minutes;
			int nsecond = (int)t.Seconds;
			MainLeftRankTimeLabel.text = nday +"일 " +nhour+"시 "+ngminute+"분 "+nsecond+"초";
        }
    }

    /// <summary>
    /// Below five start coins it shows the count and, while recovery time remains, an mm:ss timer;
    /// at five or more it hides the timer label.
    /// </summary>
    void UpdateStartCoin()
    {
        if (ClientDataScript.TotalStartCoin < 5)
        {
			if(MainHeartCountLabel != null)
			{
				MainHeartCountLabel.text = "+" + ClientDataScript.TotalStartCoin.ToString();
			}
			
			if (MainLeftTimeLabel != null)
			{	 
				float leftSeconds = ClientDataScript.GetHeartLeftTime();
				
				if (leftSeconds > 0)    // 시작코인 회복할 시간이 남았으면, 
				{
                    // The float is truncated before dividing, so 125.7 seconds gives 2 minutes and
                    // 5 seconds, shown as "02:05" after the zero padding below.
                    int lefMinutes = (int)leftSeconds / 60;
					int lefSeconds = (int)leftSeconds % 60;

                    string strSecond = string.Empty;
                    if (lefSeconds < 10)
                    {
                        strSecond = "0" + lefSeconds.ToString();
                    }
                    else
                    {
                        strSecond = lefSeconds.ToString();
                    }

                    string strMinnute = string.Empty;
                    if (lefMinutes < 10)
                    {
                        strMinnute = "0" + lefMinutes.ToString();
                    }
                    else
                    {
                        strMinnute = lefMinutes.ToString();
                    }

                    string strViewTime = string.Format("{0}:{1}", strMinnute, strSecond);
                    MainLeftTimeLabel.enabled = true;
                    MainLeftTimeLabel.text = strViewTime;
				}
			}
        }
        else
        {
			// Only a count above five clears difTotalSeconds and the stored heart time; at exactly
			// five the code only hides the timer.
			if(ClientDataScript.TotalStartCoin > 5)
			{
				difTotalSeconds  = 0;
				ClientDataScript.strLeftHeartTime = "0" ;
			}
			
			if(MainHeartCountLabel != null)
			{
                MainHeartCountLabel.text = "+" + ClientDataScript.TotalStartCoin.ToString();
			}
			
			if(MainLeftTimeLabel != null)
			{
				MainLeftTimeLabel.enabled = false;
			}
        }
    }


    #region Client Rank
    /// <summary>
    /// Builds row objects for at most the first twenty entries, because the loop breaks after index
    /// 19, and records each one under its index plus one. A bKakao entry is recorded with a null
    /// object, which is why OnRankPanelDragFinished skips null values. It ends by loading textures
    /// for the rows in view.
    /// </summary>
    public void SetGUIRankList()
    {
        Vector3 vScale = new Vector3(1, 1, 1);

        if (TotalUserRankObjectList.Count > 0)
        {
            int nUserCount = TotalUserRankObjectList.Count;

            for (int i = 0; i < nUserCount; i++)
            {
                Vector3 vPosition = TotalUserRankObjectList[i].ListPos;
                GameObject RankObject = null;
                if (TotalUserRankObjectList[i].bKakao == true)
                {
                }
                else
                {
                    RankObject = (GameObject)Instantiate(UserRankPrefab);
                    // Rows are parented under RankPopupObject, so SetStartRankPage must have found
                    // it before this runs.
                    RankObject.transform.parent = RankPopupObject.transform;
                    RankObject.transform.localScale = vScale;
                    RankObject.transform.localPosition = vPosition;
                    UIUserRank UIUserRank = RankObject.GetComponent<UIUserRank>();
                    UIUserRank.UserTable = TotalUserRankObjectList[i].UserTable;
                }

                CurrentUserRankObjectList.Add(i + 1, RankObject);

                if (i >= 19)
                    break;
            }
        }

        OnRankPanelDragFinished();
    }

    /// <summary>
    /// Empties the rank list: destroys every live row object, clears both lists and the block
    /// position, and nulls RankDragPanel, so UpdateRankList stops until a panel is assigned again.
    /// </summary>
    public void DestroyRank()
    {
        bRankLoading = false;
        nCurrentListPos = 0;
        TotalUserRankObjectList.Clear();

        foreach (KeyValuePair<int, GameObject> item in CurrentUserRankObjectList)
        {
            GameObject UserRankObject = item.Value;
            GameObject.Destroy(UserRankObject);
            UserRankObject = null;
        }
        CurrentUserRankObjectList.Clear();
        RankDragPanel = null;
    }

    /// <summary>
    /// Rebuilds the entry list from the friend score tables, placing each row 56 units below the
    /// last, starting at y = 120. With three friends the rows sit at 120, 64 and 8, and the bKakao
    /// placeholder sits at -48. The placeholder is appended even when there are no friends.
    /// </summary>
    public void SetRank()
    {
        float fYpos = 120;

        nCurrentListPos = 0;
        CurrentUserRankObjectList.Clear();
        TotalUserRankObjectList.Clear();
        Vector3 vPosition = new Vector3(0, fYpos, 0);

        int nFriendUserCount = ScoreTableScript.FriendUserTableList.Count;
        for (int i = 0; i < nFriendUserCount; i++)
        {
            vPosition = new Vector3(0, fYpos, 0);
            RankObjectData rankObjectData;
            rankObjectData = new RankObjectData();
            rankObjectData.ListPos = vPosition;
            rankObjectData.UserTable = ScoreTableScript.FriendUserTableList[i];
            rankObjectData.bKakao = false;
            TotalUserRankObjectList.Add(rankObjectData);

            fYpos -= 56;
        }

        vPosition = new Vector3(0, fYpos, 0);
        RankObjectData KakaoObjectData;
        KakaoObjectData = new RankObjectData();
        KakaoObjectData.ListPos = vPosition;
        KakaoObjectData.UserTable = null;
        KakaoObjectData.bKakao = true;
        TotalUserRankObjectList.Add(KakaoObjectData);

        SetGUIRankList();
        bRankLoading = true;
    }

    /// <summary>
    /// Starts texture loading for each live row inside the visible band, which is computed from the
    /// panel's y minus the 27 offset. At y = 27 the band is 135 &gt; y &gt; -160, which covers the
    /// rows at 120, 64, 8, -48 and -104. A row whose table already has imageLoading set is not
    /// started again.
    /// </summary>
    public void OnRankPanelDragFinished()
    {
        float Pos = RankDragPanel.transform.localPosition.y - 27;
        float UpBound = 120 - Pos;
        float DownBound = UpBound - 280;
        UpBound += 15;

        foreach (KeyValuePair<int, GameObject> item in CurrentUserRankObjectList)
        {
            if(item.Value == null)
            {
                continue;
            }
            Vector3 vPosition = item.Value.transform.localPosition;
           

            if (vPosition.y < UpBound && vPosition.y > DownBound)
            {
                UIUserRank UIUserRank = item.Value.GetComponent<UIUserRank>();
                if (UIUserRank != null)
                {
                    if (UIUserRank.UserTable.imageLoading == false)
                    {
                        StartCoroutine(UIUserRank.UserTable.SetUserTexture());
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Both helpers find an object by name and return its component; if the name is missing, the
    /// GetComponent call throws.
    /// </summary>
    UISprite GetSpriteObjectComponent(string ObjectName)
    {
        GameObject SpriteObject = GameObject.Find(ObjectName);

        return SpriteObject.GetComponent<UISprite>();
    }
    UILabel GetLabelObjectComponent(string ObjectName)
    {
        GameObject LabelObject = GameObject.Find(ObjectName);

        return LabelObject.GetComponent<UILabel>();
    }

    /// <summary>
    /// Switches nRankTest to the friend tab and swaps the two tab sprites; clicking the tab that is
    /// already active does nothing.
    /// </summary>
    public void OnRankFriendClick()
    {
        if (nRankTest == 1)
        {
            nRankTest = 0;
            RankFriendSprite.spriteName = "rank_friend_on";
            RankTotalSprite.spriteName = "rank_total_off";
        }

    }
    /// <summary>
    /// The counterpart for the total tab, setting nRankTest to 1.
    /// </summary>
    public void OnRankTotalClick()
    {
        if (nRankTest == 0)
        {
            nRankTest = 1;
            RankFriendSprite.spriteName = "rank_friend_off";
            RankTotalSprite.spriteName = "rank_total_on";
        }
    }

    /// <summary>
    /// Opens the cash shop on its heart page, then looks up the sound object by name and plays the
    /// click.
    /// </summary>
    public void OnStartCoinClick()
    {
		GUIManagerScript.OpenCashBuyPopup(UICashBuy.ShopType.HeartShop );

        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIRockClickSound();
    }

    /// <summary>
    /// PopupType is set before the popup opens; OnMPBoxClick also uses 0 for this popup when no box
    /// is available, and 1 before asking to open a box.
    /// </summary>
    public void OnMPClick()
    {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIRockClickSound();
        UIMpPopupScript.PopupType = 0;
		GUIManagerScript.OpenMpPopup();
	}

    /// <summary>
    /// Refreshes the box count, the experience out of 100, today's earnable points and the gauge,
    /// reading the labels without null checks.
    /// </summary>
    public void MPBoxUpdate()
    {
        BoxCountLabel.text = ClientDataScript.OpenBoxCurrentCount.ToString();
        string strExp = string.Format("({0}/100)", ClientDataScript.OpenBoxCurrentExp);
        CurrentMPLabel.text = strExp;

        int nExpTotal = ClientDataScript.GetTodayEarnPoint();
        string strExpTotal = string.Format("(오늘 하루 획득 가능 점수 {0}점)", nExpTotal);
        TodayMPLabel.text = strExpTotal;

        if(ClientDataScript.OpenBoxCurrentExp == 0)
        {
            MainMPSprite.fillAmount = 0;
        }
        else
        {
            // The fill is experience over 100, capped at 1; for example 35 gives 0.35 and 150
            // gives a full gauge.
            float mpFill = (float)ClientDataScript.OpenBoxCurrentExp / 100f;

            if(mpFill >= 1)
            {
                mpFill = 1;
            }

            MainMPSprite.fillAmount = mpFill;
        }
    }

    /// <summary>
    /// With at least one box it sets PopupType 1 and asks a yes/no MP_BOX question; otherwise it
    /// opens the MP popup with type 0.
    /// </summary>
    public void OnMPBoxClick()
    {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIRockClickSound();

        if (ClientDataScript.OpenBoxCurrentCount > 0)
        {
            UIMpPopupScript.PopupType = 1;
            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MP_BOX, UIMessagePopup.PopupStyle.POPUP_YESNO, "정신력 상자를 뽑으시겠습니까?");
        }
        else
        {
            UIMpPopupScript.PopupType = 0;
            GUIManagerScript.OpenMpPopup();
        }
    }

    #region MAINPAGE

    /// <summary>
    /// The drag handler is unsubscribed before DestroyRank, because DestroyRank nulls RankDragPanel
    /// and the handler could not be removed afterwards. Nulling the labels makes Update skip them,
    /// and MPBoxUpdate must not run until SetStartRankPage assigns them again.
    /// </summary>
    public void DestroyRankPage()
    {
        if (RankDragPanel != null)
        {
            RankDragPanel.onDragFinished -= OnRankPanelDragFinished;
            RankDragPanel.ResetPosition();
        }
        DestroyRank();

        MainHeartCountLabel = null;
        MainLeftTimeLabel = null;

        MainLeftRankTimeLabel = null;

        RankPopupObject = null;

        BoxCountLabel = null;

        CurrentMPLabel = null;

        TodayMPLabel = null;

        MainMPSprite = null;

    }

    /// <summary>
    /// RankPopupObject must be found before SetRank because new rows are parented to it, and the MP
    /// labels must be found before MPBoxUpdate reads them.
    /// </summary>
    public void SetStartRankPage()
    {
        RankPopupObject = GameObject.Find("RankPopupObject");
        // Sets the static MainRoot connect reason to a score-database fetch before the rank list
        // is built.
        MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.GetScoreDatabase;

        MainHeartCountLabel = GetLabelObjectComponent("MainHeartCountLabel");
        MainLeftTimeLabel = GetLabelObjectComponent("MainLeftTimeLabel");


        MainLeftRankTimeLabel = GetLabelObjectComponent("MainLeftRankTimeLabel");

        if (RankDragPanel != null)
        {
            RankDragPanel.onDragFinished += OnRankPanelDragFinished;
        }

        SetRank();

        BoxCountLabel = GetLabelObjectComponent("BoxCountLabel");

        CurrentMPLabel = GetLabelObjectComponent("CurrentMPLabel");

        TodayMPLabel = GetLabelObjectComponent("TodayMPLabel");

        MainMPSprite = GetSpriteObjectComponent("MainMPSprite");

        MPBoxUpdate();
    }
    #endregion

    private MainRoot MainRootScript;
    private UIStartMenu UIStartMenuScript;
    private UIResult UIResultScript;
    private UIItemSelect UIItemSelectScript;
    private UIMpPopup UIMpPopupScript;

    private UserScoreTableScript ScoreTableScript;

	private GameGUIManager GUIManagerScript = null;
    private ClientUserDataScript ClientDataScript = null;

    #region MAINPAGE
    private UILabel MainHeartCountLabel;
    private UILabel MainLeftTimeLabel;
    private UILabel MainLeftRankTimeLabel;
    private UILabel BoxCountLabel;
    private UILabel CurrentMPLabel;
    private UILabel TodayMPLabel;
    private UISprite MainMPSprite;
    private double difTotalSeconds = 0;
    /// <summary>
    /// Seconds left until the rank reset, counted down only while the countdown label is set.
    /// </summary>
    public double difRankSeconds = 0;
    #endregion

    #region RankPopup
    public DateTime targetDate = new DateTime();
    private int nRankTest = 0; // 0 : friend   1 : total
    private UISprite RankFriendSprite;
    private UISprite RankTotalSprite;
    private GameObject RankPopupObject;

    public GameObject UserRankPrefab;
    public GameObject KakaoInvitePrefab;

    public UIScrollView RankDragPanel;

    /// <summary>
    /// Live row objects keyed by list index plus one; a bKakao entry may map to null.
    /// </summary>
    private Dictionary<int, GameObject> CurrentUserRankObjectList = new Dictionary<int, GameObject>();
    /// <summary>
    /// Every rank entry in display order, each with its precomputed local position.
    /// </summary>
    private List<RankObjectData> TotalUserRankObjectList = new List<RankObjectData>();
    /// <summary>
    /// The ten-row block the scroll view was last in.
    /// </summary>
    private int nCurrentListPos = 0;
    private bool bRankLoading = false;

    #endregion

}
