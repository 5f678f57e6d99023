/*
 * Drives a weapon upgrade popup: it looks up its widgets in the scene, shows the selected weapon's
 * stats, upgrade costs and material stock, and spends gold, crystals (cash) and materials to raise
 * the weapon's WeaponUpgradeLevel. SetWeaponPopupPage must run after Start and after
 * SelectedWeapon is set; it caches the widgets, loads the weapon's data and fills the page through
 * SetUpgradeState, SetMaterialState and SetWeaponValue. OnUpgradeGold and OnUpgradeCash check the
 * attempt, record the payment type in bPurchaseCash and open a yes/no popup through the GUI
 * manager. The Purchase methods do the actual spending, indexing WeaponUpgradeList by the current
 * level.
 */
using UnityEngine;

public class UIWeaponUpgradePopup : MonoBehaviour
{
    /// <summary>
    /// Exposes the weapon key, which is held XOR-ed with MainRootScript.KeyCode. Applying the same
    /// XOR twice gives back the original number, so the setter encodes and the getter decodes. Both
    /// accessors dereference MainRootScript, so they only work after Start has run.
    /// </summary>
    public int SelectedWeapon
    {
        get
        {
            return (nSelectedWeapon ^ MainRootScript.KeyCode);
        }

        set
        {
            nSelectedWeapon = (value ^ MainRootScript.KeyCode);
        }
    }

	public enum UpgradeBuyType
	{
		PurchaseGold,
		PurchaseCash,
	};

	/// <summary>
	/// Holds the encoded weapon key; read and write it only through SelectedWeapon so the XOR stays
	/// paired.
	/// </summary>
	private int nSelectedWeapon = 0;

	/// <summary>
	/// Set by PurchaseWeaponUpgrade to report whether the last attempt raised the level. An early
	/// return leaves the previous value in place.
	/// </summary>
	public bool bWeaponUpgradeSuccess = false;
	/// <summary>
	/// Set by OnUpgradeGold (false) or OnUpgradeCash (true) and read by PurchaseWeaponUpgrade to
	/// choose which currency to spend.
	/// </summary>
	private bool bPurchaseCash = false;

	private MainRoot MainRootScript = null;
	private GameGUIManager GUIManagerScript = null;
	private UICharacShop UICharacShopScript = null;
	private WeaponItemDataScript WeaponDataScript = null;
	private ClientUserDataScript ClientDataScript = null;
	/// <summary>
	/// The selected weapon's data, loaded in SetWeaponPopupPage. Every cost and stat method reads
	/// WeaponUpgradeList[WeaponUpgradeLevel] from it, so it must be loaded before any of them runs.
	/// </summary>
	private CharacterCollectData SelectedWeaponData = null;

	/// <summary>
	/// Widget references are filled by name in SetWeaponPopupPage and set back to null in
	/// DestroyWeaponPopupPage.
	/// </summary>
	private GameObject UpgradeGoldObject = null;
	private UILabel UpgradeGoldLabel = null;
	private UISprite UpgradeGoldSprite = null;
	private GameObject UpgradeMaterialObject = null;
	private UILabel MaterialCashLabel = null;
	private UISprite UpgradeMaterialSprite = null;
    private GameObject UpgrdadeCashObject = null;
	private UILabel UpgradeCashLabel = null;
	private UISprite UpgradeCashSprite = null;
	private UISprite UpgradeWeaponSprite = null;
	private UISprite UpgradeWeaponNameSprite = null;
	private UILabel UpgradeMaterialNameLabel = null;
	private UILabel UpgradeMaterialCountLabel = null;
	private UILabel UpgradeMaterialNeedLabel = null;
	private UILabel UpgradeWeaponNameLabel = null;
	private UILabel UpgradeWeaponLevelLabel = null;

	private GameObject UpgradeStateObject = null;
	private UISprite UpgradeStateWeaponSprite = null;

	private UILabel AbilityLabel = null;
    private UILabel CurrentAbilityLabel = null;

    private UILabel CurrentDamageLabel = null;
    private UILabel CurrentAttackSpeedLabel = null;
    private UILabel CurrentCriDamageLabel = null;
    private UILabel CurrentCriRateLabel = null;
    private UILabel CurrentLevelLabel = null;

    private UILabel NextAttackSpeedLabel = null;
    private UILabel NextCriDamageLabel = null;
    private UILabel NextCriRateLabel = null;
    private UILabel NextDamageLabel = null;

    private UILabel MaxUpgradeLevelLabel = null;

