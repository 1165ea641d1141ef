using UnityEngine;

[System.Serializable]
public class ShopItem 
{
		public string id;
		public Sprite icon;
		public float cost;
		public string description;
		public ShopItemPaymentType paymentType;
		public ShopItemType type;
		public int count;
		public int maxCount;
		public int monsterID;
		/// <summary>
		/// Stored in PlayerPrefs as "ShopItem_" + id and read as 0 until the first purchase. Items
		/// sharing an id share one count.
		/// </summary>
		public int currentCount {
				get{ return PlayerPrefs.GetInt ("ShopItem_" + id, 0); }
				set{ PlayerPrefs.SetInt ("ShopItem_" + id, value); }
		}
        public ShopItemIDs inappIds;

		public bool hasMaxCount {
				// A maxCount of 0 means no limit.
				get{ return currentCount >= maxCount && maxCount != 0; }
		}
}

[System.Serializable]
public class ShopItemIDs
{
    public string id;
    public string googleID;
    public string appleID;
    public UnityEngine.Purchasing.ProductType type;
}
