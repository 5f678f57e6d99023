/*
 * Runs the gold shop popup, where cash is spent on gold. SetGoldBuyPage fills the gold, price and
 * gift point labels for each GoldDataList entry and grows the popup open. Each OnGoldBuyClick
 * handler records the chosen entry in nPurchaseItemPos and opens a yes/no confirmation through the
 * GUI manager. PurchaseGoldItem then either offers the cash shop when the balance is short or
 * moves the price from the cash counters to the gold counters. Start must run before any of these,
 * since they all use the components it caches.
 */
using UnityEngine;

public class UIGoldBuy : MonoBehaviour {
	private ClientUserDataScript ClientDataScript;
	private GameGUIManager GUIManagerScript;
	private SqlTableEditor SqlTableScript;
	private PriceTableScript PriceTableDataScript;
	private UILabel[] GoldBuyLabel = new UILabel[5];
	private UILabel[] GoldPriceLabel = new UILabel[5];
	private UILabel[] GoldGiftPointLabel = new UILabel[5];
	/// <summary>
	/// Index into GoldDataList of the pending purchase; -1 means none is chosen. SetGoldBuyPage
	/// resets it to -1 and the click handlers replace it.
	/// </summary>
	private int nPurchaseItemPos = -1;
	
	void Start () {
		GameObject MainRootObject = GameObject.Find("MainRoot");
		SqlTableScript = MainRootObject.GetComponent<SqlTableEditor>();
		GameObject ClientDataObject = GameObject.Find("ClientUserData");
		ClientDataScript = ClientDataObject.GetComponent<ClientUserDataScript>();
		GameObject BWDGUIManager = GameObject.Find("BWDGUIManager");
		GUIManagerScript = BWDGUIManager.GetComponent<GameGUIManager>();
		GameObject DataObject = GameObject.Find("PriceDataSettings");
		PriceTableDataScript = DataObject.GetComponent<PriceTableScript>();
	}
	
