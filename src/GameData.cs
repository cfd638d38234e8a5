/*
 * Keeps integer game progress as strings in an in-memory dictionary, read from and written to a
 * GameData.txt file of Key=Value lines under the persistent data path. Typed Save and Load pairs
 * build keys from a prefix plus an index, such as Nitro1. Save calls change only memory until
 * SaveToDisk runs, which also stamps the running app version.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class GameData{
	static Dictionary<string, string> data = new Dictionary<string, string>();
	static bool firstLoad;
	// The version of the data that was last loaded; SaveToDisk does not change it.
	internal static string loadedVersion;

	static string path{
		get{
			return Path.Combine(Application.persistentDataPath, "GameData.txt");
		}
	}

	public static void LoadFromDisk (){
		// Clearing first means a reload drops any unsaved in-memory changes.
		data.Clear();
		firstLoad = !File.Exists(path);
		if (!firstLoad){
			foreach (string line in File.ReadAllLines(path)){
				// Splitting at the first '=' only keeps any further '=' inside the value; a
				// repeated key keeps its last line.
				string[] pair = line.Split('=', 2);
				data[pair[0]] = pair[1];
			}
		}
		// With no file or no Version line, loadedVersion becomes null, so the data counts as
		// coming from another version.
		data.TryGetValue("Version", out loadedVersion);
	}

	public static void SaveToDisk (){
		data["Version"] = Application.version;
		File.WriteAllLines(path, data.Select(pair => pair.Key + "=" + pair.Value));
	}

	public static bool IsFirstLoad (){
		return firstLoad;
	}

	public static bool IsPackUnlocked (string pack){
		// A pack counts as owned only when its stored value is exactly 1.
		return load("Pack" + pack) == 1;
	}

	public static void SaveUnlockSkin (bool unlocked, int index){
		save("Skin" + index, unlocked ? 1 : 0);
	}

	public static bool LoadUnlockSkin (int index){
		return load("Skin" + index) == 1;
	}

	public static void SaveUnlockCar (bool unlocked, int index){
		save("Car" + index, unlocked ? 1 : 0);
	}

	public static bool LoadUnlockCar (int index){
		return load("Car" + index) == 1;
	}

	public static void SaveNitroLevel (int level, int index){
		save("Nitro" + index, level);
	}

	public static int LoadNitroLevel (int index){
		return load("Nitro" + index);
	}

	public static void SaveShieldLevel (int level, int index){
		save("Shield" + index, level);
	}

	public static int LoadShieldLevel (int index){
		return load("Shield" + index);
	}

	public static void SaveMultScoreLevel (int level, int index){
		save("MultScore" + index, level);
	}

	public static int LoadMultScoreLevel (int index){
		return load("MultScore" + index);
	}

	static void save (string key, int value){
		data[key] = value.ToString();
	}

	static int load (string key){
		string value;
		// Missing keys read as 0, so unsaved levels and unlocks start at zero; a stored value that
		// is not an integer makes int.Parse throw.
		return data.TryGetValue(key, out value) ? int.Parse(value) : 0;
	}
}
