/*
 * Runs the daily attendance popup, which shows seven day slots and rewards the current day.
 * SetAttendancePage finds the check and paid sprites by name, shows them for days already passed,
 * resets the state flags and zooms the popup in. Update waits one second, then fades in the
 * current day's check mark. Each tween's finish callback starts the next step, OnCheckAlpha and
 * then OnPaidAlpha, and the last one adds the reward to the client data. OnPopupClose does nothing
 * until that reward has been added; after that it shrinks the popup and hands destruction to the
 * GUI manager.
 */
using System;
using UnityEngine;

using Random = UnityEngine.Random;

public class UIAttendance : MonoBehaviour 
{
	private MainRoot MainRootScript;
	private GameGUIManager GUIManagerScript;
	private ClientUserDataScript ClientDataScript;
	/// <summary>
	/// Seven slots, one per attendance day; a day numbered AttendanceCount lives at index
	/// AttendanceCount-1, so the count must be 1 to 7.
	/// </summary>
	private UISprite[] AttendanceCheckSprite = new UISprite[7];
	private UISprite[] AttendancePaidSprite = new UISprite[7];
	
	/// <summary>
	/// bLoading starts the Update sequence, bAttendance makes the check animation start only once,
	/// and bUpdateGold records that the reward has been added.
	/// </summary>
	private bool bLoading;
	private bool bAttendance;
	private bool bUpdateGold;
	/// <summary>
	/// Seconds counted since SetAttendancePage, using smoothed frame time; reset to zero when the
	/// one-second wait ends.
	/// </summary>
	private float fDealySec;

	// Use this for initialization
	void Start () 
	{
		GameObject GUIObject = GameObject.Find("BWDGUIManager");
		this.GUIManagerScript = GUIObject.GetComponent<GameGUIManager>();
		
		GameObject DataObject = GameObject.Find("ClientUserData");
		this.ClientDataScript = DataObject.GetComponent<ClientUserDataScript>(); 
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Nothing animates until SetAttendancePage has set bLoading.
		if(this.bLoading == false)
			return;
		
		if(this.bAttendance == false) 
		{
			this.fDealySec += Time.smoothDeltaTime;
			// The time builds up over frames, for example 60 frames of about 0.0167 seconds reach
			// 1.0, and then the check runs once.
			if(this.fDealySec >= 1.0f) 
			{
				this.fDealySec = 0.0f;
				this.bAttendance = true;
				// With AttendanceCount 3 this touches index 2, the third day; days 1 and 2 were
				// already shown by SetAttendancePage.
				AttendanceCheckSprite[this.ClientDataScript.AttendanceCount-1].enabled = true;
				AttendanceCheckSprite[this.ClientDataScript.AttendanceCount-1].alpha = 0;
				
				TweenAlpha tweenAlpha = TweenAlpha.Begin(this.AttendanceCheckSprite[this.ClientDataScript.AttendanceCount-1].gameObject, 0.2f, 1.0f);
				// The tween calls the method named in this string on eventReceiver, so renaming
				// OnCheckAlpha breaks the chain.
				tweenAlpha.callWhenFinished = "OnCheckAlpha"; 
				tweenAlpha.eventReceiver = transform.gameObject;
			}
		}
	}
	
	/// <summary>
	/// Second step: the paid stamp appears at x -5 and slides to x 5 with ease-out, fading in over
	/// 0.4 seconds after a 0.2-second delay, then calls OnPaidAlpha.
	/// </summary>
	public void OnCheckAlpha() 
	{
		AttendancePaidSprite[this.ClientDataScript.AttendanceCount-1].enabled = true;
		AttendancePaidSprite[this.ClientDataScript.AttendanceCount-1].alpha = 0;
		AttendancePaidSprite[this.ClientDataScript.AttendanceCount-1].transform.localPosition = new Vector3(-5.0f, -44.5f, 0.0f);
		
		TweenPosition tweenPos = TweenPosition.Begin(AttendancePaidSprite[this.ClientDataScript.AttendanceCount-1].gameObject, 0.4f, new Vector3(5.0f, -44.5f, 0.0f));
		tweenPos.method = UITweener.Method.EaseOut;
		tweenPos.delay = 0.2f;
		
		TweenAlpha tweenAlpha = TweenAlpha.Begin(AttendancePaidSprite[this.ClientDataScript.AttendanceCount-1].gameObject, 0.4f, 1.0f);
		tweenAlpha.callWhenFinished = "OnPaidAlpha"; 
		tweenAlpha.eventReceiver = transform.gameObject;
		tweenAlpha.delay = 0.2f;
	}

