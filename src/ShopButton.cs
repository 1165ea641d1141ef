/*
 * Fills one shop row from a ShopItem: its icon, description, cost, a button sprite chosen by
 * payment type, and a click listener that calls Shop.Instance.BuyItem. Shop makes a new button on
 * each rebuild, so Setup runs once per instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopButton : MonoBehaviour 
{
    public Button buyButton;
    public Image icon;
    public Text costText;
    public Text description;
    [HideInInspector]
    public ShopItem shopItem;
    public Image buttonIcon;
    public Sprite goldButton, adsButton, inappButton;

    public void Setup(ShopItem item)
    {
        shopItem = item;
        icon.sprite = item.icon;
        description.text = item.description;
        // When the cost is 0 the text is still set, but it is hidden.
        costText.enabled = item.cost > 0;
        costText.text = item.cost.ToString();
        // The lambda captures item, so each button always buys the item it was set up with.
        buyButton.onClick.AddListener(()=>Shop.Instance.BuyItem(item));

        // The buy button is hidden once the item's cap is reached.
        buyButton.gameObject.SetActive(!item.hasMaxCount);

        switch (item.paymentType) {
            case ShopItemPaymentType.GOLD:
                buttonIcon.sprite = goldButton;
                break;
            case ShopItemPaymentType.ADS:
                buttonIcon.sprite = adsButton;
                break;
            case ShopItemPaymentType.INAPP:
                buttonIcon.sprite = inappButton;
                break;
        }

        // A fusion row is hidden entirely while the laboratory's current fusion count is at or
        // above its maximum.
        if(item.type == ShopItemType.FUSION)
        if (Laboratory.currentFusion >= Laboratory.maxFusion)
            gameObject.SetActive(false);
    }
		
}
