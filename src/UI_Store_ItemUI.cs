/*
 * Binds one StoreItemData to a shop tile: price, icon, name and count texts, with the coin icon
 * shown only for coin purchases. The data is kept for getData. SetNewListener forwards a click
 * handler to buyButton, so the handler can read the tile's data back.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店 ItemUI
/// </summary>
public class UI_Store_ItemUI : MonoBehaviour 
{
    public GUI_Button buyButton;//买按钮
    public Image icon;//图标
    public Image buyIcon;//购买图标
    public Text price;//价格
    public Text itemName;
    public Text getCount;//获取数量

    //商店信息数据
    private StoreItemData m_data;

    /// <summary>
    /// 获取数据
    /// </summary>
    public StoreItemData getData
    {
        get { return m_data; }
    }

    /// <summary>
    /// 设置商店数据
    /// </summary>
    /// <param name="data"></param>
    public void SetData(StoreItemData data)
    {
        m_data = data;

        //价格文本
        price.text = data.priceString;

        //图标
        icon.sprite = data.icon;
        // The icon scales a 256x256 base size, so an iconSize of 0.5 gives 128x128.
        icon.GetComponent<RectTransform>().sizeDelta = new Vector2(256, 256) * data.iconSize;

        //名字
        itemName.text = data.name;

        //获取数量的文本
        getCount.text = "X" + data.count.ToString();

        //购买类型
        switch (data.buyType)
        {
            //使用金币购买
            case StoreItemData.StoreItemBuyType.Coin:
                // Coin prices are offset 14 units right while the coin icon shows. Money prices
                // sit at zero with the icon hidden. Any other buy type keeps the previous position
                // and icon state.
                price.GetComponent<RectTransform>().anchoredPosition = new Vector2(14, 0);
                buyIcon.gameObject.SetActive(true);
                break;

            //使用货币购买
            case StoreItemData.StoreItemBuyType.Money:
                price.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                buyIcon.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 赋予按钮委托事件
    /// </summary>
    /// <param name="clickEvent"></param>
    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick clickEvent)
    {
        buyButton.SetNewListener(clickEvent);
    }
}
