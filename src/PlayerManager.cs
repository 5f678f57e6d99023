/*
 * Spawns the player's hero under this object and keeps handles to it for the rest of the game.
 * Awake finds the shared data, UI and sound objects in the scene by name and subscribes to
 * MainRoot's game-state event. CreateCharacter or TutorialCreateCharacter then loads a hero prefab
 * from Resources, fills its PlayerAnimation with health, stamina, damage, critical, attack-speed
 * and weapon-effect values from the hero and weapon tables, and hands that script to the main game
 * UI. Later calls (healing, grenades, HP queries, animation resets) go through InstancePlayer and
 * the cached playerAnimation, and most do nothing or return a default while no hero exists.
 * Several combat numbers are stored XOR-masked with MainRoot's KeyCode.
 */
using UnityEngine;


public class PlayerManager : MonoBehaviour
{
	
	#region GameEvent

	/// <summary>
	/// Reasons delivered to ActiveGameItemUseEventChanged. GrenadeUse and StopTimerUse are raised
	/// by the wrappers further down; any value can also reach subscribers through the public
	/// OnActiveGameItemUseEventChanged.
	/// </summary>
	public enum GameItemUseEventReason
	{
		GrenadeUse,		
		StopTimerUse,		
		RamboShotGun,
		None
	}

	// Hero index in CharacterPrefabNameList order: Avante is hero 2, whose skill pulls materials in.
	public enum TestCharacter
	{
		Avante = 2
	}

	// 게임 아이템 사용 이벤트 정의
	public delegate void ItemUseEventHandler (object sender, GameItemUseEventReason reason);
	
	// 게임 아이템 사용 이벤트
	public event ItemUseEventHandler ActiveGameItemUseEventChanged;

	/// <summary>
	/// Reasons delivered to ActiveWarningEventChanged. This class raises DefaultLevel itself when
	/// the game enters StartWait.
	/// </summary>
	public enum WarningEventReason
	{
		DefaultLevel,		
		WarningLevel		
	}

	// 경고 이벤트 정의
	public delegate void WarningEventHandler (object sender, WarningEventReason reason);
	
	// 경고 이벤트
	public event WarningEventHandler ActiveWarningEventChanged;


	#endregion GameEvent

	
	/// <summary>
	/// Resources folder prefix. Joined with a CharacterPrefabNameList name it gives a load path
	/// such as "Prefabs/Player/PC_Cowboy".
	/// </summary>
	const string strPath = "Prefabs/Player/";
	/// <summary>
	/// These references are assigned once in Awake and never re-fetched, so each named scene object
	/// must outlive this manager.
	/// </summary>
	MainRoot MainRootScript;
	GameItemDataScript itemDataScript;
	CharacterStateScript CharacterState;
	ClientUserDataScript ClientDataScript;
	WeaponItemDataScript WeaponDataScript;
	GameDataManager DataManagerScript;
	UIMainGame UIMainGameScript;
	GUISound GUISoundScript;

	/// <summary>
	/// The spawned hero, or null before any spawn and after DestoryCharacter. The guarded methods
	/// below test it before touching playerAnimation.
	/// </summary>
	GameObject InstancePlayer;
	/// <summary>
	/// Cached PlayerAnimation of the spawned hero. DestoryCharacter does not clear it, so only the
	/// InstancePlayer check tells whether it belongs to a live hero.
	/// </summary>
	PlayerAnimation playerAnimation;

	[HideInInspector]
	public Vector3 VecHitMonster;
	/// <summary>
	/// Masked storage. Read and write it only through RamboMonsterDamage, because the raw value is
	/// XORed with KeyCode.
	/// </summary>
	int nRamboMonsterDamage;

	//수도사 광역 데미지 저장
	int nSlamRange;

	//드워프 슬로우 스피드
	int nSpeedReduction;
	/// <summary>
	/// Masked storage behind SpeedReductionSec. Like nSlamRange and nSpeedReduction, it holds value
	/// XOR KeyCode, not the plain number.
	/// </summary>
	int nSpeedReductionSec;

	// 카우보이 랜덤 슈팅 몬스터 수 
	[HideInInspector]
	public int nRamboMonsterShotCount;

	//카우보이 산탄 범위
	int nShotRange;
	
	/// <summary>
	/// The order must match the case numbers in CreateCharacter: index 0 is PC_Hunter and index 5
	/// is PC_Cowboy. ToString of a member yields the prefab file name.
	/// </summary>
	enum CharacterPrefabNameList {
		PC_Hunter,
		PC_Soldier,
		PC_Exorcist,
		PC_Adventurer,
		PC_Martial,
		PC_Cowboy
		}
	
	/// <summary>
	/// Every lookup assumes the named object exists. GameObject.Find returns null otherwise, and
	/// the GetComponent call on the next line then throws a NullReferenceException.
	/// </summary>
	void Awake ()
	{
		GameObject gameobj = GameObject.Find("MainRoot");
		MainRootScript = gameobj.GetComponent<MainRoot>();
		
		gameobj = GameObject.Find("ClientUserData");
		ClientDataScript = gameobj.GetComponent<ClientUserDataScript>();

		gameobj = GameObject.Find("HeroDataSettings");
		CharacterState = gameobj.GetComponent<CharacterStateScript>();
		
		gameobj = GameObject.Find("HeroWeaponDataSettings");
		WeaponDataScript = gameobj.GetComponent<WeaponItemDataScript>();

		gameobj = GameObject.Find("GameItemDataSettings");
		itemDataScript = gameobj.GetComponent<GameItemDataScript>();
		
		gameobj = GameObject.Find("GameDataManager");
		DataManagerScript = gameobj.GetComponent<GameDataManager>();

		gameobj = GameObject.Find("MainGameGUI");
		UIMainGameScript = gameobj.GetComponent<UIMainGame>();

		gameobj = GameObject.Find("GUISound");
		GUISoundScript = gameobj.GetComponent<GUISound>();

		// After this subscription, each MainRoot game-state change calls
		// Instance_ActiveMainGameEventChanged.
		MainRootScript.ActiveMainGameEventChanged += Instance_ActiveMainGameEventChanged;
	}


