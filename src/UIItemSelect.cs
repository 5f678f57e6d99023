/*
 * Runs the pre-game item selection popup: the player picks a consumable, sees its name, price and
 * description, and buys it with gold, or jumps to the gold, heart or cash shops. SetItemSelectPage
 * must run first, because it finds and caches the popup's labels and sprites by scene name, and
 * almost every other method uses them without checking for null. A click handler sets
 * enSelectedItem and calls SetSelectedItem to move the highlight and fill the info panel;
 * PurchaseBuyItem then checks gold and opens the connect UI. The random box adds a looping sprite
 * animation in Update, which ends once SetRandomBoxBuy has rolled a reward type that avoids
 * repeats.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIItemSelect : MonoBehaviour
{
    /// <summary>
    /// Reward types the random box can give. The numbers are also stored as a plain int in
    /// itemDataScript.RandomBoxType, so reordering members changes saved and shared values. None
    /// (0) means no reward is held, and TotalCount (9) is a count sentinel, not a reward.
    /// </summary>
    public enum RandomBoxType
    {
        None,
        GoldIncrease,
        ExpIncrease,
        Shield,
        Fast,
        Revive,
        BerserkMode,
        CriticalScoreIncrease,
        DamageReduce,
        TotalCount
    }
    /// <summary>
    /// Sprite names for the box animation frames. Update casts a running int to this enum and uses
    /// ToString as the atlas sprite name, so member order must match frame order and the names must
    /// match the atlas exactly.
    /// </summary>
    private enum RandomBoxTextureList
    {
        box0000,
        box0001,
        box0002,
        box0003,
        box0004,
        box0005,
        box0006,
        box0007,
        box0008,
        box0009,
        box0010,
        box0011,
        box0012,
        box0013,
        box0014,
        box0015,
        box0016,
        box0017,
        box0018,
        box0019,
        box0020,
        box0021,
        box0022,
        box0023,
        box0024,
        box0025,
        box0026,
        box0027,
        box0028,
        box0029,
        box0030,
        TotalCount
    }



    /// <summary>
    /// Entries of the selection grid. The first values also serve as indexes into ItemInfoSprite
    /// and ItemCountLabel in some places, so their order matters.
    /// </summary>
    public enum SelectItemList
    {
        FastItem,
        LeadGameItem,
        StaminaItem,
        HealthItem,
        GrenadeItem,
        ShieldItem,
        RandomBoxItem,
        GoldPurchase,
        CashPurchase,
        TotalCount
    }

    /// <summary>
    /// Scene singletons resolved by name in Start. CharacterState and MainRootScript's consumers
    /// aren't used elsewhere in this class's logic.
    /// </summary>
    MainRoot MainRootScript;
    GameGUIManager GUIManagerScript;
    GameItemDataScript itemDataScript;
    CharacterStateScript CharacterState;
    ClientUserDataScript ClientDataScript;
    UIStartMenu UIStartMenuScript;

    /// <summary>
    /// Current grid selection. The click handlers compare against it so that a second click on the
    /// same entry does nothing.
    /// </summary>
    public SelectItemList enSelectedItem = SelectItemList.FastItem;
    /// <summary>
    /// Reward from the latest roll, or the saved one restored in SetItemSelectPage.
    /// SetRandomBoxType reads it to decide whether to show the reward panel.
    /// </summary>
    public RandomBoxType enRandomBoxItem = RandomBoxType.None;

    /// <summary>
    /// Highlight frame moved over the chosen grid cell.
    /// </summary>
    GameObject SelectedItemObject;
    /// <summary>
    /// Pool of rollable reward values, filled in Start with 1..8 so that None and TotalCount can
    /// never be rolled.
    /// </summary>
    int[] RandomBoxTypeArray;
    /// <summary>
    /// False while the box animation loops and waits for a result; SetRandomBoxBuy sets it to true
    /// so Update can play the closing frames and stop.
    /// </summary>
    bool isBoxCalculating;

    UILabel SelectInfoLabel;
    UILabel SelectInfoNameLabel;
    UILabel SelectPriceLabel;
    UISprite SelectInfoNameSprite;
    UISprite SelectPriceSprite;
    UISprite ItemBuySprite;
    UISprite SelectedItemSprite;
    UISprite RandomBoxSprite;
    UISprite RandomBoxBackSprite;
    UILabel RandomBoxLabel;
    UILabel ItemHeartCountLabel;
    UILabel ItemLeftTimeLabel;

    /// <summary>
    /// Rewards already given in the current cycle. SetRandomBoxBuy rerolls while the pick is in
    /// here, and clears the list once all eight have been used.
    /// </summary>
    List<int> SameRandomBoxList = new List<int>();
    /// <summary>
    /// Five count labels, found as ItemCountLabel0..4. Index 0 shows the Fast (StartRush) count and
    /// index 4 the Shield count.
    /// </summary>
    UILabel[] ItemCountLabel = new UILabel[5];
    /// <summary>
    /// Eight grid cell sprites, found as ItemInfoSprite0..7. SetSelectedItem reads their positions
    /// to place the highlight.
    /// </summary>
    UISprite[] ItemInfoSprite = new UISprite[8];
    // Use this for initialization
    void Start()
    {
        // GameObject.Find returns null when no active object has the name, so each of these
        // lookups throws here if the object is missing or inactive when Start runs.
        GameObject MainRootObject = GameObject.Find("MainRoot");
        MainRootScript = MainRootObject.GetComponent<MainRoot>();

        GameObject GameManagerObject = GameObject.Find("BWDGUIManager");
        GUIManagerScript = GameManagerObject.GetComponent<GameGUIManager>();

        GameObject ClientDataObject = GameObject.Find("ClientUserData");
        ClientDataScript = ClientDataObject.GetComponent<ClientUserDataScript>();

        GameObject ItemDataObject = GameObject.Find("GameItemDataSettings");
        itemDataScript = ItemDataObject.GetComponent<GameItemDataScript>();

        GameObject startMenuGUI = GameObject.Find("StartMenuGUI");
        UIStartMenuScript = startMenuGUI.GetComponent<UIStartMenu>();

        // TotalCount is 9, so the array has 8 slots and holds 1..8, which are GoldIncrease through
        // DamageReduce.
        int TypeCount = (int)RandomBoxType.TotalCount;
        RandomBoxTypeArray = new int[TypeCount - 1];
        for (int count = 0; count < RandomBoxTypeArray.Length; count++)
        {
            RandomBoxTypeArray[count] = count + 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Box animation: advances one frame every THRESHOLD_TEXTURE_TIME seconds of smoothed frame
        // time, not once per rendered frame.
        if (bUpdateBox == true)
        {
            fUpdateBoxDealySec += Time.smoothDeltaTime;
            if (fUpdateBoxDealySec >= THRESHOLD_TEXTURE_TIME)
            {
                // Resetting to zero drops any leftover time, so a long frame advances the
                // animation by only one sprite.
                fUpdateBoxDealySec = 0.0f;
                
                RandomBoxTextureList boxTexture = (RandomBoxTextureList)nDrawTexture;
                RandomBoxSprite.spriteName = boxTexture.ToString();
                RandomBoxSprite.MakePixelPerfect();
                // nDrawTexture always points to the next frame to draw, and the end checks below
                // test it after the increment.
                nDrawTexture++;

                // Once the result is known, the animation runs on past the loop range to the last
                // frame. Example: if the roll lands while nDrawTexture is 12, frames 12 through 30
                // are drawn, and when the counter reaches 31 (TotalCount) the box settles on
                // box0024.
                if (isBoxCalculating == true)
                {
                    if ((int)RandomBoxTextureList.TotalCount <= nDrawTexture)
                    {
                        RandomBoxSprite.spriteName = RandomBoxTextureList.box0024.ToString();
                        RandomBoxSprite.MakePixelPerfect();

                        bUpdateBox = false;

                        // Shield and Fast rewards aren't shown in the reward panel. Instead the
                        // particle plays for two seconds, and the countdown below then refreshes
                        // the matching count label.
                        if (enRandomBoxItem == RandomBoxType.Fast || enRandomBoxItem == RandomBoxType.Shield)
                        {
                            ItemDestroyTime = 2.0f;
                            ItemParticleObject.SetActive(true);
                        }
                        else
                        {
                            // Every other reward was written to itemDataScript.RandomBoxType by
                            // SetRandomBoxBuy, so that value drives the reward panel text here.
                            SetRandomBoxType(itemDataScript.RandomBoxType);
                        }
                        // This undoes the lock set when the purchase began, letting the player
                        // start the game and press the buy button again.
                        UIStartMenuScript.bReadyGame = true;
                        ItemBuySprite.collider.enabled = true;
                    }
                }
                else
                {
                    // While waiting for a result, frames 9 through 15 repeat: when the counter
                    // reaches 16 it goes back to 9, so frames 0 to 8 play only once as an intro.
                    if (nDrawTexture >= (int)RandomBoxTextureList.box0016)
                    {
                        nDrawTexture = 9;
                    }
                }
            }
        }
        // Two-second countdown started when a Shield or Fast reward finishes animating. It fires
        // exactly once, on the frame where it crosses zero.
        if (ItemDestroyTime > 0.0f)
        {
            ItemDestroyTime -= Time.smoothDeltaTime;
            if (ItemDestroyTime <= 0.0f)
            {
                // SetRandomBoxType's Shield and Fast cases only rewrite the matching count label,
                // and it skips the reward panel for these types.
                SetRandomBoxType((int)enRandomBoxItem);
                ItemParticleObject.SetActive(false);
            }
        }

        // Runs every frame, even before SetItemSelectPage, which is why it null-checks its labels.
        UpdateStartCoin();
    }

    /// <summary>
    /// Shows the start coin (heart) count and, when fewer than five are held, a refill timer
    /// formatted as minutes and seconds.
    /// </summary>
    void UpdateStartCoin()
    {
        if (ClientDataScript.TotalStartCoin < 5)
        {
            if (ItemHeartCountLabel != null)
            {
                ItemHeartCountLabel.text = "+" + ClientDataScript.TotalStartCoin.ToString();
            }

            if (ItemLeftTimeLabel != null)
            {
                // 타이머
                float heartTimer = ClientDataScript.GetHeartLeftTime();

                // When the timer is zero or less, the label keeps whatever it last showed.
                if (heartTimer > 0)
                {
                    // The cast binds before the division, so the whole seconds are split. Example:
                    // 125.7 becomes 125, which gives 2 minutes and 5 seconds, padded below to
                    // "02:05".
                    int leftMinTime = (int)heartTimer / 60;
                    int leftSecTime = (int)heartTimer % 60;

                    string strsec = string.Empty;
                    if (leftSecTime < 10)
                    {
                        strsec = "0" + leftSecTime.ToString();
                    }
                    else
                    {
                        strsec = leftSecTime.ToString();
                    }

                    string strminute = string.Empty;
                    if (leftMinTime < 10)
                    {
                        strminute = "0" + leftMinTime.ToString();
                    }
                    else
                    {
                        strminute = leftMinTime.ToString();
                    }

                    // Minutes aren't capped at 59, so a timer of 6000 seconds shows "100:00".
                    var strfinal = string.Format("{0}:{1}", strminute, strsec);

                    ItemLeftTimeLabel.enabled = true;
                    ItemLeftTimeLabel.text = strfinal;
                }
            }
        }
        else
        {
            // Holding exactly five skips this reset, and both cases hide the timer label.
            if (ClientDataScript.TotalStartCoin > 5)
            {
                ClientDataScript.strLeftHeartTime = "0";
            }

            if (ItemHeartCountLabel != null)
            {
                ItemHeartCountLabel.text = "+" + ClientDataScript.TotalStartCoin.ToString();
            }

            if (ItemLeftTimeLabel != null)
            {
                ItemLeftTimeLabel.enabled = false;
            }
        }
    }

    /// <summary>
    /// Plays the equip click sound, opens the character shop and closes this popup through the GUI
    /// manager.
    /// </summary>
    public void OnGameStartClick()
    {
        GameObject SoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = SoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIEquipClickSound();

        GUIManagerScript.OpenCharacShopUI();
        GUIManagerScript.OnDestroyItemSelectPopup();
    }

	/// <summary>
	/// Moves the main scene objects back with false, plays a click sound, and closes this popup
	/// without opening another screen.
	/// </summary>
	public void OnGoMainRankClick()
	{
		GUIManagerScript.MovingMainSceneObject(false);

		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();

        GUIManagerScript.OnDestroyItemSelectPopup();
    }

    /// <summary>
    /// Opens the cash buy popup on its heart shop tab. The selection isn't changed.
    /// </summary>
    public void OnStartCoinClick()
    {
        GUIManagerScript.OpenCashBuyPopup(UICashBuy.ShopType.HeartShop);
        GameObject SoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = SoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();
    }

    /// <summary>
    /// This handler and the five below it differ only in the entry they select. Each plays a click,
    /// ignores a repeat click on the current entry, and calls SetSelectedItem so the highlight
    /// animates only on a real change.
    /// </summary>
    public void OnFastClick()
    {
        GameObject SoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = SoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();

        if (enSelectedItem == SelectItemList.FastItem)
            return;

        enSelectedItem = SelectItemList.FastItem;
        SetSelectedItem();
    }

    public void OnLeadGameClick()
    {
        GameObject SoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = SoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();

        if (enSelectedItem == SelectItemList.LeadGameItem)
            return;

        enSelectedItem = SelectItemList.LeadGameItem;
        SetSelectedItem();
    }

    public void OnStaminaClick()
    {
        GameObject SoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = SoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();

        if (enSelectedItem == SelectItemList.StaminaItem)
            return;

        enSelectedItem = SelectItemList.StaminaItem;
        SetSelectedItem();
    }

    public void OnHealthClick()
    {
        GameObject SoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = SoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();

        if (enSelectedItem == SelectItemList.HealthItem)
            return;

        enSelectedItem = SelectItemList.HealthItem;
        SetSelectedItem();
    }

    public void OnGrenadeClick()
    {
        GameObject SoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = SoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();

        if (enSelectedItem == SelectItemList.GrenadeItem)
            return;

        enSelectedItem = SelectItemList.GrenadeItem;
        SetSelectedItem();
    }

    public void OnShieldClick()
    {
        GameObject SoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = SoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();

        if (enSelectedItem == SelectItemList.ShieldItem)
            return;

        enSelectedItem = SelectItemList.ShieldItem;
        SetSelectedItem();
    }

    public void OnRandomClick()
    {
        GameObject SoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = SoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();

        if (enSelectedItem == SelectItemList.RandomBoxItem)
            return;

        enSelectedItem = SelectItemList.RandomBoxItem;
        SetSelectedItem();
    }

	/// <summary>
	/// Unlike the item handlers, this has no same-entry check, so clicking gold again replays the
	/// highlight pop.
	/// </summary>
	public void OnGoldClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();

		enSelectedItem = SelectItemList.GoldPurchase;
		SetSelectedItem();
    }

	/// <summary>
	/// Opens the cash shop directly and leaves enSelectedItem unchanged, so the highlight stays
	/// where it was.
	/// </summary>
	public void OnCashClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIRockClickSound();

		GUIManagerScript.OpenCashBuyPopup(UICashBuy.ShopType.CashShop);
	}

    public void OnPurchaseClick()
    {
        PurchaseBuyItem();
    }

    /// <summary>
    /// Checks the selected entry's price against TotalGold and, when affordable, opens the connect
    /// UI with the PurchaseItem flag. No gold is deducted in this class. On a shortfall it plays
    /// the cancel sound and shows a yes/no popup offering the gold shop, then returns.
    /// </summary>
    public void PurchaseBuyItem()
    {
        switch (enSelectedItem)
        {
            case SelectItemList.FastItem:
                {
                    // The test is TotalGold minus the price below zero. Example: 300 gold against
                    // a price of 500 gives -200, so the popup opens; exactly 500 gold passes.
                    if (ClientDataScript.TotalGold - itemDataScript.StartRushPrice < 0)
                    {
						GameObject CancelSoundObject = GameObject.Find("GUISound");
						GUISound CancelSoundScript = CancelSoundObject.GetComponent<GUISound>();
						CancelSoundScript.CancelSound();

						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_GOLDSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "골드가 부족합니다.\n골드 구매 창으로 이동하시겠습니까?");
                        return;
                    }
                    GameObject SoundObject = GameObject.Find("GUISound");
                    GUISound SoundScript = SoundObject.GetComponent<GUISound>();
                    SoundScript.UpgradePurchaseSound();

                    GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.PurchaseItem);
                }
                break;
            case SelectItemList.LeadGameItem:
                {
                    if (ClientDataScript.TotalGold - itemDataScript.LeadGamePrice < 0)
                    {
						GameObject CancelSoundObject = GameObject.Find("GUISound");
						GUISound CancelSoundScript = CancelSoundObject.GetComponent<GUISound>();
						CancelSoundScript.CancelSound();

						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_GOLDSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "골드가 부족합니다.\n골드 구매 창으로 이동하시겠습니까?");
                        return;
                    }
                    GameObject SoundObject = GameObject.Find("GUISound");
                    GUISound SoundScript = SoundObject.GetComponent<GUISound>();
                    SoundScript.UpgradePurchaseSound();

                    GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.PurchaseItem);
				}
                break;
            case SelectItemList.StaminaItem:
                {
                    if (ClientDataScript.TotalGold - itemDataScript.StaminaPrice < 0)
                    {
						GameObject CancelSoundObject = GameObject.Find("GUISound");
						GUISound CancelSoundScript = CancelSoundObject.GetComponent<GUISound>();
						CancelSoundScript.CancelSound();

						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_GOLDSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "골드가 부족합니다.\n골드 구매 창으로 이동하시겠습니까?");
                        return;
                    }
                    GameObject SoundObject = GameObject.Find("GUISound");
                    GUISound SoundScript = SoundObject.GetComponent<GUISound>();
                    SoundScript.UpgradePurchaseSound();

                    GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.PurchaseItem);
				}
                break;
            case SelectItemList.HealthItem:
                {
                    if (ClientDataScript.TotalGold - itemDataScript.HealthPrice < 0)
                    {
						GameObject CancelSoundObject = GameObject.Find("GUISound");
						GUISound CancelSoundScript = CancelSoundObject.GetComponent<GUISound>();
						CancelSoundScript.CancelSound();

						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_GOLDSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "골드가 부족합니다.\n골드 구매 창으로 이동하시겠습니까?");
                        return;
                    }
                    GameObject SoundObject = GameObject.Find("GUISound");
                    GUISound SoundScript = SoundObject.GetComponent<GUISound>();
                    SoundScript.UpgradePurchaseSound();

                    GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.PurchaseItem);
				}
                break;
            case SelectItemList.GrenadeItem:
                {
                    if (ClientDataScript.TotalGold - itemDataScript.GrenadePrice < 0)
                    {
						GameObject CancelSoundObject = GameObject.Find("GUISound");
						GUISound CancelSoundScript = CancelSoundObject.GetComponent<GUISound>();
						CancelSoundScript.CancelSound();

						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_GOLDSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "골드가 부족합니다.\n골드 구매 창으로 이동하시겠습니까?");
                        return;
                    }
                    GameObject SoundObject = GameObject.Find("GUISound");
                    GUISound SoundScript = SoundObject.GetComponent<GUISound>();
                    SoundScript.UpgradePurchaseSound();

                    GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.PurchaseItem);
				}
                break;
            case SelectItemList.ShieldItem:
                {
                    if (ClientDataScript.TotalGold - itemDataScript.ShieldPrice < 0)
                    {
						GameObject CancelSoundObject = GameObject.Find("GUISound");
						GUISound CancelSoundScript = CancelSoundObject.GetComponent<GUISound>();
						CancelSoundScript.CancelSound();

						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_GOLDSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "골드가 부족합니다.\n골드 구매 창으로 이동하시겠습니까?");
                        return;
                    }
                    GameObject SoundObject = GameObject.Find("GUISound");
                    GUISound SoundScript = SoundObject.GetComponent<GUISound>();
                    SoundScript.UpgradePurchaseSound();

                    GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.PurchaseItem);
				}
                break;
            case SelectItemList.RandomBoxItem:
                {
                    if (ClientDataScript.TotalGold - itemDataScript.RandomBoxPrice < 0)
                    {
						GameObject CancelSoundObject = GameObject.Find("GUISound");
						GUISound CancelSoundScript = CancelSoundObject.GetComponent<GUISound>();
						CancelSoundScript.CancelSound();

						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_GOLDSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "골드가 부족합니다.\n골드 구매 창으로 이동하시겠습니까?");
                        return;
                    }

                    GameObject SoundObject = GameObject.Find("GUISound");
                    GUISound SoundScript = SoundObject.GetComponent<GUISound>();
                    SoundScript.UpgradePurchaseSound();

                    // Puts Update's animation into its waiting loop until SetRandomBoxBuy supplies
                    // a result.
                    isBoxCalculating = false;

                    // Game start and the buy button stay disabled for the whole animation, so a
                    // second purchase can't overlap it. Update turns both back on at the last
                    // frame.
                    UIStartMenuScript.bReadyGame = false;
                    ItemBuySprite.collider.enabled = false;

                    GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.PurchaseItem);
                    // The animation restarts from frame 0 on every purchase, so the intro frames
                    // play each time.
                    nDrawTexture = 0;
                    bUpdateBox = true;
                }
                break;
            case SelectItemList.GoldPurchase:
                {
                    // The gold entry has a fixed price of 10000 here, which matches the price
                    // label set in SetSelectedItem.
                    if (ClientDataScript.TotalGold - 10000 < 0)
                    {
						GameObject CancelSoundObject = GameObject.Find("GUISound");
						GUISound CancelSoundScript = CancelSoundObject.GetComponent<GUISound>();
						CancelSoundScript.CancelSound();

						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_GOLDSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "골드가 부족합니다.\n골드 구매 창으로 이동하시겠습니까?");
                        return;
                    }

					GameObject SoundObject = GameObject.Find("GUISound");
					GUISound SoundScript = SoundObject.GetComponent<GUISound>();
					SoundScript.UpgradePurchaseSound();

					GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.PurchaseItem);
                }
                break;
            // The cash entry has no gold check and just opens the cash shop popup.
            case SelectItemList.CashPurchase:
                {
                    GameObject SoundObject = GameObject.Find("GUISound");
                    GUISound SoundScript = SoundObject.GetComponent<GUISound>();
                    SoundScript.UpgradePurchaseSound();

                    GUIManagerScript.OpenCashBuyPopup(UICashBuy.ShopType.CashShop);
                }
                break;
        }
    }

    /// <summary>
    /// Moves the highlight onto the selected grid cell and fills the info panel with that entry's
    /// name, price and description. It also runs when the popup's slide-in tween ends, through
    /// OnFinishPos.
    /// </summary>
    void SetSelectedItem()
    {
        switch (enSelectedItem)
        {
            case SelectItemList.FastItem:
                {
                    // When the highlight is already visible it jumps to the new cell at 1.2 scale
                    // and shrinks back to 1.0 over 0.15 seconds, which gives a pop. On the first
                    // selection it is placed at normal scale and enabled, with no tween.
                    if (SelectedItemSprite.enabled == true)
                    {
                        SelectedItemObject.transform.position = ItemInfoSprite[(int)SelectItemList.FastItem].transform.position;
                        SelectedItemObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);

						// The returned tweener isn't used; TweenScale.Begin starts the animation
						// by itself.
						TweenScale result = TweenScale.Begin(SelectedItemObject, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));

                    }
                    else
                    {
                        SelectedItemObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

						SelectedItemObject.transform.position = ItemInfoSprite[(int)SelectItemList.FastItem].transform.position;
                        SelectedItemSprite.enabled = true;
                    }
                    
                    SelectInfoNameLabel.text = "피의 향로";
                    SelectInfoNameSprite.spriteName = "item_01_text";
                    SelectInfoNameSprite.MakePixelPerfect();

                    // Prices come from itemDataScript each time, so changes there show on the next
                    // selection.
                    SelectPriceLabel.text = itemDataScript.StartRushPrice.ToString();
                    SelectInfoLabel.text = "모든 좀비를 처치하고 강시단계로 돌입합니다.";
                }
                break;
            case SelectItemList.LeadGameItem:
                {
                    if (SelectedItemSprite.enabled == true)
                    {
                        SelectedItemObject.transform.position = ItemInfoSprite[(int)SelectItemList.LeadGameItem].transform.position;
                        SelectedItemObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);

                        TweenScale result = TweenScale.Begin(SelectedItemObject, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));
                    }
                    else
                    {
                        SelectedItemObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        SelectedItemObject.transform.position = ItemInfoSprite[(int)SelectItemList.LeadGameItem].transform.position;
                        SelectedItemSprite.enabled = true;
                    }

                    SelectInfoNameLabel.text = "리드 게임";

                    SelectPriceLabel.text = itemDataScript.LeadGamePrice.ToString();
                }
                break;
            case SelectItemList.StaminaItem:
                {
                    if (SelectedItemSprite.enabled == true)
                    {
                        SelectedItemObject.transform.position = ItemInfoSprite[(int)SelectItemList.StaminaItem].transform.position;
                        SelectedItemObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);

						TweenScale result = TweenScale.Begin(SelectedItemObject, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));
                    }
                    else
                    {
                        SelectedItemObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

						SelectedItemObject.transform.position = ItemInfoSprite[(int)SelectItemList.StaminaItem].transform.position;
                        SelectedItemSprite.enabled = true;
                    }

                    SelectInfoNameLabel.text = "기력 파워";

                    SelectPriceLabel.text = itemDataScript.StaminaPrice.ToString();
                    SelectInfoLabel.text = "기력을 소모하지 않습니다.";
                }
                break;
            case SelectItemList.HealthItem:
                {
                    if (SelectedItemSprite.enabled == true)
                    {
                        SelectedItemObject.transform.position = ItemInfoSprite[(int)SelectItemList.StaminaItem].transform.position;
                        SelectedItemObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);

						TweenScale result = TweenScale.Begin(SelectedItemObject, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));
                    }
                    else
                    {
                        SelectedItemObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

						SelectedItemObject.transform.position = ItemInfoSprite[(int)SelectItemList.StaminaItem].transform.position;
                        SelectedItemSprite.enabled = true;
                    }

                    SelectInfoNameLabel.text = "체력 파워";
                    SelectInfoNameSprite.spriteName = "item_04_text";
                    SelectInfoNameSprite.MakePixelPerfect();

                    SelectPriceLabel.text = itemDataScript.HealthPrice.ToString();
                    SelectInfoLabel.text = "소모한 체력을 회복합니다.";
                }
                break;
            case SelectItemList.GrenadeItem:
                {
                    if (SelectedItemSprite.enabled == true)
                    {
                        SelectedItemObject.transform.position = ItemInfoSprite[3].transform.position;
                        SelectedItemObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);

						TweenScale result = TweenScale.Begin(SelectedItemObject, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));

                    }
                    else
                    {
                        SelectedItemObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

						SelectedItemObject.transform.position = ItemInfoSprite[3].transform.position;
                        SelectedItemSprite.enabled = true;
                    }

                    SelectInfoNameLabel.text = "폭 탄";
                    SelectInfoNameSprite.spriteName = "item_05_text";
                    SelectInfoNameSprite.MakePixelPerfect();

                    SelectPriceLabel.text = itemDataScript.GrenadePrice.ToString();
                    SelectInfoLabel.text = "모든 적을 제거합니다.";
                }
                break;
            case SelectItemList.ShieldItem:
                {
                    if (SelectedItemSprite.enabled == true)
                    {
                        SelectedItemObject.transform.position = ItemInfoSprite[4].transform.position;
                        SelectedItemObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);

						TweenScale result = TweenScale.Begin(SelectedItemObject, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));

                    }
                    else
                    {
                        SelectedItemObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

						SelectedItemObject.transform.position = ItemInfoSprite[4].transform.position;
                        SelectedItemSprite.enabled = true;
                    }

                    SelectInfoNameLabel.text = "보호막";
                    SelectInfoNameSprite.spriteName = "item_03_text";
                    SelectInfoNameSprite.MakePixelPerfect();

                    SelectPriceLabel.text = itemDataScript.ShieldPrice.ToString();
                    SelectInfoLabel.text = "적의 공격을 한번 방어합니다.";
                }
                break;
            case SelectItemList.RandomBoxItem:
                {
                    if (SelectedItemSprite.enabled == true)
                    {
                        SelectedItemObject.transform.position = ItemInfoSprite[5].transform.position;
                        SelectedItemObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);

						TweenScale result = TweenScale.Begin(SelectedItemObject, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));

                    }
                    else
                    {
                        SelectedItemObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

						SelectedItemObject.transform.position = ItemInfoSprite[5].transform.position;
                        SelectedItemSprite.enabled = true;
                    }

                    SelectInfoNameLabel.text = "행운의 상자";
                    SelectInfoNameSprite.spriteName = "item_07";
                    SelectInfoNameSprite.MakePixelPerfect();

                    SelectPriceLabel.text = itemDataScript.RandomBoxPrice.ToString();
                    // Fills the reward panel from the stored reward type. SetRandomBoxType's None
                    // case hides the back panel and shows the default box description.
                    SetRandomBoxType(itemDataScript.RandomBoxType);
                }
                break;
            case SelectItemList.GoldPurchase:
                {
                    if (SelectedItemSprite.enabled == true)
                    {
                        SelectedItemObject.transform.position = ItemInfoSprite[6].transform.position;
                        SelectedItemObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);

						TweenScale result = TweenScale.Begin(SelectedItemObject, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));

                    }
                    else
                    {
                        SelectedItemObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

						SelectedItemObject.transform.position = ItemInfoSprite[6].transform.position;
                        SelectedItemSprite.enabled = true;
                    }

                    SelectPriceLabel.text = "10000";
                    SelectInfoNameSprite.spriteName = "item_gold_text";
                    SelectInfoNameSprite.MakePixelPerfect();

                    SelectInfoLabel.text = "무기강화에 필요한 철광석을 구매합니다.";
                }
                break;
            case SelectItemList.CashPurchase:
                {
                    if (SelectedItemSprite.enabled == true)
                    {
                        SelectedItemObject.transform.position = ItemInfoSprite[7].transform.position;
                        SelectedItemObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);

						TweenScale result = TweenScale.Begin(SelectedItemObject, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));

                    }
                    else
                    {
                        SelectedItemObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

						SelectedItemObject.transform.position = ItemInfoSprite[7].transform.position;
                        SelectedItemSprite.enabled = true;
                    }

                    SelectPriceLabel.text = "0";
                    SelectInfoNameLabel.text = "아이템 구매하기";
                    SelectInfoNameSprite.spriteName = "item_crystal_text";

                    SelectInfoLabel.text = "다양한 무기 및 캐릭터 구매에 필요한 크리스탈을 구매합니다.";
                }
                break;
        }

        // Any selection makes the game ready to start. This runs even during a random box
        // animation, which otherwise keeps bReadyGame false until it ends.
        UIStartMenuScript.bReadyGame = true;
    }

    /// <summary>
    /// Copies the held quantity of five items into the count labels. Stamina has no label here, so
    /// label 2 shows the Health count.
    /// </summary>
    public void SetItemQuantity()
    {
        ItemCountLabel[0].text = itemDataScript.StartRushQuantity.ToString();
        ItemCountLabel[1].text = itemDataScript.LeadGameQuantity.ToString();
        ItemCountLabel[2].text = itemDataScript.HealthQuantity.ToString();
        ItemCountLabel[3].text = itemDataScript.GrenadeQuantity.ToString();
        ItemCountLabel[4].text = itemDataScript.ShieldQuantity.ToString();
    }

    /// <summary>
    /// Rolls the random box reward and sets isBoxCalculating, which lets Update finish the
    /// animation and show the result. It needs Start's pool and SetItemSelectPage's particle
    /// object.
    /// </summary>
    public void SetRandomBoxBuy()
    {
        isBoxCalculating = true;
        int nRandomType = (int)RandomBoxType.TotalCount;
        // Unity's integer Random.Range excludes its upper bound, so Range(0, 8) gives indexes 0 to
        // 7, which covers every slot of the 8-slot pool.
        int SelectedRandomBox = RandomBoxTypeArray[UnityEngine.Random.Range(0, nRandomType - 1)];
        // Starts a fresh no-repeat cycle once all eight rewards have been given, or when no reward
        // is currently held.
        if (SameRandomBoxList.Count == RandomBoxTypeArray.Length || (int)enRandomBoxItem == (int)RandomBoxType.None)
        {
            SameRandomBoxList.Clear();
        }

        // Rerolls until the pick is one not yet used in this cycle. Example: with {1, 3} used, a
        // roll of 3 is rejected and rolled again. The loop ends because the list is cleared
        // whenever it reaches the pool size.
        while(SameRandomBoxList.Contains(SelectedRandomBox))
        {
            SelectedRandomBox = RandomBoxTypeArray[UnityEngine.Random.Range(0, nRandomType - 1)];
        }

        // The loop above guarantees the pick isn't in the list, so this always adds it.
        if (!SameRandomBoxList.Contains(SelectedRandomBox))
        {
            SameRandomBoxList.Add(SelectedRandomBox);
        }

        enRandomBoxItem = (RandomBoxType)SelectedRandomBox;
        // Shield and Fast move the particle effect to a fixed local position, presumably over
        // their grid cells, and aren't written to itemDataScript.RandomBoxType, so the previously
        // stored type is kept. Every other reward is stored there for Update and the reward panel
        // to use.
        if (SelectedRandomBox == (int)RandomBoxType.Shield)
        {
            ItemParticleObject.transform.localPosition = new Vector3(240.0f, 120.0f, 0.0f);
        }
        else if (SelectedRandomBox == (int)RandomBoxType.Fast)
        {
            ItemParticleObject.transform.localPosition = new Vector3(50.0f, 120.0f, 0.0f);
        }
        else
        {
            itemDataScript.RandomBoxType = SelectedRandomBox;
        }
    }

    /// <summary>
    /// Shows a reward in the box panel. Note that whether the back panel slides in is decided by
    /// enRandomBoxItem, not by nType, so callers set enRandomBoxItem first.
    /// </summary>
    public void SetRandomBoxType(int nType)
    {
        if (enRandomBoxItem != RandomBoxType.Shield && enRandomBoxItem != RandomBoxType.Fast)
        {
            // The back panel is placed 50 units to the right and eased to x = 0 over 0.15 seconds,
            // so each newly shown reward slides in.
            RandomBoxBackSprite.enabled = true;
            RandomBoxBackSprite.transform.localPosition = new Vector3(50.0f, -50.0f, 0.0f);
			TweenPosition result = TweenPosition.Begin(RandomBoxBackSprite.gameObject, 0.15f, new Vector3(0.0f, -50.0f, 0.0f));
			result.method = UITweener.Method.EaseOut;
        }

        switch ((RandomBoxType)nType)
        {
            // None hides the back panel that was enabled just above and shows the default box name
            // and description.
            case RandomBoxType.None:
                {
                    RandomBoxBackSprite.enabled = false;
                    RandomBoxLabel.text = "망자의유물함";
                    SelectInfoLabel.text = "다양한 종류의 보물이 들어있습니다.";
                }
                break;
            case RandomBoxType.GoldIncrease:
                {
                    RandomBoxLabel.text = "골드 2배";
                    SelectInfoLabel.text = "획득 골드량이 2배가 됩니다..";
                }
                break;
            case RandomBoxType.ExpIncrease:
                {
                    RandomBoxLabel.text = "경험치 2배";
                    SelectInfoLabel.text = "획득 경험치량이 2배가 됩니다.";
                }
                break;
            // Shield and Fast only refresh their count labels, index 4 and index 0, and leave the
            // box label and description unchanged.
            case RandomBoxType.Shield:
                {
                    ItemCountLabel[4].text = itemDataScript.ShieldQuantity.ToString();
                }
                break;
            case RandomBoxType.Fast:
                {
                    ItemCountLabel[(int)SelectItemList.FastItem].text = itemDataScript.StartRushQuantity.ToString();
                }
                break;
            case RandomBoxType.Revive:
                {
                    RandomBoxLabel.text = "부활";
                    SelectInfoLabel.text = "50%의 체력으로 부활합니다.";
                }
                break;
            case RandomBoxType.BerserkMode:
                {
                    RandomBoxLabel.text = "버서커게이지";
                    SelectInfoLabel.text = "버서커게이지가 50%부터 시작합니다.";
                }
                break;
            case RandomBoxType.CriticalScoreIncrease:
                {
                    RandomBoxLabel.text = "크리티컬점수";
                    SelectInfoLabel.text = "크리티컬로 얻는 점수가 2배가 됩니다.";
                }
                break;
            case RandomBoxType.DamageReduce:
                {
                    RandomBoxLabel.text = "피해감소";
                    SelectInfoLabel.text = "받는 피해량이 50% 감소합니다.";
                }
                break;


        }
    }

    /// <summary>
    /// Returns the UISprite on the active object with this exact name. It throws if no such object
    /// is active, so the popup must be open before SetItemSelectPage runs.
    /// </summary>
    UISprite GetSpriteObjectComponent(string ObjectName)
    {
        GameObject ChildObject = GameObject.Find(ObjectName);
        return ChildObject.GetComponent<UISprite>();
    }

    /// <summary>
    /// Label counterpart of GetSpriteObjectComponent, with the same active-object and exact-name
    /// requirement.
    /// </summary>
    UILabel GetLabelObjectComponent(string ObjectName)
    {
        GameObject ChildObject = GameObject.Find(ObjectName);
        return ChildObject.GetComponent<UILabel>();
    }

    /// <summary>
    /// Drops the cached panel references when the popup closes. It also stops the box animation so
    /// Update no longer drives its sprite.
    /// </summary>
    public void DestroyItemSelectPage()
    {
        SelectInfoLabel = null;
        SelectInfoNameLabel = null;
        SelectPriceLabel = null;
        for (int count = 0; count < ItemCountLabel.Length; count++)
        {
            ItemCountLabel[count] = null;
        }
        for (int count = 0; count < ItemInfoSprite.Length; count++)
        {
            ItemInfoSprite[count] = null;
        }
        SelectInfoNameSprite = null;
        SelectedItemSprite = null;
        SelectPriceSprite = null;
        ItemBuySprite = null;

        bUpdateBox = false;
    }

    /// <summary>
    /// Caches every panel widget by scene name, hooks the popup's slide-in tween, and restores the
    /// saved reward. It must run each time the popup opens and before any click handler, since
    /// those use the fields without null checks.
    /// </summary>
    public void SetItemSelectPage()
    {
        SelectInfoLabel = GetLabelObjectComponent("SelectInfoLabel");
        SelectInfoNameLabel = GetLabelObjectComponent("SelectInfoNameLabel");
        SelectPriceLabel = GetLabelObjectComponent("SelectPriceLabel");
        SelectInfoNameSprite = GetSpriteObjectComponent("SelectInfoNameSprite");
        SelectPriceSprite = GetSpriteObjectComponent("SelectPriceSprite");
        ItemBuySprite = GetSpriteObjectComponent("ItemBuySprite");
        // Children are named by index, ItemCountLabel0 to ItemCountLabel4 and ItemInfoSprite0 to
        // ItemInfoSprite7, matching the array sizes.
        for (int count = 0; count < ItemCountLabel.Length; count++)
        {
            string RootName = "ItemCountLabel" + count.ToString();
            ItemCountLabel[count] = GetLabelObjectComponent(RootName);
        }

        for (int count = 0; count < ItemInfoSprite.Length; count++)
        {
            string RootName = "ItemInfoSprite" + count.ToString();
            ItemInfoSprite[count] = GetSpriteObjectComponent(RootName);
        }
        SelectedItemSprite = GetSpriteObjectComponent("SelectedItemSprite");
        // The highlight starts hidden, so the first SetSelectedItem places it without the pop
        // tween.
        SelectedItemSprite.enabled = false;
        SelectedItemObject = GameObject.Find("SelectedItemObject");

        RandomBoxSprite = GetSpriteObjectComponent("RandomBoxSprite");
        RandomBoxBackSprite = GetSpriteObjectComponent("RandomBoxBackSprite");
        RandomBoxBackSprite.enabled = false;
        RandomBoxLabel = GetLabelObjectComponent("RandomBoxLabel");

        GameObject pPopupObject = GameObject.Find("ItemSelectObject");
        TweenPosition PositionTween = pPopupObject.GetComponent<TweenPosition>();
        // When the popup finishes sliding in, NGUI calls OnFinishPos on this object by name, and
        // that places the highlight on the current selection.
        PositionTween.eventReceiver = transform.gameObject;
        PositionTween.callWhenFinished = "OnFinishPos";

        // A reward carried over in itemDataScript is shown again and counted as used, so the next
        // roll won't give it again in this cycle.
        enRandomBoxItem = (RandomBoxType)itemDataScript.RandomBoxType;
        if (enRandomBoxItem != RandomBoxType.None)
        {
            if (!SameRandomBoxList.Contains(itemDataScript.RandomBoxType))
            {
                SameRandomBoxList.Add(itemDataScript.RandomBoxType);
            }
            SetRandomBoxType(itemDataScript.RandomBoxType);
        }
        SetItemQuantity();

        ItemHeartCountLabel = GetLabelObjectComponent("ItemHeartCountLabel");
        ItemLeftTimeLabel = GetLabelObjectComponent("ItemLeftTimeLabel");

        // The particle object is found while it is still active and then hidden. Later it is shown
        // for Shield and Fast rewards through the cached reference, which matters because Find
        // can't locate inactive objects.
        ItemParticleObject = GameObject.Find("ItemParticleObject");
        ItemParticleObject.SetActive(false);
    }

    /// <summary>
    /// Tween finish callback named in SetItemSelectPage; renaming this method stops the callback.
    /// </summary>
    public void OnFinishPos()
    {
        SetSelectedItem();
    }
    /// <summary>
    /// True while the box animation runs. Set by the random box purchase, cleared at the last frame
    /// or when the page is destroyed.
    /// </summary>
    bool bUpdateBox = false;
    /// <summary>
    /// Smoothed time gathered since the last frame change.
    /// </summary>
    float fUpdateBoxDealySec = 0.0f;
    /// <summary>
    /// Seconds per animation frame, about 33 frames per second, so the 31 frames take roughly one
    /// second when played straight through.
    /// </summary>
    const float THRESHOLD_TEXTURE_TIME = 0.03f;
    /// <summary>
    /// Index of the next RandomBoxTextureList frame to draw. It runs from 0 to 31, with 31 ending
    /// the animation.
    /// </summary>
    int nDrawTexture;

    /// <summary>
    /// Reward effect shown for Shield and Fast results. SetRandomBoxBuy positions it and Update
    /// shows and hides it.
    /// </summary>
    GameObject ItemParticleObject;
    /// <summary>
    /// Seconds left before the particle hides and the count label refreshes. Zero or less means
    /// idle.
    /// </summary>
    float ItemDestroyTime;
}
