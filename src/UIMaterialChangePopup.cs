/*
 * Runs a popup in which the player trades three units of one weapon material for one unit of the
 * next, across three tiers taken from the enumeration order of the material dictionary.
 * SetMaterialChangePage looks up the popup's NGUI widgets by name, seeds the quantity table and
 * scales the popup in. The add and subtract handlers then change a tier's quantity and redraw
 * through SetMaterialCount. An OnMaterialChange handler checks gold and stock, records the chosen
 * tier in enMaterialType and opens a confirmation popup through the GUI manager, while
 * ChangeMaterial applies the trade to the shared client gold and material counts. Start must have
 * cached the scene scripts before any of these run.
 */
using UnityEngine;
using UnityThreading;
using System.Collections.Generic;

public class UIMaterialChangePopup : MonoBehaviour
{
	//자기 자신 Scripts
	private MainRoot MainRootScript;
    private GameGUIManager GUIManagerScript;
	/// <summary>
	/// Owner of DicMaterialDataList. Every handler walks it in enumeration order, so tier n trades
	/// the entry at position n for the entry at position n + 1, and reads or writes an entry's
	/// Count by indexing with its MaterialID.
	/// </summary>
	private WeaponItemDataScript WeaponDataScript;

	//엔진 Scripts
	//Network
	private ClientUserDataScript ClientDataScript;
	//GUI
    private UILabel[] MaterialPopupCountLabel;
    private UISprite[] MaterialPopupCountSprite;
    private UISprite[] MaterialChangeBackSprite;
    private UISprite[] MaterialPopChangeBackSprite;
    private UISprite[] MaterialPopChangeNameSprite;
    private UISprite[] MaterialPopChangeSprite;
    private UISprite[] MaterialPopChangeNextSprite;
    /// <summary>
    /// Six quantity labels that mirror the six MaterialCount slots: indices 0 to 2 show the units
    /// received per tier, and 3 to 5 show the units given up.
    /// </summary>
    private UILabel[] MaterialPopChangeCountLabel;

    private UISprite[] MaterialArrowPrevSprite;
    private UISprite[] MaterialArrowNextSprite;

    private UILabel[] MaterialPopChangePriceLabel;

	/// <summary>
	/// Tier picked by the most recent OnMaterialChange handler. ChangeMaterial reads it to choose
	/// the gold price, so the handler must run before the trade is applied.
	/// </summary>
	public MaterialChangeType enMaterialType;

    /// <summary>
    /// Slots 0 to 2 hold the units of the next material received per tier, and slots 3 to 5 hold
    /// the matching input, kept at three times slot n for tier n. For example, 2 in slot 1 goes
    /// with 6 in slot 4.
    /// </summary>
    private int[] MaterialCount = new int[6];
    /// <summary>
    /// Gold cost per unit received, indexed by MaterialChangeType; the total charged is this price
    /// times MaterialCount for the tier.
    /// </summary>
    private int[] MaterialTypePrice = new int[3];

	void Start() 
	{
        // GameObject.Find returns null when no active object has the name, so each of these four
        // objects must exist and be active, or the GetComponent call that follows throws.
        GameObject MainRoot = GameObject.Find("MainRoot");
        MainRootScript = MainRoot.GetComponent<MainRoot>();

        GameObject ClientUserData = GameObject.Find("ClientUserData");
        ClientDataScript = ClientUserData.GetComponent<ClientUserDataScript>();

        GameObject HeroWeaponDataSettings = GameObject.Find("HeroWeaponDataSettings");
        WeaponDataScript = HeroWeaponDataSettings.GetComponent<WeaponItemDataScript>();

        GameObject BWDGUIManager = GameObject.Find("BWDGUIManager");
        GUIManagerScript = BWDGUIManager.GetComponent<GameGUIManager>();
			
        // Prices grow per tier: receiving 2 units costs 500 gold in the first tier, 1000 in the
        // second and 2000 in the third.
        MaterialTypePrice[(int)MaterialChangeType.MaterialType1] = 250;
        MaterialTypePrice[(int)MaterialChangeType.MaterialType2] = 500;
        MaterialTypePrice[(int)MaterialChangeType.MaterialType3] = 1000;
	}