	/// <summary>
	/// The method checks MainRootScript.MainGameEventReason instead of the reason argument, so it
	/// acts on MainRoot's current state at the time of the call.
	/// </summary>
	void Instance_ActiveMainGameEventChanged (object sender, MainRoot.MainGameEventChangeReason reason)
	{
		if(MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartWait)
		{
			OnActiveWarningEventChanged(WarningEventReason.DefaultLevel);
		}
	}

	/// <summary>
	/// Spawns the hero whose index is resolved below, configures its PlayerAnimation from the hero
	/// and weapon tables, and registers it with the UI. It clears InstancePlayer first but does not
	/// destroy an earlier hero, so call DestoryCharacter before spawning again.
	/// </summary>
	public void CreateCharacter() 
	{
		InstancePlayer = null;
		
		CurrentCharacter = ClientDataScript.SelectedCharacter;

		// A lead selection other than -1 overrides the normal one. For example, SelectedCharacter
		// 1 with LeadSelectedCharacter 4 spawns PC_Martial.
		if(ClientDataScript.LeadSelectedCharacter != -1)
		{
			CurrentCharacter = ClientDataScript.LeadSelectedCharacter;
		}
	
		// An index outside 0–5 matches no case. Nothing is spawned, InstancePlayer stays null, and
		// playerAnimation keeps whatever it referenced before.
		switch(CurrentCharacter)
		{
		case 0:
			// This case calls Resources.Load without a type argument and casts the result. The
			// other cases pass typeof(GameObject). Either way the hero starts at this object's
			// position and rotation.
			GameObject Go = (GameObject)Instantiate(Resources.Load( strPath + CharacterPrefabNameList.PC_Hunter.ToString() ), transform.position, transform.rotation);
			InstancePlayer = Go;
			// Parenting the hero to this manager makes it move with the manager and sit under it
			// in the hierarchy.
			InstancePlayer.transform.parent = transform;
			playerAnimation = InstancePlayer.GetComponent<PlayerAnimation>();

			playerAnimation.WeaponObjectName = WeaponDataScript.GetWeaponObjectName(0);
			playerAnimation.SubWeaponObjectName = WeaponDataScript.GetSubWeaponObjectName(0);
			playerAnimation.WeaponMaterialTextureName= WeaponDataScript.GetWeaponMaterialTextureName(0);
			playerAnimation.SubWeaponMaterialTextureName = WeaponDataScript.GetSubWeaponMaterialTextureName(0);

			playerAnimation.SelectedCharacter = 0;
			playerAnimation.DefaultCharacterHP = CharacterState.GetHealthValue(0);
			playerAnimation.CurrentCharacterHP = CharacterState.GetHealthValue(0);

			// Normal hit damage is the hero's base damage plus the weapon's damage. For example,
			// 30 + 15 = 45.
			playerAnimation.MonsterDamage = CharacterState.GetDamageValue(0) + WeaponDataScript.GetWeaponDamage(0);
			playerAnimation.DefaultCharacterStamina = CharacterState.GetStaminaValue(0);
			playerAnimation.CurrentCharacterStamina = CharacterState.GetStaminaValue(0);
			
			playerAnimation.CriticalChance = WeaponDataScript.GetWeaponCriChance(0);
			// The weapon's critical damage is read as a percentage. With 150 the factor is 1.5, so
			// a MonsterDamage of 45 gives (int)67.5 = 67; the cast truncates.
			float fCriDamage = WeaponDataScript.GetWeaponCriDamage(0)*0.01f;
			playerAnimation.MonsterCriticalDamage = (int)(playerAnimation.MonsterDamage*fCriDamage);

			// Show-time damage is a flat 30 above normal damage, and its critical value uses the
			// same factor. For example, 45 gives 75, and 75 × 1.5 gives 112.
			playerAnimation.ShowTimeMonsterDamage = playerAnimation.MonsterDamage + 30;
			playerAnimation.ShowTimeMonsterCriticalDamage = (int)(playerAnimation.ShowTimeMonsterDamage*fCriDamage);
			
			// Weapon attack speed and hero stamina each add one percent per point to a base of
			// 1.0. Weapon 20 and stamina 10 give 1 + 0.2 + 0.1 = 1.3.
			float fFinalAttackSpeed = 1.0f + WeaponDataScript.GetWeaponAttackSpeed(0)*0.01f + CharacterState.GetStaminaValue(0)*0.01f;
			playerAnimation.fDefaultSpeed = 1.0f * fFinalAttackSpeed;
			
			playerAnimation.SlamChance = WeaponDataScript.GetWeaponSlamChance(0);
			playerAnimation.ShotChance= WeaponDataScript.GetWeaponShotChance(0);
			playerAnimation.ShotRange = WeaponDataScript.GetWeaponShotRange(0);
			playerAnimation.SlowChance = WeaponDataScript.GetWeaponSpeedReductionChance(0);
			// The slam range and the two slow values are stored on this manager through the masked
			// properties, not on playerAnimation.
			SlamRange = WeaponDataScript.GetWeaponSlamRange(0);
			SpeedReduction = WeaponDataScript.GetWeaponSpeedReduction(0);
			SpeedReductionSec= WeaponDataScript.GetWeaponSpeedReductionSec(0);


			// The Set calls come after every assignment above. A value assigned after them would
			// not yet be in place when they run.
			playerAnimation.SetAttackSpeed();
			playerAnimation.SetMaterialTexture();
			playerAnimation.SetCriChance();
			playerAnimation.SetSlamChance();
			playerAnimation.SetShotChance();
			playerAnimation.SetSlowChance();

			// From here on the main game UI works with this hero's script.
			UIMainGameScript.CurrentPlayerScript = playerAnimation;
			break;
		// Cases 1 to 5 repeat case 0 step by step with their own table index. A change to a stat
		// formula has to be made in all six cases to keep the heroes consistent.
		case 1:
			InstancePlayer = (GameObject)Instantiate(Resources.Load( strPath + CharacterPrefabNameList.PC_Soldier.ToString(), typeof(GameObject)), transform.position, transform.rotation);
			InstancePlayer.transform.parent = transform;
			playerAnimation = InstancePlayer.GetComponent<PlayerAnimation>();
			playerAnimation.WeaponObjectName = WeaponDataScript.GetWeaponObjectName(1);
			playerAnimation.SubWeaponObjectName = WeaponDataScript.GetSubWeaponObjectName(1);
			playerAnimation.WeaponMaterialTextureName = WeaponDataScript.GetWeaponMaterialTextureName(1);
			playerAnimation.SubWeaponMaterialTextureName = WeaponDataScript.GetSubWeaponMaterialTextureName(1);
			playerAnimation.SelectedCharacter = 1;
			playerAnimation.DefaultCharacterHP = CharacterState.GetHealthValue(1);
			playerAnimation.CurrentCharacterHP = CharacterState.GetHealthValue(1);
			playerAnimation.MonsterDamage = CharacterState.GetDamageValue(1) + WeaponDataScript.GetWeaponDamage(1);
			playerAnimation.DefaultCharacterStamina = CharacterState.GetStaminaValue(1);
			playerAnimation.CurrentCharacterStamina = CharacterState.GetStaminaValue(1);
			playerAnimation.CriticalChance = WeaponDataScript.GetWeaponCriChance(1);
			float fCriDamage_1 = WeaponDataScript.GetWeaponCriDamage(1)*0.01f;
			playerAnimation.MonsterCriticalDamage = (int)(playerAnimation.MonsterDamage*fCriDamage_1);
			playerAnimation.ShowTimeMonsterDamage = playerAnimation.MonsterDamage + 30;
			playerAnimation.ShowTimeMonsterCriticalDamage = (int)(playerAnimation.ShowTimeMonsterDamage*fCriDamage_1);
			
			float fFinalAttackSpeed_1 = 1.0f + WeaponDataScript.GetWeaponAttackSpeed(1)*0.01f + CharacterState.GetStaminaValue(1)*0.01f;
			playerAnimation.fDefaultSpeed = 1.0f * fFinalAttackSpeed_1;
			
			playerAnimation.SlamChance = WeaponDataScript.GetWeaponSlamChance(1);
			playerAnimation.ShotChance= WeaponDataScript.GetWeaponShotChance(1);
			playerAnimation.ShotRange = WeaponDataScript.GetWeaponShotRange(1);
			playerAnimation.SlowChance = WeaponDataScript.GetWeaponSpeedReductionChance(1);
			SlamRange = WeaponDataScript.GetWeaponSlamRange(1);
			SpeedReduction = WeaponDataScript.GetWeaponSpeedReduction(1);
			SpeedReductionSec= WeaponDataScript.GetWeaponSpeedReductionSec(1);

			playerAnimation.SetAttackSpeed();
			playerAnimation.SetMaterialTexture();
			playerAnimation.SetCriChance();
			playerAnimation.SetSlamChance();
			playerAnimation.SetShotChance();
			playerAnimation.SetSlowChance();
			UIMainGameScript.CurrentPlayerScript = playerAnimation;
			break;
		case 2:
			InstancePlayer = (GameObject)Instantiate(Resources.Load( strPath + CharacterPrefabNameList.PC_Exorcist.ToString(), typeof(GameObject)), transform.position, transform.rotation);
			InstancePlayer.transform.parent = transform;
			playerAnimation = InstancePlayer.GetComponent<PlayerAnimation>();
			playerAnimation.WeaponObjectName = WeaponDataScript.GetWeaponObjectName(2);
			playerAnimation.SubWeaponObjectName = WeaponDataScript.GetSubWeaponObjectName(2);
			playerAnimation.WeaponMaterialTextureName = WeaponDataScript.GetWeaponMaterialTextureName(2);
			playerAnimation.SubWeaponMaterialTextureName = WeaponDataScript.GetSubWeaponMaterialTextureName(2);
			playerAnimation.SelectedCharacter = 2;
			playerAnimation.DefaultCharacterHP = CharacterState.GetHealthValue(2);
			playerAnimation.CurrentCharacterHP = CharacterState.GetHealthValue(2);
			playerAnimation.MonsterDamage = CharacterState.GetDamageValue(2) + WeaponDataScript.GetWeaponDamage(2);
			playerAnimation.DefaultCharacterStamina = CharacterState.GetStaminaValue(2);
			playerAnimation.CurrentCharacterStamina = CharacterState.GetStaminaValue(2);
			playerAnimation.CriticalChance = WeaponDataScript.GetWeaponCriChance(2);
			float fCriDamage_2 = WeaponDataScript.GetWeaponCriDamage(2)*0.01f;
			playerAnimation.MonsterCriticalDamage = (int)(playerAnimation.MonsterDamage*fCriDamage_2);
			playerAnimation.ShowTimeMonsterDamage = playerAnimation.MonsterDamage + 30;
			playerAnimation.ShowTimeMonsterCriticalDamage = (int)(playerAnimation.ShowTimeMonsterDamage*fCriDamage_2);
			
			float fFinalAttackSpeed_2 = 1.0f + WeaponDataScript.GetWeaponAttackSpeed(2)*0.01f + CharacterState.GetStaminaValue(2)*0.01f;
			playerAnimation.fDefaultSpeed = 1.0f * fFinalAttackSpeed_2;
			
			playerAnimation.SlamChance = WeaponDataScript.GetWeaponSlamChance(2);
			playerAnimation.ShotChance= WeaponDataScript.GetWeaponShotChance(2);
			playerAnimation.ShotRange = WeaponDataScript.GetWeaponShotRange(2);
			playerAnimation.SlowChance = WeaponDataScript.GetWeaponSpeedReductionChance(2);
			SlamRange = WeaponDataScript.GetWeaponSlamRange(2);
			SpeedReduction = WeaponDataScript.GetWeaponSpeedReduction(2);
			SpeedReductionSec= WeaponDataScript.GetWeaponSpeedReductionSec(2);

			playerAnimation.SetAttackSpeed();
			playerAnimation.SetMaterialTexture();
			playerAnimation.SetCriChance();
			playerAnimation.SetSlamChance();
			playerAnimation.SetShotChance();
			playerAnimation.SetSlowChance();
			UIMainGameScript.CurrentPlayerScript = playerAnimation;
			break;
		case 3:
			InstancePlayer = (GameObject)Instantiate(Resources.Load( strPath + CharacterPrefabNameList.PC_Adventurer.ToString(), typeof(GameObject)), transform.position, transform.rotation);
			InstancePlayer.transform.parent = transform;
			playerAnimation = InstancePlayer.GetComponent<PlayerAnimation>();
			playerAnimation.WeaponObjectName = WeaponDataScript.GetWeaponObjectName(3);
			playerAnimation.SubWeaponObjectName = WeaponDataScript.GetSubWeaponObjectName(3);
			playerAnimation.WeaponMaterialTextureName = WeaponDataScript.GetWeaponMaterialTextureName(3);
			playerAnimation.SubWeaponMaterialTextureName = WeaponDataScript.GetSubWeaponMaterialTextureName(3);
			playerAnimation.SelectedCharacter = 3;
			playerAnimation.DefaultCharacterHP = CharacterState.GetHealthValue(3);
			playerAnimation.CurrentCharacterHP = CharacterState.GetHealthValue(3);
			playerAnimation.MonsterDamage = CharacterState.GetDamageValue(3) + WeaponDataScript.GetWeaponDamage(3);
			playerAnimation.DefaultCharacterStamina = CharacterState.GetStaminaValue(3);
			playerAnimation.CurrentCharacterStamina = CharacterState.GetStaminaValue(3);
			playerAnimation.CriticalChance = WeaponDataScript.GetWeaponCriChance(3);
			float fCriDamage_3 = WeaponDataScript.GetWeaponCriDamage(3)*0.01f;
			playerAnimation.MonsterCriticalDamage = (int)(playerAnimation.MonsterDamage*fCriDamage_3);
			playerAnimation.ShowTimeMonsterDamage = playerAnimation.MonsterDamage + 30;
			playerAnimation.ShowTimeMonsterCriticalDamage = (int)(playerAnimation.ShowTimeMonsterDamage*fCriDamage_3);
			
			float fFinalAttackSpeed_3 = 1.0f + WeaponDataScript.GetWeaponAttackSpeed(3)*0.01f + CharacterState.GetStaminaValue(3)*0.01f;
			playerAnimation.fDefaultSpeed = 1.0f * fFinalAttackSpeed_3;
			
			playerAnimation.SlamChance = WeaponDataScript.GetWeaponSlamChance(3);
			playerAnimation.ShotChance= WeaponDataScript.GetWeaponShotChance(3);
			playerAnimation.ShotRange = WeaponDataScript.GetWeaponShotRange(3);
			playerAnimation.SlowChance = WeaponDataScript.GetWeaponSpeedReductionChance(3);
			SlamRange = WeaponDataScript.GetWeaponSlamRange(3);
			SpeedReduction = WeaponDataScript.GetWeaponSpeedReduction(3);
			SpeedReductionSec= WeaponDataScript.GetWeaponSpeedReductionSec(3);

			playerAnimation.SetAttackSpeed();
			playerAnimation.SetMaterialTexture();
			playerAnimation.SetCriChance();
			playerAnimation.SetSlamChance();
			playerAnimation.SetShotChance();
			playerAnimation.SetSlowChance();
			UIMainGameScript.CurrentPlayerScript = playerAnimation;
			break;
		case 4:
			InstancePlayer = (GameObject)Instantiate(Resources.Load( strPath + CharacterPrefabNameList.PC_Martial.ToString(), typeof(GameObject)), transform.position, transform.rotation);
			InstancePlayer.transform.parent = transform;
			playerAnimation = InstancePlayer.GetComponent<PlayerAnimation>();
			playerAnimation.WeaponObjectName = WeaponDataScript.GetWeaponObjectName(4);
			playerAnimation.SubWeaponObjectName = WeaponDataScript.GetSubWeaponObjectName(4);
			playerAnimation.WeaponMaterialTextureName = WeaponDataScript.GetWeaponMaterialTextureName(4);
			playerAnimation.SubWeaponMaterialTextureName = WeaponDataScript.GetSubWeaponMaterialTextureName(4);
			playerAnimation.SelectedCharacter = 4;
			playerAnimation.DefaultCharacterHP = CharacterState.GetHealthValue(4);
			playerAnimation.CurrentCharacterHP = CharacterState.GetHealthValue(4);
			playerAnimation.MonsterDamage = CharacterState.GetDamageValue(4) + WeaponDataScript.GetWeaponDamage(4);
			playerAnimation.DefaultCharacterStamina = CharacterState.GetStaminaValue(4);
			playerAnimation.CurrentCharacterStamina = CharacterState.GetStaminaValue(4);
			playerAnimation.CriticalChance = WeaponDataScript.GetWeaponCriChance(4);
			float fCriDamage_4 = WeaponDataScript.GetWeaponCriDamage(4)*0.01f;
			playerAnimation.MonsterCriticalDamage = (int)(playerAnimation.MonsterDamage*fCriDamage_4);
			playerAnimation.ShowTimeMonsterDamage = playerAnimation.MonsterDamage + 30;
			playerAnimation.ShowTimeMonsterCriticalDamage = (int)(playerAnimation.ShowTimeMonsterDamage*fCriDamage_4);
			
			float fFinalAttackSpeed_4 = 1.0f + WeaponDataScript.GetWeaponAttackSpeed(4)*0.01f + CharacterState.GetStaminaValue(4)*0.01f;
			playerAnimation.fDefaultSpeed = 1.0f * fFinalAttackSpeed_4;
			
			playerAnimation.SlamChance = WeaponDataScript.GetWeaponSlamChance(4);
			playerAnimation.ShotChance= WeaponDataScript.GetWeaponShotChance(4);
			playerAnimation.ShotRange = WeaponDataScript.GetWeaponShotRange(4);
			playerAnimation.SlowChance = WeaponDataScript.GetWeaponSpeedReductionChance(4);
			SlamRange = WeaponDataScript.GetWeaponSlamRange(4);
			SpeedReduction = WeaponDataScript.GetWeaponSpeedReduction(4);
			SpeedReductionSec= WeaponDataScript.GetWeaponSpeedReductionSec(4);

			playerAnimation.SetAttackSpeed();
			playerAnimation.SetMaterialTexture();
			playerAnimation.SetCriChance();
			playerAnimation.SetSlamChance();
			playerAnimation.SetShotChance();
			playerAnimation.SetSlowChance();
			UIMainGameScript.CurrentPlayerScript = playerAnimation;
			break;
		case 5:
			InstancePlayer = (GameObject)Instantiate(Resources.Load( strPath + CharacterPrefabNameList.PC_Cowboy.ToString(), typeof(GameObject)), transform.position, transform.rotation);
			InstancePlayer.transform.parent = transform;
			playerAnimation = InstancePlayer.GetComponent<PlayerAnimation>();
			playerAnimation.WeaponObjectName = WeaponDataScript.GetWeaponObjectName(5);
			playerAnimation.SubWeaponObjectName = WeaponDataScript.GetSubWeaponObjectName(5);
			playerAnimation.WeaponMaterialTextureName = WeaponDataScript.GetWeaponMaterialTextureName(5);
			playerAnimation.SubWeaponMaterialTextureName = WeaponDataScript.GetSubWeaponMaterialTextureName(5);
			playerAnimation.SelectedCharacter = 5;
			playerAnimation.DefaultCharacterHP = CharacterState.GetHealthValue(5);
			playerAnimation.CurrentCharacterHP = CharacterState.GetHealthValue(5);
			playerAnimation.MonsterDamage = CharacterState.GetDamageValue(5) + WeaponDataScript.GetWeaponDamage(5);
			playerAnimation.DefaultCharacterStamina = CharacterState.GetStaminaValue(5);
			playerAnimation.CurrentCharacterStamina = CharacterState.GetStaminaValue(5);
			playerAnimation.CriticalChance = WeaponDataScript.GetWeaponCriChance(5);
			// Only the PC_Cowboy case passes the selected weapon's upgrade data to the animation
			// script.
			playerAnimation.WeaponValueData = WeaponDataScript.GetSelectedWeaponUpgradeData(5);
			float fCriDamage_5 = WeaponDataScript.GetWeaponCriDamage(5)*0.01f;
			playerAnimation.MonsterCriticalDamage = (int)(playerAnimation.MonsterDamage*fCriDamage_5);
			playerAnimation.ShowTimeMonsterDamage = playerAnimation.MonsterDamage + 30;
			playerAnimation.ShowTimeMonsterCriticalDamage = (int)(playerAnimation.ShowTimeMonsterDamage*fCriDamage_5);
			
			float fFinalAttackSpeed_5 = 1.0f + WeaponDataScript.GetWeaponAttackSpeed(5)*0.01f + CharacterState.GetStaminaValue(5)*0.01f;
			playerAnimation.fDefaultSpeed = 1.0f * fFinalAttackSpeed_5;
			
			playerAnimation.SlamChance = WeaponDataScript.GetWeaponSlamChance(5);
			playerAnimation.ShotChance= WeaponDataScript.GetWeaponShotChance(5);
			playerAnimation.ShotRange = WeaponDataScript.GetWeaponShotRange(5);
			playerAnimation.SlowChance = WeaponDataScript.GetWeaponSpeedReductionChance(5);
			SlamRange = WeaponDataScript.GetWeaponSlamRange(5);
			SpeedReduction = WeaponDataScript.GetWeaponSpeedReduction(5);
			SpeedReductionSec= WeaponDataScript.GetWeaponSpeedReductionSec(5);

			playerAnimation.SetAttackSpeed();
			playerAnimation.SetMaterialTexture();
			playerAnimation.SetCriChance();
			playerAnimation.SetSlamChance();
			playerAnimation.SetShotChance();
			playerAnimation.SetSlowChance();
			UIMainGameScript.CurrentPlayerScript = playerAnimation;
			break;
		}
	}


