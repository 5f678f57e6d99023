/*
 * Shows one modal message popup at a time, chosen by a popup type and a button style, and turns
 * the player's OK, Yes or No answer into an action on other screens. SetMessage adds requests to a
 * queue, and Update opens the oldest one each time the popup is hidden. OpenMessage fills the
 * popup's sprites and labels, partly from values read from GUIManagerScript at the moment it
 * opens. Each click handler switches the buttons off and shrinks the popup. OnReleaseMessagePopup
 * then hides it, which lets Update show the next queued request. SetMessagePopupPage must bind the
 * popup's scene objects before any of this runs, and DestroyMessagePopupPage clears those bindings
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMessagePopup : MonoBehaviour {
    /// <summary>
    /// The type decides two things: what OpenMessage shows besides the text, and what
    /// OnMessageOkClick or OnMessageYesClick does. A type with no case in those switches only shows
    /// its text and closes when clicked.
    /// </summary>
    public enum PopupType
    {
        NONE = 0,
        MOVE_GOLDSHOP,
        MOVE_STARTCOINSHOP,
        MOVE_CASHSHOP,
        MOVE_INVITEFRIEND,
        SENDHEART_SENDMESSAGE,
        INVITEFRIEND_SENDMESSAGE,
        BOASTFRIEND_SENDMESSAGE,
        GIFTCASH,
        CASH_PURCHASE,
        GOLD_PURCHASE,
        STARTCOIN_PURCHASE,
        ITEMSELECT_PURCHASE,
        CHARACCRYSTAL_PURCHASE,
        CHARACUPGRADE_PURCHASE,
        WEAPON_PURCHASE,
        WEAPON_UPGRADE_GOLD,
        WEAPON_UPGRADE_CASH,
        MATERIAL_PURCHASE,
        MATERIAL_CHANGE_TYPE,
		MATERIAL_CHANGE_TYPE1,
		MATERIAL_CHANGE_TYPE2,
		MATERIAL_CHANGE_TYPE3,
        MP_BOX,
        TUTORIAL,
		LOGOUT,
        UNREGISTER,
        UNREGISTER_CANCEL,
        DISCONNECT,
        MESSAGE_BLOCKED,
        CUSTOM_SERVICE,
        GAME_REVIEW,
        DIFGAMEVERSION,
        INSPECT,
        DEFAULT_MESSAGE
    };
    
    /// <summary>
    /// Picks which buttons appear: only OK, or Yes and No together. NONE matches neither case in
    /// OpenMessage or SetItemSelectMessage, so each button object keeps whatever state it had
    /// before.
    /// </summary>
    public enum PopupStyle
    {
        NONE = 0,
        POPUP_YESNO,
        POPUP_OK
    };

    /// <summary>
    /// One queued request. SetMessage fills only the type, style and message text.
    /// </summary>
    private struct stMessageData
    {
        public UIMessagePopup.PopupType    enPopupType;
        public UIMessagePopup.PopupStyle   enPopupStyle;
        public int                         nPurchaseGold;
        public bool                        bGold;
        public int                         nCurrentLevel;
        public string                      strMessage;
    };
    
    /// <summary>
    /// These are looked up once in Start and are used by the click handlers and by OpenMessage.
    /// </summary>
    private MainRoot                MainRootScript = null;
    private ClientUserDataScript    ClientDataScript = null;
    private GameGUIManager          GUIManagerScript = null;
    private UIStartRank             UIStartRankScript = null;
    private UICashBuy               UICashBuyScript = null;
    private UIItemSelect            UIItemSelectScript = null;
    private UICharacShop            UICharacShopScript = null;
    private UIWeaponUpgradePopup    UIWeaponUpgradeScript = null;
    private UIMaterialChangePopup   UIMaterialChangeScript = null;
    
    /// <summary>
    /// Type and style of the popup being shown now, which the click handlers read.
    /// OnReleaseMessagePopup sets both to NONE.
    /// </summary>
    UIMessagePopup.PopupType                  enPopupType = UIMessagePopup.PopupType.MOVE_GOLDSHOP;
    UIMessagePopup.PopupStyle                 enPopupStyle = UIMessagePopup.PopupStyle.POPUP_YESNO;

    /// <summary>
    /// First-in, first-out queue of requests that Update shows one at a time.
    /// </summary>
    List<UIMessagePopup.stMessageData>        MessageValueList = new List<UIMessagePopup.stMessageData>();

    /// <summary>
    /// These scene references are bound by SetMessagePopupPage, not by Start. They stay null until
    /// that method runs.
    /// </summary>
    GameObject               MessagePopupObject = null;
    GameObject               MessagePopNoObject = null;
    GameObject               MessagePopYesObject = null;
    GameObject               MessagePopOkObject = null;
    /// <summary>
    /// Both the sprite and its collider are enabled while the popup is open, and both are disabled
    /// on release and on page setup.
    /// </summary>
    UISprite                 MessagePopCollider = null;
    
    /// <summary>
    /// Price group that OpenMessage shows for purchase and upgrade types. The sprite shows a coin
    /// or a crystal.
    /// </summary>
    GameObject               MessagePopPriceObject = null;
    UILabel                  MessagePopPriceLabel = null;
    UISprite                 MessagePopGoldSprite = null;
    
    /// <summary>
    /// Level group, shown only for the character and weapon upgrade types.
    /// </summary>
    GameObject               MessagePopLevelObject = null;
    UILabel                  MessagePopLevelLabel = null;
    
    UISprite                 MessagePopHeroNameSprite = null;
    UILabel                  MessagePopupLabel = null;
    UISprite                 MessagePopupTextSprite = null;
	UISprite                 MessagePopNoSprite = null;
	UISprite                 MessagePopYesSprite = null;
	UISprite                 MessagePopOkSprite = null;


    /// <summary>
    /// Finds each manager object by name. If one of these names is missing from the scene,
    /// GameObject.Find returns null and the GetComponent call that follows throws.
    /// </summary>
    private void Start()
    {
        // The local has the same name as its type, and C# still resolves GameObject.Find to the
        // static Unity method.
        GameObject      GameObject;
        
        GameObject = GameObject.Find("MainRoot");
        MainRootScript = GameObject.GetComponent<MainRoot>();

        GameObject = GameObject.Find("ClientUserData");
        ClientDataScript = GameObject.GetComponent<ClientUserDataScript>();

        GameObject = GameObject.Find("BWDGUIManager");
        GUIManagerScript = GameObject.GetComponent<GameGUIManager>();

        GameObject = GameObject.Find("StartRankGUI");
        UIStartRankScript = GameObject.GetComponent<UIStartRank>();

        GameObject = GameObject.Find("ItemSelectGUI");
        UIItemSelectScript = GameObject.GetComponent<UIItemSelect>();
        
        GameObject = GameObject.Find("CharacShopGUI");
        UICharacShopScript = GameObject.GetComponent<UICharacShop>();

		GameObject = GameObject.Find("WeaponUpgradeGUI");
		UIWeaponUpgradeScript = GameObject.GetComponent<UIWeaponUpgradePopup>();

		GameObject = GameObject.Find("MaterialChangeGUI");
		UIMaterialChangeScript = GameObject.GetComponent<UIMaterialChangePopup>();

		GameObject = GameObject.Find("CashBuyGUI");
		UICashBuyScript = GameObject.GetComponent<UICashBuy>();
    }

    /// <summary>
    /// Shows at most one queued request per frame, and only while the popup is hidden. In practice
    /// the loop only ever looks at index 0. For example, if A and B are queued while the popup is
    /// hidden, the first frame opens A and leaves [B]. Later frames break while A is visible. After
    /// A is clicked and released, the next frame opens B.
    /// </summary>
    void Update()
    {
        for( int i=0; i<MessageValueList.Count; i++ )
        {
            // OpenMessage activates the popup, so this check keeps a second request from
            // overwriting the one on screen until it is released.
            if( MessagePopupObject.activeSelf == true )   break;

            if( MessagePopupObject.activeSelf == false )
            {
                OpenMessage( MessageValueList[i].enPopupType, MessageValueList[i].enPopupStyle, MessageValueList[i].strMessage );
                // The entry is removed right after it opens, so each request is shown exactly
                // once. The break stops the loop, because removing the item shifts the list.
                MessageValueList.RemoveAt( i );
                break;
            }
        }
    }

    /// <summary>
    /// No plays the cancel sound and only closes the popup. No type-specific action runs.
    /// </summary>
    public void OnMessageNoClick()
    {
        GameObject soundManager = GameObject.Find("GUISound");
        GUISound guiSound = soundManager.GetComponent<GUISound>();
        guiSound.CancelSound();

        // The buttons are switched off before the close tween so that further clicks during the
        // 0.15 s shrink cannot start a second action or tween.
        MessagePopOkObject.collider.enabled = false;
        MessagePopYesObject.collider.enabled = false;
        MessagePopNoObject.collider.enabled = false;

        // Shrinks the popup to zero width and height and keeps z at 1. OpenMessage later grows it
        // back from this scale.
        TweenScale tweenScale = TweenScale.Begin( MessagePopupObject, 0.15f, new Vector3( 0.0f, 0.0f, 1.0f ) );
        tweenScale.method = UITweener.Method.EaseOut;
        tweenScale.eventReceiver = gameObject;
        // The tween sends this method name as a string message to this object when it finishes.
        // Renaming OnReleaseMessagePopup without changing the string would leave the popup visible
        // and active forever, and that would stall the queue.
        tweenScale.callWhenFinished = "OnReleaseMessagePopup";
    }


    /// <summary>
    /// Swaps to the pressed button sprite. OnMessageNoRelease swaps it back.
    /// </summary>
    public void OnMessageNoPress()
    {
        if( MessagePopNoSprite != null )
        {
            MessagePopNoSprite.spriteName = "yesno_b_on";
            // Resizes the widget to the new sprite's native pixel size, so the two sprite states
            // can differ in size.
            MessagePopNoSprite.MakePixelPerfect();
        }
    }

    public void OnMessageNoRelease()
    {
        if( MessagePopNoSprite != null )
        {
            MessagePopNoSprite.spriteName = "yesno_b";
            MessagePopNoSprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// OK runs only the few type-specific actions below, then closes like the other buttons. Any
    /// other type only closes.
    /// </summary>
    public void OnMessageOkClick()
    {
        GameObject soundManager = GameObject.Find("GUISound");
        GUISound guiSound = soundManager.GetComponent<GUISound>();
        guiSound.PlayMainSceneGUIClickSound();

        switch(enPopupType)
        {
            case UIMessagePopup.PopupType.MP_BOX:
                // The GUI manager both opens and destroys the MP popup: Yes opens it through
                // OpenMpPopup and OK closes it here.
                GUIManagerScript.OnDestroyMpPopup();
                break;
            case UIMessagePopup.PopupType.DISCONNECT:
                // DISCONNECT and INSPECT both end the application when OK is pressed.
                Application.Quit();
                break;
            case UIMessagePopup.PopupType.DIFGAMEVERSION:
                // For DIFGAMEVERSION, OK opens an external link through Application.OpenURL. The
                // popup still runs its close tween afterwards.
                Application.OpenURL("market://details?id=com.example.game");
                break;
            case UIMessagePopup.PopupType.INSPECT:
                Application.Quit();
                break;
        }
        
        // The same close sequence as OnMessageNoClick, and it must stay in step with that method.
        MessagePopOkObject.collider.enabled = false;
        MessagePopYesObject.collider.enabled = false;
        MessagePopNoObject.collider.enabled = false;

        TweenScale tweenScale = TweenScale.Begin( MessagePopupObject, 0.15f, new Vector3( 0.0f, 0.0f, 1.0f ) );
        tweenScale.method = UITweener.Method.EaseOut;
        tweenScale.eventReceiver = gameObject;
        tweenScale.callWhenFinished = "OnReleaseMessagePopup";
    }

    public void OnMessageOkPress()
    {
        if( MessagePopOkSprite != null )
        {
            MessagePopOkSprite.spriteName = "yesno_b_on";
            MessagePopOkSprite.MakePixelPerfect();
        }
    }

    public void OnMessageOkRelease()
    {
        if( MessagePopOkSprite != null )
        {
            MessagePopOkSprite.spriteName = "yesno_b";
            MessagePopOkSprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Yes dispatches on the type stored by OpenMessage or SetItemSelectMessage, then always closes
    /// the popup. Only some cases play the click sound.
    /// </summary>
    public void OnMessageYesClick()
    {
        switch( enPopupType )
        {
            case PopupType.MOVE_GOLDSHOP:
            {
                GameObject soundManager = GameObject.Find("GUISound");
                GUISound guiSound = soundManager.GetComponent<GUISound>();
                guiSound.PlayMainSceneGUIRockClickSound();

                // Only the gold shop case sets the shop type on UICashBuyScript directly before
                // asking the GUI manager to open the popup with that same type.
                UICashBuyScript.enShopType = UICashBuy.ShopType.GoldShop;
                GUIManagerScript.OpenCashBuyPopup( UICashBuy.ShopType.GoldShop );
                break;
            }
            case PopupType.MOVE_STARTCOINSHOP:
            {
                GameObject soundManager = GameObject.Find("GUISound");
                GUISound guiSound = soundManager.GetComponent<GUISound>();
                guiSound.PlayMainSceneGUIRockClickSound();

                GUIManagerScript.OpenCashBuyPopup( UICashBuy.ShopType.HeartShop );
                break;
            }
            case PopupType.MOVE_CASHSHOP:
            {
                GameObject soundManager = GameObject.Find("GUISound");
                GUISound guiSound = soundManager.GetComponent<GUISound>();
                guiSound.PlayMainSceneGUIRockClickSound();

                GUIManagerScript.OpenCashBuyPopup( UICashBuy.ShopType.CashShop );
                break;
            }
            case PopupType.CHARACCRYSTAL_PURCHASE:
            {
                GameObject soundManager = GameObject.Find("GUISound");
                GUISound guiSound = soundManager.GetComponent<GUISound>();
                guiSound.PlayMainSceneGUIRockClickSound();
                // Purchases, upgrades, friend messages and account actions are passed to
                // GUIManagerScript.OpenConnectUI as a ConnectFlag. The work itself happens on that
                // screen.
                GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.PurchaseChar);
                break;
            }
            case PopupType.CHARACUPGRADE_PURCHASE:
            {
                GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.PurchaseUpgrade);
                break;
            }
            case PopupType.WEAPON_PURCHASE:
            {
                GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.PurchaseWeapon);
            
                break;
            }
            case PopupType.GOLD_PURCHASE:
            {
                GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.PurchaseGold);
                break;
            }
            case PopupType.STARTCOIN_PURCHASE:
            {
                GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.PurchaseHeart);
                break;
            }
            case PopupType.CASH_PURCHASE:
            {
                // CASH_PURCHASE has a case here but does nothing except close the popup.
                break;
            }
            case PopupType.ITEMSELECT_PURCHASE:
            {
                // Item selection and material purchase call their own screens directly instead of
                // going through OpenConnectUI.
                UIItemSelectScript.PurchaseBuyItem();
                break;
            }
            case PopupType.WEAPON_UPGRADE_GOLD:
            {
                // The gold and cash weapon upgrade types send the same flag. They differ only in
                // which type OpenMessage was given.
                GUIManagerScript.OpenConnectUI( UIConnect.ConnectFlag.PurchaseWeaponUpgrade );
                break;
            }
            case PopupType.WEAPON_UPGRADE_CASH:
            {
                GUIManagerScript.OpenConnectUI( UIConnect.ConnectFlag.PurchaseWeaponUpgrade );
                break;
            }
            case PopupType.MATERIAL_PURCHASE:
            {
                UIWeaponUpgradeScript.PurchaseMaterial();
                break;
            }
            case PopupType.MATERIAL_CHANGE_TYPE:
            {
                GUIManagerScript.OpenConnectUI( UIConnect.ConnectFlag.ChangeMaterial );
                break;
            }
            // MATERIAL_CHANGE_TYPE2 and TYPE3 only close the popup. MATERIAL_CHANGE_TYPE1 has no
            // case here at all.
            case PopupType.MATERIAL_CHANGE_TYPE2:
            {
                break;
            }
            case PopupType.MATERIAL_CHANGE_TYPE3:
            {
                break;
            }
            case PopupType.SENDHEART_SENDMESSAGE:
            {
                GameObject soundManager = GameObject.Find("GUISound");
                GUISound guiSound = soundManager.GetComponent<GUISound>();
                guiSound.PlayMainSceneGUIRockClickSound();
                GUIManagerScript.OpenConnectUI( UIConnect.ConnectFlag.SendHeartFriend );
                break;
            }
            case PopupType.INVITEFRIEND_SENDMESSAGE:
            {
                GameObject soundManager = GameObject.Find("GUISound");
                GUISound guiSound = soundManager.GetComponent<GUISound>();
                guiSound.PlayMainSceneGUIRockClickSound();
                GUIManagerScript.OpenConnectUI( UIConnect.ConnectFlag.InviteFriend );
                break;
            }
            case PopupType.BOASTFRIEND_SENDMESSAGE:
            {
                GameObject soundManager = GameObject.Find("GUISound");
                GUISound guiSound = soundManager.GetComponent<GUISound>();
                guiSound.PlayMainSceneGUIRockClickSound();
                GUIManagerScript.OpenConnectUI( UIConnect.ConnectFlag.BoastFriend );
                break;
            }
            case PopupType.GIFTCASH:
            {
                GameObject soundManager = GameObject.Find("GUISound");
                GUISound guiSound = soundManager.GetComponent<GUISound>();
                guiSound.PlayMainSceneGUIRockClickSound();
                UICashBuyScript.PurchaseCashItem();
                break;
            }
            case PopupType.MP_BOX:
            {
                GUIManagerScript.OpenMpPopup();
                break;
            }
            case PopupType.TUTORIAL:
            {
                MainRootScript.SetTutorialGame();
                break;
            }
            case PopupType.LOGOUT:
            {
		        GameObject soundManager = GameObject.Find("GUISound");
		        GUISound guiSound = soundManager.GetComponent<GUISound>();
		        guiSound.PlayMainSceneGUIRockClickSound();

                // The GUI manager is released before SetLogout, and in that order.
                GUIManagerScript.Release();

                MainRootScript.SetLogout();    
                break;
            }
            case PopupType.UNREGISTER:
            {
                GameObject soundManager = GameObject.Find("GUISound");
                GUISound guiSound = soundManager.GetComponent<GUISound>();
                guiSound.PlayMainSceneGUIRockClickSound();
                GUIManagerScript.OpenConnectUI( UIConnect.ConnectFlag.Unregister );
                break;
            }
            case PopupType.UNREGISTER_CANCEL:
            {
                GameObject soundManager = GameObject.Find("GUISound");
                GUISound guiSound = soundManager.GetComponent<GUISound>();
                guiSound.PlayMainSceneGUIRockClickSound();

                GUIManagerScript.OpenConnectUI( UIConnect.ConnectFlag.UnregisterCancel );

                break;
            }
            case PopupType.MESSAGE_BLOCKED:
            {
                GameObject soundManager = GameObject.Find("GUISound");
                GUISound guiSound = soundManager.GetComponent<GUISound>();
                guiSound.PlayMainSceneGUIRockClickSound();
                GUIManagerScript.OpenConnectUI( UIConnect.ConnectFlag.MessageBlocked );
                break;
            }
            case PopupType.CUSTOM_SERVICE:
            {
                // CUSTOM_SERVICE opens an external link and plays no sound.
                Application.OpenURL("http://support.example/blog");
                break;
            }
            case PopupType.GAME_REVIEW:
            {
                GUIManagerScript.OpenConnectUI( UIConnect.ConnectFlag.GameReview );
                break;
            }
        }

        // The close sequence runs after the action, so actions that open other screens do so while
        // the popup is still shrinking.
        MessagePopOkObject.collider.enabled = false;
        MessagePopYesObject.collider.enabled = false;
        MessagePopNoObject.collider.enabled = false;

        TweenScale tweenScale = TweenScale.Begin( MessagePopupObject, 0.15f, new Vector3( 0.0f, 0.0f, 1.0f ) );
        tweenScale.method = UITweener.Method.EaseOut;
        tweenScale.eventReceiver = gameObject;
        tweenScale.callWhenFinished = "OnReleaseMessagePopup";
    }

    public void OnMessageYesPress()
    {
        if( MessagePopYesSprite != null )
        {
            MessagePopYesSprite.spriteName = "yesno_b_on";
            MessagePopYesSprite.MakePixelPerfect();
        }
    }

    public void OnMessageYesRelease()
    {
        if( MessagePopYesSprite != null )
        {
            MessagePopYesSprite.spriteName = "yesno_b";
            MessagePopYesSprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// This is the tween's finish callback. It hides the popup and clears its state, which lets the
    /// next Update open a queued request.
    /// </summary>
    public void OnReleaseMessagePopup()
    {
        MessagePopCollider.enabled = false;
        MessagePopCollider.collider.enabled = false;

        // With the type set to NONE, a late OK or Yes click would match no action case.
        enPopupType = UIMessagePopup.PopupType.NONE;
        enPopupStyle = UIMessagePopup.PopupStyle.NONE;

        MessagePopupObject.SetActive( false );
    }
    
    /// <summary>
    /// Changes the buttons and text of the popup in place, and only for ITEMSELECT_PURCHASE; any
    /// other type returns with no change. It does not activate the popup, enable
    /// MessagePopCollider, change the title sprite or start a tween, so its text is only visible if
    /// the popup is already shown.
    /// </summary>
    public void SetItemSelectMessage( UIMessagePopup.PopupType ePopupType, UIMessagePopup.PopupStyle ePopupStyle, string strMessage )
    {
        if( ePopupType != UIMessagePopup.PopupType.ITEMSELECT_PURCHASE )    return;

        enPopupType = ePopupType;
        enPopupStyle = ePopupStyle;
        
        // The same button switch as in OpenMessage. POPUP_OK shows OK alone, and POPUP_YESNO shows
        // Yes and No.
        switch( enPopupStyle )
        {
            case UIMessagePopup.PopupStyle.POPUP_OK:
            {
                MessagePopOkObject.collider.enabled = true;
                MessagePopOkObject.SetActive( true );
                
                MessagePopYesObject.collider.enabled = false;
                MessagePopYesObject.SetActive( false );
                MessagePopNoObject.collider.enabled = false;
                MessagePopNoObject.SetActive( false );
                
                break;
            }
            case UIMessagePopup.PopupStyle.POPUP_YESNO:
            {
                MessagePopOkObject.collider.enabled = false;
                MessagePopOkObject.SetActive( false );
                
                MessagePopYesObject.collider.enabled = true;
                MessagePopYesObject.SetActive( true );
                MessagePopNoObject.collider.enabled = true;
                MessagePopNoObject.SetActive( true );
                
                break;
            }
        }
        
        MessagePopupLabel.text = strMessage;
    }

    /// <summary>
    /// Only adds the request to the queue. Nothing appears until a later Update finds the popup
    /// hidden and calls OpenMessage.
    /// </summary>
    public void SetMessage( UIMessagePopup.PopupType ePopupType, UIMessagePopup.PopupStyle ePopupStyle, string strMessage )
    {
        UIMessagePopup.stMessageData MessageValue;

        MessageValue = new UIMessagePopup.stMessageData();

        MessageValue.enPopupType = ePopupType;
        MessageValue.enPopupStyle = ePopupStyle;
        MessageValue.strMessage = strMessage;
     
        MessageValueList.Add( MessageValue );
    }

    /// <summary>
    /// Shows a request at once, without using the queue. If a popup is already open, this replaces
    /// its type, style and text, so that popup's action is lost. Update avoids this by calling it
    /// only while the popup is hidden.
    /// </summary>
    public void OpenMessage( UIMessagePopup.PopupType ePopupType, UIMessagePopup.PopupStyle ePopupStyle, string strMessage )
    {
        if( MessagePopupObject.activeSelf == false )
        {
            MessagePopupObject.SetActive( true );
        }
        
        // The blocker sprite and its collider stay enabled until OnReleaseMessagePopup.
        MessagePopCollider.enabled = true;
        MessagePopCollider.collider.enabled = true;

        // Stored here so the click handlers can dispatch on them later.
        enPopupType = ePopupType;
        enPopupStyle = ePopupStyle;
        
        switch(enPopupStyle)
        {
            case UIMessagePopup.PopupStyle.POPUP_OK:
            {
                MessagePopOkObject.collider.enabled = true;
                MessagePopOkObject.SetActive( true );
                
                MessagePopYesObject.collider.enabled = false;
                MessagePopYesObject.SetActive( false );
                MessagePopNoObject.collider.enabled = false;
                MessagePopNoObject.SetActive( false );
                
                break;
            }
            case UIMessagePopup.PopupStyle.POPUP_YESNO:
            {
                MessagePopOkObject.collider.enabled = false;
                MessagePopOkObject.SetActive( false );
                
                MessagePopYesObject.collider.enabled = true;
                MessagePopYesObject.SetActive( true );
                MessagePopNoObject.collider.enabled = true;
                MessagePopNoObject.SetActive( true );
                
                break;
            }
        }

        // Resets everything first: the notify title sprite, and the hero name, price and level
        // groups hidden. This way nothing from the previous popup's type carries over, and the
        // type switch below only turns on what it needs.
        MessagePopupTextSprite.spriteName = "popup_text_notify";
        MessagePopupTextSprite.MakePixelPerfect();

        MessagePopHeroNameSprite.enabled = false;

        MessagePopPriceObject.SetActive( false );
        MessagePopLevelObject.SetActive( false );
        
        MessagePopupLabel.text = strMessage;

        // Grows the popup to full size over 0.15 s. It starts from the (0,0,1) scale the close
        // tween left behind.
        TweenScale tweenScale = TweenScale.Begin( MessagePopupObject, 0.15f, new Vector3( 1.0f, 1.0f, 1.0f ) );
        tweenScale.method = UITweener.Method.EaseOut;

        // Extra content by type. The price, level and hero name come from GUIManagerScript fields
        // read now, not when SetMessage queued the request. The caller must therefore set them on
        // the GUI manager before the popup opens.
        switch( enPopupType )
        {
            case PopupType.MOVE_GOLDSHOP:
            {
                MessagePopupTextSprite.spriteName = "popup_text_notify";
                MessagePopupTextSprite.MakePixelPerfect();
                
                break;
            }
            case PopupType.MOVE_STARTCOINSHOP:
            {
                MessagePopupTextSprite.spriteName = "popup_text_notify";
                MessagePopupTextSprite.MakePixelPerfect();
                
                break;
            }
            case PopupType.MOVE_CASHSHOP:
            {
                MessagePopupTextSprite.spriteName = "popup_text_notify";
                MessagePopupTextSprite.MakePixelPerfect();
                
                break;
            }
            case PopupType.CHARACCRYSTAL_PURCHASE:
            {
                MessagePopPriceObject.SetActive( true );

                MessagePopupTextSprite.spriteName = "popup_text_herobuy";
                MessagePopupTextSprite.MakePixelPerfect();
                
                MessagePopHeroNameSprite.enabled = true;
                // The hero name is drawn as a sprite, whose name is taken from
                // GUIManagerScript.messageName.
                MessagePopHeroNameSprite.spriteName = GUIManagerScript.messageName;
                
                // When messageGold is true, the price shows the coin sprite; when false, it shows
                // the crystal sprite. Each currency has its own label color.
                if( GUIManagerScript.messageGold == true )
                {
                    MessagePopGoldSprite.spriteName = "coin";
                    MessagePopPriceLabel.color = new Color( 0.84f, 0.7f, 0.25f );
                }
                else
                {
                    MessagePopGoldSprite.spriteName = "crystal";
                    MessagePopPriceLabel.color = new Color( 0.0f, 0.67f, 0.85f );
                }
                
                // The price is shown as a plain integer with ToString, with no grouping or
                // currency text.
                MessagePopPriceLabel.text = GUIManagerScript.messagePrice.ToString();
                
                break;
            }
            // Upgrade types also show the level group. Its label shows
            // GUIManagerScript.messageLevel as a number.
            case PopupType.CHARACUPGRADE_PURCHASE:
            {
                MessagePopPriceObject.SetActive( true );
                MessagePopLevelObject.SetActive( true );
                
                MessagePopLevelLabel.text = GUIManagerScript.messageLevel.ToString();
                
                MessagePopupTextSprite.spriteName = "popup_text_heroup";
                MessagePopupTextSprite.MakePixelPerfect();
                
                if( GUIManagerScript.messageGold == true )
                {
                    MessagePopGoldSprite.spriteName = "coin";
                    MessagePopPriceLabel.color = new Color( 0.84f, 0.7f, 0.25f );
                }
                else
                {
                    MessagePopGoldSprite.spriteName = "crystal";
                    MessagePopPriceLabel.color = new Color( 0.0f, 0.67f, 0.85f );
                }
                
                MessagePopPriceLabel.text = GUIManagerScript.messagePrice.ToString();
                
                break;
            }
            case PopupType.WEAPON_PURCHASE:
            {
                MessagePopPriceObject.SetActive( true );
                
                MessagePopupTextSprite.spriteName = "popup_text_weapon";
                MessagePopupTextSprite.MakePixelPerfect();
                
                if( GUIManagerScript.messageGold == true )
                {
                    MessagePopGoldSprite.spriteName = "coin";
                    MessagePopPriceLabel.color = new Color( 0.84f, 0.7f, 0.25f );
                }
                else
                {
                    MessagePopGoldSprite.spriteName = "crystal";
                    MessagePopPriceLabel.color = new Color( 0.0f, 0.67f, 0.85f );
                }
                
                MessagePopPriceLabel.text = GUIManagerScript.messagePrice.ToString();
                
                break;
            }
            // These types have no extra content, so the resets above leave them with the notify
            // title and the message text only.
            case PopupType.GIFTCASH:
            {
                break;
            }
            case PopupType.CASH_PURCHASE:
            {
                break;
            }
            case PopupType.GOLD_PURCHASE:
            {
                break;
            }
            case PopupType.STARTCOIN_PURCHASE:
            {
                break;
            }
            case PopupType.ITEMSELECT_PURCHASE:
            {
                break;
            }
            case PopupType.WEAPON_UPGRADE_GOLD:
            {
                MessagePopPriceObject.SetActive( true );
                MessagePopLevelObject.SetActive( true );
                
                MessagePopLevelLabel.text = GUIManagerScript.messageLevel.ToString();
                
                MessagePopupTextSprite.spriteName = "popup_text_weaponup";
                MessagePopupTextSprite.MakePixelPerfect();
                
                if( GUIManagerScript.messageGold == true )
                {
                    MessagePopGoldSprite.spriteName = "coin";
                    MessagePopPriceLabel.color = new Color( 0.84f, 0.7f, 0.25f );
                }
                else
                {
                    MessagePopGoldSprite.spriteName = "crystal";
                    MessagePopPriceLabel.color = new Color( 0.0f, 0.67f, 0.85f );
                }
                
                MessagePopPriceLabel.text = GUIManagerScript.messagePrice.ToString();
                
                break;
            }
            // Both weapon upgrade types share the same title and layout. The currency icon still
            // follows messageGold, not the type's name.
            case PopupType.WEAPON_UPGRADE_CASH:
            {
                MessagePopPriceObject.SetActive( true );
                MessagePopLevelObject.SetActive( true );
                
                MessagePopLevelLabel.text = GUIManagerScript.messageLevel.ToString();
                
                MessagePopupTextSprite.spriteName = "popup_text_weaponup";
                MessagePopupTextSprite.MakePixelPerfect();
                
                if( GUIManagerScript.messageGold == true )
                {
                    MessagePopGoldSprite.spriteName = "coin";
                    MessagePopPriceLabel.color = new Color( 0.84f, 0.7f, 0.25f );
                }
                else
                {
                    MessagePopGoldSprite.spriteName = "crystal";
                    MessagePopPriceLabel.color = new Color( 0.0f, 0.67f, 0.85f );
                }
                
                MessagePopPriceLabel.text = GUIManagerScript.messagePrice.ToString();
                
                break;
            }
            case PopupType.MATERIAL_PURCHASE:
            {
                break;
            }
            // The material change type shows a price but keeps the notify title.
            case PopupType.MATERIAL_CHANGE_TYPE:
            {
                MessagePopPriceObject.SetActive( true );

                MessagePopupTextSprite.spriteName = "popup_text_notify";
                MessagePopupTextSprite.MakePixelPerfect();
                
                if( GUIManagerScript.messageGold == true )
                {
                    MessagePopGoldSprite.spriteName = "coin";
                    MessagePopPriceLabel.color = new Color( 0.84f, 0.7f, 0.25f );
                }
                else
                {
                    MessagePopGoldSprite.spriteName = "crystal";
                    MessagePopPriceLabel.color = new Color( 0.0f, 0.67f, 0.85f );
                }
                
                MessagePopPriceLabel.text = GUIManagerScript.messagePrice.ToString();
                
                break;
            }
            case PopupType.MATERIAL_CHANGE_TYPE2:
            {
                break;
            }
            case PopupType.MATERIAL_CHANGE_TYPE3:
            {
                break;
            }
            case PopupType.SENDHEART_SENDMESSAGE:
            {
                break;
            }
            case PopupType.INVITEFRIEND_SENDMESSAGE:
            {
                break;
            }
            case PopupType.TUTORIAL:
            {
                break;
            }
        }
    }

    /// <summary>
    /// Returns null when no active object has this name, so callers get a null sprite instead of an
    /// exception.
    /// </summary>
    private UISprite GetSpriteObjectComponent( string ObjectName )
    {
        UISprite	NowSprite;
        GameObject	NowGameObject;

        NowGameObject = GameObject.Find( ObjectName );

        // This check guards only the lookup. Callers that use the result right away, such as for
        // MessagePopCollider, still need the object to exist.
        if( NowGameObject == null )	return null;
        
        NowSprite = NowGameObject.GetComponent<UISprite>();
        
        return NowSprite;
    }

    /// <summary>
    /// There is no null check here. If the named object is not found, GetComponent on the null
    /// result throws, so each label name must exist and be active when SetMessagePopupPage runs.
    /// </summary>
    private UILabel GetLabelObjectComponent( string ObjectName )
    {
        UILabel	NowLabel;
        GameObject	NowGameObject;

        NowGameObject = GameObject.Find( ObjectName );
        NowLabel = NowGameObject.GetComponent<UILabel>();
        
        return NowLabel;
    }

    /// <summary>
    /// Clears the scene references bound by SetMessagePopupPage. After this, SetMessagePopupPage
    /// must run again before OpenMessage, a click handler or Update with a non-empty queue touches
    /// the popup.
    /// </summary>
    public void DestroyMessagePopupPage()
    {
        MessagePopupObject = null;
        MessagePopNoObject = null;
        MessagePopYesObject = null;
        MessagePopOkObject = null;
        MessagePopCollider = null;

        MessagePopupLabel = null;

        MessagePopPriceObject = null;
        MessagePopPriceLabel = null;
        MessagePopGoldSprite = null;

        MessagePopHeroNameSprite = null;
        
        MessagePopNoSprite = null;
        MessagePopYesSprite = null;
        MessagePopOkSprite = null;
    }

    /// <summary>
    /// Binds every popup part by name and leaves the popup hidden. GameObject.Find only finds
    /// active objects, so all these parts must be active when this runs. Running it again after the
    /// popup is hidden would find none of them.
    /// </summary>
    public void SetMessagePopupPage()
    {
        MessagePopupObject = GameObject.Find( "MessagePopupObject" );
        MessagePopNoObject = GameObject.Find( "MessagePopNoObject" );
        MessagePopYesObject = GameObject.Find( "MessagePopYesObject" );
        MessagePopOkObject = GameObject.Find( "MessagePopOkObject" );
        MessagePopCollider = GetSpriteObjectComponent( "MessagePopCollider" );
        
        MessagePopPriceObject = GameObject.Find( "MessagePopPriceObject" );
        MessagePopPriceLabel = GetLabelObjectComponent( "MessagePopPriceLabel" );
        MessagePopGoldSprite = GetSpriteObjectComponent( "MessagePopGoldSprite" );
        
        MessagePopLevelObject = GameObject.Find( "MessagePopLevelObject" );
        MessagePopLevelLabel = GetLabelObjectComponent( "MessagePopLevelLabel" ); 
        
        MessagePopHeroNameSprite = GetSpriteObjectComponent( "MessagePopHeroNameSprite" );
        
        MessagePopupLabel = GetLabelObjectComponent( "MessagePopupLabel" );
        // Clears the message text before anything is queued.
        MessagePopupLabel.text = string.Empty;
        
        MessagePopupTextSprite = GetSpriteObjectComponent( "MessagePopupTextSprite" );
        
        MessagePopNoSprite = GetSpriteObjectComponent( "MessagePopNoSprite" );
        MessagePopYesSprite = GetSpriteObjectComponent( "MessagePopYesSprite" );
        MessagePopOkSprite = GetSpriteObjectComponent( "MessagePopOkSprite" );
        
        // The popup starts hidden with its blocker off. Update can then open the first queued
        // request on the next frame it runs.
        MessagePopCollider.enabled = false;
        MessagePopCollider.collider.enabled = false;
        MessagePopupObject.SetActive( false );
    }
}
