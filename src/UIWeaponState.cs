/*
 * Controls one weapon slot in the character shop. SetWeaponData has to be called before Start,
 * because Start uses nWeaponID (default 0) and nSelectedHero (default -1) to look up the weapon
 * and draw its icon, name, rank and either the selected marker or a price. Each frame, Update
 * moves the selection highlight to follow UICharacShop.SelectedWeaponID and hides the purchase
 * panels while WeaponStateValue is 1. OnWeaponClick makes this slot the shop's selected weapon,
 * which every slot's Update then reflects. SetWeaponState refreshes the back highlight for the
 * hero's current weapon.
 */
using UnityEngine;

public class UIWeaponState : MonoBehaviour {

	
	private UICharacShop						UICharacShopScript	= null;
	private GameGUIManager						GUIManagerScript		= null;
	
	private WeaponItemDataScript				WeaponDataScript	= null;
	private ClientUserDataScript				ClientDataScript	= null;
	private CharacterCollectData				WeaponData			= null;
	private UIStartMenu							UIStartMenuScript	= null;
	
	/// <summary>
	/// Stays -1 until SetWeaponData runs. It is passed to ClientUserDataScript.GetSelectedWeapon.
	/// </summary>
	private int 								nSelectedHero		= -1;
	private int 								nWeaponID			= 0;
	
	private GameObject							CashPurchaseObject	= null;
	private GameObject							GoldPurchaseObject	= null;
	
	private UILabel								WeaponCashLabel		= null;
	private UILabel								WeaponGoldLabel		= null;
	
	private UISprite							CashBackSprite		= null;
	private UISprite							WeaponItemSprite	= null;
	private UISprite							WeaponNameSprite	= null;
	private UISprite							WeaponRankSprite	= null;
	private UISprite							SelectedWeaponSprite= null;
	private UISprite							SelectedBackSprite	= null;
	
	void Start() {

		GameObject WeaponDataObject			= GameObject.Find("HeroWeaponDataSettings");
		WeaponDataScript					= WeaponDataObject.GetComponent<WeaponItemDataScript>();
		
		GameObject ClientDataObject			= GameObject.Find("ClientUserData");
		ClientDataScript					= ClientDataObject.GetComponent<ClientUserDataScript>();
		
		GameObject CharacShopObject			= GameObject.Find("CharacShopGUI");
		UICharacShopScript					= CharacShopObject.GetComponent<UICharacShop>();
		
		GameObject GUIManagerObject			= GameObject.Find("BWDGUIManager");
		GUIManagerScript					= GUIManagerObject.GetComponent<GameGUIManager>();
	
		GameObject StartMenuObject			= GameObject.Find("StartMenuGUI");
		UIStartMenuScript					= StartMenuObject.GetComponent<UIStartMenu>();
		
		// Only direct children are checked for the two purchase panels. Each panel's price label
		// is then searched within that panel.
		for ( int i = 0; i < transform.childCount; ++i )
		{
			Transform ChildTransform	= transform.GetChild(i);
			
			if ( ChildTransform.gameObject.name == "CashPurchaseObject" )
			{
				CashPurchaseObject			= ChildTransform.gameObject;

				UILabel[] LabelComponents	= CashPurchaseObject.GetComponentsInChildren<UILabel>();
				for ( int j = 0; j < LabelComponents.Length; ++j )
				{
					if ( LabelComponents[j].name == "WeaponCashLabel" )
						WeaponCashLabel		= LabelComponents[j];
				}
			
			}
			else if ( ChildTransform.gameObject.name == "GoldPurchaseObject" )
			{
				GoldPurchaseObject			= ChildTransform.gameObject;
				
				UILabel[] LabelComponents	= GoldPurchaseObject.GetComponentsInChildren<UILabel>();
				for ( int j = 0; j < LabelComponents.Length; ++j )
				{
					if ( LabelComponents[j].name == "WeaponGoldLabel" )
						WeaponGoldLabel	= LabelComponents[j];
				}
			}
		}
		
		UISprite[] SpriteComponents				= gameObject.GetComponentsInChildren<UISprite>();
		for ( int i = 0; i < SpriteComponents.Length; ++i )
		{
			if ( SpriteComponents[i].name == "CashBackSprite" )
				CashBackSprite					= SpriteComponents[i];
			else if ( SpriteComponents[i].name == "WeaponItemSprite" )
				WeaponItemSprite				= SpriteComponents[i];
			else if ( SpriteComponents[i].name == "SelectedWeaponSprite" )
				SelectedWeaponSprite			= SpriteComponents[i];
			else if ( SpriteComponents[i].name == "SelectedBackSprite" )
				SelectedBackSprite				= SpriteComponents[i];
			else if ( SpriteComponents[i].name == "WeaponNameSprite" )
				WeaponNameSprite				= SpriteComponents[i];
			else if ( SpriteComponents[i].name == "WeaponRankSprite" )
				WeaponRankSprite				= SpriteComponents[i];
		}
		
		// The dictionary indexer throws when nWeaponID has no entry, so the id must be set before
		// this runs.
		WeaponData							= WeaponDataScript.DicWeaponDataList[ nWeaponID ];
		WeaponItemSprite.spriteName			= WeaponData.TextureName;
		WeaponItemSprite.MakePixelPerfect();

		
		WeaponNameSprite.spriteName			= WeaponData.WeaponNameTexture;
		WeaponNameSprite.MakePixelPerfect();
		WeaponRankSprite.spriteName			= WeaponData.WeaponRankTexture;
		WeaponRankSprite.MakePixelPerfect();

		SelectedWeaponSprite.enabled		= false;
		SelectedBackSprite.enabled			= false;

		int nHaveWeaponID	= ClientDataScript.GetSelectedWeapon( nSelectedHero );
		// State 1 hides both purchase panels and shows the back highlight when this is the hero's
		// selected weapon. Any other state hides the gold panel and puts the price on the cash
		// panel only.
		if ( WeaponData.WeaponStateValue == 1 )
		{
			GoldPurchaseObject.SetActive( false );
			CashPurchaseObject.SetActive( false );
			
			if ( nHaveWeaponID == nWeaponID )
			{
				SelectedBackSprite.enabled	= true;
			}
		}
		else
		{
			GoldPurchaseObject.SetActive( false );
			int nPrice		= 0;
			// Cash takes precedence: if both prices are positive, the crystal and the cash price
			// are shown. If neither is positive, the price shows 0 and the sprite keeps its
			// authored name.
			if ( WeaponData.ProductionNeedCash > 0  )
			{
				nPrice					= WeaponData.ProductionNeedCash;
				CashBackSprite.spriteName	= "crystal";
			}
			else if ( WeaponData.ProductionNeedGold > 0  )
			{
				nPrice					= WeaponData.ProductionNeedGold;
				CashBackSprite.spriteName	= "coin";
			}
			
			CashBackSprite.MakePixelPerfect();
			// MakePixelPerfect resets the sprite to its native size, so it is shrunk to 80%
			// afterwards. The two-argument Vector3 sets z to 0.
			CashBackSprite.transform.localScale	= new Vector3( 0.8f, 0.8f );
			WeaponCashLabel.text				= nPrice.ToString();
		}

		if ( UICharacShopScript.SelectedWeaponID == nWeaponID )
		{
			SelectedWeaponSprite.enabled	= true;
		} 
 	}
	