	/// <summary>
	/// Spawns a fixed tutorial hero or, when bCreated is true, only refills its HP. The stats come
	/// straight from the tables at upgrade index 1 instead of the per-hero getters. No show-time
	/// damage is set, and CurrentCharacter is left unchanged.
	/// </summary>
	public void TutorialCreateCharacter(bool bCreated) 
	{
		if(!bCreated)
		{
			GameObject Go = (GameObject)Instantiate(Resources.Load( strPath + CharacterPrefabNameList.PC_Hunter.ToString() ), transform.position, transform.rotation);
			InstancePlayer = Go;
			InstancePlayer.transform.parent = transform;
			playerAnimation = InstancePlayer.GetComponent<PlayerAnimation>();
			
			playerAnimation.WeaponObjectName = WeaponDataScript.GetWeaponObjectName(0);
			playerAnimation.SubWeaponObjectName = WeaponDataScript.GetSubWeaponObjectName(0);
			playerAnimation.WeaponMaterialTextureName= WeaponDataScript.GetWeaponMaterialTextureName(0);
			playerAnimation.SubWeaponMaterialTextureName = WeaponDataScript.GetSubWeaponMaterialTextureName(0);
			
			playerAnimation.SelectedCharacter = 0;
			// Health, damage and stamina all use entry 1 of hero 0's state lists, so those lists
			// need at least two entries.
			playerAnimation.DefaultCharacterHP = CharacterState.CharacterState[0].stateHealth[1].HealthValue;
			playerAnimation.CurrentCharacterHP = CharacterState.CharacterState[0].stateHealth[1].HealthValue;
			
			// The tutorial weapon is the first weapon in hero 0's collection. Its id keys
			// DicWeaponDataList, and upgrade entry 1 supplies the weapon values below.
			int nWeaponId = WeaponDataScript.CharacWeaponDataList[0].WeaponCollectList[0].WeaponID;
			playerAnimation.MonsterDamage = CharacterState.CharacterState[0].stateDamage[1].DamageValue + WeaponDataScript.DicWeaponDataList[nWeaponId].WeaponUpgradeList[1].AddDamage;
			playerAnimation.DefaultCharacterStamina = CharacterState.CharacterState[0].stateStamina[1].StaminaValue;
			playerAnimation.CurrentCharacterStamina = CharacterState.CharacterState[0].stateStamina[1].StaminaValue;
			
			playerAnimation.CriticalChance = WeaponDataScript.DicWeaponDataList[nWeaponId].WeaponUpgradeList[1].AddCriChance;
			// Critical damage still comes from the getter for hero 0, not from the upgrade entry
			// the other weapon values use.
			float fCriDamage = WeaponDataScript.GetWeaponCriDamage(0)*0.01f;
			playerAnimation.MonsterCriticalDamage = (int)(playerAnimation.MonsterDamage*fCriDamage);

			// This reads DefaultCharacterStamina assigned a few lines above, so that assignment
			// must stay before this formula.
			float fFinalAttackSpeed = 1.0f + WeaponDataScript.DicWeaponDataList[nWeaponId].WeaponUpgradeList[1].AddAttackSpeed*0.01f + playerAnimation.DefaultCharacterStamina *0.01f;
			playerAnimation.fDefaultSpeed = 1.0f * fFinalAttackSpeed;
			
			playerAnimation.SlamChance = WeaponDataScript.DicWeaponDataList[nWeaponId].WeaponUpgradeList[1].SlamProb;
			playerAnimation.ShotChance= WeaponDataScript.DicWeaponDataList[nWeaponId].WeaponUpgradeList[1].ShotProb;
			playerAnimation.ShotRange = WeaponDataScript.DicWeaponDataList[nWeaponId].WeaponUpgradeList[1].ShotRange;
			playerAnimation.SlowChance = WeaponDataScript.DicWeaponDataList[nWeaponId].WeaponUpgradeList[1].SpeedReductionProb;
			SlamRange = WeaponDataScript.DicWeaponDataList[nWeaponId].WeaponUpgradeList[1].SlamRange;
			SpeedReduction = WeaponDataScript.DicWeaponDataList[nWeaponId].WeaponUpgradeList[1].SpeedReduction;
			SpeedReductionSec= WeaponDataScript.DicWeaponDataList[nWeaponId].WeaponUpgradeList[1].SpeedReductionSec;

			playerAnimation.SetAttackSpeed();
			playerAnimation.SetMaterialTexture();
			playerAnimation.SetCriChance();
			playerAnimation.SetSlamChance();
			playerAnimation.SetShotChance();
			playerAnimation.SetSlowChance();

			UIMainGameScript.CurrentPlayerScript = playerAnimation;
		}
		else
		{
			// This branch relies on an earlier call with bCreated false having set
			// playerAnimation. It resets current HP to the same table value the spawn used.
			playerAnimation.CurrentCharacterHP = CharacterState.CharacterState[0].stateHealth[1].HealthValue;
		}
	}

