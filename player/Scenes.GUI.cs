using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static GameObject GUIManagerObject;

	/// <summary>
	/// The GUI: BWDGUIManager, and for each page either a scene object (the pages the scripts find by
	/// name, such as "StartMenuGUI") or a prefab in GameGUIManager's &lt;PageClass&gt;Prefab field, or
	/// both: the scene object keeps the page's script and the prefab holds what the manager opens.
	/// </summary>
	static void BuildGUI()
	{
		GUIManagerObject = Obj(null, "BWDGUIManager", typeof(UIPanel), typeof(GameGUIManager));
		GameObject GUIRoot = Obj(null, "GameGUI", typeof(UIPanel));

		Page(GUIRoot, "StartLoadingGUI", typeof(UIStartLoading), StartLoadingWidgets);
		Page(GUIRoot, "ConditionGUI", typeof(UICondition), ConditionWidgets);
		Page(GUIRoot, "ConnectGUI", typeof(UIConnect), ConnectWidgets);
		Page(GUIRoot, null, typeof(UIMessagePopup), MessagePopupWidgets);
		Page(GUIRoot, null, typeof(UINotice), NoticeWidgets);
		Page(GUIRoot, null, typeof(UIAttendance), AttendanceWidgets);
		Page(GUIRoot, null, typeof(UILastWeek), LastWeekWidgets, Script => ((UILastWeek)Script).UserRankPrefab = UserRankPrefab);

		Page(GUIRoot, "StartMenuGUI", typeof(UIStartMenu), StartMenuWidgets);
		Page(GUIRoot, "StartRankGUI", typeof(UIStartRank), null, Script =>
		{
			UIStartRank Rank = (UIStartRank)Script;
			Rank.UserRankPrefab = UserRankPrefab;
			Rank.KakaoInvitePrefab = KakaoInvitePrefab;
		}, Parent => StartRankWidgets(Parent, Parent.GetComponent<UIStartRank>() ?? Get<UIStartRank>("StartRankGUI")));
		Page(GUIRoot, "CashBuyGUI", typeof(UICashBuy), CashBuyWidgets);
		Page(GUIRoot, "CharacShopGUI", typeof(UICharacShop), CharacShopWidgets, Script => ((UICharacShop)Script).WeaponItemPrefab = WeaponItemPrefab);
		Page(GUIRoot, "WeaponUpgradeGUI", typeof(UIWeaponUpgradePopup), WeaponUpgradeWidgets);
		Page(GUIRoot, "MaterialChangeGUI", typeof(UIMaterialChangePopup), MaterialChangeWidgets);
		Page(GUIRoot, "ItemSelectGUI", typeof(UIItemSelect), ItemSelectWidgets);
		Page(GUIRoot, "MailboxGUI", typeof(UIMailbox), MailboxWidgets, Script => ((UIMailbox)Script).HeartMessagePrefab = HeartMessagePrefab);
		Page(GUIRoot, "MissionGUI", typeof(UIMission), MissionWidgets, Script => ((UIMission)Script).MissionPrefab = MissionPrefab);
		Page(GUIRoot, "MpPopupGUI", typeof(UIMpPopup), MpPopupWidgets);
		Page(GUIRoot, null, typeof(UIOption), OptionWidgets);
		Page(GUIRoot, "UserInfoGUI", typeof(UIUserInfo), UserInfoWidgets);
		Page(GUIRoot, "InviteFriendGUI", typeof(UIInviteFriendPopup), null, Script => ((UIInviteFriendPopup)Script).InviteFriendPrefab = InviteFriendPrefab,
			Parent => InviteFriendWidgets(Parent, Parent.GetComponent<UIInviteFriendPopup>() ?? Get<UIInviteFriendPopup>("InviteFriendGUI")));
		Page(GUIRoot, null, typeof(UIGiftFriend), GiftFriendWidgets, Script => ((UIGiftFriend)Script).UserFriendPrefab = InviteFriendPrefab);
		Page(GUIRoot, null, typeof(UIBoastFriend), BoastFriendWidgets, Script => ((UIBoastFriend)Script).BoastFriendPrefab = InviteFriendPrefab);

		Page(GUIRoot, "MainGameGUI", typeof(UIMainGame), MainGameWidgets);
		Page(GUIRoot, "MainWaveGUI", typeof(UIMainWave), MainWaveWidgets);
		Page(GUIRoot, "TutorialGUI", typeof(UITutorial), TutorialWidgets);
		Page(GUIRoot, null, typeof(UIMainMenu), MainMenuWidgets);
		Page(GUIRoot, null, typeof(UILeadGame), LeadGameWidgets);
		Page(GUIRoot, "ResultGUI", typeof(UIResult), ResultWidgets);
		Page(GUIRoot, null, typeof(UILevelUp), LevelUpWidgets);
		Page(GUIRoot, null, typeof(UIRankChange), RankChangeWidgets);
		Obj(GUIRoot, "MainGUIObject");

		for (int i = 0; i < GUIRoot.transform.childCount; i++)
		{
			Transform Child = GUIRoot.transform.GetChild(i);
			Component Script = Child.GetComponent<MonoBehaviour>();
			if (Script != null && Script.GetType().Name.StartsWith("UI") && TryData(Script.GetType().Name))
			{
				DesignerData.Apply(Child.gameObject, Script.GetType().Name);
			}
		}
	}

	static bool TryData(string strFile)
	{
		return System.IO.File.Exists(System.IO.Path.Combine(DesignerData.Folder, strFile + ".json"));
	}

	/// <summary>
	/// One page. strSceneName: the object the scripts find by name, or null. The widgets go into the
	/// manager's prefab when GameGUIManager has a &lt;PageClass&gt;Prefab field, else under the scene
	/// object. Fill sets the script's prefab and panel fields on whichever holds the script.
	/// </summary>
	static void Page(GameObject GUIRoot, string strSceneName, Type Script, Action<GameObject> Widgets, Action<Component> Fill = null, Action<GameObject> WidgetsOf = null)
	{
		Action<GameObject> Build = WidgetsOf ?? Widgets;
		FieldInfo PrefabField = typeof(GameGUIManager).GetField(Script.Name + "Prefab", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		GameObject SceneObject = null;
		if (strSceneName != null)
		{
			SceneObject = Obj(GUIRoot, strSceneName, Script);
			if (Fill != null)
			{
				Fill(SceneObject.GetComponent(Script));
			}
		}
		if (PrefabField != null)
		{
			GameObject PagePrefab = Prefab("Prefabs/GUIPrefab/" + Script.Name, Script.Name);
			if (SceneObject == null)
			{
				PagePrefab.AddComponent(Script);
				if (TryData(Script.Name))
				{
					DesignerData.Apply(PagePrefab, Script.Name);
				}
				if (Fill != null)
				{
					Fill(PagePrefab.GetComponent(Script));
				}
			}
			Build(PagePrefab);
			PrefabField.SetValue(GUIManagerObject.GetComponent<GameGUIManager>(), PagePrefab);
		}
		else if (SceneObject != null)
		{
			Build(SceneObject);
		}
	}
}
