/*
 * Builds last week's ranking popup. SetLastWeekPage finds the container and popup objects by name.
 * SetRank then turns every entry of the score table's last-week list into a record with a
 * precomputed row position, and SetGUIRankList instantiates one row prefab per record under the
 * container, stopping after twenty. Closing plays a click sound and shrinks the popup with a
 * tween; when the tween finishes, the GUI manager is asked to tear the popup down. Start must have
 * run first, because SetRank reads the score table that Start looks up.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILastWeek : MonoBehaviour
{
	private MainRoot MainRootScript;
	private UserScoreTableScript ScoreTableScript;
	private GameGUIManager GUIManagerScript;
	
	public GameObject UserRankPrefab;
	
	private GameObject LastWeekObject;
	private GameObject LastWeekPopupObject;
	private UISprite LastWeekLabelSprite;

	private int nCurrentListPos;
	
	/// <summary>
	/// Row objects keyed by their index in TotalUserRankObjectList. SetRank clears this before
	/// SetGUIRankList adds to it, because Dictionary.Add throws on a key that is already present.
	/// </summary>
	private Dictionary <int, GameObject>CurrentUserRankObjectList = new Dictionary<int, GameObject>();
	/// <summary>
	/// One record per last-week entry, pairing the entry's table with the local position its row
	/// will take.
	/// </summary>
	private List<RankObjectData> TotalUserRankObjectList = new List<RankObjectData>();
	
	public UIScrollView DragPanel;
	
	private bool bRankLoading = false;
	private bool bRankType = true;

	// Use this for initialization
	void Start ()
	{
		GameObject MainRoot = GameObject.Find("MainRoot");
		MainRootScript = MainRoot.GetComponent<MainRoot>();
		
		GameObject BWDGUIManager = GameObject.Find("BWDGUIManager");
		GUIManagerScript = BWDGUIManager.GetComponent<GameGUIManager>();

		GameObject UserInfomationData = GameObject.Find("UserInfomationData");
		ScoreTableScript = UserInfomationData.GetComponent<UserScoreTableScript>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	private void UpdateRankList()
	{
	}
	
	public void SetRank()
	{
		// The first row sits at y=70 and each later row 56 lower, so index 2 lands at 70 - 112 =
		// -42.
		float fPos = 70;
		Vector3 GuiScale = new Vector3(1f, 1f, 1f);

		nCurrentListPos = 0;
		TotalUserRankObjectList.Clear();
		CurrentUserRankObjectList.Clear();
		
		// An empty last-week list leaves both collections empty, and SetGUIRankList then creates
		// nothing.
		int ranknum = ScoreTableScript.UserLastWeekTableList.Count;
		for(int i = 0; i < ranknum; i++)
		{
			Vector3 ListPos = new Vector3(0, fPos, 0);
			RankObjectData UserRankObjectData = new RankObjectData();
			UserRankObjectData.ListPos = ListPos;
			UserRankObjectData.UserTable = ScoreTableScript.UserLastWeekTableList[i];
			
			TotalUserRankObjectList.Add(UserRankObjectData);
			
			fPos -=56;
		}
		
		SetGUIRankList();
		
		bRankLoading = true;
	}
	
	public void SetGUIRankList()
	{
		Vector3 GuiScale = new Vector3(1f, 1f, 1f);
		
		if( TotalUserRankObjectList.Count > 0)
		{
			int nTotalObjectSize = TotalUserRankObjectList.Count;

			for(int i  = 0; i < nTotalObjectSize; i++)
			{
				Vector3 vListpos = TotalUserRankObjectList[i].ListPos;
				// Each row is parented under LastWeekObject, so SetLastWeekPage must have found it
				// before this runs.
				GameObject UserRankObject = (GameObject)Instantiate(UserRankPrefab);
				UserRankObject.transform.parent = LastWeekObject.transform;
				UserRankObject.transform.localScale = GuiScale;
				UserRankObject.transform.localPosition = vListpos;
				
				UIUserRank UserRankScript = UserRankObject.GetComponent<UIUserRank>();
				UserRankScript.UserTable = TotalUserRankObjectList[i].UserTable;
				// bLastWeek tells the row script that its table comes from the last-week list.
				UserRankScript.bLastWeek = true;

				CurrentUserRankObjectList.Add(i, UserRankObject);
				
				// The break runs after index 19 has been added, so at most 20 rows are created.
				// Records past that keep their positions but get no object.
				if( i >= 19 )
				{
					break;
				}
			}
		}
	}
	
	public void DestroyRank()
	{
	}
	
	public void OnPopupClose()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIClickSound();
		
		// Scales to zero over 0.15 s, then calls OnDestroyLastWeek on this object by name, so that
		// method name and this string must match.
		TweenScale Tweener = TweenScale.Begin(LastWeekPopupObject, 0.15f, new Vector3(0f, 0f, 1f));
		Tweener.method = UITweener.Method.EaseOut;
		Tweener.eventReceiver = this.gameObject;
		Tweener.callWhenFinished = "OnDestroyLastWeek";
	}
	
	public void OnDestroyLastWeek()
	{
		GUIManagerScript.OnDestroyLastWeekPopup();
	}
	
	public void OnRestartLastWeek()
	{
	}
	
	private UISprite GetSpriteObjectComponent(string ObjectName)
	{
		GameObject CurrentObject = GameObject.Find(ObjectName);
		UISprite temporarySprite = CurrentObject.GetComponent<UISprite>();
		return temporarySprite;
	}
	
	private UILabel GetLabelObjectComponent(string ObjectName)
	{
		GameObject CurrentObject = GameObject.Find(ObjectName);
		UILabel temporaryLabel = CurrentObject.GetComponent<UILabel>();
		return temporaryLabel;
	}
	
	public void DestroyLastWeekPage()
	{
	}
	
	public void SetLastWeekPage()
	{
		// Both objects are found before SetRank, since row creation parents rows under
		// LastWeekObject.
		LastWeekObject = GameObject.Find("LastWeekObject");
		LastWeekPopupObject = GameObject.Find("LastWeekPopupObject");
		
		SetRank();
	}
}
