/*
 * Builds, once per run, the prefabs that scripts load by path from Resources: the GUI widget and
 * row prefabs, then the battle effects, heroes, monsters and houses. RegisterPrefabs is the entry
 * point. RegisterGUIPrefabs keeps the row prefabs in static fields that BuildGUI later hands to
 * the pages. RegisterStagePrefabs makes each battle prefab, adds its child objects, sets its
 * reference fields through Wire and then applies its JSON designer data.
 */
using UnityEngine;

/// <summary>
/// The prefabs the scripts load from Resources (Prefabs/...) and the row prefabs the pages hold in
/// their fields. Each is registered before it is filled, so it stays an asset and never wakes.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Set only by RegisterGUIPrefabs and read by BuildGUI. Because they are static, a later scene
	/// build that skips registration still sees the first run's prefabs.
	/// </summary>
	static GameObject UserRankPrefab;
	static GameObject KakaoInvitePrefab;
	static GameObject HeartMessagePrefab;
	static GameObject MissionPrefab;
	static GameObject WeaponItemPrefab;
	static GameObject InviteFriendPrefab;

	/// <summary>Once a run: the prefabs outlive scene loads, as assets do.</summary>
	static void RegisterPrefabs()
	{
		// UINickName is the first path RegisterGUIPrefabs makes, so finding it means both
		// registration passes have already run. Without this check, a second build would make
		// every prefab again.
		if (Resources.Load("Prefabs/GUIPrefab/UINickName") != null)
		{
			return;
		}
		RegisterGUIPrefabs();
		RegisterStagePrefabs();
	}

	static void RegisterGUIPrefabs()
	{
		GameObject NickName = Prefab("Prefabs/GUIPrefab/UINickName", "UINickName", typeof(UIInput), typeof(UINickName));
		// The input field submits to SetNickName and shows its text on the child label. The page
		// script reads the name through the same UIInput.
		UIInput Input = NickName.GetComponent<UIInput>();
		Input.label = Label(NickName, "NickNameLabel");
		Input.functionName = "SetNickName";
		NickName.GetComponent<UINickName>().I_NameLabel = Input;

		ExitWidgets(Prefab("Prefabs/GUIPrefab/UIExit", "UIExit", typeof(Exit)));

		UserRankPrefab = Prefab("Prefabs/GUIPrefab/UserRank", "UserRank", typeof(UIUserRank));
		UserRankRow(UserRankPrefab);
		KakaoInvitePrefab = Prefab("Prefabs/GUIPrefab/KakaoInvite", "KakaoInvite", typeof(UIKakaoInvite));
		KakaoInviteWidgets(KakaoInvitePrefab);
		HeartMessagePrefab = Prefab("Prefabs/GUIPrefab/HeartMessage", "HeartMessage", typeof(MailboxAddHeart));
		HeartMessageRow(HeartMessagePrefab);
		MissionPrefab = Prefab("Prefabs/GUIPrefab/Mission", "Mission", typeof(UIMissionContent));
		MissionRow(MissionPrefab);
		WeaponItemPrefab = Prefab("Prefabs/GUIPrefab/WeaponItem", "WeaponItem", typeof(UIWeaponState));
		WeaponStateTile(WeaponItemPrefab);
		InviteFriendPrefab = Prefab("Prefabs/GUIPrefab/InviteFriend", "InviteFriend", typeof(UIInviteFriend));
		InviteFriendRow(InviteFriendPrefab);
	}

	//--------------------------------------------
	// Battle: heroes, monsters, houses and effects
	//--------------------------------------------
	static readonly string[] HeroNames = { "Hunter", "Soldier", "Exorcist", "Adventurer", "Martial", "Cowboy" };
	/// <summary>
	/// Index j gives both the rank letter and the weapon number j + 1.
	/// </summary>
	static readonly string[] WeaponRanks = { "C", "B", "A", "S" };

	static void RegisterStagePrefabs()
	{
		// The effect prefabs are made before any hero, monster or house, because Wire loads them
		// by path to fill empty prefab fields.
		foreach (string strEffect in new string[] { "STATUS_AttackSpeed", "STATUS_AttackDecrease", "STATUS_Shield", "STATUS_Healing", "Effect" })
		{
			Prefab("Prefabs/Effects/" + strEffect, strEffect);
		}
		GameObject Missile = Prefab("Prefabs/Effects/Missile", "Missile", typeof(BoxCollider), typeof(AudioSource), typeof(MissileAction));
		Wire(Missile.GetComponent<MissileAction>());
		Prefab("Prefabs/Effects/Poison", "Poison", typeof(PoisonDamage));

		for (int i = 0; i < HeroNames.Length; i++)
		{
			// All six heroes share data/Player/PC_Hero.json. Only the prefab name and the body's
			// weapon children differ between them.
			GameObject Hero = Prefab("Prefabs/Player/PC_" + HeroNames[i], "PC_" + HeroNames[i], typeof(Animation), typeof(AudioSource), typeof(PlayerAnimation));
			Hero.tag = "Player";
			PlayerAnimation HeroScript = Hero.GetComponent<PlayerAnimation>();
			HeroScript.PlayerBodyObject = HeroBody(Hero, i);
			HeroScript.ShotFireEffectLeftParentObject = Obj(Hero, "FireLeft");
			HeroScript.ShotFireEffectRightParentObject = Obj(Hero, "FireRight");
			Wire(HeroScript);
			DesignerData.Apply(Hero, "Player/PC_Hero");

			GameObject Wait = Prefab("Prefabs/Player/PC_Wait" + HeroNames[i], "PC_Wait" + HeroNames[i], typeof(Animation), typeof(PlayerWaitAnimation));
			// The wait prefab gets the same body and weapon children, but its script has no field
			// for the body, so the returned object is not kept.
			HeroBody(Wait, i);
			Wait.GetComponent<PlayerWaitAnimation>().animation = Wait.GetComponent<Animation>();
			DesignerData.Apply(Wait, "Player/PC_Wait");
		}

		Monster("ZombiePrefab_a01", "MobZombie", typeof(MobAnimation));
		// The start rush's zombies a01..a04, b01..b04 and c01..c04 (the rush pattern loads them), with a01's values.
		for (int i = 1; i < 12; i++)
		{
			// Tracing i through the loop: i = 1 gives a02, i = 3 gives a04, i = 4 gives b01 and i
			// = 11 gives c04. Together with the a01 above, this makes twelve prefabs, and each one
			// reads ZombiePrefab_a01's data.
			Monster("ZombiePrefab_" + "abc"[i / 4] + "0" + (i % 4 + 1), "MobZombie", typeof(MobAnimation), "ZombiePrefab_a01");
		}
		Monster("MummyPrefab_a01", "MobMirra", typeof(MobAnimation));
		Monster("FrankenPrefab_a01", "MobZombie", typeof(MobAnimation));
		Monster("FireZombiePrefab_a01", "MobZombie", typeof(MobAnimation));
		Monster("KangsiPrefab_a01", "MobChinese", typeof(ChineseMobAnimation));
		Monster("ManPrefab_a01", "MobMan", typeof(ManAnimation));
		Monster("WomanPrefab_a01", "MobWoman", typeof(WomanAnimation));
		Monster("ZombiePrefab_Fireball", "MobZombie", typeof(MobAnimation));
		Monster("NPC_Man", "MobMan", typeof(ManAnimation));
		Monster("NPC_Woman", "MobWoman", typeof(WomanAnimation));
		GameObject Gold = Monster("GoldZombiePrefab", "MobGold", typeof(GoldMobAnimation));
		// The bosses and the gold zombie each get an empty child that their script uses as an
		// anchor, set before Monster's data is applied.
		Gold.GetComponent<GoldMobAnimation>().CoinParentObject = Obj(Gold, "CoinParent");
		GameObject Dragon = Monster("DragonPrefab", "MobDragon", typeof(DragonBossAnimation));
		Dragon.GetComponent<DragonBossAnimation>().MissileEffectDummy = Obj(Dragon, "MissileDummy");
		GameObject Vayne = Monster("VaynePrefab", "MobBoss", typeof(VayneBossAnimation));
		Vayne.GetComponent<VayneBossAnimation>().DieParentObject = Obj(Vayne, "DieParent");
		Monster("DynamitePrefab", "MobDynamite", typeof(DynamiteAction));
		string[] Materials = { "IronstoneMaterialPrefab", "CrystalMaterialPrefab", "FirestoneMaterialPrefab", "SoulstoneMaterialPrefab" };
		foreach (string strMaterial in Materials)
		{
			Monster(strMaterial, "MobMaterial", typeof(WeaponMaterialAnimation));
		}

		foreach (string strHouse in new string[] { "HouseZombie", "HouseMummy", "HouseKangsi", "HouseFranken" })
		{
			GameObject House = Prefab("Prefabs/House/" + strHouse, strHouse, typeof(Animation), typeof(AudioSource), typeof(HouseProcess));
			HouseProcess Door = House.GetComponent<HouseProcess>();
			Door.DoorNumberObject = Obj(House, "DoorNumberObject", typeof(MeshRenderer));
			Obj(House, "CreateBombObject");
			// The array's length comes from the field's own initializer. Each slot gets a new
			// material named by its door, so index 0 becomes door_number1.
			for (int i = 0; i < Door.DoorNumberMaterial.Length; i++)
			{
				Door.DoorNumberMaterial[i] = new Material();
				Door.DoorNumberMaterial[i].name = "door_number" + (i + 1);
			}
			Wire(Door);
			DesignerData.Apply(House, "House/House");
		}
	}

	/// <summary>The hero's model: a body with a renderer holding the hero's four weapons.</summary>
	static GameObject HeroBody(GameObject Hero, int nHero)
	{
		GameObject Body = Obj(Hero, "Body", typeof(MeshRenderer));
		for (int j = 0; j < WeaponRanks.Length; j++)
		{
			// For Hunter, j = 0 gives Weapon_HunterC01 and j = 3 gives Weapon_HunterS04.
			Obj(Body, "Weapon_" + HeroNames[nHero] + WeaponRanks[j] + "0" + (j + 1), typeof(MeshRenderer));
		}
		return Body;
	}

	/// <summary>
	/// A monster, boss, bomb or material drop: its script on a body that shots hit (a box collider and
	/// the tag MobManager.HitMob reads), with its clips and values from data/Monster/&lt;name&gt;.json (or strData's).
	/// </summary>
	static GameObject Monster(string strName, string strTag, System.Type Script, string strData = null)
	{
		// The script is added last, after the collider, Animation and AudioSource it may look up.
		GameObject Root = Prefab("Prefabs/Monster/" + strName, strName, typeof(BoxCollider), typeof(Animation), typeof(AudioSource), Script);
		Root.tag = strTag;
		// The tag is set and Wire runs before Apply. This lets the JSON overwrite values on top of
		// the wired references, and lets Populate's AddClips find the Animation that was added
		// here.
		Wire(Root.GetComponent(Script));
		DesignerData.Apply(Root, "Monster/" + (strData ?? strName));
		return Root;
	}

	/// <summary>
	/// Wires what the designer drags in: the object's own Animation, collider and AudioSource, and
	/// an effect prefab in every empty prefab field (the missile and poison ones get theirs).
	/// </summary>
	static void Wire(Component Script)
	{
		// GetFields() with no flags returns only public fields, so private fields are never wired.
		foreach (System.Reflection.FieldInfo Field in Script.GetType().GetFields())
		{
			System.Type FieldType = Field.FieldType;
			if (FieldType == typeof(Animation))
			{
				Field.SetValue(Script, Script.GetComponent<Animation>());
			}
			else if (FieldType == typeof(Collider) || FieldType == typeof(BoxCollider))
			{
				Field.SetValue(Script, Script.GetComponent<BoxCollider>());
			}
			else if (FieldType == typeof(AudioSource))
			{
				Field.SetValue(Script, Script.GetComponent<AudioSource>());
			}
			else if (FieldType == typeof(GameObject) && Field.Name.EndsWith("Prefab") && Field.GetValue(Script) as GameObject == null)
			{
				// MissilePrefab and MissileActionPrefab load Missile, PoisonPrefab loads Poison,
				// and any other field ending in Prefab loads the generic Effect.
				string strEffect = (Field.Name == "MissilePrefab" || Field.Name == "MissileActionPrefab") ? "Missile" : Field.Name == "PoisonPrefab" ? "Poison" : "Effect";
				Field.SetValue(Script, Resources.Load("Prefabs/Effects/" + strEffect));
			}
		}
	}
}
