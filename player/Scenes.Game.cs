using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Scene 1, the game: the root script and its camera, the data objects, the sound objects, the
	/// lobby and battle stage objects and the GUI pages, each with its designer data.
	/// </summary>
	static void BuildGame()
	{
		RegisterPrefabs();

		GameObject MainRootObject = Obj(null, "MainRoot", typeof(MainRoot), typeof(SqlTableEditor), typeof(CameraAroundRotate), typeof(AudioSource));
		GameObject MainCameraObject = Obj(MainRootObject, "Main Camera", typeof(Camera), typeof(Skybox));
		MainCameraObject.tag = "MainCamera";
		GameObject LightObject = Obj(MainRootObject, "CenterLight", typeof(Light));

		GameObject LobbyObject = Obj(null, "MainLobbyScenePrefab", typeof(AudioSource), typeof(OpeningBreathSound));
		LobbyObject.GetComponent<OpeningBreathSound>().audioSource = LobbyObject.GetComponent<AudioSource>();
		// The inspector's breath clip: the loading stages' "음 ~" breathing sound.
		LobbyObject.GetComponent<OpeningBreathSound>().BreathSoundClip = Resources.Load("Sound/GUISound/loading_sound01", typeof(AudioClip)) as AudioClip;
		Obj(LobbyObject, "OpeningHeroRoot");
		GameObject LobbyQuad = Obj(LobbyObject, "LobbyBGQuad", typeof(MeshRenderer));
		GameObject ParticleObject = Hidden(null, "MainParticlePrefab");
		GameObject TileObject = Obj(null, "TilePlane", typeof(MeshRenderer));

		MainRoot Root = MainRootObject.GetComponent<MainRoot>();
		Root.audioSource = MainRootObject.GetComponent<AudioSource>();
		Root.MainParticlePrefab = ParticleObject;
		Root.MainCamera = MainCameraObject.GetComponent<Camera>();
		Root.TilePlane = TileObject.GetComponent<MeshRenderer>();
		Root.LobbyBGQuad = LobbyQuad.GetComponent<MeshRenderer>();
		CameraAroundRotate CameraScript = MainRootObject.GetComponent<CameraAroundRotate>();
		CameraScript.MainGameSkyBox = MainCameraObject.GetComponent<Skybox>();
		CameraScript.SkyBoxMaterial = new Material();
		CameraScript.CenterLight = LightObject.GetComponent<Light>();
		DesignerData.Apply(MainRootObject, "MainRoot");

		Obj(null, "GameOptionInfomation", typeof(GameOptionManager));
		DesignerData.Apply(Obj(null, "ClientUserData", typeof(ClientUserDataScript)), "ClientUserData");
		Obj(null, "ClientUserRecordData", typeof(UserRecordDataScript));
		Obj(null, "UserInfomationData", typeof(UserScoreTableScript), typeof(UserHeartMessageTableScript));
		DesignerData.Apply(Obj(null, "GameDataManager", typeof(GameDataManager)), "GameDataManager");
		DesignerData.Apply(Obj(null, "HeroDataSettings", typeof(CharacterStateScript)), "HeroDataSettings");
		DesignerData.Apply(Obj(null, "HeroWeaponDataSettings", typeof(WeaponItemDataScript)), "HeroWeaponDataSettings");
		DesignerData.Apply(Obj(null, "GameItemDataSettings", typeof(GameItemDataScript)), "GameItemDataSettings");
		DesignerData.Apply(Obj(null, "PriceDataSettings", typeof(PriceTableScript)), "PriceDataSettings");
		DesignerData.Apply(Obj(null, "MissionDataSettings", typeof(MissionDataScript)), "MissionDataSettings");
		DesignerData.Apply(Obj(null, "UserLevelDataSettings", typeof(UserLevelDataScript)), "UserLevelDataSettings");
		DesignerData.Apply(Obj(null, "GambleProbDataSettings", typeof(GambleManager)), "GambleProbDataSettings");
		// The billing plug-in answers a purchase to this object's ConsumeComplete.
		Obj(null, "Google", typeof(Google));

		SoundObject("GUISound", typeof(GUISound));
		SoundObject("AddGUISound", typeof(AddGUISound));
		SoundObject("PlayerDamage", typeof(PlayerDamageSound));
		SoundObject("PlayerVoice", typeof(PlayerVoiceSound));
		SoundObject("PlayerEffect", typeof(PlayerEffectSound));

		BuildStage(TileObject);
		BuildGUI();
	}

	/// <summary>A sound player: the script and the AudioSource it plays through.</summary>
	static void SoundObject(string strName, System.Type Script)
	{
		GameObject Object = Obj(null, strName, typeof(AudioSource), Script);
		Script.GetField("audioSource").SetValue(Object.GetComponent(Script), Object.GetComponent<AudioSource>());
	}

	/// <summary>
	/// The battle stage: the player's spot, the monster spawn points, the six door anchors (and the
	/// rush positions) and the object the monster templates wait under.
	/// </summary>
	static void BuildStage(GameObject TileObject)
	{
		Obj(null, "Player", typeof(PlayerManager));

		GameObject MonsterObject = Obj(null, "Monster", typeof(MobManager));
		// The monsters read their door from the spawn point's tag, "Mob1" to "Mob6".
		for (int i = 1; i <= 6; i++)
		{
			Obj(MonsterObject, "MobObject" + i).tag = "Mob" + i;
		}
		for (int i = 1; i <= 6; i++)
		{
			Obj(MonsterObject, "RushMobObject" + i).tag = "Mob" + i;
		}
		Obj(MonsterObject, "VayneBossRespawn");
		Obj(null, "PreLoadingObject");

		GameObject HouseObject = Obj(null, "HouseAnimation", typeof(ProbHouseMain));
		HouseObject.GetComponent<ProbHouseMain>().TileObject = TileObject;
		GameObject RushObject = Obj(null, "RushHouseAnimation");
		for (int i = 1; i <= 6; i++)
		{
			Obj(HouseObject, "HouseObject" + i);
			Obj(RushObject, "RushHouse" + i);
		}
		DesignerData.Apply(MonsterObject, "Monster");
		DesignerData.Apply(HouseObject, "HouseAnimation");
		DesignerData.Apply(RushObject, "RushHouseAnimation");
	}
}
