/*
 * Serializable shop entry describing what a purchase gives and what it costs.
 */
using UnityEngine;

/// <summary>
/// 商店商品：count 为买到的道具数量，没有道具时为金币数量。
/// </summary>
[System.Serializable]
public class StoreItemData
{
    public enum StoreItemBuyType
    {
        Coin,
        Money,
    }

    public string name;
    public Sprite icon;
    public float iconSize = 1;
    public int count;
    public int price;
    public StoreItemBuyType buyType;
    public ShootingGameBooster booster;

    /// <summary>
    /// 价格文本：金币为数字，货币为 "¥" 加数字
    /// </summary>
    public string priceString
    {
        // For example, price 6 shows as "¥6" for Money and "6" for Coin.
        get { return buyType == StoreItemBuyType.Money ? "¥" + price : price.ToString(); }
    }
}