	/// <summary>
	/// Must be called after one of the OnGoldBuyClick handlers has set nPurchaseItemPos, because
	/// the balance check below already indexes GoldDataList with it.
	/// </summary>
	public void PurchaseGoldItem() {
		// An exact balance is enough: TotalCash 50 against NeedCash 50 gives 0 and the purchase
		// goes ahead, while TotalCash 30 gives -20 and the yes/no popup offering the cash shop
		// opens instead.
		if (ClientDataScript.TotalCash - PriceTableDataScript.GoldDataList[nPurchaseItemPos].NeedCash < 0) {
			GameObject SoundObject = GameObject.Find("GUISound");
			GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
			GUISoundScript.CancelSound();
			GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_CASHSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "크리스탈이 부족합니다.\n크리스탈 구매창으로 이동하시겠습니까?");
		}
		else {
			GameObject SoundObject = GameObject.Find("GUISound");
			GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
			GUISoundScript.GoldPurchaseSound();
			if (nPurchaseItemPos >= 0) {
				// The price leaves TotalCash and is added to ConsumeCash, and the bought gold is
				// added to TotalGold, CollectGold and PurchaseGold, so all the running totals move
				// together.
				ClientDataScript.TotalCash -= PriceTableDataScript.GoldDataList[nPurchaseItemPos].NeedCash;
				ClientDataScript.ConsumeCash += PriceTableDataScript.GoldDataList[nPurchaseItemPos].NeedCash;
				ClientDataScript.TotalGold += PriceTableDataScript.GoldDataList[nPurchaseItemPos].PurchaseGold;
				ClientDataScript.CollectGold += PriceTableDataScript.GoldDataList[nPurchaseItemPos].PurchaseGold;
				ClientDataScript.PurchaseGold += PriceTableDataScript.GoldDataList[nPurchaseItemPos].PurchaseGold;
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "골드 구매에 성공하였습니다.");
			}
		}
	}
	
	/// <summary>
	/// The five click handlers differ only in the index they store, 0 to 4, which matches label
	/// suffixes 1 to 5; the message shows that entry's cash cost and gold amount.
	/// </summary>
	public void OnGoldBuyClick1() {
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIRockClickSound();
		
		nPurchaseItemPos = 0;
		string message = string.Format("크리스탈 {0}개를 소모하여 {1}골드를 구입하시겠습니까?", PriceTableDataScript.GoldDataList[nPurchaseItemPos].NeedCash, PriceTableDataScript.GoldDataList[nPurchaseItemPos].PurchaseGold);
		GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.GOLD_PURCHASE, UIMessagePopup.PopupStyle.POPUP_YESNO, message);
	}
	
	public void OnGoldBuyClick2() {
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIRockClickSound();
		
		nPurchaseItemPos = 1;
		string message = string.Format("크리스탈 {0}개를 소모하여 {1}골드를 구입하시겠습니까?", PriceTableDataScript.GoldDataList[nPurchaseItemPos].NeedCash, PriceTableDataScript.GoldDataList[nPurchaseItemPos].PurchaseGold);
		GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.GOLD_PURCHASE, UIMessagePopup.PopupStyle.POPUP_YESNO, message);
	}
	
	public void OnGoldBuyClick3() {
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIRockClickSound();
		
		nPurchaseItemPos = 2;
		string message = string.Format("크리스탈 {0}개를 소모하여 {1}골드를 구입하시겠습니까?", PriceTableDataScript.GoldDataList[nPurchaseItemPos].NeedCash, PriceTableDataScript.GoldDataList[nPurchaseItemPos].PurchaseGold);
		GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.GOLD_PURCHASE, UIMessagePopup.PopupStyle.POPUP_YESNO, message);
	}
	
	public void OnGoldBuyClick4() {
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIRockClickSound();
		
		nPurchaseItemPos = 3;
		string message = string.Format("크리스탈 {0}개를 소모하여 {1}골드를 구입하시겠습니까?", PriceTableDataScript.GoldDataList[nPurchaseItemPos].NeedCash, PriceTableDataScript.GoldDataList[nPurchaseItemPos].PurchaseGold);
		GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.GOLD_PURCHASE, UIMessagePopup.PopupStyle.POPUP_YESNO, message);
	}
	
	public void OnGoldBuyClick5() {
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIRockClickSound();
		
		nPurchaseItemPos = 4;
		string message = string.Format("크리스탈 {0}개를 소모하여 {1}골드를 구입하시겠습니까?", PriceTableDataScript.GoldDataList[nPurchaseItemPos].NeedCash, PriceTableDataScript.GoldDataList[nPurchaseItemPos].PurchaseGold);
		GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.GOLD_PURCHASE, UIMessagePopup.PopupStyle.POPUP_YESNO, message);
	}
	
	public void OnPopupClose() {
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		GameObject PopupObject = GameObject.Find("GoldPopupObject");
		TweenScale ts = TweenScale.Begin(PopupObject, 0.15f, new Vector3(0f, 0f, 1f));
		ts.eventReceiver = gameObject;
		// When the tween finishes it calls OnCloseGoldBuyPopup on this object by name.
		ts.callWhenFinished = "OnCloseGoldBuyPopup";
	}
	
	/// <summary>
	/// Target of the close tween's callback, looked up by name; its body is empty.
	/// </summary>
	public void OnCloseGoldBuyPopup() {
	}

	private UILabel GetLabelObjectComponent(string ObjectName) {
		GameObject LabelObject = GameObject.Find(ObjectName);
		return LabelObject.GetComponent<UILabel>();
	}
	
	/// <summary>
	/// Drops the cached label references; SetGoldBuyPage looks them up again by object name the
	/// next time the popup opens.
	/// </summary>
	public void DestroyGoldBuyPage() {
		for (int i = 0; i < 5; i++) {
			GoldBuyLabel[i] = null;
			GoldPriceLabel[i] = null;
			GoldGiftPointLabel[i] = null;
		}
	}

	/// <summary>
	/// Requires GoldDataList to have at most five entries, the size of the label arrays, and scene
	/// objects named GoldBuyLabel, GoldPriceLabel and GoldGiftPointLabel, each followed by 1 to N.
	/// </summary>
	public void SetGoldBuyPage() {
		nPurchaseItemPos = -1;
		for (int i = 0; i < PriceTableDataScript.GoldDataList.Length; i++) {
			string tagName = "GoldBuyLabel" + (i+1).ToString();
			GoldBuyLabel[i] = GetLabelObjectComponent(tagName);
			string message = PriceTableDataScript.GoldDataList[i].PurchaseGold.ToString();
			// Adds thousands separators to the non-negative gold amount, working from the right so
			// each insert leaves the earlier positions valid: "1234567" (length 7) becomes
			// "1234,567" at j = 4, then "1,234,567" at j = 1, and the loop stops at j = -2.
			int length = message.Length;
			int j = length;
			while (j > 0) {
				j -= 3;
				if (j > 0)
					message = message.Insert(j, ",");
			}
			
			GoldBuyLabel[i].text = message;
			tagName = "GoldPriceLabel" + (i+1).ToString();
			GoldPriceLabel[i] = GetLabelObjectComponent(tagName);
			GoldPriceLabel[i].text = PriceTableDataScript.GoldDataList[i].NeedCash.ToString();
			tagName = "GoldGiftPointLabel" + (i+1).ToString();
			GoldGiftPointLabel[i] = GetLabelObjectComponent(tagName);
			// Gift points are shown with a plus sign and a trailing p, so 5 becomes +5p.
			string pointMessage = string.Format("+{0}p", PriceTableDataScript.GoldDataList[i].GiftPoint);
			GoldGiftPointLabel[i].text = pointMessage;
		}
		
		GameObject PopupObject = GameObject.Find("GoldPopupObject");
		TweenScale ts = TweenScale.Begin(PopupObject, 0.15f, new Vector3(1f, 1f, 1f));
		// EaseOut makes the opening animation slow down as it reaches full size.
		ts.method = UITweener.Method.EaseOut;
	}
}