	void Update() 
	{
		// Enabled is changed only when it differs from the wanted state, so each frame toggles it
		// at most once.
		if ( UICharacShopScript.SelectedWeaponID != nWeaponID )
		{
			if ( SelectedWeaponSprite.enabled )
			{
				SelectedWeaponSprite.enabled	= false;
			}
		}
		else
		{
			if ( !SelectedWeaponSprite.enabled )
			{
				SelectedWeaponSprite.enabled	= true;
			}
		}
		
		// Panel handling is skipped until Start has loaded WeaponData.
		if ( WeaponData == null )
			return;

		if ( WeaponData.WeaponStateValue == 1 )
		{
			if ( GoldPurchaseObject.activeSelf )
			{
				GoldPurchaseObject.SetActive( false );
			}
			
			if ( CashPurchaseObject.activeSelf )
			{
				CashPurchaseObject.SetActive( false );
			}
			
			ClientDataScript.GetSelectedWeapon( nSelectedHero );
		}
	}
	
	/// <summary>
	/// Updates the back highlight only for state-1 weapons. Slots in any other state are left
	/// unchanged.
	/// </summary>
	public void SetWeaponState()
	{
		int nHaveWeaponID	= ClientDataScript.GetSelectedWeapon( nSelectedHero );	
		if ( WeaponData.WeaponStateValue == 1 )
		{
			if ( nHaveWeaponID == nWeaponID )
			{
				SelectedBackSprite.enabled	= true;
			}
			else
			{
				SelectedBackSprite.enabled	= false;
			}
		}
	}
	
	/// <summary>
	/// Only stores the values. A call after Start does not redraw the icon or the price.
	/// </summary>
	public void SetWeaponData( int SelectedHero, int WeaponID )
	{
		nSelectedHero	= SelectedHero;
		nWeaponID		= WeaponID;
	}
	
	public void OnWeaponClick()
	{
		
		GameObject GUISoundObject	= GameObject.Find( "GUISound" );
		GUISound GUISoundScript		= GUISoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIRockClickSound();

		string WeaponTextue			= WeaponData.WeaponNameTexture;
		// Setting the shop-wide selection makes every slot's Update move the highlight to this
		// slot on the next frame.
		UICharacShopScript.SelectedWeaponID		= nWeaponID;
		UICharacShopScript.SetMaterialState();
		UICharacShopScript.OpenWeaponInfo( true, WeaponTextue );
	}
}
