/*
 * Shows a series of image notices in one popup, one at a time. SetNoticePage splits MainRoot's
 * comma-separated notice string into URLs, copies each notice's shown flag from the GUI manager,
 * and grows the popup for the first unshown notice. That tween's finish callback,
 * OnSetImageNotice, marks the notice shown and starts a coroutine that downloads its image while
 * Update animates a loading sprite. Closing shrinks the popup, and OnDestroyImageNotice then opens
 * the next unshown notice the same way or, when none remain, asks the GUI manager to remove the
 * popup. nNoticePos is the index all these steps share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UINotice:	MonoBehaviour {
	MainRoot MainRootScript;
	GameGUIManager GUIManagerScript;
	
	GameObject NoticeTodayObject;
	GameObject NoticePopupObject;
	
	UISprite NoticeTodayCheckSprite;
	
	UITexture NoticeImageTexture;
	
	Texture2D NoticeImage;
	
	UISprite NoticeLoadingSprite;
	
	string[] NoticeImageURL;

	/// <summary>
	/// True once a notice has been opened; indexes match NoticeImageURL.
	/// </summary>
	bool[] bNoticePopup;

	/// <summary>
	/// Also selects which saved setting the today check writes.
	/// </summary>
	int nNoticePos;
	
	bool bLoading;
	
	float fLoadingUpdateTime;
	
	int nLoadingList;
	// Use this for initialization
	void Start () {
		GameObject MainRootObject = GameObject.Find("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot>();
		
		GameObject InteractObject = GameObject.Find("BWDGUIManager");
		GUIManagerScript = InteractObject.GetComponent<GameGUIManager>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!bLoading)
			return;
		
		fLoadingUpdateTime += Time.smoothDeltaTime;
		
		// Advances one frame every 0.04 s from loading0 to loading12 and wraps after 12, so 13
		// frames make a cycle of about 0.52 s.
		if(fLoadingUpdateTime >= 0.04f)
		{
			fLoadingUpdateTime = 0.0f;
			nLoadingList += 1;
			if(nLoadingList > 12) 
			{
				nLoadingList = 0;
			}
			
			string loadingIndex =  "loading" + nLoadingList.ToString();
			NoticeLoadingSprite.spriteName = loadingIndex;
			NoticeLoadingSprite.MakePixelPerfect();
		}
	}
	
	public void OnPopupCloseClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		
		NoticeTodayObject.SetActive(false);
		
		TweenScale scale = TweenScale.Begin(NoticePopupObject, 0.15f, new Vector3(0.0f, 0.0f, 1.0f));
		
		scale.method = UITweener.Method.EaseOut;
		scale.eventReceiver = transform.gameObject;
		scale.callWhenFinished = "OnDestroyImageNotice";
	}
	
	public void OnNoticeTodayCheckClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		
		if(NoticeTodayCheckSprite.enabled == false)
		{
			NoticeTodayCheckSprite.enabled = true;
			
			// Checking saves today's day of the month under NoticeDay1 or NoticeDay2 for notices 0
			// and 1, and unchecking saves -1. For other positions the click only toggles the
			// sprite.
			int day = MainRootScript.CurrentDateTime.Day;

			if(nNoticePos == 0)
			{
				MainRootScript.ModifyXml("/root/GameOption","NoticeDay1",day);
			}
			if(nNoticePos == 1)
			{
				MainRootScript.ModifyXml("/root/GameOption","NoticeDay2",day);
			}
		}
		else
		{
			NoticeTodayCheckSprite.enabled = false;
			
			if(nNoticePos == 0)
			{
				MainRootScript.ModifyXml("/root/GameOption","NoticeDay1",-1);
			}
			if(nNoticePos == 1)
			{
				MainRootScript.ModifyXml("/root/GameOption","NoticeDay2",-1);
			}
		}
	}
	
	public void OnNoticeWebClick()
	{
		
	}
	
	public void OnDestroyImageNotice()
	{
		bool bDone = false;
		
		// Shown entries are passed over with their check and image hidden. The first unshown entry
		// reopens the popup and ends the loop, so bDone becomes true only when the loop reaches
		// the last index without breaking.
		for(int i=0; i<NoticeImageURL.Length; i++)
		{
			
			if(bNoticePopup[i] == true)
			{
				NoticeTodayCheckSprite.enabled = false;
				NoticeImageTexture.enabled = false;
			}
			else
			{	
				nNoticePos = i;
				TweenScale tween = TweenScale.Begin(NoticePopupObject, 0.15f, Vector3.one);
				tween.method = UITweener.Method.EaseOut;
				tween.eventReceiver = transform.gameObject;
				tween.callWhenFinished = "OnSetImageNotice";
				break;
			}
			
			if(i == NoticeImageURL.Length-1)
			{
				bDone = true;
			}
		}
		
		if(bDone == true)
		{
			GUIManagerScript.OnDestroyNoticePopup();
		}
	}
		
	public void OnSetImageNotice()
	{
		bLoading = true;
		NoticeLoadingSprite.enabled = true;
		
		// Marked before the download starts, so that OnDestroyImageNotice passes over this notice
		// next time.
		bNoticePopup[nNoticePos] = true;
		
		StartCoroutine(SetNoticeTexture());
	}
	
	UISprite GetSpriteObjectComponent(string ObjectName)
	{
		GameObject TargetObject = GameObject.Find(ObjectName);
		return TargetObject.GetComponent<UISprite>();
	}
	
	UILabel GetLabelObjectComponent(string ObjectName)
	{
		GameObject TargetObject = GameObject.Find(ObjectName);
		return TargetObject.GetComponent<UILabel>();
	}
	
	UITexture GetTextureObjectComponent(string ObjectName)
	{
		GameObject TargetObject = GameObject.Find(ObjectName);
		return TargetObject.GetComponent<UITexture>();
	}
	
	public void DestroyNoticePage()
	{
		NoticePopupObject = null;
		NoticeImageTexture = null;
	}
	
	public IEnumerator SetNoticeTexture()
	{
		WWW wwwRequest = new WWW(NoticeImageURL[nNoticePos]);
		yield return wwwRequest;
		
		// The texture widget takes the image's pixel size, and the today check row becomes visible
		// only once the image is in.
		if(wwwRequest.isDone == true)
		{
			bLoading = false;
			NoticeLoadingSprite.enabled = false;
			NoticeTodayObject.SetActive(true);
			
			NoticeImage = wwwRequest.texture;
			NoticeImageTexture.enabled = true ;
			NoticeImageTexture.width = NoticeImage.width;
			NoticeImageTexture.height = NoticeImage.height;
			NoticeImageTexture.mainTexture = NoticeImage;
		}
	}
	
	public void SetNotice()
	{
	}
	
	public void SetNoticePage()
	{
		NoticeTodayCheckSprite = GetSpriteObjectComponent("NoticeTodayCheckSprite");
		NoticeTodayCheckSprite.enabled = false;
		
		NoticeLoadingSprite = GetSpriteObjectComponent("NoticeLoadingSprite");
		NoticeImageTexture = GetTextureObjectComponent("NoticeImageTexture");
		NoticePopupObject = GameObject.Find("NoticePopupObject");
		// Starts at zero scale so that the first tween grows the popup open.
		NoticePopupObject.transform.localScale = Vector3.zero;
		
		NoticeTodayObject = GameObject.Find("NoticeTodayObject");
		NoticeTodayObject.SetActive(false);
		
		// Parsed only when the string has more than one character. For example, "a,b" gives two
		// URLs, and index i takes the GUI manager's flag at i.
		if(MainRootScript.strNoticeInfo.Length > 1)
		{
			string[] strDivide = MainRootScript.strNoticeInfo.Split(',');
			bNoticePopup = new bool[strDivide.Length];
			NoticeImageURL = new string[strDivide.Length];

			for(int i=0;i<strDivide.Length;i++)
			{
				bNoticePopup[i]   = GUIManagerScript.bNoticePopup[i];
				NoticeImageURL[i] = strDivide[i];
			}
		}
		
		for(int i=0; i<bNoticePopup.Length; i++)
		{
			if(bNoticePopup[i] == true)
			{
			}
			else
			{	
				nNoticePos = i;
				TweenScale scale = TweenScale.Begin(NoticePopupObject, 0.15f, Vector3.one);
				scale.method = UITweener.Method.EaseOut;
				scale.eventReceiver = transform.gameObject;
				scale.callWhenFinished = "OnSetImageNotice";
				break;
			}
		}
	}
}
