/*
 * Describes one purchasable vehicle, holding its prefab path, camera flag and per-upgrade level
 * bounds. Init unlocks index 0 and sets the unlocked state from saved flags or packs. On first
 * load or first run of a new version, it clamps each saved level into its bounds before reading it
 * back. The prefab is created inactive on first access and destroyed on request.
 */
using UnityEngine;

namespace Purchases{
	[System.Serializable]
	public class VehicleData : PurchaseInfo {
		[SerializeField] string vehicleResourcesPath;
		[SerializeField] string[] necessaryMaterialsOnCurvedShader;
		[SerializeField] bool cameraNearer;
		[SerializeField] int nitroMinLevel;
		[SerializeField] int nitroMaxLevel = 10;
		[SerializeField] int shieldMinLevel;
		[SerializeField] int shieldMaxLevel = 10;
		[SerializeField] int scoreMultiplierMinLevel;
		[SerializeField] int scoreMultiplierMaxLevel = 10;
		/// <summary>
		/// Init fills these from saved data. The Upgrade methods raise them in memory only, with no
		/// bound check or save.
		/// </summary>
		int nitroLevel;
		int shieldLevel;
		int scoreMultiplierLevel;
		GameObject vehicleInstance;


		public bool CameraNearer{
			get{
				return cameraNearer;
			}
		}

		public int NitroLevel{
			get{
				return nitroLevel;
			}
		}

		public int ShieldLevel{
			get{
				return shieldLevel;
			}
		}

		public int ScoreMultiplierLevel{
			get{
				return scoreMultiplierLevel;
			}
		}

		public int NitroMaxLevel{
			get{
				return nitroMaxLevel;
			}
		}

		public void UpgradeNitro(){
			nitroLevel++;
		}

		public void UpgradeShield(){
			shieldLevel++;
		}

		public void UpgradeScoreMultiplier(){
			scoreMultiplierLevel++;
		}

		public int ShieldMaxLevel{
			get{
				return shieldMaxLevel;
			}
		}

		public int ScoreMultiplierMaxLevel{
			get{
				return scoreMultiplierMaxLevel;
			}
		}

		/// <summary>
		/// With true, this gets or creates the instance through Vehicle and activates it. With
		/// false, it destroys any existing instance, so the next Vehicle access creates a new one.
		/// </summary>
		public void InstantiateVehicleIf(bool conditionMatches){
			if (conditionMatches){
				Vehicle.SetActive(true);
			}else if (vehicleInstance != null){
				Object.Destroy(vehicleInstance);
				vehicleInstance = null;
			}
		}


		public GameObject Vehicle{
			get{
				if (vehicleInstance == null){
					// The instance is created inactive, and this cached instance is reused until
					// InstantiateVehicleIf(false) destroys it.
					vehicleInstance = Object.Instantiate(Resources.Load<GameObject>(vehicleResourcesPath));
					vehicleInstance.SetActive(false);
				}
				return vehicleInstance;
			}
		}

		public string[] NecessaryMaterialsOnCurvedShader{
			get{
				return necessaryMaterialsOnCurvedShader;
			}
		}

		public override void Init (int index)
		{
			if (index == 0){
				GameData.SaveUnlockCar(true, index);
				GameData.SaveToDisk();
			}
			isUnLocked = GameData.LoadUnlockCar(index) || GameData.IsPackUnlocked("AllPlayers") || GameData.IsPackUnlocked("AllPlayersShop");


			// verifying if nitro matchs min and max
			if (AppEventHandler.FirstTimeNewVersion() || GameData.IsFirstLoad())
			{
				GameData.SaveNitroLevel(encloseCurrentLevel(GameData.LoadNitroLevel(index), nitroMinLevel, nitroMaxLevel), index);
			}
			nitroLevel = GameData.LoadNitroLevel(index);

			// verifying if shield matchs min and max
			if (AppEventHandler.FirstTimeNewVersion() || GameData.IsFirstLoad())
			{
				GameData.SaveShieldLevel(encloseCurrentLevel(GameData.LoadShieldLevel(index), shieldMinLevel, shieldMaxLevel), index);
			}
			shieldLevel = GameData.LoadShieldLevel(index);

			// verifying if multscore matchs min and max
			if (AppEventHandler.FirstTimeNewVersion() || GameData.IsFirstLoad())
			{
				GameData.SaveMultScoreLevel(encloseCurrentLevel(GameData.LoadMultScoreLevel(index), scoreMultiplierMinLevel, scoreMultiplierMaxLevel), index);
			}
			scoreMultiplierLevel = GameData.LoadMultScoreLevel(index);

		}

		/// <summary>
		/// Clamps into [minLevel, maxLevel]. For example, level 12 with bounds 0..10 gives 10, and
		/// -1 gives 0.
		/// </summary>
		int encloseCurrentLevel(int currentLevel, int minLevel, int maxLevel){
			if (currentLevel < minLevel)
			{
				return minLevel;
			}else if (currentLevel > maxLevel)
			{
				return maxLevel;
			}else{
				return currentLevel;
			}
		}

		protected override void unlock (int index, bool saveGameData, bool logAnalytics)
		{
			if (saveGameData){
				GameData.SaveUnlockCar(true, index);
				GameData.SaveToDisk();
			}

			if (logAnalytics)
			{
				if (currency == CurrencyType.RealMoney) {
					return;
				}

				// The event name uses a one-based index. For example, index 2 gives "pur_3_Dinos_"
				// followed by the id.
				AlleTro.Bridge.logSoftCurrencyPurchase("pur_" + (index+1) + "_Dinos_" + id, price.ToString(), currency.ToString());
			}
		}

		protected override void refund (int index)
		{
			GameData.SaveUnlockCar(false, index);
			GameData.SaveToDisk();
		}
	}
}
