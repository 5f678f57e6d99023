/*
 * Creates the widget tree of each GUI page from the shared builders (Obj, Sprite, Label, Button,
 * Off, Texture, ScrollView), nesting widgets under popup and group objects so each script's
 * lookups by name succeed. BuildGUI passes each …Widgets method its target object. For prefab
 * pages, PrefabPage applies the page's JSON before the widgets exist, so that JSON can only
 * address the root's components. The row builders at the end fill one list row and point its
 * buttons at that row's script. The object names here are also what PlayerInput's click, type,
 * drag and screen commands match, so renaming a widget affects both.
 */
using UnityEngine;

/// <summary>
/// The widgets of every GUI page: the objects each page's script finds by name (GameObject.Find,
/// FindChild, GetChild, GetComponentsInChildren by name), under the popup object the script moves
/// or hides. Sprite names are the art the page starts with.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Sprites, Labels and Buttons call the single-widget builder once per name, in the given
	/// order, all under the same parent. An empty name list adds nothing.
	/// </summary>
	static void Sprites(GameObject Parent, params string[] Names)
	{
		foreach (string strName in Names)
		{
			Sprite(Parent, strName);
		}
	}

	static void Labels(GameObject Parent, params string[] Names)
	{
		foreach (string strName in Names)
		{
			Label(Parent, strName);
		}
	}

	static void Buttons(GameObject Parent, params string[] Names)
	{
		foreach (string strName in Names)
		{
			Button(Parent, strName);
		}
	}

	/// <summary>A button that sends its click to the row's script, as the rows' UIButtonMessages do.</summary>
	static void RowButton(GameObject Parent, string strName, GameObject Target, string strFunction)
	{
		// Button with no art name is used here only for its GameObject. The UIButtonMessage is
		// then added to that object.
		GameObject ButtonObject = Button(Parent, strName).gameObject;
		UIButtonMessage Message = ButtonObject.AddComponent<UIButtonMessage>();
		// The message goes to Target, not to the button's own object. A button nested in a group
		// can therefore still reach the row script on an ancestor.
		Message.target = Target;
		Message.functionName = strFunction;
	}

	/// <summary>
	/// A designer tween on the widget: bOn plays it as soon as the widget shows, else the script
	/// turns it on; bPulse repeats it back and forth.
	/// </summary>
	static T Tween<T>(Component Widget, bool bOn, float fDuration, bool bPulse = false) where T : UITweener
	{
		// AddComponent puts each call's tween on the widget next to any earlier ones, so a widget
		// can carry several tweens, as the door target does with an alpha and a scale tween.
		T Tweener = Widget.gameObject.AddComponent<T>();
		// With bOn false the tween is present but disabled. Something must enable it before it
		// plays.
		Tweener.enabled = bOn;
		Tweener.duration = fDuration;
		if (bPulse)
		{
			// Without bPulse the tweener's style is left unchanged.
			Tweener.style = UITweener.Style.PingPong;
		}
		return Tweener;
	}

	static UITexture Texture(GameObject Parent, string strName)
	{
		return Obj(Parent, strName, typeof(UITexture)).GetComponent<UITexture>();
	}

	static UIScrollView ScrollView(GameObject Parent, string strName)
	{
		// The UIScrollView added here is what PlayerInput's drag command looks up. For example,
		// "drag RankPanel_ClipView 0 100" gives magnitude 100, so ceil(100/20) = 5 frames each
		// move (0, 20).
		return Obj(Parent, strName, typeof(UIPanel), typeof(UIScrollView)).GetComponent<UIScrollView>();
	}

	//--------------------------------------------
	// Start and account
	//--------------------------------------------
	static void StartLoadingWidgets(GameObject Page)
	{
		// Every start-loading widget is wrapped in Off; the page's script decides when each one
		// shows.
		Off(Sprite(Page, "StartBackSprite", "log"));
		Off(Sprite(Page, "StartBackBlackSprite", "black"));
		Off(Sprite(Page, "StartTextSprite", "start_text"));
		Off(Sprite(Page, "StartTextBackSprite", "text_back"));
		Off(Sprite(Page, "StartCompassSprite", "compass"));
		Off(Label(Page, "LoadingLabel"));
	}

	static void ConditionWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "ConditionPopupObject");
		// The third argument is the label's fixed text. The screen command prints a label's text
		// in quotes after its path.
		Label(Popup, "ConditionLabel0", "이용약관에 동의합니다.");
		Label(Popup, "ConditionLabel1", "개인정보 수집 및 이용에 동의합니다.");
		Button(Popup, "ConditionCheckBox0", "check_box");
		Button(Popup, "ConditionCheckBox1", "check_box");
		Sprite(Popup, "ConditionCheckSprite0", "check");
		Sprite(Popup, "ConditionCheckSprite1", "check");
		Button(Popup, "ConditionButtonSprite", "button_ok");
	}

	static void ConnectWidgets(GameObject Page)
	{
		// The collider is disabled, so touches do not reach this button. The click command still
		// works on it, because it calls SendMessage on the object directly.
		Off(Button(Page, "BackSlicedSprite", "black_back")).collider.enabled = false;
		GameObject LoadingBack = Obj(Page, "LoadingBackObject");
		Off(Sprite(LoadingBack, "LoadingBackSprite", "loading_back"));
		Off(Sprite(LoadingBack, "LoadingLightSprite", "loading_light"));
		Off(Sprite(LoadingBack, "LoadingTipSprite", "loading_tip"));
		Off(Sprite(Page, "ConnectLoadingSprite", "loading0"));
		Off(Label(Page, "ConnectLabel"));
	}

	static void MessagePopupWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "MessagePopupObject");
		Button(Popup, "MessagePopCollider", "black_back");
		Sprite(Popup, "MessagePopupBackSprite", "popup_back");
		Sprite(Popup, "MessagePopupTextSprite", "popup_text");
		Sprite(Popup, "MessagePopHeroNameSprite", "hero_name");
		Label(Popup, "MessagePopupLabel");
		GameObject Price = Obj(Popup, "MessagePopPriceObject");
		Label(Price, "MessagePopPriceLabel");
		Sprite(Price, "MessagePopGoldSprite", "coin");
		GameObject Level = Obj(Popup, "MessagePopLevelObject");
		Label(Level, "MessagePopLevelLabel");
		// The Ok, Yes and No group objects each carry a BoxCollider of their own as well as the
		// button inside them.
		Button(Obj(Popup, "MessagePopOkObject", typeof(BoxCollider)), "MessagePopOkSprite", "button_ok");
		Button(Obj(Popup, "MessagePopYesObject", typeof(BoxCollider)), "MessagePopYesSprite", "button_yes");
		Button(Obj(Popup, "MessagePopNoObject", typeof(BoxCollider)), "MessagePopNoSprite", "button_no");
	}

	static void NoticeWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "NoticePopupObject");
		Sprite(Popup, "NoticeLoadingSprite", "loading0");
		Texture(Popup, "NoticeImageTexture");
		Button(Popup, "NoticeCloseSprite", "button_close");
		GameObject Today = Obj(Popup, "NoticeTodayObject");
		Button(Today, "NoticeTodayBoxSprite", "check_box");
		Sprite(Today, "NoticeTodayCheckSprite", "check");
	}

	static void AttendanceWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "AttendancePopupObject");
		// Days 1 to 7 each get three sprites, 21 in all. Only the day sprite's art name includes
		// the day number.
		for (int i = 1; i <= 7; i++)
		{
			Sprite(Popup, "AttendanceDaySprite" + i, "attendance_day" + i);
			Sprite(Popup, "AttendanceCheckSprite" + i, "attendance_check");
			Sprite(Popup, "AttendancePaidSprite" + i, "attendance_paid");
		}
		Button(Popup, "AttendanceCloseSprite", "button_close");
	}

	static void LastWeekWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "LastWeekPopupObject");
		Label(Popup, "LastWeekTitleLabel", "지난주 순위");
		// The scroll view's only child is the object the list rows are placed under. Mailbox,
		// mission, invite, gift and boast pages repeat this shape.
		Obj(ScrollView(Popup, "LastWeekPanel_ClipView").gameObject, "LastWeekObject");
		Button(Popup, "LastWeekCloseSprite", "button_close");
	}

	//--------------------------------------------
	// Lobby
	//--------------------------------------------
	static void StartMenuWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "MainPopupObject");
		GameObject Top = Obj(Popup, "MainTopObject");
		// The names "GoldPurchaseObject" and "CashPurchaseObject" are used again in the weapon
		// tile. FindObject returns the first active match, so use a path such as
		// "MainTopObject/CashPurchaseObject" to pick this one.
		GameObject Gold = Obj(Top, "GoldPurchaseObject");
		Sprite(Gold, "MainGoldSprite", "coin");
		Label(Gold, "MainGoldLabel");
		Button(Gold, "MainGoldPlusSprite", "plus");
		GameObject Cash = Obj(Top, "CashPurchaseObject");
		Sprite(Cash, "MainCashSprite", "crystal");
		Label(Cash, "MainCashLabel");
		Button(Cash, "MainCashPlusSprite", "plus");
		GameObject Exp = Obj(Top, "CurrentExpObject");
		Sprite(Exp, "MainLevelSprite", "level");
		Label(Exp, "MainLevelLabel");
		Sprite(Exp, "MainExpSprite", "exp_bar");

		GameObject Hero = Obj(Popup, "MainHeroObject");
		Label(Hero, "MainAttackLevelLabel");
		Label(Hero, "MainHealthLevelLabel");
		Label(Hero, "MainStaminaLevelLabel");
		Sprite(Hero, "MainAttackLevelSprite", "bar_attack");
		Sprite(Hero, "MainHealthLevelSprite", "bar_health");
		Sprite(Hero, "MainStaminaLevelSprite", "bar_stamina");
		Sprite(Hero, "MainWeaponEquipSprite", "weapon");
		Label(Hero, "MainWeaponLevelLabel");
		Label(Hero, "MainHeroSkillLabel");
		Button(Hero, "UpgradeDamageSprite", "upgrade_button");
		Sprite(Hero, "UpgradeDamageGoldSprite", "coin");
		Sprite(Hero, "UpgradeDamageTextSprite", "upgrade_text");
		Label(Hero, "UpgradeDamageLabel");
		Button(Hero, "UpgradeHealthSprite", "upgrade_button");
		Sprite(Hero, "UpgradeHealthGoldSprite", "coin");
		Sprite(Hero, "UpgradeHealthTextSprite", "upgrade_text");
		Label(Hero, "UpgradeHealthLabel");
		Button(Hero, "UpgradeStaminaSprite", "upgrade_button");
		Sprite(Hero, "UpgradeStaminaGoldSprite", "coin");
		Sprite(Hero, "UpgradeStaminaTextSprite", "upgrade_text");
		Label(Hero, "UpgradeStaminaLabel");

		GameObject Bottom = Obj(Popup, "MainBottomObject");
		GameObject Menu = Obj(Bottom, "BottomMenuObject");
		// MainShopSprite, MainMissionSprite, MainOptionSprite and MainInviteSprite are siblings
		// under BottomMenuObject. The mission and mailbox groups that follow sit beside them.
		Buttons(Menu, "MainShopSprite", "MainMissionSprite", "MainOptionSprite", "MainInviteSprite");
		GameObject Mission = Obj(Menu, "MainMissionObject");
		Sprite(Mission, "MainMissionNewSprite", "new");
		GameObject Mail = Obj(Menu, "MainMailboxObject");
		Button(Mail, "MainMailboxSprite", "mailbox");
		Sprite(Mail, "MainMailboxBackSprite", "count_back");
		Label(Mail, "MainMailboxCountLabel");
		// Built directly rather than through Button, with the sprite and collider on one object,
		// so that MainReadyBackSprite can be its child.
		GameObject Ready = Obj(Bottom, "MainReadySprite", typeof(UISprite), typeof(BoxCollider));
		// The art name set here is what the screen command prints in brackets for this object
		// while it is active.
		Ready.GetComponent<UISprite>().spriteName = "button_ready";
		Sprite(Ready, "MainReadyBackSprite", "button_ready_back");
		GameObject StartGame = Obj(Bottom, "MainStartGameSprite", typeof(UISprite), typeof(BoxCollider));
		StartGame.GetComponent<UISprite>().spriteName = "button_start";
	}

	static void StartRankWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "StartRankPopupObject");
		GameObject Heart = Obj(Popup, "MainHeartObject");
		Sprite(Heart, "MainHeartSprite", "heart");
		Label(Heart, "MainHeartCountLabel");
		Label(Heart, "MainLeftTimeLabel");
		Button(Heart, "MainHeartPlusSprite", "plus");
		Label(Popup, "MainLeftRankTimeLabel");
		Obj(ScrollView(Popup, "RankPanel_ClipView").gameObject, "RankPopupObject");
		GameObject MP = Obj(Popup, "MainMPObject");
		Button(MP, "MainMPBoxSprite", "mp_box");
		Label(MP, "BoxCountLabel");
		Label(MP, "CurrentMPLabel");
		Label(MP, "TodayMPLabel");
		Sprite(MP, "MainMPSprite", "mp_gauge");
	}

	static void CashBuyWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "CashPopupObject");
		Label(Popup, "CashInfoLabel");
		Button(Popup, "CashShopSprite", "shop_crystal_button");
		Button(Popup, "GoldShopSprite", "shop_gold_button_off");
		Button(Popup, "HeartShopSprite", "shop_heart_button_off");
		// Makes rows CashItemObject1 to CashItemObject5, each with a button, a price sprite and
		// three labels.
		for (int i = 1; i <= 5; i++)
		{
			GameObject Row = Obj(Popup, "CashItemObject" + i);
			Button(Row, "CashSprite" + i, "shop_cry");
			if (i >= 2)
			{
				// Only rows 2 to 5 get a bonus sprite: (i - 1) * 10 gives "cry10" for row 2 up to
				// "cry40" for row 5.
				Sprite(Row, "CashBonusSprite" + i, "cry" + (i - 1) * 10);
			}
			Sprite(Row, "CashPriceSprite" + i, "shop_price");
			Labels(Row, "CashBuyLabel" + i, "CashPriceLabel" + i, "CashGiftPointLabel" + i);
		}
		Button(Popup, "CashCloseSprite", "button_close");
	}

	static void CharacShopWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "CharacShopPopupObject");
		// The name "BottomMenuObject" also exists in the start menu page, so address this one by a
		// path such as "CharacShopPopupObject/BottomMenuObject".
		GameObject Menu = Obj(Popup, "BottomMenuObject");
		Buttons(Menu, "CharBackSprite", "CharHomeSprite");
		GameObject Upgrade = Obj(Popup, "HeroUpgradeObject");
		Sprite(Upgrade, "DamageBarSprite", "bar_attack");
		Sprite(Upgrade, "HealthBarSprite", "bar_health");
		Sprite(Upgrade, "StaminaBarSprite", "bar_stamina");
		GameObject Select = Obj(Popup, "HeroSelectObject");
		// Makes CharacStateSprite0 to CharacStateSprite5, all starting with "hero_point".
		for (int i = 0; i < 6; i++)
		{
			Button(Select, "CharacStateSprite" + i, "hero_point");
		}
		Label(Select, "SelectHeroInfoLabel");
		Label(Select, "SelectHeroNameLabel");
		Sprite(Select, "SelectHeroNameSprite", "hero_name");
		Sprite(Select, "UnLockSprite", "unlock");
		GameObject Buy = Obj(Popup, "CharBuyObject");
		Button(Buy, "CharBuyTextSprite", "hero_buy");
		GameObject CashBuy = Obj(Buy, "HeroCashBuyObject");
		// "SelectPriceSprite" is also a name in the item select page. FindObject returns the first
		// active one unless a path is given.
		Sprite(CashBuy, "SelectPriceSprite", "crystal");
		Sprite(CashBuy, "GoldLevelTextSprite", "goldbuy_15");
		Label(CashBuy, "SelectHeroCashPriceLabel");
		Sprite(CashBuy, "GoldTextSprite", "gold_text");
		Sprite(CashBuy, "GoldTextBackSprite", "gold_text_back");

		GameObject WeaponSelect = Obj(Popup, "WeaponSelectObject");
		// This has the same components as the ScrollView builder makes, but without a child
		// object.
		Obj(WeaponSelect, "WeaponItemPanel", typeof(UIPanel), typeof(UIScrollView));
		GameObject WeaponUpgrade = Obj(Popup, "WeaponUpgradeObject");
		Button(WeaponUpgrade, "MaterialChangeSprite", "button_02");
		Sprite(WeaponUpgrade, "WeaponPopNameSprite", "weapon_name");
		Button(WeaponUpgrade, "WeaponBuyTextSprite", "weapon_buy");
		Sprite(WeaponUpgrade, "WeaponInfoRankSprite", "rank_c");
		Labels(WeaponUpgrade, "WeaponInfoLabel", "WeaponAddInfoLabel", "WeaponAbilityInfoLabel", "WeaponNeedMaterialLabel");
		// Makes MaterialCountLabel0 to 3 and MaterialSprite0 to 3, one pair per material.
		for (int i = 0; i < 4; i++)
		{
			Label(WeaponUpgrade, "MaterialCountLabel" + i);
			Sprite(WeaponUpgrade, "MaterialSprite" + i, "material");
		}
		Sprite(WeaponUpgrade, "WeaponUpgradeNeedMaterialSprite", "material");
		Button(WeaponUpgrade, "WeaponUpgradeSprite", "button_01");
		GameObject Heart = Obj(Popup, "CharHeartObject");
		Label(Heart, "CharHeartCountLabel");
		Label(Heart, "CharLeftTimeLabel");
	}

	static void WeaponUpgradeWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "WeaponPopupObject");
		GameObject Gold = Obj(Popup, "UpgradeGoldObject");
		Label(Gold, "UpgradeGoldLabel");
		Button(Gold, "UpgradeGoldSprite", "upgrade_gold");
		GameObject Material = Obj(Popup, "UpgradeMaterialObject");
		Label(Material, "MaterialCashLabel");
		Button(Material, "UpgradeMaterialSprite", "upgrade_material");
		Labels(Material, "UpgradeMaterialNameLabel", "UpgradeMaterialCountLabel", "UpgradeMaterialNeedLabel");
		GameObject Cash = Obj(Popup, "UpgrdadeCashObject");
		Label(Cash, "UpgradeCashLabel");
		Button(Cash, "UpgradeCashSprite", "upgrade_cash");
		Sprite(Popup, "UpgradeWeaponSprite", "weapon");
		Sprite(Popup, "UpgradeWeaponNameSprite", "weapon_name");
		Labels(Popup, "UpgradeWeaponNameLabel", "UpgradeWeaponLevelLabel");
		GameObject State = Obj(Popup, "UpgradeStateObject");
		Sprite(State, "UpgradeStateWeaponSprite", "weapon");
		Labels(State, "AbilityLabel", "CurrentAbilityLabel", "CurrentDamageLabel", "CurrentAttackSpeedLabel", "CurrentCriDamageLabel",
			"CurrentCriRateLabel", "CurrentLevelLabel", "NextAttackSpeedLabel", "NextCriDamageLabel", "NextCriRateLabel", "NextDamageLabel",
			"MaxUpgradeLevelLabel");
		Button(Popup, "WeaponCloseSprite", "button_close");
	}

	static void MaterialChangeWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "MaterialPopupObject");
		// The three loops use different counts: four count pairs, three change rows with six
		// widgets each, and six name, count and icon triples.
		for (int i = 0; i < 4; i++)
		{
			Label(Popup, "MaterialPopupCountLabel" + i);
			Sprite(Popup, "MaterialPopupCountSprite" + i, "material");
		}
		for (int i = 0; i < 3; i++)
		{
			Button(Popup, "MaterialChangeBackSprite" + i, "change_off");
			Sprite(Popup, "MaterialPopChangeBackSprite" + i, "material_change_off");
			Sprite(Popup, "MaterialPopChangeNextSprite" + i, "material_change_next_off");
			Sprite(Popup, "MaterialArrowPrevSprite" + i, "arrow");
			Sprite(Popup, "MaterialArrowNextSprite" + i, "arrow");
			Label(Popup, "MaterialPopChangePriceLabel" + i);
		}
		for (int i = 0; i < 6; i++)
		{
			Label(Popup, "MaterialPopChangeCountLabel" + i);
			Sprite(Popup, "MaterialPopChangeNameSprite" + i, "material_name");
			Sprite(Popup, "MaterialPopChangeSprite" + i, "material");
		}
		Button(Popup, "MaterialCloseSprite", "button_close");
	}

	static void ItemSelectWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "ItemSelectObject", typeof(UIPanel));
		// Added enabled with duration 0.15, so the popup plays its slide from (0, -800, 0) as soon
		// as it shows.
		TweenPosition Slide = Tween<TweenPosition>(Popup.transform, true, 0.15f);
		Slide.from = new Vector3(0, -800, 0);
		Labels(Popup, "SelectInfoLabel", "SelectInfoNameLabel", "SelectPriceLabel");
		Sprite(Popup, "SelectInfoNameSprite", "item_01_text");
		Sprite(Popup, "SelectPriceSprite", "coin");
		Button(Popup, "ItemBuySprite", "item_buy");
		for (int i = 0; i < 5; i++)
		{
			Label(Popup, "ItemCountLabel" + i);
		}
		// Names ItemInfoSprite0 to ItemInfoSprite7 with art "item_01" to "item_08", because the
		// art number is i + 1.
		for (int i = 0; i < 8; i++)
		{
			Button(Popup, "ItemInfoSprite" + i, "item_0" + (i + 1));
		}
		GameObject Selected = Obj(Popup, "SelectedItemObject");
		Sprite(Selected, "SelectedItemSprite", "item_selected");
		GameObject RandomBox = Obj(Popup, "RandomBoxObject");
		Sprite(RandomBox, "RandomBoxSprite", "random_box");
		Sprite(RandomBox, "RandomBoxBackSprite", "random_box_back");
		Label(RandomBox, "RandomBoxLabel");
		Obj(Popup, "ItemParticleObject");
		GameObject Heart = Obj(Popup, "ItemHeartObject");
		Label(Heart, "ItemHeartCountLabel");
		Label(Heart, "ItemLeftTimeLabel");
		Buttons(Popup, "ItemBackSprite", "ItemStartSprite");
	}

	static void MailboxWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "MailboxPopupObject");
		Obj(ScrollView(Popup, "MailboxPanel_ClipView").gameObject, "HeartMessageObject");
		Buttons(Popup, "MailboxAllTakeSprite", "MailboxCloseSprite");
	}

	static void MissionWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "MissionPopupObject");
		Obj(ScrollView(Popup, "Mission_ClipView").gameObject, "MissionObject");
		Off(Sprite(Popup, "MissionSuccessSprite", "mission_success"));
		Button(Popup, "MissionCloseSprite", "button_close");
	}

	static void MpPopupWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "MPPopupObject");
		Label(Popup, "MPInfoLabel", "정신력 포인트");
		Button(Popup, "MPCloseSprite", "button_close");
		// The box popup is a child of the page, beside MPPopupObject rather than inside it, so it
		// can show while the info popup is hidden.
		GameObject Box = Obj(Page, "MPBoxPopupObject");
		// The box button pulses back and forth over 0.5 s with a scale target of 1.1, and it
		// starts as soon as the widget shows.
		Tween<TweenScale>(Button(Box, "MPOpenBoxSprite", "mp_box_open"), true, 0.5f, true).to = new Vector3(1.1f, 1.1f, 1);
		Sprite(Box, "MPBoxShineSprite", "shine");
		Sprite(Box, "MPBoxShineSprite2", "shine");
		Obj(Box, "MPBoxParticleObject");
	}

	static void OptionWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "OptionPopupObject");
		// Makes OptionCheckSprite0, OptionCheckSprite1 and OptionCheckSprite2 as buttons, so each
		// check can take a click.
		for (int i = 0; i < 3; i++)
		{
			Button(Popup, "OptionCheckSprite" + i, "option_check");
		}
		Label(Popup, "CurrentVersionLabel");
		Buttons(Popup, "OptionTutorialSprite", "OptionSupportSprite", "OptionLogoutSprite", "OptionUnregisterSprite", "OptionCloseSprite");
	}

	static void UserInfoWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "UserInfoPopupObject");
		Labels(Popup, "UserInfoNameLabel", "BestScoreCountLabel", "BestKillCountLabel", "RankCountLabel1", "RankCountLabel2", "RankCountLabel3");
		Sprite(Popup, "UesrInfoSelectedSprite", "hero0");
		Sprite(Popup, "UserInfoSelectedWeaponSprite", "weapon");
		Button(Popup, "UserInfoCloseSprite", "button_close");
	}

	static void InviteFriendWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "InviteFriendPopupObject");
		Label(Popup, "InviteAllFriendLabel");
		Sprites(Popup, "InviteSprite0", "InviteSprite1", "InviteSprite2");
		Obj(ScrollView(Popup, "InvitePanel_ClipView").gameObject, "InviteFriendObject");
		Button(Popup, "InviteCloseSprite", "button_close");
	}

	static void GiftFriendWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "GiftFriendPopupObject");
		Obj(ScrollView(Popup, "GiftPanel_ClipView").gameObject, "GiftMessageObject");
		Button(Popup, "GiftCloseSprite", "button_close");
	}

	static void BoastFriendWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "BoastFriendPopupObject");
		Obj(ScrollView(Popup, "BoastPanel_ClipView").gameObject, "BoastMessageObject");
		Button(Popup, "BoastCloseSprite", "button_close");
	}

	static void KakaoInviteWidgets(GameObject Page)
	{
		Label(Page, "KakaoInviteLabel", "친구 초대");
		Button(Page, "KakaoInviteSprite", "invite");
	}

	//--------------------------------------------
	// Battle
	//--------------------------------------------
	static void MainGameWidgets(GameObject Page)
	{
		GameObject TopLeft = Obj(Page, "MainGameTopLeftObject");
		// Each door i from 1 to 6 gets its own sprites and a label whose text is the door number,
		// "1" to "6".
		for (int i = 1; i <= 6; i++)
		{
			Sprite(TopLeft, "DoorSprite" + i, "door");
			Sprite(TopLeft, "DoorBombGaugeSprite" + i, "door_bomb_gauge");
			Sprite(TopLeft, "DoorBombSprite" + i, "door_bomb");
			// The fire sprite's alpha tween starts disabled and pulses from alpha 0 once enabled.
			Tween<TweenAlpha>(Sprite(TopLeft, "DoorFireSprite" + i, "door_fire"), false, 0.3f, true).from = 0;
			Label(TopLeft, "DoorLabel" + i, i.ToString());
		}
		UISprite DoorTarget = Sprite(TopLeft, "MainDoorTargetSprite", "door_target");
		// The door target carries two disabled pulsing tweens, alpha from 0 and scale to 1.2,
		// which act together once both are enabled.
		Tween<TweenAlpha>(DoorTarget, false, 0.5f, true).from = 0;
		Tween<TweenScale>(DoorTarget, false, 0.5f, true).to = new Vector3(1.2f, 1.2f, 1);

		GameObject TopRight = Obj(Page, "MainGameTopRightObject");
		Sprite(TopRight, "MainKillSprite", "kill");
		Label(TopRight, "CurrentKillLabel");
		Label(TopRight, "CurrentScoreLabel");
		GameObject Target = Obj(TopRight, "MainTargetObject");
		Sprite(Target, "MainTargetSprite", "1rank");
		Sprite(Target, "MainTargetHeroSprite", "hero0");
		Labels(Target, "MainTargetNameLabel", "MainTargetScoreLabel");

		GameObject Bottom = Obj(Page, "MainGameBottonObject");
		Sprite(Bottom, "MainHPBGSprite", "hp_back");
		Sprite(Bottom, "MainHPSprite", "hp");
		Sprite(Bottom, "MainShowTimeGageSprite", "showtime_gage");
		Sprites(Bottom, "MainBerserkShineSprite", "MainHeartShineSprite", "MainShowTimeShineSprite");
		Button(Bottom, "MainItemSlot1Sprite", "heal_b");
		Button(Bottom, "MainItemSlot2Sprite", "bomb_b");
		Tween<TweenAlpha>(Sprite(Bottom, "MainItemSlot2TargetSprite", "bomb_target"), false, 0.5f, true).from = 0;
		Button(Bottom, "MainPauseSprite", "pause");
		Sprites(Bottom, "MainRushSprite", "MainShieldSprite", "MainLeadSprite", "MainRandomBoxSprite");

		Sprites(Page, "DamagePoisonSprite", "DamageWindowSprite", "DamageHitSprite", "DamageWindowBackSprite");
		GameObject Warning = Obj(Page, "MainWarningObject");
		for (int i = 0; i < 3; i++)
		{
			Sprite(Warning, "MainWarningSprite" + i, "warning");
		}
		Sprites(Page, "LeftCriticalSprite", "RightCriticalSprite", "CenterCriticalSprite");

		GameObject Wave = Obj(Page, "MainGameWaveObject");
		Sprite(Wave, "MainWaveSprite", "wave");
		Label(Wave, "MainWaveLabel");
		GameObject StartObject = Obj(Page, "MainGameStartObject");
		// Enabled and lasting 1.0 s, so the start sprite plays its alpha tween from 0 as soon as
		// it shows.
		Tween<TweenAlpha>(Sprite(StartObject, "MainStartCenterSprite", "start"), true, 1.0f).from = 0;
		// The back sprite is wrapped in Off, and its tween is added disabled, so it does not play
		// when the page opens.
		Tween<TweenAlpha>(Off(Sprite(Page, "MainStartCenterBackSprite", "start_back")), false, 0.5f).from = 0;

		GameObject Boss = Obj(Page, "BossHPObject");
		Sprite(Boss, "BossHPSprite", "boss_hp");

		// Each of the six markers sits in its own MonsterTarget0 to MonsterTarget5 object under
		// the CMonsterTarget holder, with its sprite wrapped in Off.
		GameObject Markers = Obj(Page, "MonsterTargetObject", typeof(CMonsterTarget));
		for (int i = 0; i < 6; i++)
		{
			Off(Sprite(Obj(Markers, "MonsterTarget" + i), "MonsterTargetSprite" + i, "target"));
		}
	}

	static void MainWaveWidgets(GameObject Page)
	{
		Sprite(Page, "TopHideSprite", "hide");
		Sprite(Page, "MiddleHideSprite", "hide");
		Sprite(Page, "BottomHideSprite", "hide");
		for (int i = 1; i <= 5; i++)
		{
			GameObject Wave = Obj(Page, "WaveObject" + i);
			Sprite(Wave, "WaveSprite" + i, "wave" + i);
		}
	}

	static void TutorialWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "TutorialPopupObject");
		// Panels[i] and index i are used together, so TutorialBackSprite0 goes under
		// TutorialTopObject and TutorialBackSprite2 goes under TutorialBottomObject.
		string[] Panels = { "TutorialTopObject", "TutorialCenterObject", "TutorialBottomObject" };
		for (int i = 0; i < 3; i++)
		{
			GameObject Panel = Obj(Popup, Panels[i]);
			Sprite(Panel, "TutorialBackSprite" + i, "tutorial_back");
			Label(Panel, "TutorialBigLabel" + i);
			Label(Panel, "TutorialSmallLabel" + i);
		}
		Sprite(Obj(Popup, "TutorialTargetObject"), "TutorialTargetSprite", "tutorial_target");
		Sprite(Obj(Popup, "TutorialTargetObject2"), "TutorialTargetSprite2", "tutorial_target");
		Button(Popup, "TutorialSuccessSprite", "tutorial_success");
		Button(Popup, "TutorialSkipSprite", "tutorial_skip");
	}

	static void MainMenuWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "MainMenuPopupObject");
		Button(Popup, "MainMenuPopCollider", "black_back");
		Button(Obj(Popup, "MainMenuResumeObject", typeof(BoxCollider)), "MainMenuResumeSprite", "menu_resume");
		Button(Obj(Popup, "MainMenuRestartObject", typeof(BoxCollider)), "MainMenuRestartSprite", "menu_restart");
		Button(Obj(Popup, "MainMenuSceneObject", typeof(BoxCollider)), "MainMenuSceneSprite", "menu_lobby");
	}

	static void LeadGameWidgets(GameObject Page)
	{
		GameObject LeadButton = Obj(Page, "LeadGameButtonObject");
		Label(LeadButton, "LeadGameCountLabel");
		Sprite(LeadButton, "LeadGameButtonSprite", "lead_game");
		GameObject Select = Obj(Page, "LeadGameSelectObject");
		for (int i = 0; i < 6; i++)
		{
			// Makes LeadHeroSprite0 to LeadHeroSprite5 with art "hero0" to "hero5", so each
			// button's art matches its index.
			Button(Select, "LeadHeroSprite" + i, "hero" + i);
		}
	}

	static void ResultWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "ResultPopupObject");
		Labels(Popup, "ResultEarnGoldLabel", "ResultExpLabel", "ResultScoreLabel", "ResultHighScoreLabel", "ResultMonsterDeadCountLabel");
		// Material labels are numbered 1 to 4, unlike the 0-based material widgets in the weapon
		// pages.
		for (int i = 1; i <= 4; i++)
		{
			Label(Popup, "ResultMaterialCountLabel" + i);
		}
		GameObject Best = Obj(Popup, "ResultBestScoreObject");
		Sprite(Best, "ResultBestScoreSprite", "best_score");
		// Enabled at once, so the hand sprite plays its scale tween from (2, 2, 1) over 0.5 s as
		// soon as it shows.
		Tween<TweenScale>(Sprite(Best, "ResultBestScoreHandSprite", "best_score_hand"), true, 0.5f).from = new Vector3(2, 2, 1);
		Button(Popup, "ResultPopupRestartSprite", "button_01");
		Button(Popup, "ResultPopupMainSprite", "button_03");
	}

	static void LevelUpWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "LevelUpPopupObject");
		Label(Popup, "UserLevelLabel");
		Button(Popup, "LevelUpCloseSprite", "button_close");
	}

	static void RankChangeWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "RankChangePopupObject");
		Button(Popup, "RankChangeCloseSprite", "button_close");
		Button(Obj(Popup, "RankChangeBoastObject"), "RankChangeBoastSprite", "boast");
		// RankObject0 holds the Diff widgets and RankObject1 holds the My widgets. The two sets of
		// names differ only in their prefix.
		GameObject Rank0 = Obj(Popup, "RankObject0");
		GameObject Diff = Obj(Rank0, "DiffOrderObject");
		Texture(Diff, "DiffImageSprite");
		Sprites(Diff, "DiffRankSprite", "DiffSelectedSprite");
		Labels(Diff, "DiffRankLabel", "DiffScoreLabel", "DiffNameLabel");
		GameObject Rank1 = Obj(Popup, "RankObject1");
		GameObject My = Obj(Rank1, "MyOrderObject");
		Texture(My, "MyImageSprite");
		Sprites(My, "MyRankSprite", "MySelectedSprite");
		Labels(My, "MyRankLabel", "MyScoreLabel", "MyNameLabel");
	}

	static void GameInfoWidgets(GameObject Page)
	{
		GameObject Popup = Obj(Page, "GameInfoPopupObject");
		Sprite(Popup, "GameInfoBackSprite", "game_info");
		Button(Popup, "GameInfoCloseSprite", "button_close");
	}

	static void ExitWidgets(GameObject Page)
	{
		Label(Page, "ExitLabel", "게임을 종료하시겠습니까?");
		Buttons(Page, "ExitResumeSprite", "ExitExitSprite");
	}

	//--------------------------------------------
	// Rows that pages make from their prefabs
	//--------------------------------------------
	static void UserRankRow(GameObject Row)
	{
		Sprites(Row, "BackSprite", "RankSprite", "UserSelectedSprite");
		Labels(Row, "RankLabel", "UserNameLabel", "UserScoreLabel");
		Texture(Row, "UserImageSprite");
		GameObject Heart = Obj(Row, "UserHeartObject");
		Sprites(Heart, "HeartBackSprite", "HeartStateSprite");
		// The heart button is inside UserHeartObject but sends OnHeartStateClick to the row
		// itself.
		RowButton(Heart, "HeartSprite", Row, "OnHeartStateClick");
		Label(Heart, "UserLeftSendLabel");
		// Row must already carry a UIUserRank component, or GetComponent returns null and this
		// assignment throws.
		Row.GetComponent<UIUserRank>().UserHeartObject = Heart;
	}

	static void WeaponStateTile(GameObject Tile)
	{
		Sprites(Tile, "CashBackSprite", "WeaponItemSprite", "SelectedWeaponSprite", "SelectedBackSprite", "WeaponNameSprite", "WeaponRankSprite");
		// Each purchase group holds only its label here, under the same group names the start menu
		// uses.
		Label(Obj(Tile, "CashPurchaseObject"), "WeaponCashLabel");
		Label(Obj(Tile, "GoldPurchaseObject"), "WeaponGoldLabel");
	}

	static void MissionRow(GameObject Row)
	{
		Labels(Row, "MissionMessageLabel", "MissionConditionLabel", "MissionRewardLabel");
		RowButton(Row, "MissionTakeSprite", Row, "OnMissionTake");
	}

	static void HeartMessageRow(GameObject Row)
	{
		// Row must already carry MailboxAddHeart. Its MessageObject is set before the label and
		// texture are made under it.
		MailboxAddHeart Heart = Row.GetComponent<MailboxAddHeart>();
		Heart.MessageObject = Obj(Row, "MessageObject");
		Label(Heart.MessageObject, "heartMessageLabel");
		Texture(Heart.MessageObject, "UserImageSprite");
		Heart.NoticeObject = Obj(Row, "NoticeObject");
		// The take button is a direct child of the row, not of MessageObject, and it sends
		// OnMailboxAddHeart to the row.
		RowButton(Row, "HeartTakeSprite", Row, "OnMailboxAddHeart");
	}

	static void InviteFriendRow(GameObject Row)
	{
		Label(Row, "UserNameLabel");
		Button(Row, "InviteBackSprite", "invite_back");
		Texture(Row, "UserImageSprite");
		// The clickable invite button is a RowButton that sends OnInviteClick to the row.
		// InviteBackSprite is a plain Button with no message target.
		RowButton(Row, "InviteButtonSprite", Row, "OnInviteClick");
	}
}
