/*
 * Turns the weapon and material tables entered in the Inspector into runtime objects once, at
 * Start, and then answers per-hero weapon queries from them. Start caches the ClientUserDataScript
 * from the "ClientUserData" object before Release fills the collections, so a getter called before
 * Start finds a null script or empty dictionaries and throws. Every per-hero getter follows the
 * same path: the client data gives the hero's selected weapon ID, DicWeaponDataList turns that ID
 * into the weapon, and the weapon's WeaponUpgradeLevel picks the WeaponUpgradeList entry whose
 * value is returned. The array and the weapon dictionary hold the same objects, so a change made
 * to a weapon's state or level through one is seen through the other.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The heroes' weapons and the weapon materials on "HeroWeaponDataSettings". The editor lists are
/// the designer data; Start builds the runtime copies from them, as CharacterStateScript does for
/// the heroes: CharacWeaponDataList per hero, DicWeaponDataList by weapon ID (the same objects)
/// and DicMaterialDataList by material ID, in the order of EditorWeaponMaterialDataList.
/// </summary>
public class WeaponItemDataScript : MonoBehaviour
{
	/// <summary>
	/// Inspector values replace these default sizes, and Release sizes the runtime array from the
	/// actual Length, so the number of heroes and materials comes from the scene data.
	/// </summary>
	public EditorCharacterWeaponData[]	EditorCharacWeaponDataList = new EditorCharacterWeaponData[6];
	public EditorWeaponMaterialData[]	EditorWeaponMaterialDataList = new EditorWeaponMaterialData[4];

	/// <summary>
	/// Hidden from the Inspector because Release rebuilds all three collections at Start.
	/// </summary>
	[HideInInspector]
	public CharacterWeaponData[]	CharacWeaponDataList;
	/// <summary>
	/// Keyed by WeaponID, so IDs must be unique across all heroes' weapons.
	/// </summary>
	[HideInInspector]
	public Dictionary<int, CharacterCollectData>	DicWeaponDataList = new Dictionary<int, CharacterCollectData>();
	[HideInInspector]
	public Dictionary<int, WeaponMaterialData>		DicMaterialDataList = new Dictionary<int, WeaponMaterialData>();

	/// <summary>
	/// Supplies each hero's selected weapon ID to GetSelectedWeaponData; it is null until Start
	/// runs.
	/// </summary>
	private ClientUserDataScript ClientDataScript;

	void Start()
	{
		// GameObject.Find returns null when no active object has this name, and the next line
		// would then throw, so "ClientUserData" must be active before Start.
		GameObject ClientUserData = GameObject.Find("ClientUserData");
		ClientDataScript = ClientUserData.GetComponent<ClientUserDataScript>();

		// Release resets every weapon to level 1 and unowned and every material count to 0, so
		// calling it again would wipe any progress loaded since.
		Release();
	}

	/// <summary>
	/// Rebuilds the runtime weapons and materials from the editor data. Every weapon starts at
	/// upgrade level 1 (the base step) and not owned, except the first weapon of hero 0, who is the
	/// hero every player starts with; material counts start at 0.
	/// </summary>
	private void Release()
	{
		// Every runtime weapon, upgrade and material gets this MainRoot reference; as with
		// ClientUserData, a missing "MainRoot" object makes this throw.
		GameObject nObject = GameObject.Find("MainRoot");
		MainRoot nScript = nObject.GetComponent<MainRoot>();

		// Cleared first so that a second build cannot hit duplicate keys in Add.
		DicWeaponDataList.Clear();
		DicMaterialDataList.Clear();

		CharacWeaponDataList = new CharacterWeaponData[EditorCharacWeaponDataList.Length];
		for (int i = 0; i < EditorCharacWeaponDataList.Length; i++)
		{
			EditorCharacterWeaponData EditorHero = EditorCharacWeaponDataList[i];
			CharacWeaponDataList[i] = new CharacterWeaponData();
			CharacWeaponDataList[i].HeroName = EditorHero.HeroName;
			CharacWeaponDataList[i].WeaponCollectList = new CharacterCollectData[EditorHero.WeaponCollectList.Length];

			for (int j = 0; j < EditorHero.WeaponCollectList.Length; j++)
			{
				EditorCharacterCollectData EditorWeapon = EditorHero.WeaponCollectList[j];
				CharacterCollectData Weapon = new CharacterCollectData();
				Weapon.MainRootScript = nScript;
				Weapon.WeaponName = EditorWeapon.WeaponName;
				Weapon.TextureName = EditorWeapon.TextureName;
				Weapon.WeaponNameTexture = EditorWeapon.WeaponNameTexture;
				Weapon.WeaponRankTexture = EditorWeapon.WeaponRankTexture;
				Weapon.WeaponObjectName = EditorWeapon.WeaponObjectName;
				Weapon.WeaponMaterialTextureName = EditorWeapon.WeaponMaterialTextureName;
				Weapon.SubWeaponObjectName = EditorWeapon.SubWeaponObjectName;
				Weapon.SubWeaponMaterialTextureName = EditorWeapon.SubWeaponMaterialTextureName;
				Weapon.WeaponID = EditorWeapon.WeaponID;
				Weapon.WeaponStateValue = 0;
				// Level 1 makes GetSelectedWeaponUpgradeData read WeaponUpgradeList[1], so each
				// weapon needs at least two upgrade entries or that read throws
				// IndexOutOfRangeException; entry 0 is not read at the starting level.
				Weapon.WeaponUpgradeLevel = 1;
				Weapon.ProductionNeedGold = EditorWeapon.ProductionNeedGold;
				Weapon.ProductionNeedCash = EditorWeapon.ProductionNeedCash;
				Weapon.SetConditionList(EditorWeapon.ConditionList);

				// Upgrade entries keep the editor order, so index k is upgrade level k.
				Weapon.WeaponUpgradeList = new WeaponUpgradeData[EditorWeapon.WeaponUpgradeList.Length];
				for (int k = 0; k < EditorWeapon.WeaponUpgradeList.Length; k++)
				{
					EditorWeaponUpgradeData EditorUpgrade = EditorWeapon.WeaponUpgradeList[k];
					WeaponUpgradeData Upgrade = new WeaponUpgradeData();
					Upgrade.MainRootScript = nScript;
					Upgrade.UpgradeProbRate = EditorUpgrade.UpgradeProbRate;
					Upgrade.UpgradeNeedGold = EditorUpgrade.UpgradeNeedGold;
					Upgrade.UpgradeNeedCash = EditorUpgrade.UpgradeNeedCash;
					Upgrade.AddDamage = EditorUpgrade.AddDamage;
					Upgrade.AddCriDamage = EditorUpgrade.AddCriDamage;
					Upgrade.AddCriChance = EditorUpgrade.AddCriChance;
					Upgrade.AddAttackSpeed = EditorUpgrade.AddAttackSpeed;
					// The runtime copy keeps whole numbers; the editor's fractional ranges and
					// seconds are rounded.
					Upgrade.ShotRange = Mathf.RoundToInt(EditorUpgrade.ShotRange);
					Upgrade.ShotProb = EditorUpgrade.ShotProb;
					Upgrade.SpeedReduction = EditorUpgrade.SpeedReduction;
					Upgrade.SpeedReductionProb = EditorUpgrade.SpeedReductionProb;
					// Mathf.RoundToInt rounds halves to the even number: 2.5 seconds becomes 2,
					// while 3.5 becomes 4.
					Upgrade.SpeedReductionSec = Mathf.RoundToInt(EditorUpgrade.SpeedReductionSec);
					Upgrade.SlamRange = Mathf.RoundToInt(EditorUpgrade.SlamRange);
					Upgrade.SlamProb = EditorUpgrade.SlamProb;

					// Material requirements are copied as ID and count only; nothing here checks
					// the IDs against DicMaterialDataList.
					EditorMaterialCollectData[] EditorMaterialList = EditorUpgrade.MaterialList;
					Upgrade.MaterialList = new MaterialCollectData[EditorMaterialList.Length];
					for (int m = 0; m < EditorMaterialList.Length; m++)
					{
						Upgrade.MaterialList[m] = new MaterialCollectData();
						Upgrade.MaterialList[m].MainRootScript = nScript;
						Upgrade.MaterialList[m].MaterialID = EditorMaterialList[m].MaterialID;
						Upgrade.MaterialList[m].MaterialNeedCount = EditorMaterialList[m].MaterialNeedCount;
					}
					Weapon.WeaponUpgradeList[k] = Upgrade;
				}

				CharacWeaponDataList[i].WeaponCollectList[j] = Weapon;
				// Add throws ArgumentException on a repeated WeaponID, which stops Release partway
				// with the collections half built.
				DicWeaponDataList.Add(Weapon.WeaponID, Weapon);
			}
		}
		// Hero 0 starts owned (CharacterStateScript), and so does his first weapon.
		CharacWeaponDataList[0].WeaponCollectList[0].WeaponStateValue = 1;

		// Materials are added in EditorWeaponMaterialDataList order; a repeated MaterialID makes
		// Add throw, as it does for weapons.
		for (int i = 0; i < EditorWeaponMaterialDataList.Length; i++)
		{
			WeaponMaterialData Material = new WeaponMaterialData();
			Material.MainRootScript = nScript;
			Material.MaterialName = EditorWeaponMaterialDataList[i].MaterialName;
			Material.TextureName = EditorWeaponMaterialDataList[i].TextureName;
			Material.MaterialID = EditorWeaponMaterialDataList[i].MaterialID;
			Material.NeedCash = EditorWeaponMaterialDataList[i].NeedCash;
			Material.Count = 0;
			Material.CollectCount = 0;
			DicMaterialDataList.Add(Material.MaterialID, Material);
		}
	}

	/// <summary>
	/// Throws KeyNotFoundException for an ID that is not in EditorWeaponMaterialDataList, or for
	/// any ID before Start has run.
	/// </summary>
	public int GetMaterialCount(int nMaterialID)
	{
		return DicMaterialDataList[nMaterialID].Count;
	}

	/// <summary>
	/// Reads CollectCount, not Count; the same rule applies to unknown IDs.
	/// </summary>
	public int GetCollectMaterialCount(int nMaterialID)
	{
		return DicMaterialDataList[nMaterialID].CollectCount;
	}

	//---------------------------------------------------------------
	// 선택된 무기 데이터 전달
	//---------------------------------------------------------------
	private CharacterCollectData GetSelectedWeaponData(int nCharac)
	{
		// A selected ID that is missing from DicWeaponDataList throws KeyNotFoundException.
		return DicWeaponDataList[ClientDataScript.GetSelectedWeapon(nCharac)];
	}

	/// <summary>
	/// The hero's selected weapon at its current upgrade level, which indexes WeaponUpgradeList.
	/// </summary>
	public WeaponUpgradeData GetSelectedWeaponUpgradeData(int nCharac)
	{
		CharacterCollectData WeaponData = GetSelectedWeaponData(nCharac);
		// For example, a weapon at WeaponUpgradeLevel 3 returns WeaponUpgradeList[3], the fourth
		// entry; a level at or past the list's Length throws IndexOutOfRangeException.
		return WeaponData.WeaponUpgradeList[WeaponData.WeaponUpgradeLevel];
	}

	/// <summary>
	/// Each getter below repeats the whole lookup on every call, so its answer always follows the
	/// current selection and level.
	/// </summary>
	public string GetWeaponObjectName(int nCharac)
	{
		return GetSelectedWeaponData(nCharac).WeaponObjectName;
	}

	public string GetSubWeaponObjectName(int nCharac)
	{
		return GetSelectedWeaponData(nCharac).SubWeaponObjectName;
	}

	public string GetWeaponMaterialTextureName(int nCharac)
	{
		return GetSelectedWeaponData(nCharac).WeaponMaterialTextureName;
	}

	public string GetSubWeaponMaterialTextureName(int nCharac)
	{
		return GetSelectedWeaponData(nCharac).SubWeaponMaterialTextureName;
	}

	/// <summary>
	/// Returns the value stored on the current level's entry only; nothing here adds up the values
	/// of earlier levels.
	/// </summary>
	public int GetWeaponDamage(int nCharac)
	{
		return GetSelectedWeaponUpgradeData(nCharac).AddDamage;
	}

	public int GetWeaponCriDamage(int nCharac)
	{
		return GetSelectedWeaponUpgradeData(nCharac).AddCriDamage;
	}

	public int GetWeaponCriChance(int nCharac)
	{
		return GetSelectedWeaponUpgradeData(nCharac).AddCriChance;
	}

	public int GetWeaponAttackSpeed(int nCharac)
	{
		return GetSelectedWeaponUpgradeData(nCharac).AddAttackSpeed;
	}

	/// <summary>
	/// ShotRange, SpeedReductionSec and SlamRange come back as the rounded ints that Release
	/// stored.
	/// </summary>
	public int GetWeaponShotRange(int nCharac)
	{
		return GetSelectedWeaponUpgradeData(nCharac).ShotRange;
	}

	public int GetWeaponShotChance(int nCharac)
	{
		return GetSelectedWeaponUpgradeData(nCharac).ShotProb;
	}

	public int GetWeaponSpeedReduction(int nCharac)
	{
		return GetSelectedWeaponUpgradeData(nCharac).SpeedReduction;
	}

	/// <summary>
	/// The chance values are passed through unscaled, in whatever units the designer data holds.
	/// </summary>
	public int GetWeaponSpeedReductionChance(int nCharac)
	{
		return GetSelectedWeaponUpgradeData(nCharac).SpeedReductionProb;
	}

	public int GetWeaponSpeedReductionSec(int nCharac)
	{
		return GetSelectedWeaponUpgradeData(nCharac).SpeedReductionSec;
	}

	public int GetWeaponSlamRange(int nCharac)
	{
		return GetSelectedWeaponUpgradeData(nCharac).SlamRange;
	}

	public int GetWeaponSlamChance(int nCharac)
	{
		return GetSelectedWeaponUpgradeData(nCharac).SlamProb;
	}
}
