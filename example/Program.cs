/*
 * Loads saved game data first, since Init reads from it, then builds a coin-priced skin and
 * vehicle from JSON, restores their state for index 1, unlocks both, raises the vehicle's nitro by
 * one level when below its maximum, and spawns the vehicle.
 */
using System;
using Purchases;
using UnityEngine;

GameData.LoadFromDisk();
CharacterData skin = JsonUtility.FromJson<CharacterData>("""{"id":"Red","price":100,"currency":1,"skinResourcesPath":"Skins/Red"}""");
VehicleData vehicle = JsonUtility.FromJson<VehicleData>("""{"id":"Jeep","price":500,"currency":1,"vehicleResourcesPath":"Vehicles/Jeep"}""");
skin.Init(1);
vehicle.Init(1);
Console.WriteLine("Skin unlocked: " + skin.IsUnLocked + ", vehicle unlocked: " + vehicle.IsUnLocked + ", nitro level: " + vehicle.NitroLevel);

skin.Unlock(1);
vehicle.Unlock(1);
if (vehicle.NitroLevel < vehicle.NitroMaxLevel){
	vehicle.UpgradeNitro();
	// SaveNitroLevel changes memory only; SaveToDisk puts it in the file.
	GameData.SaveNitroLevel(vehicle.NitroLevel, 1);
	GameData.SaveToDisk();
}
vehicle.InstantiateVehicleIf(true);
Console.WriteLine("Skin texture: " + skin.Skin.name + ", vehicle: " + vehicle.Vehicle.name + ", active: " + vehicle.Vehicle.activeSelf);
