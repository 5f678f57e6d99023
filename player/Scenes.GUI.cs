using System;
using System.IO;
using UnityEngine;

public static partial class Scenes
{
	static GameGUIManager GUIManager;

	/// <summary>
	/// The GUI, as GameGUIManager opens it: a page that the scripts find by name ("StartMenuGUI", ...)
	/// is a scene object with the page's script, and its widgets are the manager's
	/// &lt;PageClass&gt;Prefab, made under BWDGUIManager when the page opens; the loading and connect
	/// pages keep their widgets in the scene. Any other page is a prefab with its script and widgets.
	/// </summary>
	static void BuildGUI()
	{
		GUIManager = Obj(null, "BWDGUIManager", typeof(UIPanel), typeof(GameGUIManager)).GetComponent<GameGUIManager>();
		GameObject GUIRoot = Obj(null, "GameGUI", typeof(UIPanel));

		StartLoadingWidgets(Obj(GUIRoot, "StartLoadingGUI", typeof(UIStartLoading)));
		ConnectWidgets(Obj(GUIRoot, "ConnectGUI", typeof(UIConnect)));
		Obj(GUIRoot, "MainGUIObject");

		ScenePage(GUIRoot, "ConditionGUI", typeof(UICondition), ConditionWidgets);
		ScenePage(GUIRoot, "StartMenuGUI", typeof(UIStartMenu), StartMenuWidgets);
		UIStartRank Rank = (UIStartRank)ScenePage(GUIRoot, "StartRankGUI", typeof(UIStartRank), StartRankWidgets);
		Rank.UserRankPrefab = UserRankPrefab;
		Rank.KakaoInvitePrefab = KakaoInvitePrefab;
		ScenePage(GUIRoot, "CashBuyGUI", typeof(UICashBuy), CashBuyWidgets);
		((UICharacShop)ScenePage(GUIRoot, "CharacShopGUI", typeof(UICharacShop), CharacShopWidgets)).WeaponItemPrefab = WeaponItemPrefab;
		ScenePage(GUIRoot, "WeaponUpgradeGUI", typeof(UIWeaponUpgradePopup), WeaponUpgradeWidgets);
		ScenePage(GUIRoot, "MaterialChangeGUI", typeof(UIMaterialChangePopup), MaterialChangeWidgets);
		ScenePage(GUIRoot, "ItemSelectGUI", typeof(UIItemSelect), ItemSelectWidgets);
		((UIMailbox)ScenePage(GUIRoot, "MailboxGUI", typeof(UIMailbox), MailboxWidgets)).HeartMessagePrefab = HeartMessagePrefab;
		((UIMission)ScenePage(GUIRoot, "MissionGUI", typeof(UIMission), MissionWidgets)).MissionPrefab = MissionPrefab;
		ScenePage(GUIRoot, "MpPopupGUI", typeof(UIMpPopup), MpPopupWidgets);
		ScenePage(GUIRoot, "UserInfoGUI", typeof(UIUserInfo), UserInfoWidgets);
		((UIInviteFriendPopup)ScenePage(GUIRoot, "InviteFriendGUI", typeof(UIInviteFriendPopup), InviteFriendWidgets)).InviteFriendPrefab = InviteFriendPrefab;
		ScenePage(GUIRoot, "MainGameGUI", typeof(UIMainGame), MainGameWidgets);
		ScenePage(GUIRoot, "MainWaveGUI", typeof(UIMainWave), MainWaveWidgets);
		ScenePage(GUIRoot, "TutorialGUI", typeof(UITutorial), TutorialWidgets);
		ScenePage(GUIRoot, "ResultGUI", typeof(UIResult), ResultWidgets);

		PrefabPage(typeof(UIMessagePopup), MessagePopupWidgets);
		PrefabPage(typeof(UINotice), NoticeWidgets);
		PrefabPage(typeof(UIAttendance), AttendanceWidgets);
		((UILastWeek)PrefabPage(typeof(UILastWeek), LastWeekWidgets)).UserRankPrefab = UserRankPrefab;
		PrefabPage(typeof(UIOption), OptionWidgets);
		((UIGiftFriend)PrefabPage(typeof(UIGiftFriend), GiftFriendWidgets)).UserFriendPrefab = InviteFriendPrefab;
		((UIBoastFriend)PrefabPage(typeof(UIBoastFriend), BoastFriendWidgets)).BoastFriendPrefab = InviteFriendPrefab;
		PrefabPage(typeof(UIMainMenu), MainMenuWidgets);
		PrefabPage(typeof(UILeadGame), LeadGameWidgets);
		PrefabPage(typeof(UILevelUp), LevelUpWidgets);
		PrefabPage(typeof(UIRankChange), RankChangeWidgets);
		PrefabPage(typeof(UIGameInfo), GameInfoWidgets);
	}

	/// <summary>The page's script on the named scene object; its widgets in the manager's prefab.</summary>
	static Component ScenePage(GameObject GUIRoot, string strName, Type Script, Action<GameObject> Widgets)
	{
		GameObject PageObject = Obj(GUIRoot, strName, Script);
		ApplyIfAny(PageObject, Script.Name);
		Widgets(ManagerPrefab(Script));
		return PageObject.GetComponent(Script);
	}

	/// <summary>A page made whole from the manager's prefab: its script on the root, then its widgets.</summary>
	static Component PrefabPage(Type Script, Action<GameObject> Widgets)
	{
		GameObject PagePrefab = ManagerPrefab(Script);
		PagePrefab.AddComponent(Script);
		ApplyIfAny(PagePrefab, Script.Name);
		Widgets(PagePrefab);
		return PagePrefab.GetComponent(Script);
	}

	/// <summary>The prefab in GameGUIManager's &lt;PageClass&gt;Prefab field, named as the class.</summary>
	static GameObject ManagerPrefab(Type Script)
	{
		GameObject PagePrefab = Prefab("Prefabs/GUIPrefab/" + Script.Name, Script.Name);
		typeof(GameGUIManager).GetField(Script.Name + "Prefab").SetValue(GUIManager, PagePrefab);
		return PagePrefab;
	}

	/// <summary>The page's designer data, for the pages that have some (data/&lt;PageClass&gt;.json).</summary>
	static void ApplyIfAny(GameObject PageObject, string strFile)
	{
		if (File.Exists(Path.Combine(DesignerData.Folder, strFile + ".json")))
		{
			DesignerData.Apply(PageObject, strFile);
		}
	}
}
