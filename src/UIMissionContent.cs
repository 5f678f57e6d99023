/*
 * Fills one mission row of the popup and handles its take button. UIMission instantiates the row
 * and sets MissionID; Start then caches data components and child widgets and calls
 * SetMissionContent. That method reads the mission from MissionDataScript.DicMissionDataList,
 * compares the required amount with the player's progress for its MissionType, and sets the labels
 * and button. A mission with a nonzero NextMissionID shows its progress and an enabled button once
 * the requirement is met; one with NextMissionID 0 is shown as the finished end of its chain.
 * OnMissionTake passes the ID back to UIMission.MissionClear.
 */
using UnityEngine;

public class UIMissionContent : MonoBehaviour
{
	private ClientUserDataScript	ClientDataScript;
	private UserRecordDataScript ClientRecordDataScript;
	private UserScoreTableScript ScoreTableScript;
	private CharacterStateScript CharacterState;
	private WeaponItemDataScript WeaponDataScript;
	
	private MissionDataScript MissionScript;
	private UIMission UIMissionScript;
	
	private UILabel MissionMessageLabel;
	private UILabel MissionConditionLabel;
	private UILabel MissionRewardLabel;
	
	private UISprite MissionTakeSprite;
	
	/// <summary>
	/// Set by UIMission right after Instantiate; Unity runs Start later, before the object's first
	/// frame, so SetMissionContent sees the assigned ID. It must be a key of DicMissionDataList.
	/// </summary>
	public int MissionID = -1;
	public int RealMissionID = -1;
	