	//애니메이션을 Default로 초기화함
	public void Release()
	{
		// Resets the hero's animation state but keeps the instance, unlike DestoryCharacter.
		if(InstancePlayer != null)
		{
			playerAnimation.Release();
			playerAnimation.DefaultAnimation();
		}
	}

	/// <summary>
	/// Runs the animation script's Release and ReleaseEvent before destroying the instance, then
	/// nulls InstancePlayer so the guarded methods stop using the hero.
	/// </summary>
	public void DestoryCharacter()
	{
		if(InstancePlayer != null)
		{
			playerAnimation.Release();
			playerAnimation.ReleaseEvent();

			Destroy(InstancePlayer);
			InstancePlayer = null;
		}
	}

	/// <summary>
	/// Returns the attack-speed multiplier computed at spawn, or 1.0 when no hero exists.
	/// </summary>
	public float CharacterSpeed()
	{
		if(InstancePlayer != null)
		{
			return playerAnimation.fDefaultSpeed;
		}

		return 1.0f;
	}

	/// <summary>
	/// Returns false while no hero exists.
	/// </summary>
	public bool LoseAnimation()
	{
		if(InstancePlayer != null)
		{
			return playerAnimation.bLose;
		}
		
		return false;
	}

	/// <summary>
	/// Forwards to the hero's script and does nothing when no hero exists.
	/// </summary>
	public void UpdateMissileDamage(int nDamage)
	{
		if(InstancePlayer != null)
		{
			playerAnimation.UpdateMissileDamage(nDamage);
		}
	}