	void Update() 
	{
	}

    /// <summary>
    /// Plays the click sound, then shrinks the popup before handing it back to the GUI manager.
    /// </summary>
    public void OnMaterialPopupClose()
    {
        GameObject GUISound = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISound.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIClickSound();

        GameObject MaterialPopupObject = GameObject.Find("MaterialPopupObject");
        // Scales x and y to zero over 0.15 seconds and leaves z at 1.
        TweenScale tScale = TweenScale.Begin(MaterialPopupObject, 0.15f, new Vector3(0.0f, 0.0f, 1.0f));
        // NGUI sends the message named in callWhenFinished to eventReceiver when the tween ends,
        // so OnDestroyMaterialChangePopup runs only after the shrink completes.
        tScale.eventReceiver = transform.gameObject;
        tScale.callWhenFinished = "OnDestroyMaterialChangePopup";
    }

    public void OnDestroyMaterialChangePopup()
    {
        // Removal is left to the GUI manager; this component keeps no reference to the popup
        // object.
        GUIManagerScript.OnDestroyMaterialChangePopup();
    }

    /// <summary>
    /// First tier: checks whether the player can trade the first dictionary entry into the second
    /// and opens the matching popup. Nothing is charged or moved here.
    /// </summary>
    public void OnMaterialChange0()
    {
        GameObject GUISound = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISound.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIClickSound();

		enMaterialType = MaterialChangeType.MaterialType1;
        int nCount = 0;
		int nPrevMaterialCode = 0;
		string strPrevMaterialName = string.Empty;
		string strNextMaterialName = string.Empty;
        // Takes the name and ID of entry 0 as the source and the name of entry 1 as the target,
        // then stops scanning.
        foreach(KeyValuePair<int, WeaponMaterialData> item in WeaponDataScript.DicMaterialDataList)
		{
			if(nCount == 0)
			{
                strPrevMaterialName = item.Value.MaterialName;
                nPrevMaterialCode = item.Value.MaterialID;
				++nCount;
			}
			else if (nCount == 1) 
			{
                strNextMaterialName = item.Value.MaterialName;
				break;
			}
		}

        // Gold check for the whole order. With 400 gold and MaterialCount[0] = 2, 400 - 250 × 2 is
        // -100, so the player is offered the gold shop instead.
        if (ClientDataScript.TotalGold - (MaterialTypePrice[(int)MaterialChangeType.MaterialType1] * MaterialCount[(int)MaterialChangeType.MaterialType1]) < 0)
        {
            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_GOLDSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO,
                "골드가 부족합니다.\n골드 구매 창으로 이동하시겠습니까?");
        }
		else if(WeaponDataScript.DicMaterialDataList[nPrevMaterialCode].Count < MaterialCount[3])
        {
            // Reached when the source entry's owned Count is below the input quantity in
            // MaterialCount[3]. The gold test runs first, so a player short on both is sent to the
            // gold shop.
            string strNotify = string.Format("{0}이 부족하여 교환할 수 없습니다.", strPrevMaterialName);
            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK,
                strNotify);
		}
		else
		{
            // Stores the cost on the GUI manager before the yes/no popup opens, so the
            // confirmation step has the price available.
            GUIManagerScript.messageGold = true;
            GUIManagerScript.messagePrice = MaterialTypePrice[(int)MaterialChangeType.MaterialType1] * MaterialCount[(int)MaterialChangeType.MaterialType1];
            // The prompt names the source material and its input quantity from slot 3, then the
            // target material and the received quantity from slot 0.
            string strNotify = string.Format ("{0} {1}개를 {2} {3}개로 교환하시겠습니까?", strPrevMaterialName, MaterialCount[3],
                                    strNextMaterialName, MaterialCount[(int)MaterialChangeType.MaterialType1]);
            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MATERIAL_CHANGE_TYPE, UIMessagePopup.PopupStyle.POPUP_YESNO,
                    strNotify);
		}
    }

    /// <summary>
    /// Second tier: the same checks as OnMaterialChange0, using entries 1 and 2, a price of 500 and
    /// the input quantity in slot 4.
    /// </summary>
    public void OnMaterialChange1()
    {
        GameObject GUISound = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISound.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIClickSound();

		enMaterialType = MaterialChangeType.MaterialType2;
		int nCount = 0;
		int nPrevMaterialCode = 0;
        string strPrevMaterialName = string.Empty;
        string strNextMaterialName = string.Empty;
        foreach(KeyValuePair<int, WeaponMaterialData> item in WeaponDataScript.DicMaterialDataList)
        {
            if(nCount == 1)
            {
                strPrevMaterialName = item.Value.MaterialName;
                nPrevMaterialCode = item.Value.MaterialID;
            }
            else if (nCount == 2) 
            {
                strNextMaterialName = item.Value.MaterialName;
                break;
            }
            // The counter advances after both tests, so nCount always equals the position of the
            // entry being examined.
            ++nCount;
        }

        // For example, with 900 gold and MaterialCount[1] = 2, 900 - 1000 is negative, so the gold
        // shop popup opens.
        if (ClientDataScript.TotalGold - (MaterialTypePrice[(int)MaterialChangeType.MaterialType2] * MaterialCount[(int)MaterialChangeType.MaterialType2]) < 0)
        {
            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_GOLDSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO,
                "골드가 부족합니다.\n골드 구매 창으로 이동하시겠습니까?");
        }
        else if(WeaponDataScript.DicMaterialDataList[nPrevMaterialCode].Count < MaterialCount[4])
        {
            string strNotify = string.Format("{0}이 부족하여 교환할 수 없습니다.", strPrevMaterialName);
			GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK,
				strNotify);
        }
        else
        {
            GUIManagerScript.messageGold = true;
            GUIManagerScript.messagePrice = MaterialTypePrice[(int)MaterialChangeType.MaterialType2] * MaterialCount[(int)MaterialChangeType.MaterialType2];
            string strNotify = string.Format ("{0} {1}개를 {2} {3}개로 교환하시겠습니까?", strPrevMaterialName, MaterialCount[4],
                strNextMaterialName, MaterialCount[(int)MaterialChangeType.MaterialType2]);
            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MATERIAL_CHANGE_TYPE, UIMessagePopup.PopupStyle.POPUP_YESNO,
                    strNotify);
        }
    }

    /// <summary>
    /// Third tier: entries 2 and 3, a price of 1000, and an input quantity of three times slot 2.
    /// </summary>
    public void OnMaterialChange2()
    {
        GameObject GUISound = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISound.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIClickSound();

		enMaterialType = MaterialChangeType.MaterialType3;
		int nCount = 0;
		int nPrevMaterialCode = 0;
		string strPrevMaterialName = string.Empty;
        string strNextMaterialName = string.Empty;
        foreach(KeyValuePair<int, WeaponMaterialData> item in WeaponDataScript.DicMaterialDataList)
        {
            if(nCount == 2)
            {
                strPrevMaterialName = item.Value.MaterialName;
                nPrevMaterialCode = item.Value.MaterialID;
            }
            else if (nCount == 3) 
            {
                strNextMaterialName = item.Value.MaterialName;
                break;
            }
            ++nCount;
        }

        if (ClientDataScript.TotalGold - (MaterialTypePrice[(int)MaterialChangeType.MaterialType3] * MaterialCount[(int)MaterialChangeType.MaterialType3]) < 0)
        {
            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_GOLDSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO,
                "골드가 부족합니다.\n골드 구매 창으로 이동하시겠습니까?");
        }
        else if(WeaponDataScript.DicMaterialDataList[nPrevMaterialCode].Count < (MaterialCount[(int)MaterialChangeType.MaterialType3] * 3))
        {
            // This stock test computes MaterialCount[2] × 3 rather than reading slot 5. The two
            // are equal as long as only the add and subtract handlers change these slots.
            string strNotify = string.Format("{0}이 부족하여 교환할 수 없습니다.", strPrevMaterialName);
			GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK,
				strNotify);
        }
        else
        {
            GUIManagerScript.messageGold = true;
            GUIManagerScript.messagePrice = MaterialTypePrice[(int)MaterialChangeType.MaterialType3] * MaterialCount[(int)MaterialChangeType.MaterialType3];
            string strNotify = string.Format ("{0} {1}개를 {2} {3}개로 교환하시겠습니까?", strPrevMaterialName, MaterialCount[5],
                strNextMaterialName, MaterialCount[(int)MaterialChangeType.MaterialType3]);
            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MATERIAL_CHANGE_TYPE, UIMessagePopup.PopupStyle.POPUP_YESNO,
                    strNotify);
        }
    }

    /// <summary>
    /// Raises the first tier's received quantity without an upper bound, then recomputes the input
    /// as three times that. For example, 1 becomes 2 and the input becomes 6.
    /// </summary>
    public void OnMaterialAddClick0()
    {
        MaterialCount[(int)MaterialChangeType.MaterialType1]++;
        MaterialCount[3] = MaterialCount[(int)MaterialChangeType.MaterialType1] * 3;

        MaterialPopChangeCountLabel[3].text = MaterialCount[3].ToString();
        MaterialPopChangeCountLabel[(int)MaterialChangeType.MaterialType1].text = MaterialCount[(int)MaterialChangeType.MaterialType1].ToString();

        // Redraws prices and the enabled or disabled sprites against the new input quantity.
        SetMaterialCount();
    }

    /// <summary>
    /// Lowers the first tier's quantity but never below 1, so a press at 1 leaves it at 1 with an
    /// input of 3. The labels are rewritten either way.
    /// </summary>
    public void OnMaterialSubClick0()
    {
        if (MaterialCount[(int)MaterialChangeType.MaterialType1] > 1)
        {
            MaterialCount[(int)MaterialChangeType.MaterialType1]--;
        }
        MaterialCount[3] = MaterialCount[(int)MaterialChangeType.MaterialType1] * 3;

        MaterialPopChangeCountLabel[3].text = MaterialCount[3].ToString();
        MaterialPopChangeCountLabel[(int)MaterialChangeType.MaterialType1].text = MaterialCount[(int)MaterialChangeType.MaterialType1].ToString();

        SetMaterialCount();
    }

    /// <summary>
    /// Second tier counterpart of OnMaterialAddClick0, keeping slot 4 at three times slot 1.
    /// </summary>
    public void OnMaterialAddClick1()
    {
        MaterialCount[(int)MaterialChangeType.MaterialType2]++;
        MaterialCount[4] = MaterialCount[(int)MaterialChangeType.MaterialType2] * 3;

        MaterialPopChangeCountLabel[4].text = MaterialCount[4].ToString();
        MaterialPopChangeCountLabel[(int)MaterialChangeType.MaterialType2].text = MaterialCount[(int)MaterialChangeType.MaterialType2].ToString();

        SetMaterialCount();
    }

    /// <summary>
    /// Second tier counterpart of OnMaterialSubClick0, flooring slot 1 at 1.
    /// </summary>
    public void OnMaterialSubClick1()
    {
        if (MaterialCount[(int)MaterialChangeType.MaterialType2] > 1)
        {
            MaterialCount[(int)MaterialChangeType.MaterialType2]--;
        }
        MaterialCount[4] = MaterialCount[(int)MaterialChangeType.MaterialType2] * 3;

        MaterialPopChangeCountLabel[4].text = MaterialCount[4].ToString();
        MaterialPopChangeCountLabel[(int)MaterialChangeType.MaterialType2].text = MaterialCount[(int)MaterialChangeType.MaterialType2].ToString();

        SetMaterialCount();
    }

    /// <summary>
    /// Third tier counterpart of OnMaterialAddClick0, keeping slot 5 at three times slot 2.
    /// </summary>
    public void OnMaterialAddClick2()
    {
        MaterialCount[(int)MaterialChangeType.MaterialType3]++;
        MaterialCount[5] = MaterialCount[(int)MaterialChangeType.MaterialType3] * 3;

        MaterialPopChangeCountLabel[5].text = MaterialCount[5].ToString();
        MaterialPopChangeCountLabel[(int)MaterialChangeType.MaterialType3].text = MaterialCount[(int)MaterialChangeType.MaterialType3].ToString();

        SetMaterialCount();
    }

    /// <summary>
    /// Third tier counterpart of OnMaterialSubClick0, flooring slot 2 at 1.
    /// </summary>
    public void OnMaterialSubClick2()
    {
        if (MaterialCount[(int)MaterialChangeType.MaterialType3] > 1)
        {
            MaterialCount[(int)MaterialChangeType.MaterialType3]--;
        }
        MaterialCount[5] = MaterialCount[(int)MaterialChangeType.MaterialType3] * 3;

        MaterialPopChangeCountLabel[5].text = MaterialCount[5].ToString();
        MaterialPopChangeCountLabel[(int)MaterialChangeType.MaterialType3].text = MaterialCount[(int)MaterialChangeType.MaterialType3].ToString();

        SetMaterialCount();
    }

    /// <summary>
    /// Applies a trade for tier nType (0 to 2). The entries at positions nType and nType + 1 are
    /// the source and target, MaterialCount[nType] is the number of units received, and
    /// enMaterialType, set earlier by an OnMaterialChange handler, picks the price. No gold or
    /// stock checks are repeated here.
    /// </summary>
    public void ChangeMaterial(int nType)
    {
        int nMaterialCount = 0;
        int nMaterialPrevCode = 0;
        int nMaterialNextCode = 0;
        string strPrevMaterialName = string.Empty;
        string strNextMaterialName = string.Empty;
        // Finds both entries' IDs in one pass. If no entry exists at nType + 1, nMaterialNextCode
        // stays 0.
        foreach(KeyValuePair<int, WeaponMaterialData> item in WeaponDataScript.DicMaterialDataList)
        {
            if(nMaterialCount == nType)
            {
                strPrevMaterialName = item.Value.MaterialName;
                nMaterialPrevCode = item.Value.MaterialID;
            }
            else if (nMaterialCount == nType + 1) 
            {
                strNextMaterialName = item.Value.MaterialName;
                nMaterialNextCode = item.Value.MaterialID;
                break;
            }
            nMaterialCount++;
        }


        // The price comes from enMaterialType while the quantity comes from nType. For example,
        // with Type2 and MaterialCount[1] = 2, TotalGold drops by 1000 and ConsumeGold rises by
        // 1000.
        if (enMaterialType == MaterialChangeType.MaterialType1)
		{
            ClientDataScript.TotalGold -= (MaterialTypePrice[(int)MaterialChangeType.MaterialType1] * MaterialCount[nType]);
            ClientDataScript.ConsumeGold += (MaterialTypePrice[(int)MaterialChangeType.MaterialType1] * MaterialCount[nType]);
        }
        else if (enMaterialType == MaterialChangeType.MaterialType2)
        {
            ClientDataScript.TotalGold -= (MaterialTypePrice[(int)MaterialChangeType.MaterialType2] * MaterialCount[nType]);
            ClientDataScript.ConsumeGold += (MaterialTypePrice[(int)MaterialChangeType.MaterialType2] * MaterialCount[nType]);
        }
        else if (enMaterialType == MaterialChangeType.MaterialType3)
        {
            ClientDataScript.TotalGold -= (MaterialTypePrice[(int)MaterialChangeType.MaterialType3] * MaterialCount[nType]);
            ClientDataScript.ConsumeGold += (MaterialTypePrice[(int)MaterialChangeType.MaterialType3] * MaterialCount[nType]);
        }

        // The stock changes at a 3-to-1 ratio. Continuing the example, the source loses 6 and the
        // target gains 2.
        WeaponDataScript.DicMaterialDataList[nMaterialPrevCode].Count -= (3 * MaterialCount[nType]);
        WeaponDataScript.DicMaterialDataList[nMaterialNextCode].Count += (1 * MaterialCount[nType]);
    }

    /// <summary>
    /// Redraws owned counts, tier prices and each tier's available state from the current
    /// MaterialCount values and dictionary counts. It must run after SetMaterialChangePage has
    /// filled the widget arrays.
    /// </summary>
    public void SetMaterialCount()
    {
        int nWeaponCount = 0;
        foreach (KeyValuePair<int, WeaponMaterialData> item in WeaponDataScript.DicMaterialDataList)
        {
            // Only four count labels exist, so entries past the fourth are not shown. With fewer
            // entries, the remaining labels keep their old text.
            if (nWeaponCount >= 4)
                break;

            int count = item.Value.Count;
            MaterialPopupCountLabel[nWeaponCount].text = count.ToString();

            // Only the first three entries start a tier, so only they get a price and an available
            // state.
            if(nWeaponCount < 3)
            {
                // For example, tier 2 with MaterialCount[2] = 3 shows 3 × 1000 = 3000.
                MaterialPopChangePriceLabel[nWeaponCount].text = (MaterialCount[nWeaponCount] * MaterialTypePrice[nWeaponCount]).ToString();

                // A tier is shown as available when the owned source count covers the input in
                // slot n + 3. Gold is not considered. For example, owning 5 against an input of 6
                // shows the off sprites.
                if (count >= MaterialCount[nWeaponCount + 3])
                {
                    MaterialChangeBackSprite[nWeaponCount].spriteName = "change_on";
                    MaterialChangeBackSprite[nWeaponCount].MakePixelPerfect();

                    MaterialPopChangeBackSprite[nWeaponCount].spriteName = "material_change_coice";
                    MaterialPopChangeBackSprite[nWeaponCount].MakePixelPerfect();

                    MaterialPopChangeNextSprite[nWeaponCount].spriteName = "material_change";
                    MaterialPopChangeNextSprite[nWeaponCount].MakePixelPerfect();
                }
                else
                {
                    MaterialChangeBackSprite[nWeaponCount].spriteName = "change_off";
                    MaterialChangeBackSprite[nWeaponCount].MakePixelPerfect();

                    MaterialPopChangeBackSprite[nWeaponCount].spriteName = "material_change_off";
                    MaterialPopChangeBackSprite[nWeaponCount].MakePixelPerfect();

                    MaterialPopChangeNextSprite[nWeaponCount].spriteName = "material_change_next_off";
                    MaterialPopChangeNextSprite[nWeaponCount].MakePixelPerfect();
                }
            }


            ++nWeaponCount;
        }
    }

    /// <summary>
    /// Returns null when no active object has the name; otherwise returns whatever UISprite
    /// GetComponent finds on it.
    /// </summary>
    private UISprite GetSpriteObjectComponent(string ObjectName)
    {
        GameObject GetObject = GameObject.Find(ObjectName);
        if (GetObject == null)
        {
            return null;
        }
        else
        {
            return GetObject.GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// Label counterpart of GetSpriteObjectComponent, with the same null result for a missing
    /// object.
    /// </summary>
    private UILabel GetLabelObjectComponent(string ObjectName)
    {
        GameObject GetObject = GameObject.Find(ObjectName);
        if (GetObject == null)
        {
            return null;
        }
        return GetObject.GetComponent<UILabel>();
    }

    /// <summary>
    /// Releases the widget references held for the count labels and sprites, the price labels, and
    /// the name and image sprites. The other arrays keep theirs until SetMaterialChangePage
    /// rebuilds them. It needs SetMaterialChangePage to have run first, since the arrays are
    /// created there.
    /// </summary>
    public void DestroyMaterialChangePage()
    {
        for (int i = 0; i < 4; i++)
        {
            MaterialPopupCountLabel[i] = null;
            MaterialPopupCountSprite[i] = null;
        }

        for (int i = 0; i < 3; i++)
        {
            MaterialPopChangePriceLabel[i] = null;
        }

        for (int i = 0; i < 6; i++)
        {
            MaterialPopChangeNameSprite[i] = null;
            MaterialPopChangeSprite[i] = null;
        }
    }

    /// <summary>
    /// Prepares the popup on each opening. It builds fresh widget arrays from objects named with an
    /// index suffix, resets and seeds the quantities, assigns material images, redraws, and finally
    /// scales the popup in.
    /// </summary>
    public void SetMaterialChangePage()
    {
        MaterialPopupCountLabel = new UILabel[4];
        MaterialPopupCountSprite = new UISprite[4];

        // Object names are the field name plus the index, such as MaterialPopupCountLabel0 through
        // MaterialPopupCountLabel3.
        for (int i = 0; i < 4; i++)
        {
            string objectName = "MaterialPopupCountLabel" + i.ToString();
            MaterialPopupCountLabel[i] = GetLabelObjectComponent(objectName);

            objectName = "MaterialPopupCountSprite" + i.ToString();
            MaterialPopupCountSprite[i] = GetSpriteObjectComponent(objectName);
        }

        MaterialChangeBackSprite = new UISprite[3]; 
        MaterialPopChangeBackSprite = new UISprite[3]; 
        MaterialPopChangeNextSprite = new UISprite[3]; 
        MaterialArrowPrevSprite = new UISprite[3]; 
        MaterialArrowNextSprite = new UISprite[3]; 
        MaterialPopChangePriceLabel = new UILabel[3];

        MaterialPopChangeCountLabel = new UILabel[6]; 
        MaterialPopChangeNameSprite = new UISprite[6]; 
        MaterialPopChangeSprite = new UISprite[6];

        for (int i = 0; i < 3; i++)
        {
            string objectName = "MaterialChangeBackSprite" + i.ToString();
            MaterialChangeBackSprite[i] = GetSpriteObjectComponent(objectName);

            objectName = "MaterialPopChangeBackSprite" + i.ToString();
            MaterialPopChangeBackSprite[i] = GetSpriteObjectComponent(objectName);

            objectName = "MaterialPopChangeNextSprite" + i.ToString();
            MaterialPopChangeNextSprite[i] = GetSpriteObjectComponent(objectName);

            objectName = "MaterialArrowPrevSprite" + i.ToString();
            MaterialArrowPrevSprite[i] = GetSpriteObjectComponent(objectName);

            objectName = "MaterialArrowNextSprite" + i.ToString();
            MaterialArrowNextSprite[i] = GetSpriteObjectComponent(objectName);

            objectName = "MaterialPopChangePriceLabel" + i.ToString();
            MaterialPopChangePriceLabel[i] = GetLabelObjectComponent(objectName);
        }

        for(int i = 0; i < 6; i++)
        {
            string objectName = "MaterialPopChangeCountLabel" + i.ToString();
            MaterialPopChangeCountLabel[i] = GetLabelObjectComponent(objectName);

            objectName = "MaterialPopChangeNameSprite" + i.ToString();
            MaterialPopChangeNameSprite[i] = GetSpriteObjectComponent(objectName);

            objectName = "MaterialPopChangeSprite" + i.ToString();
            MaterialPopChangeSprite[i] = GetSpriteObjectComponent(objectName);

            // Clears quantities from any earlier opening. Slots that the loop below does not reach
            // stay 0.
            MaterialCount[i] = 0;
        }

        int nWeaponCount = 0;
        foreach (KeyValuePair<int, WeaponMaterialData> item in WeaponDataScript.DicMaterialDataList)
        {
            // Images and starting quantities are assigned by enumeration position. The first entry
            // fills slot 0, with received slots starting at 1 and input slots at 3, as the
            // branches below set.
            if (nWeaponCount == 0)
            {
                MaterialCount[nWeaponCount] = 1;
                MaterialPopChangeCountLabel[nWeaponCount].text = MaterialCount[nWeaponCount].ToString();

                MaterialPopChangeNameSprite[nWeaponCount].spriteName = item.Value.TextureName + "_text";
                MaterialPopChangeSprite[nWeaponCount].spriteName = item.Value.TextureName;
                MaterialPopChangeSprite[nWeaponCount].MakePixelPerfect();

                ++nWeaponCount;
            }
            else if (nWeaponCount == 1)
            {
                // The second entry fills both slot 1 and slot 2 with its images and a quantity of
                // 1, so the counter jumps to 3.
                MaterialCount[nWeaponCount] = 1;
                MaterialPopChangeCountLabel[nWeaponCount].text = MaterialCount[nWeaponCount].ToString();

                MaterialPopChangeNameSprite[nWeaponCount].spriteName = item.Value.TextureName + "_text";
                MaterialPopChangeSprite[nWeaponCount].spriteName = item.Value.TextureName;
                MaterialPopChangeSprite[nWeaponCount].MakePixelPerfect();
                ++nWeaponCount;

                MaterialCount[nWeaponCount] = 1;
                MaterialPopChangeCountLabel[nWeaponCount].text = MaterialCount[nWeaponCount].ToString();

                MaterialPopChangeNameSprite[nWeaponCount].spriteName = item.Value.TextureName + "_text";
                MaterialPopChangeSprite[nWeaponCount].spriteName = item.Value.TextureName;
                MaterialPopChangeSprite[nWeaponCount].MakePixelPerfect();
                ++nWeaponCount;
            }
            else if (nWeaponCount == 3)
            {
                // The third entry fills slots 3 and 4 with a quantity of 3 each, and the counter
                // jumps to 5.
                MaterialCount[nWeaponCount] = 3;
                MaterialPopChangeCountLabel[nWeaponCount].text = MaterialCount[nWeaponCount].ToString();

                MaterialPopChangeNameSprite[nWeaponCount].spriteName = item.Value.TextureName + "_text";
                MaterialPopChangeSprite[nWeaponCount].spriteName = item.Value.TextureName;
                MaterialPopChangeSprite[nWeaponCount].MakePixelPerfect();

                ++nWeaponCount;

                MaterialCount[nWeaponCount] = 3;
                MaterialPopChangeCountLabel[nWeaponCount].text = MaterialCount[nWeaponCount].ToString();

                MaterialPopChangeNameSprite[nWeaponCount].spriteName = item.Value.TextureName + "_text";
                MaterialPopChangeSprite[nWeaponCount].spriteName = item.Value.TextureName;
                MaterialPopChangeSprite[nWeaponCount].MakePixelPerfect();
                ++nWeaponCount;
            }
            else if (nWeaponCount == 5)
            {
                // The counter is not advanced here, so every entry from the fourth onward also
                // lands in this branch. Slot 5 ends up with the images of the last entry
                // enumerated.
                MaterialCount[nWeaponCount] = 3;
                MaterialPopChangeCountLabel[nWeaponCount].text = MaterialCount[nWeaponCount].ToString();

                MaterialPopChangeNameSprite[nWeaponCount].spriteName = item.Value.TextureName + "_text";
                MaterialPopChangeSprite[nWeaponCount].spriteName = item.Value.TextureName;
                MaterialPopChangeSprite[nWeaponCount].MakePixelPerfect();
            }
        }

        // Redraws only after every widget array is filled and every quantity is seeded.
        SetMaterialCount();

        GameObject MaterialPopupObject = GameObject.Find("MaterialPopupObject");
		// Grows the popup from its shrunken scale back to 1 over 0.15 seconds with ease-out,
		// mirroring the shrink in OnMaterialPopupClose.
		TweenScale tScale = TweenScale.Begin(MaterialPopupObject, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));
		tScale.method = UITweener.Method.EaseOut;
    }

	/// <summary>
	/// Tier identifiers whose integer values 0, 1 and 2 are used directly as indices into
	/// MaterialTypePrice, the first three MaterialCount slots and the per-tier widget arrays.
	/// </summary>
	public enum MaterialChangeType
	{
        MaterialType1,
        MaterialType2,
        MaterialType3,
	}
}
