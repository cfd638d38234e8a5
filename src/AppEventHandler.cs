/*
 * True when the loaded save data carries no version or another app version.
 */
using UnityEngine;

public static class AppEventHandler{
	public static bool FirstTimeNewVersion (){
		return GameData.loadedVersion != Application.version;
	}
}