	/// <summary>
	/// Set only in the end-of-chain branch of SetMissionContent; while it is true, OnMissionTake
	/// does nothing.
	/// </summary>
	private bool bComplete = false;
	
	
	// Use this for initialization
	void Start ()
	{
		// Every row repeats these scene lookups when it starts, and each named object must exist.
		GameObject ClientUserDataObject = GameObject.Find("ClientUserData");
		ClientDataScript = ClientUserDataObject.GetComponent<ClientUserDataScript>();
		
		GameObject UserInfomationData = GameObject.Find("UserInfomationData");
		ScoreTableScript = UserInfomationData.GetComponent<UserScoreTableScript>();
		
		GameObject CharacterStateObject = GameObject.Find("HeroDataSettings");
		CharacterState = CharacterStateObject.GetComponent<CharacterStateScript>();
		
		GameObject UserMissionData = GameObject.Find("MissionDataSettings");
		MissionScript = UserMissionData.GetComponent<MissionDataScript>();

		GameObject UserRecordData = GameObject.Find("ClientUserRecordData");
		ClientRecordDataScript = UserRecordData.GetComponent<UserRecordDataScript>();
		
		GameObject UserWeaponData = GameObject.Find("HeroWeaponDataSettings");
		WeaponDataScript = UserWeaponData.GetComponent<WeaponItemDataScript>();
		
		// Row actions use this UIMission instance for both the bMissionSuccess check and
		// MissionClear.
		GameObject MissionLevelObject = GameObject.Find("MissionGUI");
		UIMissionScript = MissionLevelObject.GetComponent<UIMission>();
		
		// Child widgets are matched by object name, so the prefab must contain children with these
		// three label names.
		UILabel[] MissionLabels = this.GetComponentsInChildren<UILabel>();
		for(int i = 0, imax = MissionLabels.Length; i < imax; i++)
		{
			if(MissionLabels[i].name == "MissionMessageLabel")
            {
                MissionMessageLabel = MissionLabels[i];
            }
			else if(MissionLabels[i].name == "MissionConditionLabel")
            {
                MissionConditionLabel = MissionLabels[i];
            }
			else if(MissionLabels[i].name == "MissionRewardLabel")
            {
                MissionRewardLabel = MissionLabels[i];
            }
		}
		// The take button is the child sprite named MissionTakeSprite.
		UISprite[] MissionButton = this.GetComponentsInChildren<UISprite>();
		for(int i = 0, imax = MissionButton.Length; i < imax; i++)
		{
			if(MissionButton[i].name == "MissionTakeSprite")
            {
                MissionTakeSprite = MissionButton[i];
            }
		}
		
		SetMissionContent();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	/// <summary>
	/// Called by UIMission.SetMissionMessageRelease just before the row is destroyed; its body is
	/// empty.
	/// </summary>
	public void Release()
 	{
 	}
	
	/// <summary>
	/// Every branch below indexes DicMissionDataList with MissionID, so the ID must be in the
	/// active set when Start runs.
	/// </summary>
	private void SetMissionContent()
	{
		string MissionMsg = string.Empty;
		// Progress format with the current value first and the required value second, for example
		// (120/100).
		string ConditionStr = "({0}/{1})";
		int GetConditionLevel = 0;
		// MissionCondition is the required amount that progress is compared against.
		int NeedConditionLevel = MissionScript.DicMissionDataList[MissionID].MissionCondition;
		
		// A nonzero NextMissionID marks a mission that shows progress and a take button; zero
		// marks the final mission of its chain, handled in the else branch.
		if(MissionScript.DicMissionDataList[MissionID].NextMissionID != 0)
		{
		
		// Each case picks a message template with a {0} slot for the required amount and reads the
		// matching progress value; a type with no case leaves the message empty and progress at 0.
		switch(MissionScript.DicMissionDataList[MissionID].MissionType)
		{
		case MissionType.KillZombie:
			MissionMsg = "좀비 {0}마리를 잡아라";
			GetConditionLevel = ClientRecordDataScript.ZombieKillCount;
			break;
		case MissionType.KillKangsi:
			MissionMsg = "강시 {0}마리를 잡아라";
			GetConditionLevel = ClientRecordDataScript.ChinaZombieKillCount;
			break;
		case MissionType.KillMirra:
			MissionMsg = "미라 {0}마리를 잡아라";
			GetConditionLevel = ClientRecordDataScript.MirraKillCount;
			break;
		case MissionType.KillVayne:
			// MissionChar is a 1-based character number, so 1 reads element 0 of the character
			// array; CharacWeaponDataList below is indexed the same way.
			MissionMsg = CharacterState.CharacterState[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + "으로 마스크맨 {0}마리를 잡아라";
			GetConditionLevel = ClientRecordDataScript.VayneKillCount;
			break;
			case MissionType.KillDragon:
			MissionMsg = CharacterState.CharacterState[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + "으로 용가리 {0}마리를 잡아라";
			GetConditionLevel = ClientRecordDataScript.DragonKillCount;
			break;
		case MissionType.GainIronStone:
			MissionMsg = "철광석 {0}개를 획득하라";
			// The four material cases pass the MaterialID of entries 0, 1, 2 and 3 of
			// EditorWeaponMaterialDataList to GetCollectMaterialCount.
			GetConditionLevel = WeaponDataScript.GetCollectMaterialCount(WeaponDataScript.EditorWeaponMaterialDataList[0].MaterialID);
			break;
		case MissionType.GainCrystal:
			MissionMsg = "수정석 {0}개를 획득하라";
			GetConditionLevel = WeaponDataScript.GetCollectMaterialCount(WeaponDataScript.EditorWeaponMaterialDataList[1].MaterialID);
			break;
		case MissionType.GainFireStone:
			MissionMsg = "화염석 {0}개를 획득하라";
			GetConditionLevel = WeaponDataScript.GetCollectMaterialCount(WeaponDataScript.EditorWeaponMaterialDataList[2].MaterialID);
			break;
		case MissionType.GainSoulStone:
			MissionMsg = "영혼석 {0}개를 획득하라";
			GetConditionLevel = WeaponDataScript.GetCollectMaterialCount(WeaponDataScript.EditorWeaponMaterialDataList[3].MaterialID);
			break;
		case MissionType.Level:
			MissionMsg = "레벨 {0}을 달성하라";
			GetConditionLevel = ClientDataScript.PlayerLevel;
			break;
		case MissionType.Wave:
			MissionMsg = CharacterState.CharacterState[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + "으로 {0}Wave까지 도달하라";
			// The 0-based character index picks one of MaxWave0 to MaxWave5; any other index
			// leaves progress at 0.
			if(MissionScript.DicMissionDataList[MissionID].MissionChar - 1 == 0)
			GetConditionLevel = ClientRecordDataScript.MaxWave0;
			else if(MissionScript.DicMissionDataList[MissionID].MissionChar - 1 == 1)
			GetConditionLevel = ClientRecordDataScript.MaxWave1;
			else if(MissionScript.DicMissionDataList[MissionID].MissionChar - 1 == 2)
			GetConditionLevel = ClientRecordDataScript.MaxWave2;
			else if(MissionScript.DicMissionDataList[MissionID].MissionChar - 1 == 3)
			GetConditionLevel = ClientRecordDataScript.MaxWave3;
			else if(MissionScript.DicMissionDataList[MissionID].MissionChar - 1 == 4)
			GetConditionLevel = ClientRecordDataScript.MaxWave4;
			else if(MissionScript.DicMissionDataList[MissionID].MissionChar - 1 == 5)
			GetConditionLevel = ClientRecordDataScript.MaxWave5;
			break;
		case MissionType.UpgradeDamage:
			// The three stat upgrade cases read DamageLevel, HealthLevel or StaminaLevel of the
			// chosen character.
			MissionMsg = CharacterState.CharacterState[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + "의 공격력을 {0}단계까지 업그레이드";
			GetConditionLevel = CharacterState.CharacterState[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].DamageLevel;
			break;
		case MissionType.UpgradeHealth:
			MissionMsg = CharacterState.CharacterState[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + "의 체력을 {0}단계까지 업그레이드";
			GetConditionLevel = CharacterState.CharacterState[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HealthLevel;
			break;
		case MissionType.UpgradeStamina:
			MissionMsg = CharacterState.CharacterState[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + "의 공격속도를 {0}단계까지 업그레이드";
			GetConditionLevel = CharacterState.CharacterState[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].StaminaLevel;
			break;
		case MissionType.CRankUpgrade:
			MissionMsg = WeaponDataScript.CharacWeaponDataList[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + "의 기본무기를 {0}단계까지 업그레이드";
			// C, B, A and S rank upgrades read WeaponUpgradeLevel from slots 0, 1, 2 and 3 of that
			// character's WeaponCollectList.
			GetConditionLevel = WeaponDataScript.CharacWeaponDataList[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].WeaponCollectList[0].WeaponUpgradeLevel;
			break;
		case MissionType.BRankUpgrade:
			MissionMsg = WeaponDataScript.CharacWeaponDataList[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + "의 B급 무기를 {0}단계까지 업그레이드";
			GetConditionLevel = WeaponDataScript.CharacWeaponDataList[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].WeaponCollectList[1].WeaponUpgradeLevel;
			break;
		case MissionType.ARankUpgrade:
			MissionMsg = WeaponDataScript.CharacWeaponDataList[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + "의 A급 무기를 {0}단계까지 업그레이드";
			GetConditionLevel = WeaponDataScript.CharacWeaponDataList[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].WeaponCollectList[2].WeaponUpgradeLevel;
			break;
		case MissionType.SRankUpgrade:
			MissionMsg = WeaponDataScript.CharacWeaponDataList[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + "의 S급 무기를 {0}단계까지 업그레이드";
			GetConditionLevel = WeaponDataScript.CharacWeaponDataList[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].WeaponCollectList[3].WeaponUpgradeLevel;
			break;

		}

		// Met when progress reaches the requirement: a requirement of 100 with 120 kills is met,
		// with 99 it is not.
		MissionComplete((NeedConditionLevel <= GetConditionLevel)?true:false);
			
		// The required amount fills the template; formatting comes after MissionComplete, which
		// only changes the color and the button.
		MissionMsg = string.Format(MissionMsg,NeedConditionLevel);
		ConditionStr = string.Format(ConditionStr,GetConditionLevel,NeedConditionLevel);
		
		MissionMessageLabel.text = MissionMsg;
		
		MissionConditionLabel.text = ConditionStr;
		
		// The reward label shows the ToString result of MissionReward.
		MissionRewardLabel.text = MissionScript.DicMissionDataList[MissionID].MissionReward.ToString();
		}
		else
		{
			// Marks the row as finished so OnMissionTake ignores it.
			bComplete = true;
		// Only the bracketed header text chosen in this switch is shown; neither the required nor
		// the current value is displayed for a finished chain.
		switch(MissionScript.DicMissionDataList[MissionID].MissionType)
		{
		case MissionType.KillZombie:
			MissionMsg = "[좀비사냥]\n";
			GetConditionLevel = ClientRecordDataScript.ZombieKillCount;
			break;
		case MissionType.KillKangsi:
			MissionMsg = "[강시사냥]\n";
			GetConditionLevel = ClientRecordDataScript.ChinaZombieKillCount;
			break;
		case MissionType.KillMirra:
			MissionMsg = "[미라사냥]\n";
			GetConditionLevel = ClientRecordDataScript.MirraKillCount;
			break;
		case MissionType.KillVayne:
			MissionMsg = "[마스크사냥]\n";
			GetConditionLevel = ClientRecordDataScript.MirraKillCount;
			break;
		case MissionType.KillDragon:
			MissionMsg = "[용사냥]\n";
			GetConditionLevel = ClientRecordDataScript.MirraKillCount;
			break;
		case MissionType.GainIronStone:
			MissionMsg = "[철광석수집]\n";
			GetConditionLevel = WeaponDataScript.GetCollectMaterialCount(WeaponDataScript.EditorWeaponMaterialDataList[0].MaterialID);
			break;
		case MissionType.GainCrystal:
			MissionMsg = "[수정석수집]\n";
			GetConditionLevel = WeaponDataScript.GetCollectMaterialCount(WeaponDataScript.EditorWeaponMaterialDataList[1].MaterialID);
			break;
		case MissionType.GainFireStone:
			MissionMsg = "[화염석수집]\n";
			GetConditionLevel = WeaponDataScript.GetCollectMaterialCount(WeaponDataScript.EditorWeaponMaterialDataList[2].MaterialID);
			break;
		case MissionType.GainSoulStone:
			MissionMsg = "[영혼석수집]\n";
			GetConditionLevel = WeaponDataScript.GetCollectMaterialCount(WeaponDataScript.EditorWeaponMaterialDataList[3].MaterialID);
			break;
		case MissionType.Level:
			MissionMsg = "[레벨달성]\n";
			GetConditionLevel = ClientDataScript.PlayerLevel;
			break;
		case MissionType.Wave:
			MissionMsg = "[" + CharacterState.CharacterState[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + " Wave] \n";
			GetConditionLevel = ClientDataScript.PlayerLevel;
			break;
		case MissionType.UpgradeDamage:
			MissionMsg = "[" + CharacterState.CharacterState[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + " 공격력] \n";
			GetConditionLevel = CharacterState.CharacterState[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].DamageLevel;
			break;
		case MissionType.UpgradeHealth:
			MissionMsg = "[" + CharacterState.CharacterState[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + " 체력] \n";
			GetConditionLevel = CharacterState.CharacterState[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HealthLevel;
			break;
		case MissionType.UpgradeStamina:
			MissionMsg = "[" + CharacterState.CharacterState[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + " 공격속도] \n";
			GetConditionLevel = CharacterState.CharacterState[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].StaminaLevel;
			break;

		case MissionType.CRankUpgrade:
			MissionMsg = "[" + WeaponDataScript.CharacWeaponDataList[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + " 기본무기] \n";
			GetConditionLevel = WeaponDataScript.CharacWeaponDataList[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].WeaponCollectList[0].WeaponUpgradeLevel;
			break;
		case MissionType.BRankUpgrade:
			MissionMsg = "[" + WeaponDataScript.CharacWeaponDataList[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + " B급무기] \n";
			GetConditionLevel = WeaponDataScript.CharacWeaponDataList[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].WeaponCollectList[1].WeaponUpgradeLevel;
			break;
		case MissionType.ARankUpgrade:
			MissionMsg = "[" + WeaponDataScript.CharacWeaponDataList[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + " A급무기] \n";
			GetConditionLevel = WeaponDataScript.CharacWeaponDataList[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].WeaponCollectList[2].WeaponUpgradeLevel;
			break;
		case MissionType.SRankUpgrade:
			MissionMsg = "[" + WeaponDataScript.CharacWeaponDataList[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].HeroName + " S급무기] \n";
			GetConditionLevel = WeaponDataScript.CharacWeaponDataList[MissionScript.DicMissionDataList[MissionID].MissionChar - 1].WeaponCollectList[3].WeaponUpgradeLevel;
			break;

		}
		
		// The header is followed by the all-done text, the condition label is hidden and the
		// reward reads 0.
		MissionMessageLabel.text = MissionMsg + "모든 임무를 완료했습니다";
		MissionConditionLabel.enabled = false;
		
		MissionRewardLabel.text = "0";
		MissionTakeSprite.spriteName = "wait";
		// With its collider off, the take sprite cannot receive clicks.
		MissionTakeSprite.collider.enabled = false;
		}
	}
	
	/// <summary>
	/// Colors the progress label green and shows the active take sprite with its collider on when
	/// the requirement is met, or red with the wait sprite and collider off otherwise. The
	/// parameter shadows the field of the same name, so the field is left unchanged.
	/// </summary>
	private void MissionComplete(bool bComplete)
	{
		if(bComplete == true)
		{
			MissionConditionLabel.color = Color.green;
			MissionTakeSprite.spriteName = "mail_take";
			MissionTakeSprite.collider.enabled = true;
		}
		else
		{
			MissionConditionLabel.color = Color.red;
			MissionTakeSprite.spriteName = "wait";
			MissionTakeSprite.collider.enabled = false;
		}
		
		// Resizes the sprite to the native size of its newly chosen image.
		MissionTakeSprite.MakePixelPerfect();
	}
	
	/// <summary>
	/// Acts only when no success banner is animating in UIMission and the row is not an
	/// end-of-chain row; it then plays the click sound and clears this row's mission.
	/// </summary>
	public void OnMissionTake()
	{
		if(UIMissionScript.bMissionSuccess == false && bComplete == false)
		{
			//사운드 고정
			GameObject GUIMainSound = GameObject.Find("GUISound");
			GUISound GUIMainSoundScript = GUIMainSound.GetComponent<GUISound>();
			GUIMainSoundScript.PlayMainSceneGUIRockClickSound();

			// MissionClear rewrites the active set and opens the connect UI; this row's labels are
			// not refreshed here.
			UIMissionScript.MissionClear(MissionID);
		}
	}
}
