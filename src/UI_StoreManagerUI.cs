using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商店界面：为每个商品生成一张卡片；金币商品用金币购买，货币商品走支付。
/// </summary>
public class UI_StoreManagerUI : Cyvotor_ComponentSingletonObject<UI_StoreManagerUI>
{
    public List<StoreItemData> items = new List<StoreItemData>();
    public UI_Store_ItemUI itemUI;
    public Transform itemRoot;

    public override void Awake()
    {
        base.Awake();
        // The cards are built once; the item list does not change while the scene runs.
        for (int i = 0; i < items.Count; i++)
        {
            GameObject go = Instantiate(itemUI.gameObject, itemRoot);
            UI_Store_ItemUI card = go.GetComponent<UI_Store_ItemUI>();
            card.SetData(items[i]);
            card.SetNewListener(buyButton_OnClick);
        }
    }

    /// <summary>
    /// Too little gold shows the tip; a money item is granted only when the payment succeeds.
    /// </summary>
    void buyButton_OnClick(GameObject go)
    {
        StoreItemData data = go.GetComponentInParent<UI_Store_ItemUI>().getData;
        switch (data.buyType)
        {
            case StoreItemData.StoreItemBuyType.Coin:
                if (PlayerDataManager.inter.gold >= data.price)
                {
                    PlayerDataManager.inter.gold -= data.price;
                    GrantItem(data);
                }
                else
                {
                    UI_TipsUI.instance.Show();
                }
                break;
            case StoreItemData.StoreItemBuyType.Money:
                ExternalAndroidController.Inter.Purchase(data.name, paid =>
                {
                    if (paid)
                    {
                        GrantItem(data);
                    }
                });
                break;
        }
    }

    /// <summary>
    /// 发放商品：道具加数量，没有道具则加金币
    /// </summary>
    void GrantItem(StoreItemData data)
    {
        if (data.booster != null)
        {
            data.booster.Load();
            data.booster.ChangeCount(data.count);
        }
        else
        {
            PlayerDataManager.inter.gold += data.count;
        }
    }
}
