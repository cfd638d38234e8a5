/*
 * Describes one purchasable skin. Its texture is loaded from Resources on first access and then
 * cached. It counts as unlocked if its saved per-index flag or a skin pack is set, and unlock or
 * refund writes that flag to disk.
 */
using UnityEngine;

namespace Purchases{
	[System.Serializable]
	public class CharacterData : PurchaseInfo
	{
		[SerializeField] string skinResourcesPath;

		Texture skin;

		public Texture Skin{
			get{
				if (skin == null){
					skin = Resources.Load<Texture>(skinResourcesPath);
				}
				return skin;
			}
		}

		public override void Init (int index)
		{
			if (index == 0){
				// Index 0 is saved as unlocked on each Init, so the first skin is owned from the
				// start.
				GameData.SaveUnlockSkin(true, index);
				GameData.SaveToDisk();
			}
			isUnLocked = GameData.LoadUnlockSkin(index) || GameData.IsPackUnlocked("AllSkins") || GameData.IsPackUnlocked("AllSkinsShop");
		}

		protected override void unlock (int index, bool saveGameData, bool logAnalytics)
		{
			if (saveGameData){
				GameData.SaveUnlockSkin(true, index);
				GameData.SaveToDisk();
			}

			if (logAnalytics)
			{
				if (currency == CurrencyType.RealMoney) {
					// Real-money purchases stop here, so only soft-currency unlocks are logged.
					// The save above has already run.
					return;
				}
				
				AlleTro.Bridge.logSoftCurrencyPurchase("pur_" + (index+1) + "_Skin_" + id, price.ToString(), currency.ToString());
			}
		}

		protected override void refund (int index)
		{
			GameData.SaveUnlockSkin(false, index);
			GameData.SaveToDisk();
		}
	}
}
