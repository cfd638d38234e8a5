/*
 * Tests ownership, buying, refunds, upgrades and asset loading for skins and vehicles. Each test
 * instance points persistentDataPath and the working directory at a fresh empty folder, so
 * GameData.txt and Resources start absent, and captures console output to check the logged
 * purchases. The owns and buys helpers run the same checks for both item types, given a JSON
 * factory and the matching GameData loader.
 */
using System;
using System.IO;
using Purchases;
using UnityEngine;
using Xunit;
using static UnityEngine.JsonUtility;

public class PurchasesTests{
	StringWriter log = new StringWriter();

	public PurchasesTests (){
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Application.version = "1.0";
		Directory.SetCurrentDirectory(Application.persistentDataPath);
		GameData.LoadFromDisk();
		Console.SetOut(log);
	}

	static void owns (Func<string, PurchaseInfo> item, Func<int, bool> saved, string pack){
		// Index 0 is expected to be owned and written to disk by Init alone, while index 1 stays
		// locked until a pack is owned.
		PurchaseInfo first = item("{}"), other = item("{}");
		first.Init(0);
		other.Init(1);
		GameData.LoadFromDisk();
		Assert.True(first.IsUnLocked && saved(0));
		Assert.False(other.IsUnLocked);
		// Appending a Pack line to the file and reloading checks that either pack name unlocks the
		// other item on its next Init.
		File.AppendAllText("GameData.txt", "Pack" + pack + "=1\n");
		GameData.LoadFromDisk();
		other.Init(1);
		Assert.True(other.IsUnLocked);
	}

	void buys (Func<string, PurchaseInfo> item, Func<int, bool> saved, string logged){
		PurchaseInfo coins = item("""{"id":"A","price":100,"currency":1}""");
		coins.Unlock(2);
		// Item B keeps the default RealMoney currency, so its unlock must add no log line.
		item("""{"id":"B","price":5}""").Unlock(3);
		item("{}").Unlock(4, false, false);
		GameData.LoadFromDisk();
		coins.Init(2);
		// The reload proves Unlock wrote to disk without a separate SaveToDisk call.
		Assert.True(coins.IsUnLocked && saved(3));
		Assert.False(saved(4));
		// Exactly one line is expected: the item name for id A, the price and the currency name.
		Assert.Equal("logSoftCurrencyPurchase " + logged + " 100 Coins", log.ToString().Trim());
		coins.Refund(2);
		GameData.LoadFromDisk();
		// Refund must clear both the flag and the stored unlock on disk.
		Assert.False(coins.IsUnLocked || saved(2));
	}

	[Theory]
	[InlineData("AllSkins")]
	[InlineData("AllSkinsShop")]
	public void OwningSkins (string pack){
		owns(FromJson<CharacterData>, GameData.LoadUnlockSkin, pack);
	}

	[Fact]
	public void BuyingSkin (){
		buys(FromJson<CharacterData>, GameData.LoadUnlockSkin, "pur_3_Skin_A");
	}

	[Fact]
	public void SkinTexture (){
		CharacterData item = FromJson<CharacterData>("""{"skinResourcesPath":"Skins/Red"}""");
		// With no file yet Skin is null, and the next read must retry rather than keep the null.
		Assert.Null(item.Skin);
		Directory.CreateDirectory("Resources/Skins");
		File.WriteAllText("Resources/Skins/Red.png", "");
		Assert.Equal("Red", item.Skin.name);
		Assert.Same(item.Skin, item.Skin);
	}

	[Theory]
	[InlineData("AllPlayers")]
	[InlineData("AllPlayersShop")]
	public void OwningVehicles (string pack){
		owns(FromJson<VehicleData>, GameData.LoadUnlockCar, pack);
	}

	[Fact]
	public void BuyingVehicle (){
		buys(FromJson<VehicleData>, GameData.LoadUnlockCar, "pur_3_Dinos_A");
	}

	[Fact]
	public void VehicleUpgrades (){
		VehicleData item = FromJson<VehicleData>("""{"nitroMinLevel":1,"shieldMaxLevel":3}""");
		Func<int[]> levels = () => new[]{ item.NitroLevel, item.ShieldLevel, item.ScoreMultiplierLevel };
		Action saveLevels = () => {
			GameData.SaveNitroLevel(0, 1);
			GameData.SaveShieldLevel(12, 1);
			GameData.SaveMultScoreLevel(5, 1);
		};
		saveLevels();
		// The constructor's load found no file, so loadedVersion is null and this Init clamps:
		// nitro 0 rises to 1, shield 12 falls to 3.
		item.Init(1);
		Assert.Equal(new[]{ 1, 3, 5 }, levels());
		GameData.SaveToDisk();
		GameData.LoadFromDisk();
		// Init wrote the clamped shield back into GameData.
		Assert.Equal(3, GameData.LoadShieldLevel(1));
		saveLevels();
		// After the reload loadedVersion is 1.0, so the same raw levels stay 0, 12, 5.
		item.Init(1);
		Assert.Equal(new[]{ 0, 12, 5 }, levels());
		GameData.SaveToDisk();
		Application.version = "2.0";
		// The stored 1.0 stamp no longer matches 2.0, so Init clamps again.
		GameData.LoadFromDisk();
		item.Init(1);
		Assert.Equal(new[]{ 1, 3, 5 }, levels());
		item.UpgradeNitro();
		item.UpgradeShield();
		item.UpgradeScoreMultiplier();
		Assert.Equal(new[]{ 2, 4, 6 }, levels());
	}

	[Fact]
	public void VehicleModel (){
		Directory.CreateDirectory("Resources/Vehicles");
		File.WriteAllText("Resources/Vehicles/Jeep.prefab", "");
		VehicleData item = FromJson<VehicleData>("""{"vehicleResourcesPath":"Vehicles/Jeep"}""");
		GameObject copy = item.Vehicle;
		// Vehicle keeps one instance between reads, and it starts inactive.
		Assert.Same(copy, item.Vehicle);
		Assert.False(copy.activeSelf);
		item.InstantiateVehicleIf(true);
		Assert.True(copy.activeSelf);
		// Passing false leaves a different, inactive instance in its place.
		item.InstantiateVehicleIf(false);
		Assert.NotSame(copy, item.Vehicle);
		Assert.False(item.Vehicle.activeSelf);
	}
}
