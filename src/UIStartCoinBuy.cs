/*
 * Sells start coins for cash from the rows of PriceTableScript.HeartDataList. SetStartCoinPage
 * fills five rows of labels from that list and scales the popup open. Each OnCoinBuyClickN stores
 * its row in nPurchaseItemPos and opens a yes/no confirmation popup of type STARTCOIN_PURCHASE.
 * PurchaseStartCoinItem then charges and credits the user data for the stored row. So a click
 * handler has to run before a purchase, and Start has to run before either, since every method
 * reads the components it caches.
 */
using System.Xml.Serialization;
using UnityEngine;

public class UIStartCoinBuy : MonoBehaviour
{
	/// <summary>
	/// Found by scene object name in Start; every later method needs these to be set.
	/// </summary>
	ClientUserDataScript ClientDataScript;
	GameGUIManager GUIManagerScript;
	SqlTableEditor SqlTableScript;
	UIStartRank UIStartRankScript;
	PriceTableScript PriceTableDataScript;

	/// <summary>
	/// Five labels per column, filled by SetStartCoinPage; slot i shows HeartDataList[i].
	/// </summary>
	UILabel[] HeartBuyLabel = new UILabel[5];
	UILabel[] HeartPriceLabel = new UILabel[5];
	UILabel[] HeartGiftPointLabel = new UILabel[5];

	private bool isCalculating;
	/// <summary>
	/// Row of HeartDataList picked by the last click handler; -1 until a click sets it.
	/// </summary>
	int nPurchaseItemPos = -1;

	void Start()
	{
		GameObject MainRoot = GameObject.Find("MainRoot");
		this.SqlTableScript = MainRoot.GetComponent<SqlTableEditor>();

		GameObject ClientData = GameObject.Find("ClientUserData");
		this.ClientDataScript = ClientData.GetComponent<ClientUserDataScript>();

		GameObject GUIManager = GameObject.Find("BWDGUIManager");
		this.GUIManagerScript = GUIManager.GetComponent<GameGUIManager>();

		GameObject startRank = GameObject.Find("StartRankGUI");
		this.UIStartRankScript = startRank.GetComponent<UIStartRank>();

		GameObject PriceData = GameObject.Find("PriceDataSettings");
		this.PriceTableDataScript = PriceData.GetComponent<PriceTableScript>();
	}