	//캐릭이 특정 지점 입장시 퍼지는 데미지 텍스트 오브젝트 활성화 (Enemy7)
	public void SetShowTime()
	{
		// Uses a local playerAnimation fetched from the instance, which hides the field. It is the
		// same component the spawn cached.
		if(InstancePlayer != null)
		{
			PlayerAnimation playerAnimation = InstancePlayer.GetComponent<PlayerAnimation>();
			playerAnimation.SetShowTime();
		}
	}

	//캐릭이 특정 지점 퇴장시 퍼지는 데미지 텍스트 오브젝트 비활성화. (Enemy7) 
	public void DisableShowTime()
	{
		if(InstancePlayer != null)
		{
			PlayerAnimation playerAnimation = InstancePlayer.GetComponent<PlayerAnimation>();
			playerAnimation.DisableShowTime();
		}
	}

	//힐 사용 
	public void UseHeal()
	{
		if(InstancePlayer != null)
		{
			PlayerAnimation playerAnimation = InstancePlayer.GetComponent<PlayerAnimation>();
			// SetRelay runs before the HP reset, and the reset comes last whatever SetRelay does
			// to HP.
			playerAnimation.SetRelay();
			// A heal restores the HP to the default HP that was set when the hero was spawned.
			playerAnimation.CurrentCharacterHP = playerAnimation.DefaultCharacterHP;
		}
	}

