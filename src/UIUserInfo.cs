/*
 * Builds and animates a popup that shows one player's profile, read from a UserInfomationTable
 * that UIUserRank.OnUserRankClick assigns just before it asks the GUI manager to open the popup.
 * SetUserInfoPopupPage finds the popup and its widgets by scene-wide name, scales the popup in,
 * and fills in nickname, scores, medal counts, hero sprite and weapon sprite. OnPopupClose shrinks
 * it, and the finished tween calls back into the GUI manager to destroy it. Start must run before
 * SetUserInfoPopupPage, because the weapon lookup uses the data script that Start caches.
 */
using UnityEngine;

public class UIUserInfo : MonoBehaviour {

	private GameGUIManager				GUIManagerScript;
	private ClientUserDataScript		ClientDataScript;
	private WeaponItemDataScript		WeaponDataScript;
	
	/// <summary>
	/// SetUserInfoPopupPage reads this without a null check, so it has to be assigned before the
	/// popup is filled.
	/// </summary>
	public UserInfomationTable			UserInfoTable;
	
	private GameObject					UserInfoPopupObject				= null;
	
	private UILabel						UserInfoNameLabel				= null;
	private UILabel						BestScoreCountLabel 			= null;
	private UILabel						BestKillCountLabel				= null;
	private UILabel[]					RankCountLabel					= new UILabel[3];

	private UISprite					UesrInfoSelectedSprite			= null;
	private UISprite					UserInfoSelectedWeaponSprite	= null;
	
	public Vector3						vCreatePos 						= Vector3.zero;

	// Use this for initialization
	void Start () {
		GameObject GUIManagerObject			= GameObject.Find("BWDGUIManager");
		GUIManagerScript					= GUIManagerObject.GetComponent<GameGUIManager>();
		
		GameObject UserDataObject			= GameObject.Find("ClientUserData");
		ClientDataScript					= UserDataObject.GetComponent<ClientUserDataScript>();
		
		GameObject WeaponDataObject			= GameObject.Find("HeroWeaponDataSettings");
		WeaponDataScript					= WeaponDataObject.GetComponent<WeaponItemDataScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// GameObject.Find searches the whole scene and returns only active objects. If no active
	/// object has this name, the GetComponent call throws, so every widget name used below has to
	/// exist when the popup is built.
	/// </summary>
	private UILabel GetLabelObjectComponent( string ObjectName )
	{
		GameObject LabelObject				= GameObject.Find( ObjectName );
		return LabelObject.GetComponent<UILabel>();
	}

	private UISprite GetSpriteObjectComponent( string ObjectName )
	{
		GameObject SpriteObject				= GameObject.Find( ObjectName );
		return SpriteObject.GetComponent<UISprite>();
	}
	
	public void OnPopupClose()
	{
		// Shrinks the popup to zero over 0.15 s. Once the tween finishes, it sends
		// "OnDestroyUserInfoPopupPage" to this object, so the destroy request waits until the
		// animation has ended.
		TweenScale PopupTween				= TweenScale.Begin( UserInfoPopupObject, 0.15f, Vector3.zero );
		PopupTween.eventReceiver 			= gameObject;
		PopupTween.callWhenFinished 		= "OnDestroyUserInfoPopupPage";
	}

	public void OnDestroyUserInfoPopupPage()
	{
		GUIManagerScript.OnDestroyUserInfoPopup();
	}
			
	public void DestroyUserInfoPopupPage()
	{
		// Only drops the cached reference. A later OnPopupClose would then pass null to the tween.
		UserInfoPopupObject					= null;
	}
		
	public void SetUserInfoPopupPage()
	{
		UserInfoPopupObject					= GameObject.Find( "UserInfoPopupObject" );
		// Scale starts at zero so that the tween below grows the popup to full size over 0.15 s,
		// mirroring the close animation.
		UserInfoPopupObject.transform.localPosition	= new Vector3 ( 90.0f, 25.0f, -4.0f );
		UserInfoPopupObject.transform.localScale = Vector3.zero;
		TweenScale.Begin( UserInfoPopupObject, 0.15f, Vector3.one );
		
		UserInfoNameLabel					= GetLabelObjectComponent( "UserInfoNameLabel" );
		BestScoreCountLabel					= GetLabelObjectComponent( "BestScoreCountLabel" );
		BestKillCountLabel					= GetLabelObjectComponent( "BestKillCountLabel" );
		
		UserInfoNameLabel.text				= UserInfoTable.nickname;
		BestScoreCountLabel.text			= UserInfoTable.BestScore.ToString();
		BestKillCountLabel.text				= UserInfoTable.BestKillCount.ToString();
		
		// Label names are 1-based: index 0 finds "RankCountLabel1", which receives the gold count;
		// index 2 finds "RankCountLabel3", which receives the bronze count.
		for ( int i = 0; i < 3; ++i )
		{
			string LableText				= "RankCountLabel" + (i+1).ToString();
			RankCountLabel[i]				= GetLabelObjectComponent( LableText );
		}

		RankCountLabel[0].text				= UserInfoTable.GoldMedal.ToString();
		RankCountLabel[1].text				= UserInfoTable.SilverMedal.ToString();
		RankCountLabel[2].text				= UserInfoTable.BronzeMedal.ToString();
		
		UesrInfoSelectedSprite				= GetSpriteObjectComponent( "UesrInfoSelectedSprite" );
		UserInfoSelectedWeaponSprite		= GetSpriteObjectComponent( "UserInfoSelectedWeaponSprite" );
		
		// For example, userSelectedCharacter 2 gives sprite "hero2".
		UesrInfoSelectedSprite.spriteName	= "hero" + UserInfoTable.userSelectedCharacter.ToString();
		
		// The dictionary indexer throws KeyNotFoundException when the selected weapon id has no
		// entry.
		CharacterCollectData WeaponData		= WeaponDataScript.DicWeaponDataList[ UserInfoTable.userSelectedWeapon ];
		UserInfoSelectedWeaponSprite.spriteName	= WeaponData.TextureName;
	}
}