	public void OnPaidAlpha() 
	{
		this.bUpdateGold = true;
		
		// Days 3, 6 and 7 pay the amount into the cash totals; every other day pays into the gold
		// totals. Both the Total and Collect counters rise by the same gift.
		int gift = this.ClientDataScript.EarnGoldbyAttendance(this.ClientDataScript.AttendanceCount);
		if (this.ClientDataScript.AttendanceCount == 3 ||
			this.ClientDataScript.AttendanceCount == 6 ||
			this.ClientDataScript.AttendanceCount == 7) {
			this.ClientDataScript.TotalCash += gift;
			this.ClientDataScript.CollectCash += gift;
		} else {
			this.ClientDataScript.TotalGold += gift;
			this.ClientDataScript.CollectGold += gift;
		}
	}
	
	private UILabel GetLabelObjectComponent(string ObjectName)
	{		
		GameObject CurrentObject = GameObject.Find(ObjectName);
		return CurrentObject.GetComponent<UILabel>();
	}
	
	private UISprite GetSpriteObjectComponent(string ObjectName)
	{		
		GameObject CurrentObject = GameObject.Find(ObjectName);
		return CurrentObject.GetComponent<UISprite>();
	}
	
	
	public void OnPopupClose() 
	{
		// Until OnPaidAlpha has run, a close click gives no sound and keeps the popup open.
		if(this.bUpdateGold == true) 
		{
			GameObject SoundObject = GameObject.Find("GUISound");
			GUISound SoundScript = SoundObject.GetComponent<GUISound>();
			SoundScript.PlayMainSceneGUIClickSound();
			
			GameObject currentPopup = GameObject.Find("AttendancePopupObject");
			TweenScale tweenZoom = TweenScale.Begin(currentPopup, 0.15f, new Vector3(0.0f, 0.0f, 1.0f));
			tweenZoom.callWhenFinished = "OnCloseAttendancePopup"; 
			tweenZoom.eventReceiver = this.gameObject;
		}
	}
	
	public void OnCloseAttendancePopup() 
	{
		this.GUIManagerScript.OnDestroyAttendancePopup();
	}
	
	
	public void DestroyAttendancePage() 
	{	
		for(int i = 0; i < 5; ++i) 
		{

		}
	}
	
	/// <summary>
	/// Requires Start to have set ClientDataScript, and all fourteen named sprites must be active,
	/// or GameObject.Find returns null.
	/// </summary>
	public void SetAttendancePage() 
	{
		for(int i = 0; i < 7; ++i) 
		{
			string SpriteName = "AttendanceCheckSprite" + (i+1);
			AttendanceCheckSprite[i] = GetSpriteObjectComponent(SpriteName);
			AttendanceCheckSprite[i].enabled = false;
			
			SpriteName = "AttendancePaidSprite" + (i+1);
			AttendancePaidSprite[i] = GetSpriteObjectComponent(SpriteName);
			AttendancePaidSprite[i].enabled = false;
		}
		
		// Only days before today are shown as done; for AttendanceCount 1 the loop runs zero
		// times.
		for(int i = 0; i < this.ClientDataScript.AttendanceCount-1; ++i) 
		{
			AttendanceCheckSprite[i].enabled = true;
			AttendancePaidSprite[i].enabled = true;
		}
		
		this.bLoading = true;
		this.bAttendance = false;
		this.bUpdateGold = false;
		this.fDealySec = 0.0f;
		
		GameObject currentPopup = GameObject.Find("AttendancePopupObject");
		TweenScale tweenZoom = TweenScale.Begin(currentPopup, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));
		tweenZoom.method = UITweener.Method.EaseOut;
	}
}