	/// <summary>
	/// Plays the throw on the hero only. It raises no event; GrenadeUse does that.
	/// </summary>
	public void UseGrenade()
		{
		if(InstancePlayer != null)
		{
			PlayerAnimation playerAnimation = InstancePlayer.GetComponent<PlayerAnimation>();
			playerAnimation.ThrowPlay();
		}
	}


	/// <summary>
	/// The heal slot responds only in StartGame, so it is inactive in the tutorial.
	/// </summary>
	public void ItemSlot1Click()
	{
		if(MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartGame)
		{
			UseSkill(0);
		}
	}

	/// <summary>
	/// The grenade slot responds in both StartGame and StartTutorialGame.
	/// </summary>
	public void ItemSlot2Click()
	{
		if(MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartGame 
		   || MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame)
		{
			UseSkill(1);
		}
	}

		/// <summary>
		/// Raises the item-use event for listeners. This is separate from UseGrenade, which
		/// animates the hero.
		/// </summary>
		public void GrenadeUse(){
		OnActiveGameItemUseEventChanged(GameItemUseEventReason.GrenadeUse);
	}

	public void StopTimerUse(){
		OnActiveGameItemUseEventChanged(GameItemUseEventReason.StopTimerUse);
	}

	
	/// <summary>
	/// Skill 0 heals and skill 1 throws a grenade, each blocked by the UI's in-use flag. The slot
	/// textures are refreshed on every call, even when nothing was used.
	/// </summary>
	public void UseSkill( int nSkill  )
	{
		if(nSkill == 0 && !UIMainGameScript.bHealthUse)
		{
			// The count is decremented and then clamped. A quantity of 0 becomes -1, is set back
			// to 0, and the heal still applies.
			itemDataScript.HealthQuantity--;
			if(itemDataScript.HealthQuantity <= 0)
			{
				itemDataScript.HealthQuantity = 0;
			}
			
			UseHeal();
		}
		
		// This also reads playerAnimation.bThrowPlay directly, without the InstancePlayer check,
		// so a throw already playing blocks another.
		if(nSkill == 1 && !UIMainGameScript.bGrenadeUse  && !playerAnimation.bThrowPlay)
		{
			itemDataScript.GrenadeQuantity--;
			if(itemDataScript.GrenadeQuantity <= 0)
			{
				itemDataScript.GrenadeQuantity = 0;
			}
			
			UseGrenade();
		}
		
		UIMainGameScript.SetSlotItemTexture();
	}
	
