/*
 * Declares two enums, one for a shop item's payment method and one for its item kind.
 */
using UnityEngine;

public enum ShopItemPaymentType
{
	GOLD,
	INAPP,
	ADS
}
         
public enum ShopItemType
{
	GOLD,
	MONSTER,
	FUSION
}
