using System;
using System.IO;
using UnityEngine;
using Xunit;
using static GatewayFixture;

// The lobby's material exchange (from the hero shop) and the items bought before a game, clicked as the player
// clicks them, for a new account. Materials a test needs are given the way the gateway holds them, before a login.
public class ItemTests : IDisposable
{
	ClientUserDataScript User;
	string Settings = Directory.CreateTempSubdirectory("items").FullName;

	public ItemTests()
	{
		Require();
		Launch(Settings);
		string strName = NewName();
		NewAccount(strName, "pw" + strName);
		InLobby();
	}

	public void Dispose()
	{
		MainRoot.NickName = string.Empty;
		MainRoot.Password = string.Empty;
		EngineLoop.Reset();
	}

	[Fact]
	public void ThreeIronstonesExchangedForACrystalForGoldAndSaved()
	{
		Sql("UPDATE HVZ_ClientMaterialTableInfoTStore SET MaterialQuantity0 = @a WHERE UniqueName = @b", 7, User.UniqueID);
		Launch(Settings);
		InLobby();
		Click("StartMenuGUI OnCharacShopClick");
		Until(() => Shown("Hunter"));
		Click("CharacShopGUI OnMaterialChangePopupClick");
		Assert.True(Shown("7"));
		Click("MaterialChangeGUI OnMaterialChange0");
		Assert.True(Shown("Ironstone 3개를 Crystal 1개로 교환하시겠습니까?"));
		Click("UIMessagePopup OnMessageYesClick");
		Until(() => Shown("재료 교환에 성공하였습니다."));

		Assert.Equal(4, Saved("MaterialQuantity0", "HVZ_ClientMaterialTableInfoTStore"));
		Assert.Equal(1, Saved("MaterialQuantity1", "HVZ_ClientMaterialTableInfoTStore"));
		Assert.Equal(750, Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore"));
		Assert.Equal(250, Saved("ConsumeGold", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void ExchangeWithoutThreeOfTheMaterialIsRefused()
	{
		Click("StartMenuGUI OnCharacShopClick");
		Until(() => Shown("Hunter"));
		Click("CharacShopGUI OnMaterialChangePopupClick");
		Click("MaterialChangeGUI OnMaterialChange0");

		Assert.True(Shown("Ironstone이 부족하여 교환할 수 없습니다."));
		Assert.Equal(1000, User.TotalGold);
	}

	[Fact]
	public void RandomBoxDrawsABonusAndIsSaved()
	{
		Click("StartMenuGUI OnReadyGameClick");
		Click("wait 0.5");
		Click("ItemSelectGUI OnRandomClick");
		Assert.True(Shown("망자의유물함"));
		Click("ItemSelectGUI OnPurchaseClick");
		UIItemSelect Select = GameObject.Find("ItemSelectGUI").GetComponent<UIItemSelect>();
		Until(() => Select.enRandomBoxItem != UIItemSelect.RandomBoxType.None && !Shown("망자의유물함") && Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore") == 0);

		// Shield and start rush come as one more of that item; any other bonus is held for the next game.
		UIItemSelect.RandomBoxType Bonus = Select.enRandomBoxItem;
		bool bItem = Bonus == UIItemSelect.RandomBoxType.Shield || Bonus == UIItemSelect.RandomBoxType.Fast;
		string strColumn = !bItem ? "ItemQuantity5" : Bonus == UIItemSelect.RandomBoxType.Shield ? "ItemQuantity2" : "ItemQuantity0";
		Assert.Equal(bItem ? 1 : (int)Bonus, Saved(strColumn, "HVZ_ClientItemTableInfoTStore"));
		Assert.Equal(1, Saved("PurchaseItemCount5", "HVZ_ClientRecordInfoTStore"));
	}

	[Fact]
	public void ItemsBoughtAreSavedAndLoadedAtTheNextStart()
	{
		User.TotalGold = 1500;
		Click("StartMenuGUI OnReadyGameClick");
		Click("wait 0.5");
		Click("ItemSelectGUI OnLeadGameClick");
		Click("ItemSelectGUI OnPurchaseClick");
		Click("ItemSelectGUI OnShieldClick");
		Click("ItemSelectGUI OnPurchaseClick");
		Until(() => Saved("ItemQuantity2", "HVZ_ClientItemTableInfoTStore") == 1);
		Assert.Equal(1, Saved("ItemQuantity1", "HVZ_ClientItemTableInfoTStore"));
		Assert.Equal(0, Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore"));

		Launch(Settings);
		Until(() => GameObject.Find("GameItemDataSettings") != null);
		GameItemDataScript Items = GameObject.Find("GameItemDataSettings").GetComponent<GameItemDataScript>();
		Until(() => Items.LeadGameQuantity == 1);
		Assert.Equal(1, Items.ShieldQuantity);
	}

	// The lobby once the day's attendance gold is held and the connect page is done, with the attendance popup
	// closed if it shows.
	void InLobby()
	{
		Until(() => GameObject.Find("ClientUserData") != null);
		User = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>();
		Until(() => User.TotalGold == 1000 && Shown("Lv.1") && GameObject.Find("LoadingBackObject") == null);
		if (GameObject.Find("UIAttendance(Clone)") != null)
		{
			Click("UIAttendance OnPopupClose");
		}
	}
}
