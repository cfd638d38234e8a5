/*
 * Base for purchasable items filled from serialized data: Unlock and Refund set the unlocked flag,
 * then pass the index and options to subclass hooks.
 */
using UnityEngine;

namespace Purchases{
	public enum CurrencyType{
		RealMoney,
		Coins
	}

	[System.Serializable]
	public abstract class PurchaseInfo{
		[SerializeField] protected string id;
		[SerializeField] protected int price;
		/// <summary>
		/// In JSON, Coins is 1, since values count from RealMoney at 0.
		/// </summary>
		[SerializeField] protected CurrencyType currency;
		protected bool isUnLocked;

		public bool IsUnLocked{
			get{
				return isUnLocked;
			}
		}

		public abstract void Init (int index);

		public void Unlock (int index, bool saveGameData = true, bool logAnalytics = true)
		{
			isUnLocked = true;
			unlock(index, saveGameData, logAnalytics);
		}

		public void Refund (int index)
		{
			isUnLocked = false;
			refund(index);
		}

		protected abstract void unlock (int index, bool saveGameData, bool logAnalytics);

		protected abstract void refund (int index);
	}
}
