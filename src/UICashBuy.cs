/*
 * Drives the shop popup, which has three tabs (cash, gold and heart) and five purchase slots.
 * SetCashBuyPage looks up every label and sprite by name, fills the slots from the cash price
 * table, calls SetShop to paint the current tab and zooms the popup in. Tab clicks change
 * enShopType and repaint; buy clicks store the slot in nPurchaseItemPos and call PurchaseCashItem.
 * Cash purchases go through Google payment, whose callback posts the receipt to a billing server,
 * while gold and heart purchases only check the crystal balance and open a yes/no popup. Gift
 * clicks store the amount on the GUI manager and open the friend picker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;

public class UICashBuy : MonoBehaviour 
{
	/// <summary>
	/// Selects which price table SetShop shows and which branch PurchaseCashItem takes.
	/// </summary>
	public enum ShopType { CashShop, GoldShop, HeartShop }; 
	
	/// <summary>
	/// Set in the cash branch of PurchaseCashItem to the nickname followed by a seconds count.
	/// </summary>
	private string PurchaseTid;
	
	private MainRoot MainRootScript;
	private GameGUIManager GUIManagerScript;
	private ClientUserDataScript ClientDataScript;
	private PriceTableScript PriceTableDataScript;
	
	private UILabel CashInfoLabel;
	private UISprite CashShopSprite;
	private UISprite GoldShopSprite;
	private UISprite HeartShopSprite;

	/// <summary>
	/// The five slot arrays line up with the buy buttons: index i belongs to button i+1 and to
	/// scene objects named with the suffix i+1.
	/// </summary>
	private UILabel[] CashBuyLabel = new UILabel[5];
	private UILabel[] CashPriceLabel = new UILabel[5];
	private UILabel[] CashGiftPointLabel = new UILabel[5];
	private UISprite[] CashSprite = new UISprite[5];
	private UISprite[] CashBonusSprite = new UISprite[5];
	/// <summary>
	/// Slot 0 has no bonus sprite; only indices 1 to 4 are ever assigned.
	/// </summary>
	private UISprite[] CashGiftSprite = new UISprite[5];
	private UISprite[] CashPriceSprite = new UISprite[5];
	
	private UILabel PurchaseCashBillingLabel;
	
	public ShopType enShopType;
	/// <summary>
	/// -1 means no slot is chosen. The click handlers set 0 to 4 before calling PurchaseCashItem or
	/// opening the gift popup.
	/// </summary>
	public int nPurchaseItemPos = -1;
	public bool bGiftCash;
	
    /// <summary>
    /// Product IDs per slot. PurchaseCash accepts a result only when the ID equals the entry at
    /// nPurchaseItemPos, so that index must already be 0 to 4.
    /// </summary>
    public string[] crystal_pID = new string[5] ;
	/// <summary>
	/// When false, a cash-shop buy click does nothing.
	/// </summary>
	public bool IABused = true ;

	// Use this for initialization
	void Start () 
	{
		GameObject GUIObject = GameObject.Find("BWDGUIManager");
		this.GUIManagerScript = GUIObject.GetComponent<GameGUIManager>();
		
		GameObject DataObject = GameObject.Find("ClientUserData");
		this.ClientDataScript = DataObject.GetComponent<ClientUserDataScript>(); 
		
		GameObject PriceTableObject = GameObject.Find("PriceDataSettings");
		this.PriceTableDataScript = PriceTableObject.GetComponent<PriceTableScript>();
	}
	
	public void queryInventory()
	{ }	
	
	/// <summary>
	/// Payment callback passed to Google.CallPaymentRequest; it parses the JSON string into
	/// ConsumeData and verifies the signature and purchase data on the server.
	/// </summary>
	public void PurchaseCashBilling(string Billing)
	{
		Google.ConsumeData data = Newtonsoft.Json.JsonConvert.DeserializeObject<Google.ConsumeData>(Billing);
		StartCoroutine(cVerification(data.Signature, data.PurchaseData));
	}
	
	private IEnumerator cVerification(string Signature, string Response)
	{
		// Endpoint that receives the signature and purchase data for checking.
		string host = "http://billing.example/xe/hvz_1/Google/GoogleBilling2.php";
		
		WWWForm form = new WWWForm();
		form.AddField("Signature", Signature);
		form.AddField("Response", Response);
		WWW www = new WWW(host, form);
		// Suspends the coroutine until the request finishes or fails, so the checks below run
		// afterward.
		yield return www;
		
		Google.Verification v = Newtonsoft.Json.JsonConvert.DeserializeObject<Google.Verification>(Response);
		if(www.isDone)
		{
			// Success is any response whose text contains the marker "!ok!"; anything else,
			// including an error body, shows the failure popup.
			if(www.text.Contains ("!ok!"))
			{
				GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.PurchaseCash);
			}
			else
			{
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.NONE, UIMessagePopup.PopupStyle.POPUP_OK, "결제가 실패하였습니다.");
			}
		}		
	}

/* T Store */
	public IEnumerator RequestTStore(WWWForm post)
	{
		// Posts a form built by the caller; any response containing "ok" counts as success.
		WWW WWWRequest = new WWW("http://billing.example/xe/hvz_1/TStore/TStoreBilling.php", post); 
		yield return WWWRequest;
		
		Debug.Log(WWWRequest.text);
		if( WWWRequest.text.Contains ("ok"))
		{
			GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.PurchaseCash);
		}
		else
		{
			GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.NONE, UIMessagePopup.PopupStyle.POPUP_OK, "결제가 실패하였습니다.");
		}
	}
	
	// 구입 함수
	public void PurchaseCash(string PurchaseID)
	{		
		// A matching ID opens the connect UI, with the gift flag when bGiftCash is set; a mismatch
		// does nothing.
		if(crystal_pID[nPurchaseItemPos] == PurchaseID)
		{
			if(this.bGiftCash == false) 
			{
				// 캐시 정상구입처리
				GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.PurchaseCash);				
			}
			else
			{
				// 선물캐시 정상구입처리
				GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.GiftFriend);
			}
		}
	}
	
	/// <summary>
	/// Relies on nPurchaseItemPos; the gold and heart branches index their tables with it directly,
	/// so it must be 0 to 4 there.
	/// </summary>
	public void PurchaseCashItem()
	{
	    string strMessage = string.Empty ;
		switch(enShopType)
		{
		case ShopType.CashShop:
		    if (!this.IABused)
		    {
			}  
			else if(nPurchaseItemPos >= 0)
			{
				// DateTime.Now is local time and subtraction ignores Kind, so this counts seconds
				// from 1970 on the local clock; ToInt32 rounds the fractional seconds.
				System.DateTime nowDate = System.DateTime.Now;
				System.DateTime baseDate = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
				int seconds = Convert.ToInt32((nowDate - baseDate).TotalSeconds);
				// For example, nickname "abc" and 12345 seconds give "abc12345".
				PurchaseTid = MainRoot.NickName + seconds;
				Debug.Log(PurchaseTid);
				
				// Starts the store payment for the slot index; the result comes back later through
				// PurchaseCashBilling.
				Google.CallPaymentRequest(nPurchaseItemPos, string.Empty, new PayBilling(PurchaseCashBilling));
			}
			break;
		
		case ShopType.GoldShop:
			// Example: with 30 crystals and a price of 50, 30-50 is -20, so the cancel sound plays
			// and a popup offers to move to the cash tab.
			if((this.ClientDataScript.TotalCash - this.PriceTableDataScript.GoldDataList[nPurchaseItemPos].NeedCash) < 0) 
			{
				GameObject SoundObject = GameObject.Find("GUISound");
				GUISound SoundScript = SoundObject.GetComponent<GUISound>();
				SoundScript.CancelSound();
				
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_CASHSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "크리스탈이 부족합니다.\n크리스탈 구매창으로 이동하시겠습니까?");
			} 
			else 
			{
				GameObject SoundObject = GameObject.Find("GUISound");
				GUISound SoundScript = SoundObject.GetComponent<GUISound>();
				SoundScript.GoldPurchaseSound();
				
				// The player is only asked here; this method changes no balance.
				int NeedCash = this.PriceTableDataScript.GoldDataList[nPurchaseItemPos].NeedCash;
				int PurchaseGold = this.PriceTableDataScript.GoldDataList[nPurchaseItemPos].PurchaseGold;
				strMessage = string.Format("크리스탈 {0}개를 소모하여 {1}골드를 구입하시겠습니까?", NeedCash, PurchaseGold);
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.GOLD_PURCHASE, UIMessagePopup.PopupStyle.POPUP_YESNO, strMessage);
			}
			break;
		
		case ShopType.HeartShop:
			if((this.ClientDataScript.TotalCash - this.PriceTableDataScript.HeartDataList[nPurchaseItemPos].NeedCash) < 0) 
			{
				GameObject SoundObject = GameObject.Find("GUISound");
				GUISound SoundScript = SoundObject.GetComponent<GUISound>();
				SoundScript.CancelSound();
				
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_CASHSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "크리스탈이 부족합니다.\n크리스탈 구매창으로 이동하시겠습니까?");
			} 
			else 
			{
				GameObject SoundObject = GameObject.Find("GUISound");
				GUISound SoundScript = SoundObject.GetComponent<GUISound>();
				SoundScript.UpgradePurchaseSound();

				int NeedCash = this.PriceTableDataScript.HeartDataList[nPurchaseItemPos].NeedCash;
				int PurchaseHeart = this.PriceTableDataScript.HeartDataList[nPurchaseItemPos].PurchaseHeart;
				strMessage = string.Format("크리스탈 {0}개를 소모하여 하트 {1}개를 구입하시겠습니까?", NeedCash, PurchaseHeart);
				// Heart purchases reuse the STARTCOIN_PURCHASE popup type.
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.STARTCOIN_PURCHASE, UIMessagePopup.PopupStyle.POPUP_YESNO, strMessage);
			}
			break;
			
		}
	}
	
	public void OnCashShopClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIRockClickSound();
		
		// The sound always plays, but the slots are repainted only when the tab actually changes.
		if(this.enShopType != ShopType.CashShop) 
		{
			this.enShopType = ShopType.CashShop;
			SetShop();
		}
	}
	
	public void OnCashShopPress()
	{
	}
	
	public void OnCashShopRelease()
	{
	}
	
	public void OnGoldShopClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIRockClickSound();

		if(this.enShopType != ShopType.GoldShop) 
		{
			this.enShopType = ShopType.GoldShop;
			SetShop();
		}
	}
	
	public void OnGoldShopPress()
	{
	}
	
	public void OnGoldShopRelease()
	{
	}
	
	public void OnHeartShopClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIRockClickSound();

		if(this.enShopType != ShopType.HeartShop) 
		{
			this.enShopType = ShopType.HeartShop;
			SetShop();
		}
	}
	
	public void OnHeartShopPress()
	{
	}
	
	public void OnHeartShopRelease()
	{
	}
	
	public void OnCashBuyClick1()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIRockClickSound();
		
		// Each buy button fixes its slot, 0 to 4, and then follows the same purchase path.
		nPurchaseItemPos = 0;
		PurchaseCashItem();
	}
	
	public void OnCashBuyClick2()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIRockClickSound();
		
		nPurchaseItemPos = 1;
		PurchaseCashItem();
	}
	
	public void OnCashBuyClick3()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIRockClickSound();
		
		nPurchaseItemPos = 2;
		PurchaseCashItem();
	}
	
	public void OnCashBuyClick4()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIRockClickSound();
		
		nPurchaseItemPos = 3;
		PurchaseCashItem();
	}
	
	public void OnCashBuyClick5()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIRockClickSound();
		
		nPurchaseItemPos = 4;
		PurchaseCashItem();
	}
	/* 캐시 선물 */
	public void OnGiftCashClick1()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIRockClickSound();
		
		// Gift buttons mark the purchase as a gift and take the amount from CashDataList whatever
		// tab is open.
		nPurchaseItemPos = 0;
		bGiftCash = true;
		
		GUIManagerScript.giftCash = this.PriceTableDataScript.CashDataList[nPurchaseItemPos].PurchaseCash;
		GUIManagerScript.OpenUIGiftFriendPopup();
	}
	
	public void OnGiftCashClick2()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIRockClickSound();
		
		nPurchaseItemPos = 1;
		bGiftCash = true;
		
		GUIManagerScript.giftCash = this.PriceTableDataScript.CashDataList[nPurchaseItemPos].PurchaseCash;
		GUIManagerScript.OpenUIGiftFriendPopup();
	}
	
	public void OnGiftCashClick3()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIRockClickSound();
		
		nPurchaseItemPos = 2;
		bGiftCash = true;
		
		GUIManagerScript.giftCash = this.PriceTableDataScript.CashDataList[nPurchaseItemPos].PurchaseCash;
		GUIManagerScript.OpenUIGiftFriendPopup();
	}
	
	public void OnGiftCashClick4()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIRockClickSound();
		
		nPurchaseItemPos = 3;
		bGiftCash = true;
		
		GUIManagerScript.giftCash = this.PriceTableDataScript.CashDataList[nPurchaseItemPos].PurchaseCash;
		GUIManagerScript.OpenUIGiftFriendPopup();
	}
	
	public void OnGiftCashClick5()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIRockClickSound();
		
		nPurchaseItemPos = 4;
		bGiftCash = true;
		
		GUIManagerScript.giftCash = this.PriceTableDataScript.CashDataList[nPurchaseItemPos].PurchaseCash;
		GUIManagerScript.OpenUIGiftFriendPopup();
	}
	
	private UILabel GetLabelObjectComponent(string ObjectName)
	{		
		// GameObject.Find returns only active objects, and a missing one returns null, so
		// GetComponent then throws.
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
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIClickSound();
		
		// Shrinks the popup to zero over 0.15 seconds; OnCloseCashBuyPopup runs after that and has
		// the manager destroy it.
		GameObject currentPopup = GameObject.Find("CashPopupObject");
		TweenScale tweenZoom = TweenScale.Begin(currentPopup, 0.15f, new Vector3(0.0f, 0.0f, 1.0f));
		tweenZoom.callWhenFinished = "OnCloseCashBuyPopup"; 
		tweenZoom.eventReceiver = this.gameObject;
	}
	
	public void OnCloseCashBuyPopup() 
	{
		this.GUIManagerScript.OnDestroyCashBuyPopup();
	}
	
	/// <summary>
	/// Clears only the three label arrays; the sprite references keep their values.
	/// </summary>
	public void DestroyCashBuyPage() 
	{	
		for(int i = 0; i < 5; ++i) 
		{
			this.CashBuyLabel[i] = null;
			this.CashPriceLabel[i] = null;
			this.CashGiftPointLabel[i] = null;
		}
	}
	
	/// <summary>
	/// First resets all three tab buttons to their off images and hides the price icons; only the
	/// chosen tab then sets its own look.
	/// </summary>
	public void SetShop() 
	{
		this.CashShopSprite.spriteName = "shop_cash_button_off";
		this.GoldShopSprite.spriteName = "shop_gold_button_off";
		this.HeartShopSprite.spriteName = "shop_heart_button_off";
		
		for(int i=0; i<5; ++i) 
		{
			this.CashPriceSprite[i].enabled = false;
		}
		
		switch(this.enShopType) 
		{
		case ShopType.CashShop:
			UnityEngine.Color cashColor = new UnityEngine.Color(0.00f, 0.67f, 0.85f);
			this.CashInfoLabel.text = "크리스탈로 다양한 아이템을 구매하거나 골드와 영웅의 심장으로 교환할 수 있습니다.";
			this.CashInfoLabel.color = cashColor;
			
			this.CashShopSprite.spriteName = "shop_crystal_button";
			
			for(int i=0; i<5; ++i) 
			{
				this.CashSprite[i].spriteName = "shop_cry";
				// Slot 0 is skipped on purpose, since it has no bonus sprite.
				if(i == 1) this.CashBonusSprite[i].spriteName = "cry10";
				else if(i == 2) this.CashBonusSprite[i].spriteName = "cry20";
				else if(i == 3) this.CashBonusSprite[i].spriteName = "cry30";
				else if(i == 4) this.CashBonusSprite[i].spriteName = "cry50";
				
				this.CashBuyLabel[i].text = this.PriceTableDataScript.CashDataList[i].PurchaseCash.ToString();
				this.CashBuyLabel[i].color = cashColor;
				
				// Cash slots show a real-money price, for example CashPrice 1100 becomes "￦ 1100".
				string cashText = string.Format("￦ {0}", this.PriceTableDataScript.CashDataList[i].CashPrice);
				this.CashPriceLabel[i].text = cashText;
				
				// GiftPoint 5 renders as "+5p".
				string pointText = string.Format("+{0}p", this.PriceTableDataScript.CashDataList[i].GiftPoint);
				this.CashGiftPointLabel[i].text = pointText;
			}
			
			break;
			
		case ShopType.GoldShop:
			UnityEngine.Color goldColor = new UnityEngine.Color(0.84f, 0.70f, 0.25f);
			this.CashInfoLabel.text = "골드로 히어로, 아이템, 업그레이드 등 다양한 상품을 구입할 수 있습니다.";
			this.CashInfoLabel.color = goldColor;
			
			this.GoldShopSprite.spriteName = "shop_gold_button";
			
			for(int i=0; i<5; ++i) 
			{
				// Gold and heart slots show the price icon, because their prices are in crystals.
				this.CashPriceSprite[i].enabled = true;
				
				this.CashSprite[i].spriteName = "shop_gold";
				if(i == 1) this.CashBonusSprite[i].spriteName = "gold10";
				else if(i == 2) this.CashBonusSprite[i].spriteName = "gold20";
				else if(i == 3) this.CashBonusSprite[i].spriteName = "gold30";
				else if(i == 4) this.CashBonusSprite[i].spriteName = "gold50";
				
				this.CashBuyLabel[i].text = this.PriceTableDataScript.GoldDataList[i].PurchaseGold.ToString();
				this.CashBuyLabel[i].color = goldColor;
				
				// The two leading spaces keep room for the icon; NeedCash 20 becomes "  20".
				string goldText = string.Format("  {0}", this.PriceTableDataScript.GoldDataList[i].NeedCash);
				this.CashPriceLabel[i].text = goldText;
				
				string pointText = string.Format("+{0}p", this.PriceTableDataScript.GoldDataList[i].GiftPoint);
				this.CashGiftPointLabel[i].text = pointText;
			}
			break;
			
		case ShopType.HeartShop:
			UnityEngine.Color heartColor = new UnityEngine.Color(0.94f, 0.21f, 0.14f);
			this.CashInfoLabel.color = heartColor;
			
			this.HeartShopSprite.spriteName = "shop_heart_button";
			
			for(int i=0; i<5; ++i) 
			{
				this.CashPriceSprite[i].enabled = true;
				
				this.CashSprite[i].spriteName = "shop_heart";
				if(i == 1) this.CashBonusSprite[i].spriteName = "heart10";
				else if(i == 2) this.CashBonusSprite[i].spriteName = "heart20";
				else if(i == 3) this.CashBonusSprite[i].spriteName = "heart30";
				else if(i == 4) this.CashBonusSprite[i].spriteName = "heart50";
				
				this.CashBuyLabel[i].text = this.PriceTableDataScript.HeartDataList[i].PurchaseHeart.ToString();
				this.CashBuyLabel[i].color = heartColor;
				
				string heartText = string.Format("  {0}", this.PriceTableDataScript.HeartDataList[i].NeedCash);
				this.CashPriceLabel[i].text = heartText;
				
				string pointText = string.Format("+{0}p", this.PriceTableDataScript.HeartDataList[i].GiftPoint);
				this.CashGiftPointLabel[i].text = pointText;
			}
			break;
		}
	}
	
	/// <summary>
	/// Needs Start to have run for the price table, at least five entries in CashDataList, and all
	/// named objects active.
	/// </summary>
	public void SetCashBuyPage() 
	{
		// Clears any earlier slot so a cash buy cannot reuse a stale index.
		this.nPurchaseItemPos = -1;		// 구매 정보 초기화
		
		this.CashInfoLabel = GetLabelObjectComponent("CashInfoLabel");
		
		for(int i = 0; i < 5; ++i) 
		{
			string LabelName = "CashBuyLabel" + (i + 1);
			this.CashBuyLabel[i] = GetLabelObjectComponent(LabelName);
			this.CashBuyLabel[i].text = this.PriceTableDataScript.CashDataList[i].PurchaseCash.ToString();
			
			LabelName = "CashPriceLabel" + (i + 1);
			this.CashPriceLabel[i] = GetLabelObjectComponent(LabelName);
			string cashText = string.Format("￦ {0}", this.PriceTableDataScript.CashDataList[i].CashPrice);
			this.CashPriceLabel[i].text = cashText;
			
			LabelName = "CashGiftPointLabel" + (i + 1);
			this.CashGiftPointLabel[i] = GetLabelObjectComponent(LabelName);
			string pointText = string.Format("+{0}p", this.PriceTableDataScript.CashDataList[i].GiftPoint);
			this.CashGiftPointLabel[i].text = pointText;
		}
		
		// Sprite component
		this.CashShopSprite = GetSpriteObjectComponent("CashShopSprite");
		this.GoldShopSprite = GetSpriteObjectComponent("GoldShopSprite");
		this.HeartShopSprite = GetSpriteObjectComponent("HeartShopSprite");
		
		for(int i = 0; i < 5; ++i) 
		{
			string SpriteName = "CashSprite" + (i + 1);
			this.CashSprite[i] = GetSpriteObjectComponent(SpriteName);
			
			// Bonus sprites exist only for slots 2 to 5, matching the SetShop loop, which also
			// skips index 0.
			if(i >= 1) 
			{
				SpriteName = "CashBonusSprite" + (i + 1);
				this.CashBonusSprite[i] = GetSpriteObjectComponent(SpriteName);
			}
			
			SpriteName = "CashPriceSprite" + (i + 1);
			this.CashPriceSprite[i] = GetSpriteObjectComponent(SpriteName);
			this.CashPriceSprite[i].enabled = false;
		}
		
		// Paints whatever enShopType already holds, so a reopened popup shows the last tab used;
		// for the cash tab it rewrites the labels set above.
		SetShop();
		
		GameObject currentPopup = GameObject.Find("CashPopupObject");
		// Zooms the popup from its current scale to full size with ease-out over 0.15 seconds.
		TweenScale tweenZoom = TweenScale.Begin(currentPopup, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));
		tweenZoom.method = UITweener.Method.EaseOut;
	}
}
