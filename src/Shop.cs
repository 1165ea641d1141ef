/*
 * Builds the shop's button list from the items array and carries out purchases. Setup clears the
 * container and creates one ShopButton per listed item. It runs on enable, when the window is
 * toggled, and after every granted item, so each button shows current counts and caps. BuyItem
 * chooses the payment path and then calls GetItem, which grants the reward. Purchase counts are
 * stored in PlayerPrefs through ShopItem.currentCount.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour {

    public GameObject shopWindow;
    public ShopItem[] items;
    public RectTransform container;
    public ShopButton buttonPrefab;


    public AudioClip success;
    public AudioClip error;


    public Text goldText;

    public static Shop Instance;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        Setup();
    }

    public void Setup()
    {
        ShopButton[] currentButtons = container.GetComponentsInChildren<ShopButton>();
        foreach (var button in currentButtons)
        {
            // Destroy takes effect at the end of the frame, so the old buttons still exist while
            // the new ones are added below.
            Destroy(button.gameObject);
        }

        for (int i = 0; i < items.Length; i++)
        {
            // Listing stops at the first INAPP item, so item order matters. For example, [GOLD,
            // ADS, INAPP, GOLD] produces only two buttons.
            if (items[i].paymentType == ShopItemPaymentType.INAPP) break;
            ShopButton newObject = Instantiate(buttonPrefab);
            newObject.transform.SetParent(container);
            // SetParent keeps the world transform, which can change the local scale under a scaled
            // canvas, so the scale is reset to one.
            newObject.transform.localScale = Vector3.one;
            newObject.Setup(items[i]);
        }
    }

    void Update()
    {
        // The gold label is refreshed every frame, so it follows gold changes made anywhere.
        goldText.text = AchievementsManager.CurrentGold.ToString();
    }

    public void ShowShopWindow()
    {
        shopWindow.SetActive(!shopWindow.activeSelf);
        Setup();
		Laboratory.Instance.Setup ();
    }


    public void BuyItem(ShopItem item)
    {
        // Items that have reached their cap are ignored, even if their button is still visible.
        if (item.hasMaxCount) return;

        switch (item.paymentType)
        {
            case ShopItemPaymentType.GOLD:

                if (AchievementsManager.CurrentGold >= item.cost)
                {
                    // The float cost is truncated when gold is removed. For example, a cost of
                    // 10.7 removes 10 gold.
                    AchievementsManager.RemoveGold((int)item.cost);
                    GetItem(item);
                }
                else
                    SoundPlayer.Instance.Play(error);
                break;
            case ShopItemPaymentType.INAPP:
                break;
            case ShopItemPaymentType.ADS:
                // The item is granted only in the callback passed to the rewarded video.
                AdsManager.Instance.ShowRewardedVideo(() => { GetItem(item); });
                break;
        }
    }

    public void GetItem(ShopItem item)
    {
        SoundPlayer.Instance.Play(success);
        // Adds count to the stored total that hasMaxCount checks.
        item.currentCount += item.count;
        switch (item.type)
        {
            case ShopItemType.FUSION:
                Laboratory.Instance.AddFusion(item.count);
                break;
            case ShopItemType.GOLD:
                AchievementsManager.AddGold(item.count);
                break;
            case ShopItemType.MONSTER:
                MonsterManager.Instance.GetMonsterByID(item.monsterID).unlocked = true;
                MonsterManager.Instance.GetMonsterByID(item.monsterID).hasBough = true;
                MonsterManager.Instance.UpdateInfo();
                break;
        }
        Setup();
    }

}

[System.Serializable]
public class ShopItem 
{
		/// <summary>
		/// Part of the PlayerPrefs key, so items with the same id share one purchase count.
		/// </summary>
		public string id;
		public Sprite icon;
		public float cost;
		public string description;
		public ShopItemPaymentType paymentType;
		public ShopItemType type;
		public int count;
		public int maxCount;
		public int monsterID;
		public int currentCount {
				get{ return PlayerPrefs.GetInt ("ShopItem_" + id, 0); }
				set{ PlayerPrefs.SetInt ("ShopItem_" + id, value); }
		}
        public ShopItemIDs inappIds;

		public bool hasMaxCount {
				// A maxCount of 0 means no limit. For example, with maxCount 3 and currentCount 3
				// the cap is reached, and with maxCount 0 it never is.
				get{ return currentCount >= maxCount && maxCount != 0; }
		}
}

/// <summary>
/// Holds per-store product identifiers together with a Unity IAP product type.
/// </summary>
[System.Serializable]
public class ShopItemIDs
{
    public string id;
    public string googleID;
    public string appleID;
    public UnityEngine.Purchasing.ProductType type;
}
