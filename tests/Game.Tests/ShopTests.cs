/*
 * Each test gets a new account in the lobby from the constructor, which waits for the 1000
 * attendance gold and closes that popup. A test then sets gold, crystals or a material count on
 * the live user or data objects. It clicks through a shop and its confirm popup in order, and
 * checks the saved columns. Dispose clears MainRoot's static login and resets EngineLoop so the
 * next test starts fresh.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static GatewayFixture;

// The lobby's shops, clicked as the player clicks them, for a new account: hero stat upgrades, the hero
// shop, weapon upgrade, material exchange, items before a game, and the crystal, gold and heart shops.
// Crystals a test spends are given the way the game's data holds them (ClientUserDataScript.TotalCash);
// no purchase passes billing.
public class ShopTests : IDisposable
{
	ClientUserDataScript User;

	public ShopTests()
	{
		Require();
		// The settings folder is used only for this launch, so it is not kept.
		Launch(Directory.CreateTempSubdirectory("shop").FullName);
		string strName = NewName();
		NewAccount(strName, "pw" + strName);
		User = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>();
		// The first day's attendance credits its gold once its stamp has shown; the popup closes after that.
		Until(() => User.TotalGold == 1000);
		Click("UIAttendance OnPopupClose");
	}

	public void Dispose()
	{
		// The login fields are static, so they are cleared for the next test in the process.
		MainRoot.NickName = string.Empty;
		MainRoot.Password = string.Empty;
		EngineLoop.Reset();
	}

	[Fact]
	public void DamageUpgradeSpendsGoldAndIsSaved()
	{
		Click("StartMenuGUI OnDamageClick");
		// Attack goes from 12 to 14 at level 1. Confirming spends 200 of the 1000 gold, leaving
		// the 800 checked below.
		Assert.True(Shown("(현재 공격력 12 -> 다음 공격력 14)\n업그레이드 하시겠습니까? "));
		Click("UIMessagePopup OnMessageYesClick");
		Until(() => Shown("Lv.2"));

		Assert.Equal(2, Saved("HunterDamageLevel", "HVZ_ClientCharacTableInfoTStore"));
		Assert.Equal(800, Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void UpgradeWithoutEnoughGoldOffersTheGoldShop()
	{
		// 100 gold falls short of the stamina upgrade's cost, so the shortage popup offers the
		// gold shop instead.
		User.TotalGold = 100;
		Click("StartMenuGUI OnStaminaClick");
		Assert.True(Shown("골드가 부족합니다.\n골드 구매창으로 이동하시겠습니까?"));
		Click("UIMessagePopup OnMessageYesClick");
		Until(GoldShopShown);
	}

	[Fact]
	public void HeroBoughtWithCrystalsThenAWeaponWithGoldAndEquipped()
	{
		User.TotalCash = 100;
		User.TotalGold = 5000;
		Click("StartMenuGUI OnCharacShopClick");
		Until(() => Shown("Hunter"));
		// The next hero in the list is the one that gets bought.
		Click("CharacShopGUI OnNextHeroClick");
		Click("CharacShopGUI OnPurchaseClick");
		Assert.True(Shown("30 크리스탈을 소모하여\n히어로를 구입하시겠습니까?"));
		Click("UIMessagePopup OnMessageYesClick");
		Until(() => Shown("구매가 완료되었습니다."));
		Assert.Equal(1, Saved("SoldierRet", "HVZ_ClientCharacTableInfoTStore"));
		// The hero costs 30 of the 100 crystals, leaving 70.
		Assert.Equal(70, Saved("TotalCash", "HVZ_ClientBaseTableInfoTStore"));
		Click("UIMessagePopup OnMessageOkClick");
		// A half-second pause after closing the popup, before the weapon tiles are read.
		Click("wait 0.5");

		Tile(1).SendMessage("OnWeaponClick", SendMessageOptions.DontRequireReceiver);
		Click("CharacShopGUI OnWeaponPopupBuyClick");
		Assert.True(Shown("1000 골드를 소모하여\n무기를 구입하시겠습니까?"));
		Click("UIMessagePopup OnMessageYesClick");
		Until(() => Shown("구매가 완료되었습니다."));
		Assert.Equal(1, Saved("SoldierWeapon1", "HVZ_ClientWeaponTableInfoTStore"));
		// The weapon costs 1000 of the 5000 gold, leaving 4000.
		Assert.Equal(4000, Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void WeaponUpgradeWithCrystalsUsesTheMaterialAndIsSaved()
	{
		User.TotalCash = 10;
		WeaponItemDataScript Weapons = GameObject.Find("HeroWeaponDataSettings").GetComponent<WeaponItemDataScript>();
		// Three pieces are set; one is spent, leaving the 2 checked below.
		Weapons.DicMaterialDataList[20100].Count = 3;
		Click("StartMenuGUI OnCharacShopClick");
		Until(() => Shown("Hunter"));
		Tile(0).SendMessage("OnWeaponClick", SendMessageOptions.DontRequireReceiver);
		Click("CharacShopGUI OnWeaponUpgradePopupClick");
		Click("WeaponUpgradeGUI OnUpgradeCash");
		Assert.True(Shown("크리스탈 5개를 사용하여 강화하시겠습니까?"));
		Click("UIMessagePopup OnMessageYesClick");
		Until(() => Shown("강화에 성공하였습니다."));

		Assert.Equal(2, Saved("HunterWeaponLevel0", "HVZ_ClientWeaponTableInfoTStore"));
		Assert.Equal(2, Saved("MaterialQuantity0", "HVZ_ClientMaterialTableInfoTStore"));
		// The upgrade costs 5 of the 10 crystals, leaving 5.
		Assert.Equal(5, Saved("TotalCash", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void CrystalPurchaseFailsAtBillingAndAddsNoCrystals()
	{
		Click("StartMenuGUI OnBuyCashClick");
		Click("CashBuyGUI OnCashBuyClick1");
		// Billing fails, so the crystal total stays 0 both live and saved.
		Until(() => Shown("결제가 실패하였습니다."));

		Assert.Equal(0, User.TotalCash);
		Assert.Equal(0, Saved("TotalCash", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void GoldBoughtWithCrystals()
	{
		// Exactly the 10 crystals needed. Gold goes 1000 + 1000 = 2000 and crystals drop to 0.
		User.TotalCash = 10;
		Click("StartMenuGUI OnBuyGoldClick");
		Click("CashBuyGUI OnCashBuyClick1");
		Assert.True(Shown("크리스탈 10개를 소모하여 1000골드를 구입하시겠습니까?"));
		Click("UIMessagePopup OnMessageYesClick");
		Until(() => Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore") == 2000);

		Assert.Equal(0, Saved("TotalCash", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void HeartsBoughtWithCrystals()
	{
		// Five crystals buy five hearts on top of the starting 5, for 10.
		User.TotalCash = 5;
		Click("StartMenuGUI OnBuyCashClick");
		Click("CashBuyGUI OnHeartShopClick");
		Click("CashBuyGUI OnCashBuyClick1");
		Assert.True(Shown("크리스탈 5개를 소모하여 하트 5개를 구입하시겠습니까?"));
		Click("UIMessagePopup OnMessageYesClick");
		Until(() => Saved("TotalHeart", "HVZ_ClientBaseTableInfoTStore") == 10);

		Assert.Equal(0, Saved("TotalCash", "HVZ_ClientBaseTableInfoTStore"));
	}

	bool GoldShopShown()
	{
		// The shop counts as the gold shop only when its type is GoldShop and its 1000 entry
		// shows.
		return GameObject.Find("CashBuyGUI").GetComponent<UICashBuy>().enShopType == UICashBuy.ShopType.GoldShop && Shown("1000");
	}

	// The weapon tile of that index in the hero shop's list; a tap on it sends OnWeaponClick.
	static GameObject Tile(int nIndex)
	{
		// Indexing the array throws IndexOutOfRangeException when there are fewer tiles than
		// nIndex + 1.
		return GameObject.Find("WeaponItemPanel").GetComponentsInChildren<UIWeaponState>()[nIndex].gameObject;
	}
}