	//아이템 이펙트 사용 (bGrenade, bStopTimer)
	public void OnActiveGameItemUseEventChanged(GameItemUseEventReason reason) {
		// Subscribers are called only when at least one is attached. This is the shared entry for
		// both wrapper methods.
		if (ActiveGameItemUseEventChanged != null) {
			ActiveGameItemUseEventChanged(this, reason);
		}
	}

	/// <summary>
	/// Raises the warning event. Instance_ActiveMainGameEventChanged calls it with DefaultLevel.
	/// </summary>
	public void OnActiveWarningEventChanged(WarningEventReason reason) {
		if (ActiveWarningEventChanged != null) {
			ActiveWarningEventChanged(this, reason);
		}
	}

	/// <summary>
	/// The HP accessors return 0 when no hero exists, so 0 can mean either no hero or a hero with
	/// no HP.
	/// </summary>
	public int GetDefaultCharacterHP()
	{
		if(InstancePlayer != null)
		{
			return playerAnimation.DefaultCharacterHP;
		}
		return 0;
	}

	public int GetCurrentCharacterHP()
	{
		if(InstancePlayer != null)
		{
			return playerAnimation.CurrentCharacterHP;
		}
		return 0;
	}

	/// <summary>
	/// Unlike the other accessors, this skips the InstancePlayer check. It returns null before the
	/// first spawn and keeps returning the old reference after DestoryCharacter.
	/// </summary>
	public PlayerAnimation GetCurrentCharacScript()
	{
		return playerAnimation;
	}