	public void PurchaseStartCoinItem()
	{
		// Checks the balance against the stored row's price. With TotalCash 30 and NeedCash 50 the
		// result is -20, so the cancel sound plays and a yes/no popup of type MOVE_CASHSHOP opens.
		// Equal values give 0 and pass.
		if(ClientDataScript.TotalCash - PriceTableDataScript.HeartDataList[nPurchaseItemPos].NeedCash < 0)
		{
			UnityEngine.GameObject soundEffect = UnityEngine.GameObject.Find("GUISound");
			GUISound SoundEffect = soundEffect.GetComponent<GUISound>();
			SoundEffect.CancelSound();
			GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_CASHSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "크리스탈이 부족합니다.\n크리스탈 구매창으로 이동하시겠습니까?");
		}
		else
		{
			UnityEngine.GameObject soundEffect = UnityEngine.GameObject.Find("GUISound");
			GUISound SoundEffect = soundEffect.GetComponent<GUISound>();
			SoundEffect.UpgradePurchaseSound();
			
			if(nPurchaseItemPos >= 0)
			{
				// Client Data Update
				ClientDataScript.TotalCash -= PriceTableDataScript.HeartDataList[nPurchaseItemPos].NeedCash;
				ClientDataScript.ConsumeCash += PriceTableDataScript.HeartDataList[nPurchaseItemPos].NeedCash;

				ClientDataScript.TotalStartCoin += PriceTableDataScript.HeartDataList[nPurchaseItemPos].PurchaseHeart;
				ClientDataScript.PurchaseStartCoin += PriceTableDataScript.HeartDataList[nPurchaseItemPos].PurchaseHeart;
				// Success popup with a single OK button.
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "하트 구매에 성공하였습니다.");
			}
		}		
	}

	/// <summary>
	/// The five click handlers differ only in the row they store: handler N stores row N-1, so
	/// handler 5 stores 4.
	/// </summary>
	public void OnCoinBuyClick1 ()
	{
		UnityEngine.GameObject soundEffect = UnityEngine.GameObject.Find("GUISound");
		GUISound SoundEffect = soundEffect.GetComponent<GUISound>();
		SoundEffect.PlayMainSceneGUIRockClickSound();

		nPurchaseItemPos = 0;

		// {0} takes the row's NeedCash and {1} takes its PurchaseHeart.
		string strBuyItem = string.Format("크리스탈 {0}개를 소모하여 하트 {1}개를 구입하시겠습니까?",
			PriceTableDataScript.HeartDataList[nPurchaseItemPos].NeedCash,
			PriceTableDataScript.HeartDataList[nPurchaseItemPos].PurchaseHeart);

		GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.STARTCOIN_PURCHASE, UIMessagePopup.PopupStyle.POPUP_YESNO, strBuyItem);
	}

	public void OnCoinBuyClick2 ()
	{
		UnityEngine.GameObject soundEffect = UnityEngine.GameObject.Find("GUISound");
		GUISound SoundEffect = soundEffect.GetComponent<GUISound>();
		SoundEffect.PlayMainSceneGUIRockClickSound();

		nPurchaseItemPos = 1;

		string strBuyItem = string.Format("크리스탈 {0}개를 소모하여 하트 {1}개를 구입하시겠습니까?",
			PriceTableDataScript.HeartDataList[nPurchaseItemPos].NeedCash,
			PriceTableDataScript.HeartDataList[nPurchaseItemPos].PurchaseHeart);

		GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.STARTCOIN_PURCHASE, UIMessagePopup.PopupStyle.POPUP_YESNO, strBuyItem);
	}

	public void OnCoinBuyClick3 ()
	{
		UnityEngine.GameObject soundEffect = UnityEngine.GameObject.Find("GUISound");
		GUISound SoundEffect = soundEffect.GetComponent<GUISound>();
		SoundEffect.PlayMainSceneGUIRockClickSound();

		nPurchaseItemPos = 2;

		string strBuyItem = string.Format("크리스탈 {0}개를 소모하여 하트 {1}개를 구입하시겠습니까?",
			PriceTableDataScript.HeartDataList[nPurchaseItemPos].NeedCash,
			PriceTableDataScript.HeartDataList[nPurchaseItemPos].PurchaseHeart);

		GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.STARTCOIN_PURCHASE, UIMessagePopup.PopupStyle.POPUP_YESNO, strBuyItem);
	}

	public void OnCoinBuyClick4 ()
	{
		UnityEngine.GameObject soundEffect = UnityEngine.GameObject.Find("GUISound");
		GUISound SoundEffect = soundEffect.GetComponent<GUISound>();
		SoundEffect.PlayMainSceneGUIRockClickSound();

		nPurchaseItemPos = 3;

		string strBuyItem = string.Format("크리스탈 {0}개를 소모하여 하트 {1}개를 구입하시겠습니까?",
			PriceTableDataScript.HeartDataList[nPurchaseItemPos].NeedCash,
			PriceTableDataScript.HeartDataList[nPurchaseItemPos].PurchaseHeart);

		GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.STARTCOIN_PURCHASE, UIMessagePopup.PopupStyle.POPUP_YESNO, strBuyItem);
	}

	public void OnCoinBuyClick5 ()
	{
		UnityEngine.GameObject soundEffect = UnityEngine.GameObject.Find("GUISound");
		GUISound SoundEffect = soundEffect.GetComponent<GUISound>();
		SoundEffect.PlayMainSceneGUIRockClickSound();

		nPurchaseItemPos = 4;

		string strBuyItem = string.Format("크리스탈 {0}개를 소모하여 하트 {1}개를 구입하시겠습니까?",
			PriceTableDataScript.HeartDataList[nPurchaseItemPos].NeedCash,
			PriceTableDataScript.HeartDataList[nPurchaseItemPos].PurchaseHeart);

		GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.STARTCOIN_PURCHASE, UIMessagePopup.PopupStyle.POPUP_YESNO, strBuyItem);
	}

	/// <summary>
	/// Shrinks HeartPopupObject to scale (0,0,1) over 0.15 seconds. When the tween ends, it calls
	/// OnCloseHeartBuyPopup on this object by name.
	/// </summary>
	public void OnPopupClose()
	{
		UnityEngine.GameObject soundEffect = UnityEngine.GameObject.Find("GUISound");
		GUISound SoundEffect = soundEffect.GetComponent<GUISound>();
		SoundEffect.PlayMainSceneGUIRockClickSound();
				
		GameObject HeartPopupObject = GameObject.Find("HeartPopupObject");
		TweenScale OpenPopup = TweenScale.Begin(HeartPopupObject, 0.15f, new Vector3(0, 0, 1));
		OpenPopup.eventReceiver = this.gameObject;
		OpenPopup.callWhenFinished = "OnCloseHeartBuyPopup";
	}

	/// <summary>
	/// Target of callWhenFinished, which looks it up by its string name, so renaming it breaks that
	/// link.
	/// </summary>
	public void OnCloseHeartBuyPopup()
	{
	
	}
	
	/// <summary>
	/// GameObject.Find returns null when no active object has the name, and then the GetComponent
	/// call throws.
	/// </summary>
	UILabel GetLabelObjectComponent(string ObjectName)
	{
		GameObject LabelObject = GameObject.Find(ObjectName);
		return LabelObject.GetComponent<UILabel>();
	}

	/// <summary>
	/// Drops only the cached label references. The label objects and their text stay as they are.
	/// </summary>
	public void DestroyStartCoinBuyPage()
	{	
		for(int i = 0; i < 5; i++)
		{
			this.HeartBuyLabel[i] = null;
			this.HeartPriceLabel[i] = null;
			this.HeartGiftPointLabel[i] = null;
		}
	}
	
	public void SetStartCoinPage()
	{
		// Object names use a 1-based suffix, so i = 0 looks up HeartBuyLabel1. HeartDataList needs
		// at least five entries.
		for(int i = 0; i < 5; i++)
		{
			string labelName = "HeartBuyLabel" + (i + 1).ToString();
			HeartBuyLabel[i] = GetLabelObjectComponent(labelName);
			HeartBuyLabel[i].text = PriceTableDataScript.HeartDataList[i].PurchaseHeart.ToString();

			labelName = "HeartPriceLabel" + (i + 1).ToString();
			HeartPriceLabel[i] = GetLabelObjectComponent(labelName);
			HeartPriceLabel[i].text = PriceTableDataScript.HeartDataList[i].NeedCash.ToString();

			labelName = "HeartGiftPointLabel" + (i + 1).ToString();
			HeartGiftPointLabel[i] = GetLabelObjectComponent(labelName);
			// A GiftPoint of 3 shows as "+3p".
			string sGiftPointStr = string.Format("+{0}p", PriceTableDataScript.HeartDataList[i].GiftPoint);
			HeartGiftPointLabel[i].text =  sGiftPointStr;
		}
		
		GameObject HeartPopupObject = GameObject.Find("HeartPopupObject");
		// Grows the popup to full scale over 0.15 seconds with an ease-out curve.
		TweenScale OpenPopup = TweenScale.Begin(HeartPopupObject, 0.15f, new Vector3(1, 1, 1));
		OpenPopup.method = UITweener.Method.EaseOut;
	}

}