	/// <summary>
	/// Finds the shared managers by object name. Each named object must exist in the scene, since
	/// the results are dereferenced without a null check.
	/// </summary>
	void Start () 
    {	
		GameObject GO = GameObject.Find("MainRoot");
		MainRootScript = GO.GetComponent<MainRoot>();
		GameObject UDGO = GameObject.Find("ClientUserData");
		ClientDataScript = UDGO.GetComponent<ClientUserDataScript>();
		GameObject WDSGO = GameObject.Find("HeroWeaponDataSettings");
		WeaponDataScript = WDSGO.GetComponent<WeaponItemDataScript>();
		GameObject GMGGO = GameObject.Find("BWDGUIManager");
		GUIManagerScript = GMGGO.GetComponent<GameGUIManager>();
		GameObject ShopObject = GameObject.Find("CharacShopGUI");
		UICharacShopScript = ShopObject.GetComponent<UICharacShop>();
	}

    void Update () 
    {
		
	}

	/// <summary>
	/// Plays the click sound, then shrinks the popup root to zero scale over 0.15 seconds. The
	/// tween calls OnDestroyWeaponPopup on this object when it finishes, so teardown waits for the
	/// animation.
	/// </summary>
	public void OnWeaponPopupClose()
	{	
		GameObject SoundGO = GameObject.Find ("GUISound");
		GUISound SoundScript = SoundGO.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIClickSound ();
		
		GameObject Object = GameObject.Find ("WeaponPopupObject");
		TweenScale TweenObject = TweenScale.Begin (Object, 0.15f, new Vector3(0f, 0f, 1f));
		TweenObject.eventReceiver = transform.gameObject;
		TweenObject.callWhenFinished = "OnDestroyWeaponPopup";
	}

	/// <summary>
	/// Target of the close tween's finish callback; the GUI manager does the removal.
	/// </summary>
	public void OnDestroyWeaponPopup()
	{
		GUIManagerScript.OnDestroyWeaponPopup ();
	}