	/// <summary>
	/// Plays the hero's wait animation and does nothing when no hero exists.
	/// </summary>
	public void CharacterWaitAniPlay()
	{
		if(InstancePlayer != null)
		{
			playerAnimation.WaitPlay();
		}
	}

	/// <summary>
	/// Each masked property stores value XOR KeyCode and XORs again on read. With KeyCode 5,
	/// setting 12 stores 9, and reading gives 9 ^ 5 = 12. If KeyCode changes between a set and a
	/// get, the read value differs.
	/// </summary>
	public int RamboMonsterDamage {
		get {
			int UnKey =nRamboMonsterDamage ^ MainRootScript.KeyCode ;
			return UnKey;
		}
		set {
			nRamboMonsterDamage= value ^ MainRootScript.KeyCode;
		}
	}

	/// <summary>
	/// Masked like RamboMonsterDamage. Because the backing field starts at 0, a read before any set
	/// returns KeyCode itself.
	/// </summary>
	public int SlamRange {
		get {
			int UnKey =nSlamRange ^ MainRootScript.KeyCode ;
			return UnKey;
		}
		set {
			nSlamRange= value ^ MainRootScript.KeyCode;
		}
	}

	/// <summary>
	/// Set by the spawn methods from the weapon's speed-reduction value and unmasked on each read.
	/// </summary>
	public int SpeedReduction {
		get {
			int UnKey =nSpeedReduction ^ MainRootScript.KeyCode ;
			return UnKey;
		}
		set {
			nSpeedReduction= value ^ MainRootScript.KeyCode;
		}
	}

	/// <summary>
	/// Set by the spawn methods from the weapon's speed-reduction duration and masked the same way.
	/// </summary>
	public int SpeedReductionSec {
		get {
			int UnKey =nSpeedReductionSec ^ MainRootScript.KeyCode ;
			return UnKey;
		}
		set {
			nSpeedReductionSec= value ^ MainRootScript.KeyCode;
		}
	}

	/// <summary>
	/// Masked like the other properties. The spawn methods put the weapon's shot range on
	/// playerAnimation, not here.
	/// </summary>
	public int ShotRange {
		get {
			int UnKey =nShotRange ^ MainRootScript.KeyCode ;
			return UnKey;
		}
		set {
			nShotRange= value ^ MainRootScript.KeyCode;
		}
	}

	/// <summary>
	/// The hero index resolved by CreateCharacter, stored masked. It selects the prefab and the
	/// table index.
	/// </summary>
	public int CurrentCharacter {
		get {
			int UnKey =nCurrentCharacter ^ MainRootScript.KeyCode ;
			return UnKey;
		}
		set {
			nCurrentCharacter= value ^ MainRootScript.KeyCode;
		}
	}
	/// <summary>
	/// Stays 0 until the first CreateCharacter call, so an earlier read of CurrentCharacter returns
	/// KeyCode.
	/// </summary>
	int nCurrentCharacter;
}
