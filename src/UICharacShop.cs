/*
 * Runs the hero and weapon shop screen. It cycles the selected hero and shows whether that hero is
 * owned or can be bought with crystals or gold. It lays out the hero's weapon cards, shows
 * material counts and weapon stats, and opens confirmation or shortage popups through the GUI
 * manager. Start caches the shared scene objects, SetCharacShopPage then looks up the page widgets
 * by name and draws the first state, and DestroyCharacShopPage drops those references when the
 * page closes. The selected weapon ID is kept XOR-masked with MainRoot.KeyCode and is read only
 * through SelectedWeaponID.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICharacShop : MonoBehaviour {

	/// <summary>
	/// Prefab cloned once for each weapon of the selected hero in SetCharacWeaponList.
	/// </summary>
	public GameObject WeaponItemPrefab;
	/// <summary>
	/// Supplies KeyCode, which SelectedWeaponID uses to mask and unmask the stored weapon ID, so
	/// Start must run before that property is touched.
	/// </summary>
	MainRoot MainRootScript;
	ClientUserDataScript ClientDataScript;
	CharacterStateScript CharacterState;
	WeaponItemDataScript WeaponDataScript;
	GameGUIManager GUIManagerScript;
	UIStartMenu UIStartMenuScript;
	
	enum SelectUpgradeList { None=0, DamageUpgrade, HealthUpgrade, StaminaUpgrade, TotalCount };
	
	SelectUpgradeList enSelectedUpgrade = SelectUpgradeList.None;
	
	/// <summary>
	/// The widget references from here down are filled by SetCharacShopPage through GameObject.Find
	/// and cleared by DestroyCharacShopPage. Each one is null before the page is set up, or when
	/// the named object is not in the scene.
	/// </summary>
	GameObject BottomMenuObject = null;
	GameObject HeroUpgradeObject = null;
	GameObject HeroSelectObject = null;
	/// <summary>
	/// One marker sprite per hero, found as "CharacStateSprite0", "CharacStateSprite1" and so on,
	/// and indexed by hero number in SetCahracState.
	/// </summary>
	UISprite[] CharacStateSprite = null;
	UISprite DamageBarSprite = null;
	UISprite HealthBarSprite = null;
	UISprite StaminaBarSprite = null;
	
	GameObject HeroCashBuyObject = null;
	GameObject CharBuyObject = null;
	UISprite GoldLevelTextSprite = null;
	UILabel SelectHeroCashPriceLabel = null;
	UILabel SelectHeroInfoLabel = null;
	UILabel SelectHeroNameLabel = null;
	UISprite SelectHeroNameSprite = null;
	UISprite UnLockSprite = null;
	
	/// <summary>
	/// Holds the weapon ID XORed with KeyCode rather than the plain ID; read and write it only
	/// through SelectedWeaponID.
	/// </summary>
	int nSelectedWeaponID = 0;
	
	UISprite WeaponPopNameSprite = null;
	UISprite WeaponBuyTextSprite = null;
	UISprite WeaponInfoRankSprite = null;
	UILabel WeaponInfoLabel = null;
	UILabel WeaponAddInfoLabel = null;
	UILabel WeaponAbilityInfoLabel = null;
	GameObject WeaponSelectObject = null;
	GameObject WeaponItemPanel = null;
	GameObject WeaponUpgradeObject = null;
	UIScrollView WeaponItemPanelPanel = null;
	UISprite MaterialChangeSprite = null;
	
	/// <summary>
	/// Cards created by SetCharacWeaponList, kept so that the next rebuild can destroy them before
	/// making new ones.
	/// </summary>
	List<GameObject> WeaponItemObjectList = new List<GameObject>();

	/// <summary>
	/// True while the weapon info popup is scaled open. OnNextHeroClick and OnPrevHeroClick ignore
	/// clicks while it is set.
	/// </summary>
	bool bOpenWeaponPopup = false;
	
	/// <summary>
	/// Parallel to WeaponDataScript.EditorWeaponMaterialDataList: entry i shows the count and icon
	/// of material i.
	/// </summary>
	UILabel[]  MaterialCountLabel = null;
	UISprite[] MaterialSprite = null;
	UILabel WeaponNeedMaterialLabel = null;
	UISprite WeaponUpgradeNeedMaterialSprite = null;
	UISprite WeaponUpgradeSprite = null;
	
	/// <summary>
	/// Default attack speed per hero, sized by HeroNameList.Total and filled in SetCharacShopPage.
	/// </summary>
	int[] nDefaultAttackSpeed = new int[(int)CharacterStateScript.HeroNameList.Total];
	
	UILabel CharHeartCountLabel = null;
	UILabel CharLeftTimeLabel = null;
	
	UISprite SelectPriceSprite = null;
	UISprite GoldTextSprite = null;
	UISprite CharBuyTextSprite = null;
	UISprite GoldTextBackSprite = null;

	// Use this for initialization
	void Start () {
		//객체 초기화
		GameObject MainRootObject = GameObject.Find("MainRoot");
		// Scene objects are resolved once by name. Each must be active when Start runs, because
		// GameObject.Find only returns active objects, and a missing one makes the following
		// GetComponent call throw.
		MainRootScript = MainRootObject.GetComponent<MainRoot>();
		
		GameObject ClientUserDataObject = GameObject.Find("ClientUserData");
		ClientDataScript = ClientUserDataObject.GetComponent<ClientUserDataScript>();
		
		GameObject HeroSettingObject = GameObject.Find("HeroDataSettings");
		CharacterState = HeroSettingObject.GetComponent<CharacterStateScript>();
		
		GameObject HeroDataObject = GameObject.Find("HeroWeaponDataSettings");
		WeaponDataScript = HeroDataObject.GetComponent<WeaponItemDataScript>();
		
		GameObject StartMenuGUIObject = GameObject.Find("StartMenuGUI");
		UIStartMenuScript = StartMenuGUIObject.GetComponent<UIStartMenu>();
		
		GameObject GUIManagerObject = GameObject.Find("BWDGUIManager");
		GUIManagerScript = GUIManagerObject.GetComponent<GameGUIManager>();
    }
	
	/// <summary>
	/// Runs every frame so the heart count and refill countdown stay current while the shop is
	/// shown.
	/// </summary>
	void Update () {
		UpdateStartCoin();
	}
	
	/// <summary>
	/// Below five hearts, shows the count and, while time remains, an mm:ss countdown. At five or
	/// more it shows the count and hides the countdown. The labels stay null until
	/// SetCharacShopPage finds them, so every write is guarded.
	/// </summary>
	void UpdateStartCoin()
	{		
		if(ClientDataScript.TotalStartCoin < 5)
		{
			//하트 개수 표시 계산
			if(CharHeartCountLabel != null) {
				CharHeartCountLabel.text = "+" + ClientDataScript.TotalStartCoin.ToString();
			}
			
			//하트 받는 시각 계산
			if(CharLeftTimeLabel != null) {
				// When leftTime is zero or less, the label keeps whatever text and enabled state
				// it last had.
				float leftTime = ClientDataScript.GetHeartLeftTime();
				
				if(leftTime > 0) {		
					// The cast applies before the division. For example, leftTime 125.7 becomes
					// 125, giving min 2 and sec 5, which the padding below turns into "02:05".
					int min = (int)leftTime/60;
					int sec = (int)leftTime%60;
					
					string kStrSec = string.Empty;
					if(sec < 10) {
						kStrSec = "0" + sec.ToString();
					}
					else {
						kStrSec = sec.ToString();
					}
					
					string kStrMin = string.Empty;
					if(min < 10) {
						kStrMin = "0" + min.ToString();					
					}
					else {
						kStrMin = min.ToString();
					}

					string kResultString = string.Format("{0}:{1}", kStrMin, kStrSec);
					CharLeftTimeLabel.enabled = true;					
					CharLeftTimeLabel.text = kResultString;
				}
			}
		}	
		else {
			// Exactly five hearts leaves strLeftHeartTime unchanged; only a count above five
			// resets it to "0".
			if(ClientDataScript.TotalStartCoin > 5) {
				ClientDataScript.strLeftHeartTime = "0";
			}
			
			//하트 개수 표시 계산
			if(CharHeartCountLabel != null) {
				CharHeartCountLabel.text = "+" + ClientDataScript.TotalStartCoin.ToString();
			}
			
			//하트 받는 시각 계산
			if(CharLeftTimeLabel != null) {
				CharLeftTimeLabel.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Applies a hero purchase to the selected hero: marks it bought, redraws the hero section,
	/// marks the hero's first weapon as owned and equips it, then refreshes the start menu. No
	/// currency is deducted in this method.
	/// </summary>
	public void PurchaseCharac()
	{
		int nSelectedCharac = ClientDataScript.SelectedCharacter;
		
		// Entry 0 of the hero's weapon list serves as its starting weapon, so every hero's list
		// needs at least one entry.
		CharacterCollectData CharacWeaponData = WeaponDataScript.CharacWeaponDataList[nSelectedCharac].WeaponCollectList[0];
		//구입 처리
		CharacterState.CharacterState[nSelectedCharac].CharacterPurchase = 1;
		// Runs after CharacterPurchase is set, so the buy widgets are hidden and the hero's marker
		// switches to the bought sprite.
		SetCahracState();
		//무기의 Caption 하나가 기본 무기
		CharacWeaponData.WeaponStateValue = 1;
		//캐릭터 변경에 따른 경험치도 변경
		ClientDataScript.SetSelectedWeapon(nSelectedCharac, CharacWeaponData.WeaponID);
		UIStartMenuScript.SetHeroWeapon();
		UIStartMenuScript.SetCurrentCharacter();

		//구매시 시작시에도 보여주기
		ClientDataScript.LastSelectedCharacter = ClientDataScript.SelectedCharacter;
	}

	/// <summary>
	/// Passes the start menu's upgrade purchase result straight through.
	/// </summary>
	public bool PurchaseUpgrade()
	{
		return UIStartMenuScript.PurchaseUpgrade();
	}
	
	/// <summary>
	/// For a weapon not yet owned, charges its production price to crystals if it has one and to
	/// gold otherwise. It adds the amount to the matching consumed total, marks the weapon owned
	/// and equips it for the selected hero. Returns true only on the crystal path; gold purchases
	/// and weapons already owned return false. The balance is checked in OnWeaponPopupBuyClick, not
	/// here.
	/// </summary>
	public bool PurchaseWeapon()
	{
		bool bResult = false;
		
		// The lookup uses the unmasked SelectedWeaponID, so the weapon must be a key in
		// DicWeaponDataList or the dictionary indexer throws.
		CharacterCollectData CharacterWeaponData = WeaponDataScript.DicWeaponDataList[SelectedWeaponID];
		if(CharacterWeaponData.WeaponStateValue != 1)
		{
			int nProductionCash = CharacterWeaponData.ProductionNeedCash;
			int nProductionGold = CharacterWeaponData.ProductionNeedGold;
			// The crystal price takes precedence. For example, a weapon with cash 30 and gold 500
			// reduces TotalCash by 30 and leaves gold untouched.
			if(nProductionCash > 0)
			{
				bResult = true;
				ClientDataScript.TotalCash -= CharacterWeaponData.ProductionNeedCash;
				ClientDataScript.ConsumeCash += CharacterWeaponData.ProductionNeedCash;
				CharacterWeaponData.WeaponStateValue = 1;
				ClientDataScript.SetSelectedWeapon(ClientDataScript.SelectedCharacter, CharacterWeaponData.WeaponID);
			}
			else if(nProductionGold > 0)
			{
				bResult = false;
				ClientDataScript.TotalGold -= CharacterWeaponData.ProductionNeedGold;
				ClientDataScript.ConsumeGold += CharacterWeaponData.ProductionNeedGold;
				CharacterWeaponData.WeaponStateValue = 1;
				ClientDataScript.SetSelectedWeapon(ClientDataScript.SelectedCharacter, CharacterWeaponData.WeaponID);
			}
		}
		
		return bResult;
	}
	
	/// <summary>
	/// Redraws the hero section for ClientDataScript.SelectedCharacter. Heroes 1 to 4 become
	/// gold-purchasable at player levels 15, 25, 35 and 45 and show the matching requirement
	/// sprite. Hero 0 changes nothing, and hero 5 hides the gold texts. The method then picks one
	/// of three layouts: not bought and locked (crystal price), not bought but unlocked (gold
	/// price), or bought (buy widgets hidden). Last, it sets the name and the per-hero markers.
	/// </summary>
	public void SetCahracState()
	{
		UIStartMenuScript.SetOpenningHero();
		
		switch(ClientDataScript.SelectedCharacter)
		{
		case 0:
			break;
		case 1:
			if(ClientDataScript.PlayerLevel >= 15)
			{
				// This method only ever sets PurchaseCondition to 1, never back to another value,
				// so reaching the level keeps the hero gold-purchasable.
				CharacterState.CharacterState[ClientDataScript.SelectedCharacter].PurchaseCondition = 1;
			}
			GoldLevelTextSprite.spriteName = "goldbuy_15";
			break;
		case 2:
			if(ClientDataScript.PlayerLevel >= 25)
			{
				CharacterState.CharacterState[ClientDataScript.SelectedCharacter].PurchaseCondition = 1;
			}
			GoldLevelTextSprite.spriteName = "goldbuy_25";
			break;
		case 3:
			if(ClientDataScript.PlayerLevel >= 35)
			{
				CharacterState.CharacterState[ClientDataScript.SelectedCharacter].PurchaseCondition = 1;
			}
			GoldLevelTextSprite.spriteName = "goldbuy_35";
			break;
		case 4:
			if(ClientDataScript.PlayerLevel >= 45)
			{
				CharacterState.CharacterState[ClientDataScript.SelectedCharacter].PurchaseCondition = 1;
			}
			GoldLevelTextSprite.spriteName = "goldbuy_45";
			break;
		case 5:
			GoldLevelTextSprite.enabled = false;
			GoldTextSprite.enabled = false;
			GoldTextBackSprite.enabled = false;
			break;
		}
		// Runs for every hero, including 0 and 5, so GoldLevelTextSprite must already have been
		// found by SetCharacShopPage.
		GoldLevelTextSprite.MakePixelPerfect();
		
		//영웅이 구매되지 않았다면
		if(CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacterPurchase != 1)
		{
			//조건이 충족되지 않았다면
			if(CharacterState.CharacterState[ClientDataScript.SelectedCharacter].PurchaseCondition != 1)
			{
				HeroCashBuyObject.SetActive(true);
				
				//위치 보정
				Vector3 Vec3CharPos = CharBuyObject.transform.localPosition;
				// The buy widget sits at y 12 in the crystal layout and at y -8 in the gold
				// layout, which has no level-requirement text above it.
				Vec3CharPos.y = 12.0f;
				CharBuyObject.transform.localPosition = Vec3CharPos;
				
				SelectHeroCashPriceLabel.text = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacNeedCash.ToString();

				UnLockSprite.enabled = true;
				SelectHeroCashPriceLabel.enabled = true;
				SelectHeroCashPriceLabel.color = Color.white;
				
				SelectPriceSprite.enabled = true;
				SelectPriceSprite.spriteName = "crystal";
				SelectPriceSprite.MakePixelPerfect();
				
				// Hero 5 has no level unlock, so its gold texts stay hidden even in the crystal
				// layout.
				if(ClientDataScript.SelectedCharacter != 5) {
					GoldLevelTextSprite.enabled = true;
					GoldTextSprite.enabled = true;
					GoldTextBackSprite.enabled = true;
				}
				
				CharBuyTextSprite.spriteName = "hero_buy";
				CharBuyTextSprite.MakePixelPerfect();
			}
			else
			{
				HeroCashBuyObject.SetActive(true);
				
				//위치 보정
				Vector3 Vec3CharPos = CharBuyObject.transform.localPosition;
				Vec3CharPos.y = -8.0f;
				CharBuyObject.transform.localPosition = Vec3CharPos;
				
				SelectHeroCashPriceLabel.text = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacNeedGold.ToString();
				// Gold tint of RGB 255, 188, 55 as fractions of 255; for example, 188/255 is about
				// 0.737. The float casts avoid integer division, which would give 0.
				SelectHeroCashPriceLabel.color = new Color(1.0f, (float)188/(float)255, (float)55/(float)255);
				
				UnLockSprite.enabled = true;
				SelectHeroCashPriceLabel.enabled =true;

				
				SelectPriceSprite.enabled = true;
				SelectPriceSprite.spriteName = "coin";
				SelectPriceSprite.MakePixelPerfect();
				
				GoldLevelTextSprite.enabled = false;
				GoldTextSprite.enabled = false;
				GoldTextBackSprite.enabled = false;
				
				CharBuyTextSprite.spriteName = "hero_goldbuy";
				CharBuyTextSprite.MakePixelPerfect();
			}
		}
		else
		{
			// Owned hero: the whole price block and the lock icon are hidden.
			HeroCashBuyObject.SetActive(false);
			UnLockSprite.enabled = false;
		}
		
		SelectHeroNameLabel.text = CharacterState.EditorCharacterState[ClientDataScript.SelectedCharacter].HeroName;
		SelectHeroNameSprite.spriteName = CharacterState.EditorCharacterState[ClientDataScript.SelectedCharacter].TextureName;
		SelectHeroNameSprite.MakePixelPerfect();
		
		// The selected hero always shows the view marker, even when bought; other heroes show
		// bought or plain. CharacStateSprite is sized from EditorCharacterState, so that array
		// must be at least as long as CharacterState.
		for(int i = 0; i < CharacterState.CharacterState.Length; ++i)
		{
			if(ClientDataScript.SelectedCharacter == i)
			{
				CharacStateSprite[i].spriteName = "hero_point_view";
			}
			else if(CharacterState.CharacterState[i].CharacterPurchase == 1)
			{
				CharacStateSprite[i].spriteName = "hero_point_buy";
			}
			else
			{
				CharacStateSprite[i].spriteName = "hero_point";
			}
		}
	}
	
	/// <summary>
	/// Destroys the previous cards and reloads the selected weapon ID for the current hero. It then
	/// creates one card per weapon in a two-row grid and resets the scroll view to its start.
	/// </summary>
	public void SetCharacWeaponList()
	{
		//기존의 아이템 리스트 삭제
		for(int nCount = 0; nCount < WeaponItemObjectList.Count; ++nCount)
		{
			if(WeaponItemObjectList[nCount] != null)
			{
				Destroy(WeaponItemObjectList[nCount]);
				WeaponItemObjectList[nCount] = null;
			}
		}
		WeaponItemObjectList.Clear();
		
		// SelectedWeaponID is reloaded here, before SetMaterialState reads it, so the material
		// panel follows the new hero's equipped weapon.
		SelectedWeaponID = ClientDataScript.GetSelectedWeapon(ClientDataScript.SelectedCharacter);
		
		int nListCount = WeaponDataScript.CharacWeaponDataList[ClientDataScript.SelectedCharacter].WeaponCollectList.Length;
		Vector3 vec3Pos = new Vector3(95.0f, 120.0f, 0.0f);
		Vector3 vec3Size = new Vector3(1.0f, 1.0f, 1.0f);

		// Trace of positions: index 0 at (100,120), 1 at (100,5), 2 at (290,120), 3 at (290,5), 4
		// at (480,120). Even indices open a new top cell 190 to the right, and odd indices fill
		// the cell below.
		for(int nLoop = 0; nLoop < nListCount; ++nLoop)
		{
			if( nLoop != 0 && nLoop%2 == 0 )
			{
				vec3Pos.x += 190.0f;
				vec3Pos.y = 120.0f;
			}
			else 
			{
				vec3Pos.y = 5.0f;	
			}
			if(nLoop == 0) {
				vec3Pos.x = 100.0f;
				vec3Pos.y = 120.0f;
			}
		
			GameObject WeaponItemObject = (GameObject)Instantiate(WeaponItemPrefab);
			// Parenting happens before scale and position are set, so both are local to the panel.
			WeaponItemObject.transform.parent = WeaponItemPanel.transform;
			WeaponItemObject.transform.localScale = vec3Size;
			WeaponItemObject.transform.localPosition = vec3Pos;
			
			UIWeaponState WeaponState = WeaponItemObject.GetComponent<UIWeaponState>();
			// Each card receives the hero index and weapon ID and draws its own state from them.
			WeaponState.SetWeaponData(ClientDataScript.SelectedCharacter, WeaponDataScript.CharacWeaponDataList[ClientDataScript.SelectedCharacter].WeaponCollectList[nLoop].WeaponID);
			WeaponItemObjectList.Add(WeaponItemObject);
		}
		
		//리스트 포지션 초기화
		WeaponItemPanelPanel.ResetPosition();
	}
	
	/// <summary>
	/// Refreshes the existing cards after an equip without rebuilding them. It assumes the panel
	/// holds at least as many UIWeaponState children as the hero has weapons, taken in
	/// GetComponentsInChildren order.
	/// </summary>
	public void SetWeaponState()
	{
		SelectedWeaponID = ClientDataScript.GetSelectedWeapon(ClientDataScript.SelectedCharacter);
		
		int nWeaponItemCount = WeaponDataScript.CharacWeaponDataList[ClientDataScript.SelectedCharacter].WeaponCollectList.Length;
		UIWeaponState[] arWeapaonState = WeaponItemPanel.GetComponentsInChildren<UIWeaponState>();
		for(int nCount = 0; nCount < nWeaponItemCount; ++nCount)
		{						
			arWeapaonState[nCount].SetWeaponState();
		}
	}
	
	/// <summary>
	/// Writes the owned count of every material. Then, for the selected weapon's current upgrade
	/// level, it shows how many of the first required material are needed, the icon of that
	/// material (texture name plus "_min"), and the normal upgrade button sprite. A level with no
	/// required materials leaves these widgets unchanged.
	/// </summary>
	public void SetMaterialState()
	{
		for(int nCount = 0; nCount < WeaponDataScript.EditorWeaponMaterialDataList.Length; ++nCount)
		{
			int nValue = WeaponDataScript.GetMaterialCount(WeaponDataScript.EditorWeaponMaterialDataList[nCount].MaterialID);
			
			MaterialCountLabel[nCount].text = nValue.ToString();
		}
		
		CharacterCollectData kCharacterWeaponData = WeaponDataScript.DicWeaponDataList[SelectedWeaponID];
		// WeaponUpgradeLevel indexes WeaponUpgradeList directly, so the level must stay below the
		// list length.
		if(kCharacterWeaponData.WeaponUpgradeList[kCharacterWeaponData.WeaponUpgradeLevel].MaterialList.Length > 0)
		{
			MaterialCollectData kMaterialData = kCharacterWeaponData.WeaponUpgradeList[kCharacterWeaponData.WeaponUpgradeLevel].MaterialList[0];
			
			WeaponNeedMaterialLabel.text = kMaterialData.MaterialNeedCount.ToString();
			// At the last level the needed count shows "0". For example, with a list length of 5
			// and level 4, the label reads "0".
			if(kCharacterWeaponData.WeaponUpgradeLevel >= (kCharacterWeaponData.WeaponUpgradeList.Length-1) )
			{
				WeaponNeedMaterialLabel.text = "0";
			}
			
			int nMaterialCount = WeaponDataScript.GetMaterialCount(kMaterialData.MaterialID);
			
			if(nMaterialCount >= kMaterialData.MaterialNeedCount)
			{
				// Finds the needed material in the table to get its texture. If no ID matches, the
				// icon keeps its previous sprite.
				for(int nCount = 0; nCount < WeaponDataScript.EditorWeaponMaterialDataList.Length; ++nCount)
				{
					if(WeaponDataScript.EditorWeaponMaterialDataList[nCount].MaterialID == kMaterialData.MaterialID)
					{
						string strTexName = WeaponDataScript.EditorWeaponMaterialDataList[nCount].TextureName;
						strTexName += "_min";
						
						WeaponUpgradeSprite.spriteName = "button_01";
						WeaponUpgradeNeedMaterialSprite.spriteName = strTexName;
						WeaponUpgradeNeedMaterialSprite.MakePixelPerfect();
						break;
					}
				}
			}
			else 
			{
				for(int nCount = 0; nCount < WeaponDataScript.EditorWeaponMaterialDataList.Length; ++nCount)
				{
					if(WeaponDataScript.EditorWeaponMaterialDataList[nCount].MaterialID == kMaterialData.MaterialID)
					{
						string strTexName = WeaponDataScript.EditorWeaponMaterialDataList[nCount].TextureName;
						strTexName += "_min";
						
						WeaponUpgradeSprite.spriteName = "button_01";
						WeaponUpgradeNeedMaterialSprite.spriteName = strTexName;
						WeaponUpgradeNeedMaterialSprite.MakePixelPerfect();
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// When bOpen is true, marks the popup open and scales it in over 0.15 seconds. In every case
	/// it refreshes the popup for SelectedWeaponID: the equip or buy label, the name and rank
	/// sprites, the base stats, the upgrade bonus and the special ability text. A null weaponName
	/// leaves the name and rank sprites as they were.
	/// </summary>
	public void OpenWeaponInfo(bool bOpen, string weaponName)
	{
		if(bOpen)
		{
			bOpenWeaponPopup = true;
			TweenScale.Begin(WeaponUpgradeObject, 0.15f, Vector3.one);
		}
		
		CharacterCollectData kCharacterWeaponData = WeaponDataScript.DicWeaponDataList[SelectedWeaponID];
		if(kCharacterWeaponData.WeaponStateValue == 1)
		{
			WeaponBuyTextSprite.spriteName = "weapon_equip";
			WeaponBuyTextSprite.MakePixelPerfect();
		}
		else 
		{
			WeaponBuyTextSprite.spriteName = "weapon_buy";
			WeaponBuyTextSprite.MakePixelPerfect();
		}
		//이름 설정
		if(weaponName != null)
		{
			WeaponPopNameSprite.spriteName = weaponName;
			WeaponPopNameSprite.MakePixelPerfect();		
			
			WeaponInfoRankSprite.spriteName = kCharacterWeaponData.WeaponRankTexture;
			WeaponInfoRankSprite.MakePixelPerfect();
		}
		int nCurWeaponUpgradeLevel = kCharacterWeaponData.WeaponUpgradeLevel;
		// Level 0 is read as level 1, so the bonus below works out to zero instead of reading
		// entry 0.
		if(nCurWeaponUpgradeLevel == 0)
			nCurWeaponUpgradeLevel = 1;
		
		//현재 Upgrade 레벨까지 적용되어있음, 1단계는 기준단계이다
		int nCurDamage = kCharacterWeaponData.WeaponUpgradeList[1].AddDamage;
		int nCurAttackSpeed = kCharacterWeaponData.WeaponUpgradeList[1].AddAttackSpeed;
		int nCurCriChance = kCharacterWeaponData.WeaponUpgradeList[1].AddCriChance;
		
		string kVaildValue = string.Empty;
		// Each stat line is added only when its value is positive, so a weapon with damage alone
		// shows a single line.
		if(nCurDamage > 0) {
			kVaildValue = "공격력 " + nCurDamage.ToString() + "\n";
		}
		else {
			kVaildValue = string.Empty;
		}
		
		if(nCurAttackSpeed > 0) {
			kVaildValue += "공격속도 " + nCurAttackSpeed.ToString() + "%\n";
		}
		else {
			kVaildValue += string.Empty;
		}
		
		if(nCurCriChance > 0) {
			kVaildValue += "치명타 확률 " + nCurCriChance.ToString() + "%\n";
		}
		else {
			kVaildValue += string.Empty;	
		}
		
		WeaponInfoLabel.text = kVaildValue;
		
		//다음 Update 후의 증가 수치
		nCurDamage = kCharacterWeaponData.WeaponUpgradeList[nCurWeaponUpgradeLevel].AddDamage - kCharacterWeaponData.WeaponUpgradeList[1].AddDamage;
		nCurAttackSpeed = kCharacterWeaponData.WeaponUpgradeList[nCurWeaponUpgradeLevel].AddAttackSpeed - kCharacterWeaponData.WeaponUpgradeList[1].AddAttackSpeed;
		nCurCriChance = kCharacterWeaponData.WeaponUpgradeList[nCurWeaponUpgradeLevel].AddCriChance - kCharacterWeaponData.WeaponUpgradeList[1].AddCriChance;
		
		string kAddValue = string.Empty;
		if(nCurDamage > 0)
		{
			// The base text is already on WeaponInfoLabel, so kVaildValue is reused here to build
			// the bonus lines.
			kVaildValue = "(+" + nCurDamage.ToString() + ")\n";
		}
		else {
			kVaildValue = string.Empty;
		}
		
		if(nCurAttackSpeed > 0)
		{
			kVaildValue += "(+" + nCurAttackSpeed.ToString() + "%)\n";
		}
		else  {
			kVaildValue += string.Empty;
		}
		
		if(nCurCriChance > 0)
		{
			kVaildValue += "(+" + nCurCriChance.ToString() + "%)\n";
		}
		else {
			kVaildValue += string.Empty;
		}
		
		WeaponAddInfoLabel.text = kVaildValue;
		
		bool bHaveState = false;
		
		// Special abilities are read from the current level, not from level 1.
		if(kCharacterWeaponData.WeaponUpgradeList[nCurWeaponUpgradeLevel].ShotRange > 0
				|| kCharacterWeaponData.WeaponUpgradeList[nCurWeaponUpgradeLevel].SpeedReduction > 0
				|| kCharacterWeaponData.WeaponUpgradeList[nCurWeaponUpgradeLevel].SlamRange > 0)
		{
			bHaveState = true;
		}
		
		string kWeaponState = string.Empty;
		if(bHaveState == true)
		{
			// Each matching check assigns kWeaponState, so when several abilities are present the
			// last matching one is the text shown.
			if(kCharacterWeaponData.WeaponUpgradeList[nCurWeaponUpgradeLevel].ShotRange > 0) {
				kWeaponState = "공격범위 증가";
			}
			if(kCharacterWeaponData.WeaponUpgradeList[nCurWeaponUpgradeLevel].SpeedReduction > 0) {
				if(kWeaponState.Length > 1)
					kWeaponState += "\n";
				kWeaponState = "공격 시 적의 이동속도감소";
			}
			
			if(kCharacterWeaponData.WeaponUpgradeList[nCurWeaponUpgradeLevel].SlamRange > 0) {
				if(kWeaponState.Length > 1)
					kWeaponState += "\n";
				kWeaponState = "공격 시 일정확률로 적을 넉백";
			}
		}
		else {
			// With none of the three abilities, a fixed "none" text is shown under the heading.
			kWeaponState = "없음";
		}
		
		WeaponAbilityInfoLabel.text = "특수능력\n" + kWeaponState;
	}
	
	/// <summary>
	/// Plays the equip click sound and shows an OK popup for a hero that is not bought; for an
	/// owned hero nothing else happens here.
	/// </summary>
	public void OnGameStartClick()
	{
		GameObject GUISoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIEquipClickSound();
		
		if(CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacterPurchase != 1) {
			//메시지 팝업을 통해 알려줌
			GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "구매한 영웅이 아닙니다.");
		}
	}
	
	/// <summary>
	/// Ignored while the weapon popup is open. Otherwise it advances the hero and wraps: with Total
	/// equal to N, hero N-1 goes to 0.
	/// </summary>
	public void OnNextHeroClick()
	{
		if(bOpenWeaponPopup == false)
		{
			GameObject GUISoundObject = GameObject.Find("GUISound");
			GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
			GUISoundScript.PlayMainSceneGUIRockClickSound();

			ClientDataScript.SelectedCharacter += 1;
			if(ClientDataScript.SelectedCharacter >= (int)CharacterStateScript.HeroNameList.Total)
			{
				ClientDataScript.SelectedCharacter = 0;
			}
			// The same order as in SetCharacShopPage: hero widgets first, then the weapon list,
			// which reloads SelectedWeaponID, then materials, which read that ID and so must come
			// last.
			SetCahracState();
			SetCharacWeaponList();
			SetMaterialState();
			
			UIStartMenuScript.SetCurrentCharacter();
		}
	}
	
	/// <summary>
	/// Mirror of OnNextHeroClick: stepping below 0 wraps to the last hero, Total-1.
	/// </summary>
	public void OnPrevHeroClick()
	{
		if(bOpenWeaponPopup == false)
		{
			GameObject GUISoundObject = GameObject.Find("GUISound");
			GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
			GUISoundScript.PlayMainSceneGUIRockClickSound();

			ClientDataScript.SelectedCharacter -= 1;
			if(ClientDataScript.SelectedCharacter < 0)
			{
				ClientDataScript.SelectedCharacter = (int)CharacterStateScript.HeroNameList.Total-1;
			}
			SetCahracState();
			SetCharacWeaponList();
			SetMaterialState();
			
			UIStartMenuScript.SetCurrentCharacter();
		}
	}
	
	/// <summary>
	/// Locked heroes are offered for crystals and unlocked heroes for gold. In both branches only a
	/// hero with a nonzero CharacNeedCash gets a popup. A shortage opens a popup leading to the
	/// shop. Otherwise the price, currency flag and hero texture are stored on the GUI manager, and
	/// a confirmation popup of type CHARACCRYSTAL_PURCHASE opens for either currency.
	/// </summary>
	public void OnPurchaseClick()
	{		
		//잠겨있는 영웅이라면
		if(CharacterState.CharacterState[ClientDataScript.SelectedCharacter].PurchaseCondition != 1)
		{
			//크리스탈로 구입하는 영웅이라면(전체오픈에서 골드 구입 또는 기본 영웅이라면 제외
			if(CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacNeedCash != 0)
			{
				//잔액이 부족하다면
				if(ClientDataScript.TotalCash - CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacNeedCash < 0)
				{
					// For example, TotalCash 80 against a price of 100 gives -20, so the crystal
					// shop prompt opens.
					GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_CASHSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "크리스탈이 부족합니다.\n크리스탈 구매창으로 이동하시겠습니까?");
				}
				else
				{
					if(CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacterPurchase != 1)
					{					
						//이미 Open 되어 있는 상태면 구매가 되어 있으니 이 코드는 돌아가지 않는다(보험을 위해 검색)
						string kTexName = CharacterState.EditorCharacterState[ClientDataScript.SelectedCharacter].TextureName;
						int nPrice = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacNeedCash;
						
						// Stored on the GUI manager ahead of the popup; a messageGold of false
						// marks the price as crystals.
						GUIManagerScript.messageGold = false;
						GUIManagerScript.messagePrice = nPrice;
						GUIManagerScript.messageName = kTexName;
						
						string kCostInfo = string.Format("{0} 크리스탈을 소모하여\n히어로를 구입하시겠습니까?", nPrice); 
			
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.CHARACCRYSTAL_PURCHASE, UIMessagePopup.PopupStyle.POPUP_YESNO, kCostInfo);
					}
				}
			}
		}
		else
		{
			//골드로 구입하는 영웅이라면(전체오픈에서 골드 구입 또는 기본 영웅이라면 제외)
			if(CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacNeedCash != 0)
			{
				//잔액이 부족하다면
				if(ClientDataScript.TotalGold - CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacNeedGold < 0)
				{
					// Gold shortage: TotalGold minus CharacNeedGold is below zero.
					GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_GOLDSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "골드가 부족합니다.\n골드 구매창으로 이동하시겠습니까?");
				}
				else
				{
					if(CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacterPurchase != 1)
					{					
						//이미 Open 되어 있는 상태면 구매가 되어 있으니 이 코드는 돌아가지 않는다(보험을 위해 검색)
						string kTexName = CharacterState.EditorCharacterState[ClientDataScript.SelectedCharacter].TextureName;
						int nPrice = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacNeedGold;
						
						// A messageGold of true marks the stored price as gold; the popup type is
						// the same one the crystal path uses.
						GUIManagerScript.messageGold = true;
						GUIManagerScript.messagePrice = nPrice;
						GUIManagerScript.messageName = kTexName;
						
						string kCostInfo = string.Format("{0} 골드를 소모하여\n히어로를 구입하시겠습니까?", nPrice);
						
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.CHARACCRYSTAL_PURCHASE, UIMessagePopup.PopupStyle.POPUP_YESNO, kCostInfo);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Opens the upgrade popup only for a weapon already owned; otherwise shows an OK message.
	/// </summary>
	public void OnWeaponUpgradePopupClick()
	{
		CharacterCollectData kCharacterWeaponData = WeaponDataScript.DicWeaponDataList[SelectedWeaponID];
		
		if(kCharacterWeaponData.WeaponStateValue == 1)
		{
			GUIManagerScript.OpenWeaponUpgradePopup(SelectedWeaponID);
		}
		else
		{
			GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "구매한 무기가 아닙니다.");
		}
	}
	
	/// <summary>
	/// Press and release swap the upgrade button between "button_01_on" and "button_01".
	/// </summary>
	public void OnWeaponUpgradePress()
	{
		if(WeaponUpgradeSprite != null)
		{
			WeaponUpgradeSprite.spriteName = "button_01_on";
			WeaponUpgradeSprite.MakePixelPerfect();
		}
	}
	
	public void OnWeaponUpgradeRelease()
	{
		if(WeaponUpgradeSprite != null)
		{
			WeaponUpgradeSprite.spriteName = "button_01";
			WeaponUpgradeSprite.MakePixelPerfect();
		}
	}
	
	/// <summary>
	/// Requires the selected hero to be bought; otherwise plays the cancel sound and shows a
	/// message. An owned weapon is equipped at once and the cards and start menu are refreshed. An
	/// unowned weapon is priced in crystals if it has a crystal price, else in gold, and opens a
	/// shortage or confirmation popup. A weapon with neither price does nothing. Unlike the hero
	/// purchase, messageName is not set here.
	/// </summary>
	public void OnWeaponPopupBuyClick()
	{
		//오픈 영웅이 아니면(영웅 구매가 선행 목표)
		CharacterCollectData kCharacterWeaponData;
		if(CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacterPurchase == 1)
		{
			GameObject GUISoundObject = GameObject.Find("GUISound");
			GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
			GUISoundScript.PlayMainSceneGUIRockClickSound();
			
			kCharacterWeaponData = WeaponDataScript.DicWeaponDataList[SelectedWeaponID];
			
			//보유한 장비라면 바로 장착
			if(kCharacterWeaponData.WeaponStateValue == 1)
			{
				// The client data is written first, so SetWeaponState and the start menu read the
				// newly equipped ID.
				ClientDataScript.SetSelectedWeapon(ClientDataScript.SelectedCharacter, SelectedWeaponID);
				//갱신을 누르면 상태를 갱신
				SetWeaponState();
				UIStartMenuScript.SetHeroWeapon();
				UIStartMenuScript.SetCurrentCharacter();
			}
			else 
			{
				int nProductionCash = kCharacterWeaponData.ProductionNeedCash;
				int nProductionGold = kCharacterWeaponData.ProductionNeedGold;
				if(nProductionCash > 0)
				{
					//주인공 전용 무기 전용 돈을 소모함
					if(ClientDataScript.TotalCash - nProductionCash < 0)
					{
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_CASHSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "크리스탈이 부족합니다.\n크리스탈 구매창으로 이동하시겠습니까?");
					}
					else 
					{
						string kCostInfo = string.Format("{0} 크리스탈을 소모하여\n무기를 구입하시겠습니까?", nProductionCash);
						
						// Crystal price stored for the WEAPON_PURCHASE popup, which opens only
						// after the balance check above passes.
						GUIManagerScript.messageGold = false;
						GUIManagerScript.messagePrice = nProductionCash;
	
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.WEAPON_PURCHASE, UIMessagePopup.PopupStyle.POPUP_YESNO, kCostInfo);
						
					}
				}
				else if(nProductionGold > 0)
				{
					if(ClientDataScript.TotalGold - nProductionGold < 0)
					{
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_GOLDSHOP, UIMessagePopup.PopupStyle.POPUP_YESNO, "골드가 부족합니다.\n골드 구매창으로 이동하시겠습니까?");
					}
					else 
					{
						string kCostInfo = string.Format("{0} 골드를 소모하여\n무기를 구입하시겠습니까?", nProductionGold);
						
						GUIManagerScript.messageGold = true;
						GUIManagerScript.messagePrice = nProductionGold;

						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.WEAPON_PURCHASE, UIMessagePopup.PopupStyle.POPUP_YESNO, kCostInfo);
					}
				}
			}
		}
		else
		{
			GameObject GUISoundObject = GameObject.Find("GUISound");
			GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
			GUISoundScript.CancelSound();
			
			//메시지 팝업을 통해 알려줌
			GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "구매한 영웅이 아닙니다.");
		}
	}
	
	/// <summary>
	/// Clears the popup flag so hero switching works again, then scales the popup to zero over 0.15
	/// seconds.
	/// </summary>
	public void OnWeaponPopupCloseClick()
	{
		bOpenWeaponPopup = false;
		if(WeaponUpgradeObject != null)
		{
			TweenScale.Begin(WeaponUpgradeObject, 0.15f, Vector3.zero);
		}
	}
	
	public void OnWeaponPopupClosePress()
	{
	}
	
	public void OnWeaponPopupCloseRelease()
	{
	}
	
	public void OnMaterialChangePopupClick()
	{
		GameObject GUISoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIRockClickSound();
		
		GUIManagerScript.OpenMaterialChangePopup();
	}
	
	/// <summary>
	/// Press and release swap the material change button between "button_02_on" and "button_02".
	/// </summary>
	public void OnMaterialChangePress()
	{
		if(MaterialChangeSprite != null)
		{
			MaterialChangeSprite.spriteName = "button_02_on";
			MaterialChangeSprite.MakePixelPerfect();
		}
	}
	
	public void OnMaterialChangeRelease()
	{
		if(MaterialChangeSprite != null)
		{
			MaterialChangeSprite.spriteName = "button_02";
			MaterialChangeSprite.MakePixelPerfect();
		}
	}
	
	public void MovingCharShop()
	{
		// Slides WeaponSelectObject to (50, 0, 0) over 0.15 seconds with ease-out.
		TweenPosition.Begin(WeaponSelectObject, 0.15f, new Vector3(50.0f, 0.0f, 0.0f)).method = UITweener.Method.EaseOut;
	}
	
	/// <summary>
	/// Opens the heart shop first, then plays the click sound.
	/// </summary>
	public void OnStartCoinClick() {
		//결재창으로 이동
		GUIManagerScript.OpenCashBuyPopup(UICashBuy.ShopType.HeartShop);
		
		//Click음 플레이
		GameObject GUISoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIRockClickSound();
	}
	
	/// <summary>
	/// Returns null when no active object has this name, or when the object has no UISprite.
	/// </summary>
	UISprite GetSpriteObjectComponent(string ObjectName)
	{
		GameObject TargetObject = GameObject.Find(ObjectName);
		if(TargetObject == null)
			return null;
		
		return TargetObject.GetComponent<UISprite>();
	}
	
	/// <summary>
	/// Same lookup as GetSpriteObjectComponent, for a UILabel.
	/// </summary>
	UILabel GetLabelObjectComponent(string ObjectName)
	{
		GameObject TargetObject = GameObject.Find(ObjectName);
		if(TargetObject == null)
			return null;
		
		return TargetObject.GetComponent<UILabel>();
	}
	
	//Scene을 종료할 때 불렀던 인스턴스를 해제하고 일시 리소스를 해제한다.
	public void DestroyCharacShopPage()
	{
		//구매하지 않았으면 선택값을 돌림
		if(CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacterPurchase != 1)
		{
			//선택했던 값을 다시 원상태로 돌림
			ClientDataScript.SelectedCharacter = ClientDataScript.LastSelectedCharacter;
			UIStartMenuScript.SetOpenningHero();
			UIStartMenuScript.SetCurrentCharacter();
		}
		else
		{
			//구매상황 시에는 새로운 값으로 갱신한다.
			ClientDataScript.LastSelectedCharacter = ClientDataScript.SelectedCharacter;
		}
		
		// Dropping the references keeps the shop from holding page objects. With the heart labels
		// null, UpdateStartCoin stops writing to them.
		BottomMenuObject = null;
		HeroUpgradeObject = null;
		WeaponInfoRankSprite = null;
		HeroSelectObject = null;
		DamageBarSprite = null;
		HealthBarSprite = null;
		StaminaBarSprite = null;
		HeroCashBuyObject = null;
		CharBuyObject = null;
		GoldLevelTextSprite = null;
		SelectHeroCashPriceLabel = null;
		SelectHeroInfoLabel = null;
		SelectHeroNameLabel = null;
		SelectHeroNameSprite = null;
		UnLockSprite = null;
		WeaponSelectObject = null;
		WeaponItemPanel = null;
		WeaponItemPanelPanel = null;
		MaterialChangeSprite = null;
		WeaponNeedMaterialLabel = null;
		WeaponUpgradeNeedMaterialSprite = null;
		WeaponUpgradeSprite = null;
		
		CharHeartCountLabel = null;
		CharLeftTimeLabel = null;
		SelectPriceSprite = null;
		GoldTextSprite = null;
		CharBuyTextSprite = null;
	}
	
	/// <summary>
	/// Must run after Start, since it reads CharacterState and WeaponDataScript, and while the page
	/// objects are active so GameObject.Find can reach them. It looks up the widgets, fills the
	/// attack speed table and the material icons, then draws the hero, weapon list and materials.
	/// </summary>
	public void SetCharacShopPage() {
		BottomMenuObject = GameObject.Find("BottomMenuObject");
		HeroUpgradeObject = GameObject.Find("HeroUpgradeObject");
		HeroSelectObject = GameObject.Find("HeroSelectObject");
		DamageBarSprite = GetSpriteObjectComponent("DamageBarSprite");
		HealthBarSprite = GetSpriteObjectComponent("HealthBarSprite");
		StaminaBarSprite = GetSpriteObjectComponent("StaminaBarSprite");
		
		// Sized by EditorCharacterState; SetCahracState indexes it by hero number.
		CharacStateSprite = new UISprite[CharacterState.EditorCharacterState.Length];
		for(int nCount = 0; nCount < CharacterState.EditorCharacterState.Length; ++nCount)
		{
			string name = "CharacStateSprite" + nCount.ToString();
			CharacStateSprite[nCount] = GetSpriteObjectComponent(name);
		}
		
		// Fixed default attack speed for each named hero.
		nDefaultAttackSpeed[(int)CharacterStateScript.HeroNameList.MINE] = 30;
		nDefaultAttackSpeed[(int)CharacterStateScript.HeroNameList.STEPPER] = 23;
		nDefaultAttackSpeed[(int)CharacterStateScript.HeroNameList.AVENGER] = 48;
		nDefaultAttackSpeed[(int)CharacterStateScript.HeroNameList.DEFENDER] = 90;
		nDefaultAttackSpeed[(int)CharacterStateScript.HeroNameList.TANKER] = 50;
		nDefaultAttackSpeed[(int)CharacterStateScript.HeroNameList.AHS] = 40;
		
		HeroCashBuyObject = GameObject.Find("HeroCashBuyObject");
		CharBuyObject = GameObject.Find("CharBuyObject");
		
		SelectPriceSprite = GetSpriteObjectComponent("SelectPriceSprite");
		
		GoldLevelTextSprite = GetSpriteObjectComponent("GoldLevelTextSprite");
		
		SelectHeroCashPriceLabel = GetLabelObjectComponent("SelectHeroCashPriceLabel");

		GoldTextSprite = GetSpriteObjectComponent("GoldTextSprite");
		
		CharBuyTextSprite = GetSpriteObjectComponent("CharBuyTextSprite");
		GoldTextBackSprite = GetSpriteObjectComponent("GoldTextBackSprite");
		
		SelectHeroInfoLabel = GetLabelObjectComponent("SelectHeroInfoLabel");
		SelectHeroNameLabel = GetLabelObjectComponent("SelectHeroNameLabel");
		SelectHeroNameSprite = GetSpriteObjectComponent("SelectHeroNameSprite");
		UnLockSprite = GetSpriteObjectComponent("UnLockSprite");
		
		WeaponSelectObject = GameObject.Find("WeaponSelectObject");
		WeaponItemPanel = GameObject.Find("WeaponItemPanel");
		WeaponUpgradeObject = GameObject.Find("WeaponUpgradeObject");
		// WeaponItemPanel must be found here, because GetComponent is called on it directly.
		WeaponItemPanelPanel = WeaponItemPanel.GetComponent<UIScrollView>();
		MaterialChangeSprite = GetSpriteObjectComponent("MaterialChangeSprite");
		
		WeaponPopNameSprite = GetSpriteObjectComponent("WeaponPopNameSprite");
		WeaponBuyTextSprite = GetSpriteObjectComponent("WeaponBuyTextSprite");
		WeaponInfoRankSprite = GetSpriteObjectComponent("WeaponInfoRankSprite");
		WeaponInfoLabel = GetLabelObjectComponent("WeaponInfoLabel");
		WeaponAddInfoLabel = GetLabelObjectComponent("WeaponAddInfoLabel");
		WeaponAbilityInfoLabel = GetLabelObjectComponent("WeaponAbilityInfoLabel");
		
		
		MaterialCountLabel = new UILabel[WeaponDataScript.EditorWeaponMaterialDataList.Length];
		MaterialSprite = new UISprite[WeaponDataScript.EditorWeaponMaterialDataList.Length];
		for(int nCount = 0; nCount < WeaponDataScript.EditorWeaponMaterialDataList.Length; ++nCount)
		{
			string name = "MaterialCountLabel" + nCount.ToString();
			MaterialCountLabel[nCount] = GetLabelObjectComponent(name);
			
			name = "MaterialSprite" + nCount.ToString();
			MaterialSprite[nCount] = GetSpriteObjectComponent(name);
			// Material icons are set once here from the table's texture names; SetMaterialState
			// later updates only the counts.
			if(MaterialSprite[nCount] != null)
			{
				MaterialSprite[nCount].spriteName = WeaponDataScript.EditorWeaponMaterialDataList[nCount].TextureName;
				MaterialSprite[nCount].MakePixelPerfect();
			}
		}
		
		WeaponNeedMaterialLabel = GetLabelObjectComponent("WeaponNeedMaterialLabel");
		WeaponUpgradeNeedMaterialSprite = GetSpriteObjectComponent("WeaponUpgradeNeedMaterialSprite");
		WeaponUpgradeSprite = GetSpriteObjectComponent("WeaponUpgradeSprite");
		
		// These draws run before the heart labels are looked up, so the heart display first
		// updates on the next Update.
		SetCahracState();
		SetCharacWeaponList();
		SetMaterialState();
		
		CharHeartCountLabel = GetLabelObjectComponent("CharHeartCountLabel");
		CharLeftTimeLabel = GetLabelObjectComponent("CharLeftTimeLabel");
	}
	
	/// <summary>
	/// Masks with XOR. The setter stores value ^ KeyCode and the getter applies the same XOR again,
	/// which restores the value as long as KeyCode is unchanged. For example, value 7 with key 5 is
	/// stored as 2, and 2 ^ 5 gives 7 back.
	/// </summary>
	public int SelectedWeaponID {
		set {
        	// 보안을 위해, 세이브 포멧 값을 그대로 데이터로 가지고 있지 않는다.
            nSelectedWeaponID = value ^ MainRootScript.KeyCode;
        }
        get {
            int nWeaponID = nSelectedWeaponID ^ MainRootScript.KeyCode;
			return nWeaponID;
        }
	}
}