	/// <summary>
	/// Validates a gold upgrade and asks for confirmation; no gold is spent here. The order of
	/// checks is top level, then gold balance, then materials.
	/// </summary>
	public void OnUpgradeGold()
	{	
		GameObject SoundGO = GameObject.Find ("GUISound");
		GUISound SoundScript = SoundGO.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIRockClickSound ();

		bPurchaseCash = false;
		
		int nLevel = SelectedWeaponData.WeaponUpgradeLevel;
		// The row is read before the top-level check, so WeaponUpgradeLevel must already be a
		// valid index into WeaponUpgradeList.
		int nProb = SelectedWeaponData.WeaponUpgradeList[nLevel].UpgradeProbRate;
		int nGold = SelectedWeaponData.WeaponUpgradeList[nLevel].UpgradeNeedGold;

		int NextLevel = nLevel + 1;
		// With 5 rows (levels 0 to 4), level 4 gives NextLevel 5, and 5 <= 5 stops the attempt.
		if(SelectedWeaponData.WeaponUpgradeList.Length <= NextLevel)
		{
			string strMessage = string.Format("더 이상 강화할 수 없습니다.", NextLevel);
			GUIManagerScript.OpenMessagePopup (UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, strMessage);
			return;
		}
		
		int nTotalMoney = ClientDataScript.TotalGold;
		// A balance that exactly equals the cost passes, since the difference is 0.
		if(nTotalMoney - nGold < 0)
		{
			GUIManagerScript.OpenMessagePopup (UIMessagePopup.PopupType.MOVE_GOLDSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "골드가 부족합니다.\n골드 구매창으로 이동하시겠습니까?");
			return;
		}

		
		// Only the first material entry is checked. When the current row lists no materials, the
		// method ends here without opening a prompt.
		if(SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].MaterialList.Length > 0)
		{
			int MaterialID = SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].MaterialList[0].MaterialID;
			WeaponMaterialData MaterialData = (WeaponMaterialData)WeaponDataScript.DicMaterialDataList[MaterialID];
			if(SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].MaterialList[0].MaterialNeedCount > MaterialData.Count)
			{
				GUIManagerScript.OpenMessagePopup (UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "재료가 부족합니다.");
				return;
			}

            // The price, level and currency type are stored on the GUI manager before the
            // confirmation popup opens.
            GUIManagerScript.messageGold = true;
            GUIManagerScript.messagePrice = nGold;
            GUIManagerScript.messageLevel = nLevel;

            string strMessage1 = string.Format("골드 강화는 실패할 확률이 있습니다.\n{0}골드를 사용하여 강화하시겠습니까?", nGold);
            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.WEAPON_UPGRADE_GOLD, UIMessagePopup.PopupStyle.POPUP_YESNO, strMessage1);
		}
	}

    /// <summary>
    /// Press and release swap the button sprite between its "_on" and normal names and resize it.
    /// The null guard covers the time before SetWeaponPopupPage and after DestroyWeaponPopupPage.
    /// </summary>
    public void OnUpgradeGoldPress() 
    {
		if(null != UpgradeGoldSprite)
		{
			UpgradeGoldSprite.spriteName = "button_01_on";
			UpgradeGoldSprite.MakePixelPerfect();
		}
    }

    public void OnUpgradeGoldRelease() 
    {
        if (null != UpgradeGoldSprite)
        {
			UpgradeGoldSprite.spriteName = "button_01";
			UpgradeGoldSprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Mirrors OnUpgradeGold for crystals: it checks the top level, the crystal balance and the
    /// first material, then opens the cash confirmation popup. With no material entry, no prompt
    /// opens.
    /// </summary>
    public void OnUpgradeCash() 
    {
		GameObject SoundGO = GameObject.Find ("GUISound");
		GUISound SoundScript = SoundGO.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIRockClickSound ();

		bPurchaseCash = true;
	
		int nLevel = SelectedWeaponData.WeaponUpgradeLevel;
		int nProb = SelectedWeaponData.WeaponUpgradeList[nLevel].UpgradeProbRate;
		int nCash = SelectedWeaponData.WeaponUpgradeList[nLevel].UpgradeNeedCash;

		int NextLevel = nLevel + 1;
		if(SelectedWeaponData.WeaponUpgradeList.Length <= NextLevel)
		{
			string strMessage = string.Format("더 이상 강화할 수 없습니다.", NextLevel);
			GUIManagerScript.OpenMessagePopup (UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, strMessage);
			return;
		}
		
		int nTotalCash = ClientDataScript.TotalCash;
		if(nTotalCash - nCash < 0)
		{
			GUIManagerScript.OpenMessagePopup (UIMessagePopup.PopupType.MOVE_CASHSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "크리스탈이 부족합니다.\n크리스탈 구매창으로 이동하시겠습니까?");
			return;
		}
		
		if(SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].MaterialList.Length > 0)
		{
			int MaterialID = SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].MaterialList[0].MaterialID;
			WeaponMaterialData MaterialData = (WeaponMaterialData)WeaponDataScript.DicMaterialDataList[MaterialID];
			if(SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].MaterialList[0].MaterialNeedCount > MaterialData.Count)
			{
				GUIManagerScript.OpenMessagePopup (UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "재료가 부족합니다.");
				return;
			}

            GUIManagerScript.messageGold = false;
            GUIManagerScript.messagePrice = nCash;
            GUIManagerScript.messageLevel = nLevel;

            string strMessage1 = string.Format("크리스탈 {0}개를 사용하여 강화하시겠습니까?", nCash);
            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.WEAPON_UPGRADE_CASH, UIMessagePopup.PopupStyle.POPUP_YESNO, strMessage1);
		}
	}

    public void OnUpgradeCashPress() 
    {
		if(null != UpgradeCashSprite)
		{
			UpgradeCashSprite.spriteName = "button_03_on";
			UpgradeCashSprite.MakePixelPerfect();
		}
    }

    public void OnUpgradeCashRelease() 
    {
		if(null != UpgradeCashSprite)
		{
			UpgradeCashSprite.spriteName = "button_03";
			UpgradeCashSprite.MakePixelPerfect();
		}
    }

    public void OnPurchaseMaterial() 
    {
	}

    public void OnPurchaseMaterialPress() 
    {
    }

    public void OnPurchaseMaterialRelease() 
    {
    }

	/// <summary>
	/// Spends gold for one random upgrade roll. It returns early when the row's gold cost is zero
	/// or negative. It does not check the gold balance; that check is in OnUpgradeGold.
	/// </summary>
	public void PurchaseUpgradeGold()
	{	
		if(0 >= SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].UpgradeNeedGold) return;

		if(SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].MaterialList.Length > 0)
		{
			int MaterialID = SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].MaterialList[0].MaterialID;
			WeaponMaterialData MaterialData = (WeaponMaterialData)WeaponDataScript.DicMaterialDataList[MaterialID];
			if(SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].MaterialList[0].MaterialNeedCount > MaterialData.Count)
			{
				GUIManagerScript.OpenMessagePopup (UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "재료가 부족합니다.");
				return;
			}
		}

		GameObject GambleProbGO = GameObject.Find("GambleProbDataSettings");
		GambleManager GMScript = GambleProbGO.GetComponent<GambleManager>();

		// Gold is taken before the roll, so it is spent whether the roll succeeds or fails.
		ClientDataScript.TotalGold -= SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].UpgradeNeedGold;

        // Random.Range with int arguments returns 0 to 99, so UpgradeProbRate acts as a
        // percentage. With a rate of 30, rolls 0 to 29 succeed, giving a 30 in 100 chance.
        int nRnd = Random.Range(0, 100);
        if (nRnd < SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].UpgradeProbRate)            
        {
            // On success the level rises and the popup's cost, material and stat displays refresh,
            // as do the shop's material state and weapon info. Materials are not deducted on this
            // path.
            SelectedWeaponData.WeaponUpgradeLevel++;
			SetUpgradeState();
			SetMaterialState();
			SetWeaponValue();
			UICharacShopScript.SetMaterialState();
			UICharacShopScript.OpenWeaponInfo(false, null);
			ClientDataScript.WeaponUpgradeCount(true);
			GUIManagerScript.OpenMessagePopup (UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "재료를 사용하여 강화에 성공하였습니다.");
        }
		else
		{
			// On failure the first material's needed count is taken from stock. The count is
			// clamped at zero; for example, stock 2 with need 3 ends at 0 rather than -1.
			int MaterialID = SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].MaterialList[0].MaterialID;
			WeaponMaterialData MaterialData = (WeaponMaterialData)WeaponDataScript.DicMaterialDataList[MaterialID];
			MaterialData.Count -= SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].MaterialList[0].MaterialNeedCount;
			if(0 > MaterialData.Count) MaterialData.Count = 0;
			ClientDataScript.WeaponUpgradeCount(false);
			GUIManagerScript.OpenMessagePopup (UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "강화에 실패하여 재료가 소멸되었습니다.");
		}
    }

	/// <summary>
	/// A crystal upgrade that always succeeds. It returns early when the cost is zero or negative;
	/// otherwise it moves the cost from TotalCash into ConsumeCash and raises the level. This path
	/// takes no materials and makes no WeaponUpgradeCount call.
	/// </summary>
	public void PurchaseUpgradeCash()
    {
		if(0 >= SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].UpgradeNeedCash) return;

		ClientDataScript.TotalCash -= SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].UpgradeNeedCash;
		ClientDataScript.ConsumeCash += SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].UpgradeNeedCash;

        // The level is raised before the refresh calls, so they display the new row.
        SelectedWeaponData.WeaponUpgradeLevel++;
		SetUpgradeState();
		SetMaterialState();
		SetWeaponValue();
		UICharacShopScript.SetMaterialState();
		UICharacShopScript.OpenWeaponInfo (false, null);
        GUIManagerScript.OpenMessagePopup (UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "재료를 사용하여 강화에 성공하였습니다.");
    }

	/// <summary>
	/// Performs the upgrade with the currency recorded in bPurchaseCash and reports the result in
	/// bWeaponUpgradeSuccess. Unlike the two methods above, it deducts the first material on both
	/// paths and refreshes no UI, so the caller has to redraw afterwards.
	/// </summary>
	public void PurchaseWeaponUpgrade()
	{
		if(true == bPurchaseCash)
		{
			// Crystal path: it spends the cost and materials, then always raises the level.
			if(0 >= SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].UpgradeNeedCash) return;
			ClientDataScript.TotalCash -= SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].UpgradeNeedCash;
			ClientDataScript.ConsumeCash += SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].UpgradeNeedCash;

			int MaterialID = SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].MaterialList[0].MaterialID;
			WeaponMaterialData MaterialData = (WeaponMaterialData)WeaponDataScript.DicMaterialDataList[MaterialID];
			MaterialData.Count -= SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].MaterialList[0].MaterialNeedCount;
			if(0 > MaterialData.Count) MaterialData.Count = 0;

			SelectedWeaponData.WeaponUpgradeLevel++;
			bWeaponUpgradeSuccess = true;
			ClientDataScript.WeaponUpgradeCount(true);
		}
		else
		{
			// Gold path: the gold and materials are both spent before the roll, so a failed roll
			// loses both.
			if(0 >= SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].UpgradeNeedGold) return;

			GameObject GambleProbGO = GameObject.Find("GambleProbDataSettings");
			GambleManager GMScript = GambleProbGO.GetComponent<GambleManager>();
			
			ClientDataScript.TotalGold -= SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].UpgradeNeedGold;
			ClientDataScript.ConsumeGold += SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].UpgradeNeedGold;
	    
			int MaterialID = SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].MaterialList[0].MaterialID;
			WeaponMaterialData MaterialData = (WeaponMaterialData)WeaponDataScript.DicMaterialDataList[MaterialID];
			MaterialData.Count -= SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].MaterialList[0].MaterialNeedCount;
			if(0 > MaterialData.Count) MaterialData.Count = 0;

			// Same percentage roll as in PurchaseUpgradeGold: a roll below UpgradeProbRate raises
			// the level and counts a success.
			int nRnd = Random.Range(0, 100);
			if(nRnd < SelectedWeaponData.WeaponUpgradeList[SelectedWeaponData.WeaponUpgradeLevel].UpgradeProbRate)            
			{
				SelectedWeaponData.WeaponUpgradeLevel++;
				ClientDataScript.WeaponUpgradeCount(true);
				bWeaponUpgradeSuccess = true;
			}
			else
			{
				ClientDataScript.WeaponUpgradeCount(false);
				bWeaponUpgradeSuccess = false;
			}
		}
    }

    /// <summary>
    /// Buys one unit of the current level's first material for that material's NeedCash crystals.
    /// It returns when the price is zero or negative, or when the row has no materials.
    /// </summary>
    public void PurchaseMaterial() 
    {
		int nLevel = SelectedWeaponData.WeaponUpgradeLevel;
		if(SelectedWeaponData.WeaponUpgradeList[nLevel].MaterialList.Length > 0)
		{
			int MaterialID = SelectedWeaponData.WeaponUpgradeList[nLevel].MaterialList[0].MaterialID;
			WeaponMaterialData MaterialData = (WeaponMaterialData)WeaponDataScript.DicMaterialDataList[MaterialID];
			
			int nCash = MaterialData.NeedCash;
			int nTotalMoney = ClientDataScript.TotalCash;
			if(0 >= nCash) return;
	
			// A short balance opens the crystal-shop prompt; otherwise the price moves from
			// TotalCash to ConsumeCash and the stock rises by one.
			if(nTotalMoney - nCash < 0)
			{
				GUIManagerScript.OpenMessagePopup (UIMessagePopup.PopupType.MOVE_CASHSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "크리스탈이 부족합니다.\n크리스탈 구매창으로 이동하시겠습니까?");
			}
			else
			{
				ClientDataScript.TotalCash -= nCash;
				ClientDataScript.ConsumeCash += nCash;
				MaterialData.Count++;
				// Only this popup's material display is refreshed here; the shop's material state
				// is not.
				SetMaterialState();
				
				string strMessage = string.Format ("{0} 1개를 구입하였습니다.", MaterialData.MaterialName);
				GUIManagerScript.OpenMessagePopup (UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, strMessage);
			}
		}
    }

    /// <summary>
    /// Shows the current row's gold and crystal costs.
    /// </summary>
    public void SetUpgradeState()
    {
		int nLevel = SelectedWeaponData.WeaponUpgradeLevel;

		// At or beyond the last row, both costs display as 0. For example, with 5 rows, level 4
		// satisfies 4 >= 4.
		if(nLevel >= SelectedWeaponData.WeaponUpgradeList.Length-1)
		{
			UpgradeGoldLabel.text = "0";
			UpgradeCashLabel.text = "0";
			return;
		}
	
		int nGold = SelectedWeaponData.WeaponUpgradeList[nLevel].UpgradeNeedGold;
		UpgradeGoldLabel.text = nGold.ToString();
		
		int nProb = SelectedWeaponData.WeaponUpgradeList[nLevel].UpgradeProbRate;
		
		int nCash = SelectedWeaponData.WeaponUpgradeList[nLevel].UpgradeNeedCash;
		UpgradeCashLabel.text = nCash.ToString();
    }

	/// <summary>
	/// Shows the material icon, required count, stock and shortfall for the current level. Rows
	/// with no materials leave these labels unchanged.
	/// </summary>
	public void SetMaterialState()
	{
		int nLevel = SelectedWeaponData.WeaponUpgradeLevel;

		// The top level shows a fixed placeholder name and zero counts.
		if(nLevel >= SelectedWeaponData.WeaponUpgradeList.Length-1)
		{
			string strNeedMaterial = string.Format("필요한 재료 수 : 0");
			UpgradeMaterialNeedLabel.text = strNeedMaterial;
			UpgradeMaterialNameLabel.text = "철광석";
			UpgradeMaterialCountLabel.text = "0/0";
			return;
		}
	
		if(SelectedWeaponData.WeaponUpgradeList[nLevel].MaterialList.Length > 0)
		{
			int MaterialID = SelectedWeaponData.WeaponUpgradeList[nLevel].MaterialList[0].MaterialID;
			WeaponMaterialData MaterialData = (WeaponMaterialData)WeaponDataScript.DicMaterialDataList[MaterialID];	
			
			UpgradeMaterialSprite.spriteName = string.Format("{0}", MaterialData.TextureName);
			UpgradeMaterialSprite.MakePixelPerfect();
			MaterialCashLabel.text = SelectedWeaponData.WeaponUpgradeList[nLevel].MaterialList[0].MaterialNeedCount.ToString();
			
			int nCurrentCnt = MaterialData.Count;
			int nNeedCnt = SelectedWeaponData.WeaponUpgradeList[nLevel].MaterialList[0].MaterialNeedCount;
			// The shortfall is clamped at zero. For example, need 3 with stock 1 gives 2, while
			// need 3 with stock 5 gives -2, which becomes 0.
			int nMinus = nNeedCnt - nCurrentCnt;

			if(0 >= nMinus) nMinus = 0;

			if(0 == nMinus)
			{
				UpgradeMaterialNameLabel.text = string.Format("{0}", MaterialData.MaterialName);
				UpgradeMaterialCountLabel.text = string.Format("{0}/{1}", nCurrentCnt, nNeedCnt);

				string strNeedMaterial = string.Format("필요한 재료 수 : {0}", nMinus);
				UpgradeMaterialNeedLabel.text = strNeedMaterial;	
			}
			else
			{
				UpgradeMaterialNameLabel.text = string.Format("{0}", MaterialData.MaterialName);
				// When stock is short, the text is wrapped in [FD0000]...[-], an NGUI color tag
				// that colors the count and shortfall.
				UpgradeMaterialCountLabel.text = string.Format("[FD0000]{0}/{1}[-]", nCurrentCnt, nNeedCnt);

				string strNeedMaterial = string.Format("[FD0000]필요한 재료 수 : {0}[-]", nMinus);
				UpgradeMaterialNeedLabel.text = strNeedMaterial;	
			}

		}
	}

    /// <summary>
    /// Fills the level label, the current-stat and next-stat columns, the ability text and the
    /// maximum level label from WeaponUpgradeList.
    /// </summary>
    public void SetWeaponValue()
    {
		int nLevel = SelectedWeaponData.WeaponUpgradeLevel;
		int nNextLevel = nLevel + 1;
		bool bMax = false;
		
		// bMax is true on the last row. In that case there is no next row to compare, so the next
		// values stay 0.
		if(SelectedWeaponData.WeaponUpgradeList.Length <= nNextLevel)
		{
			bMax = true;
		}
		
		CurrentLevelLabel.text = string.Format("Lv.{0}", nLevel);
		Debug.Log ("CurrentLevelLabel.text: " + CurrentLevelLabel.text);
		
		int nDamage = SelectedWeaponData.WeaponUpgradeList[nLevel].AddDamage;
        int nNextDamage = 0;
		// The next values are differences between rows. For example, AddDamage 10 at the current
		// level and 15 at the next shows "(+5)".
		if(false == bMax) nNextDamage = SelectedWeaponData.WeaponUpgradeList[nNextLevel].AddDamage - nDamage;
		
		int nCriRate = SelectedWeaponData.WeaponUpgradeList[nLevel].AddCriChance;
		int nNextCriRate = 0;
		if(false == bMax) nNextCriRate = SelectedWeaponData.WeaponUpgradeList[nNextLevel].AddCriChance - nCriRate;
        
		int nAttackSpeed = SelectedWeaponData.WeaponUpgradeList[nLevel].AddAttackSpeed;
		int nNextAttackSpeed = 0;
		if(false == bMax) nNextAttackSpeed = SelectedWeaponData.WeaponUpgradeList[nNextLevel].AddAttackSpeed - nAttackSpeed;
		

		string strTemp = string.Empty;

		// Each stat adds a line only when its value is positive, so a stat of zero has no line in
		// the current column.
		if(0 < nDamage)
		{
			strTemp = "공격력 " + nDamage.ToString() + "\n";
		}
		else
		{
			strTemp = string.Empty;
		}

		if(0 < nAttackSpeed)
		{
			strTemp += "공격속도 " + nAttackSpeed.ToString() + "%\n";
		}
		else
		{
			strTemp += string.Empty;
		}
		
		if(0 < nCriRate)
		{
			strTemp += "치명타 확률 " + nCriRate.ToString() + "%\n";	
		}
		else
		{
			strTemp += string.Empty;
		}
		
        CurrentDamageLabel.text = strTemp;

		// At the top level, "(MAX)" lines follow the same positive-value tests as the current
		// column, so the two columns get the same number of lines.
		if(true == bMax)
		{				
			strTemp = string.Empty;

			if(0 < nDamage)
			{
				strTemp = "(MAX)\n";
			}
			else
			{
				strTemp = string.Empty;
			}
			
			if(0 < nAttackSpeed)
			{
				strTemp += "(MAX)\n";
			}
			else
			{
				strTemp += string.Empty;
			}
			
			if(0 < nCriRate)
			{
				strTemp += "(MAX)\n";	
			}
			else
			{
				strTemp += string.Empty;
			}

			NextDamageLabel.text = strTemp;
		}
		else
		{
            // Below the top level, a line is added only for a positive increase, so a stat that
            // stays the same has no line in the next column.
            if (0 < nNextDamage)
			{				
				strTemp = "(+" + nNextDamage.ToString() + ")\n";
			}
			else
			{
				strTemp = string.Empty;
			}
			
			if(0 < nNextAttackSpeed)
			{
				strTemp = strTemp + "(+" + nNextAttackSpeed.ToString() + "%)\n";
			}
			else
			{
				strTemp += string.Empty;
			}
			
			if(0 < nNextCriRate)
			{
				strTemp = strTemp + "(+" + nNextCriRate.ToString() + "%)\n";
			}
			else
			{
				strTemp += string.Empty;
			}

			NextDamageLabel.text = strTemp;
		}

		bool bApplyAbility = false;
		
		// The ability text is shown only if at least one of range, slow or knockback is positive;
		// otherwise a fixed "none" text is shown.
		if(0 < SelectedWeaponData.WeaponUpgradeList[nLevel].ShotRange ||
		   0 < SelectedWeaponData.WeaponUpgradeList[nLevel].SpeedReduction ||
		   0 < SelectedWeaponData.WeaponUpgradeList[nLevel].SlamRange)
		{
			bApplyAbility = true;
		}
		
		if(true == bApplyAbility)
		{
			string strAbil = string.Empty;
			if(0 < SelectedWeaponData.WeaponUpgradeList[nLevel].ShotRange)
			{
				strAbil = "공격범위 " + SelectedWeaponData.WeaponUpgradeList[nLevel].ShotRange.ToString();
			}
			if(0 < SelectedWeaponData.WeaponUpgradeList[nLevel].SpeedReduction)
			{
				// A newline is inserted only after earlier ability text, so the first line has no
				// leading break.
				if(1 < strAbil.Length)
				{
					strAbil += "\n";
				}
				strAbil += "이동속도 감소 " + SelectedWeaponData.WeaponUpgradeList[nLevel].SpeedReduction.ToString();
			}
			if(0 < SelectedWeaponData.WeaponUpgradeList[nLevel].SlamRange)
			{
				if(1 < strAbil.Length)
				{
					strAbil += "\n";
				}
				strAbil += "넉백거리 " + SelectedWeaponData.WeaponUpgradeList[nLevel].SlamRange.ToString();
			}
			
			CurrentAbilityLabel.text = strAbil;
		}
		else
		{
			CurrentAbilityLabel.text = "없음";
		}

		// The highest reachable level is the last row's index, which is Length minus 1.
		MaxUpgradeLevelLabel.text = string.Format("Lv {0}까지 강화가능", SelectedWeaponData.WeaponUpgradeList.Length-1);
    }

    /// <summary>
    /// Returns null when no active object has the name, or the object's UISprite otherwise.
    /// </summary>
    private UISprite GetSpriteObjectComponent(string ObjectName)        // 오브젝트를 찾아서 스프라이트를 호출
    {
        GameObject Obj = GameObject.Find(ObjectName);
        if (null == Obj) return null;

        return Obj.GetComponent<UISprite>();
    }

    /// <summary>
    /// Label counterpart of GetSpriteObjectComponent, with the same null result when no object
    /// matches.
    /// </summary>
    private UILabel GetLabelObjectComponent(string ObjectName)            // 오브젝트를 찾아서 라벨을 호출
    {
        GameObject Obj = GameObject.Find(ObjectName);
        if (null == Obj) return null;
        return Obj.GetComponent<UILabel>();
    }

    /// <summary>
    /// Releases the cached widget references when the page closes. After this, a method that writes
    /// to one of these widgets must not run until SetWeaponPopupPage caches them again.
    /// </summary>
    public void DestroyWeaponPopupPage()
    {
        UpgradeGoldObject = null;
        UpgradeGoldLabel = null;
        UpgradeGoldSprite = null;
        UpgradeMaterialObject = null;
        MaterialCashLabel = null;
        UpgradeMaterialSprite = null;
        UpgrdadeCashObject = null;
        UpgradeCashLabel = null;
        UpgradeCashSprite = null;
        UpgradeWeaponSprite = null;
        UpgradeWeaponNameSprite = null;
        UpgradeMaterialNameLabel = null;
        UpgradeMaterialCountLabel = null;
        UpgradeMaterialNeedLabel = null;
        UpgradeWeaponNameLabel = null;
        UpgradeWeaponLevelLabel = null;

        UpgradeStateObject = null;
        UpgradeStateWeaponSprite = null;

        AbilityLabel = null;
        CurrentAbilityLabel = null;

        CurrentAttackSpeedLabel = null;
        CurrentCriDamageLabel = null;
        CurrentCriRateLabel = null;
        CurrentLevelLabel = null;

        NextAttackSpeedLabel = null;
        NextCriDamageLabel = null;
        NextCriRateLabel = null;
        NextDamageLabel = null;

        MaxUpgradeLevelLabel = null;
    }

    /// <summary>
    /// Builds the page for the weapon in SelectedWeapon. GameObject.Find only returns active
    /// objects, so the popup's widgets must be active when this runs.
    /// </summary>
    public void SetWeaponPopupPage()
    {
        // 오브젝트 검색
        UpgradeGoldObject = GameObject.Find("UpgradeGoldObject");
        UpgradeGoldLabel = GetLabelObjectComponent("UpgradeGoldLabel");
        UpgradeGoldSprite = GetSpriteObjectComponent("UpgradeGoldSprite");
        UpgradeMaterialObject = GameObject.Find("UpgradeMaterialObject");
        MaterialCashLabel = GetLabelObjectComponent("MaterialCashLabel");
        UpgradeMaterialSprite = GetSpriteObjectComponent("UpgradeMaterialSprite");
        UpgrdadeCashObject = GameObject.Find("UpgrdadeCashObject");
        UpgradeCashLabel = GetLabelObjectComponent("UpgradeCashLabel");
        UpgradeCashSprite = GetSpriteObjectComponent("UpgradeCashSprite");
        UpgradeWeaponSprite = GetSpriteObjectComponent("UpgradeWeaponSprite");
        UpgradeWeaponNameSprite = GetSpriteObjectComponent("UpgradeWeaponNameSprite");
        UpgradeMaterialNameLabel = GetLabelObjectComponent("UpgradeMaterialNameLabel");
        UpgradeMaterialCountLabel = GetLabelObjectComponent("UpgradeMaterialCountLabel");
        UpgradeMaterialNeedLabel = GetLabelObjectComponent("UpgradeMaterialNeedLabel");
        UpgradeWeaponNameLabel = GetLabelObjectComponent("UpgradeWeaponNameLabel");
        UpgradeWeaponLevelLabel = GetLabelObjectComponent("UpgradeWeaponLevelLabel");

        UpgradeStateObject = GameObject.Find("UpgradeStateObject");
        UpgradeStateWeaponSprite = GetSpriteObjectComponent("UpgradeStateWeaponSprite");

        AbilityLabel = GetLabelObjectComponent("AbilityLabel");
        CurrentAbilityLabel = GetLabelObjectComponent("CurrentAbilityLabel");

        CurrentDamageLabel = GetLabelObjectComponent("CurrentDamageLabel");
        CurrentAttackSpeedLabel = GetLabelObjectComponent("CurrentAttackSpeedLabel");
        CurrentCriDamageLabel = GetLabelObjectComponent("CurrentCriDamageLabel");
        CurrentCriRateLabel = GetLabelObjectComponent("CurrentCriRateLabel");
        CurrentLevelLabel = GetLabelObjectComponent("CurrentLevelLabel");

        NextAttackSpeedLabel = GetLabelObjectComponent("NextAttackSpeedLabel");
        NextCriDamageLabel = GetLabelObjectComponent("NextCriDamageLabel");
        NextCriRateLabel = GetLabelObjectComponent("NextCriRateLabel");
        NextDamageLabel = GetLabelObjectComponent("NextDamageLabel");

        MaxUpgradeLevelLabel = GetLabelObjectComponent("MaxUpgradeLevelLabel");
		
		//현재 무기 아이템 호출
		SelectedWeaponData = WeaponDataScript.DicWeaponDataList[SelectedWeapon];
		// The weapon key decoded from SelectedWeapon must be present in DicWeaponDataList; every
		// widget below is used without a null check.
		UpgradeWeaponSprite.spriteName = SelectedWeaponData.TextureName;
		UpgradeWeaponSprite.MakePixelPerfect();
		UpgradeWeaponNameSprite.spriteName = SelectedWeaponData.WeaponNameTexture;
		UpgradeWeaponNameSprite.MakePixelPerfect();
		UpgradeWeaponNameLabel.text = SelectedWeaponData.WeaponName;
		UpgradeWeaponLevelLabel.text = "Lv. " + SelectedWeaponData.WeaponUpgradeLevel.ToString();

		UpgradeStateWeaponSprite.spriteName = SelectedWeaponData.TextureName;

		// The three refresh calls read SelectedWeaponData, so they come after it is loaded.
		SetUpgradeState();
		SetMaterialState();
		SetWeaponValue();

		// Grows the popup root to full scale over 0.15 seconds with ease-out, the reverse of the
		// close tween.
		GameObject Object = GameObject.Find ("WeaponPopupObject");
		TweenScale TweenObject = TweenScale.Begin (Object, 0.15f, new Vector3(1f, 1f, 1f));
		TweenObject.method = UITweener.Method.EaseOut;
	}
}
