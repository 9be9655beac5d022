/*
 * Runs the arsenal screen where the player browses, buys and equips guns, scopes and bullets.
 * Three serialized lists of ItemData feed the pages. ShowItemList picks a list by page id,
 * refreshes each entry's ItemInfo from its prefab and binds it to a pooled tile. ShowCurrentItem
 * then spawns the entry's display model under the matching root and fills in the property panel
 * and the buy or choose button. pageID, itemID, curShowItem and curShowItemUI are shared state
 * that the click handlers read, so ShowCurrentItem must have run before buy or choose act on an
 * item. Chosen prefabs go to static GameController fields, and their list index is stored in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Singleton screen controller. Awake wires the buttons, restores saved choices and sizes the model
/// camera, and Show or Hide switch the 3D display root together with the panel.
/// </summary>
public class UI_ArsenalManagerUI : Cyvotor_ComponentSingletonObject<UI_ArsenalManagerUI>
{
    /// <summary>
    /// Inspector-editable entry that pairs an item prefab with the info read from it. itemType is 0
    /// for a gun, 1 for a scope and 2 for a bullet, and uiPrefab is the separate model shown in the
    /// 3D view.
    /// </summary>
    [System.Serializable]
    public class ItemData
    {
        public GameObject itemPrefab;
        private GameObject m_uiPrefab;
        private int m_itemType;
        public ItemInfo itemInfo = new ItemInfo();

        public GameObject uiPrefab
        {
            get { return m_uiPrefab; }
        }

        public int itemType
        {
            get { return m_itemType; }
        }

        public void InitItemInfo()
        {
            // Starts from a fresh ItemInfo on every call, so a null prefab, or one with none of
            // the three components, leaves default values: no property value, price 0 and locked.
            itemInfo = new ItemInfo();
            if (itemPrefab != null)
            {
                ShootingGun gun = itemPrefab.GetComponent<ShootingGun>();
                ShootingRedDot redDot = itemPrefab.GetComponent<ShootingRedDot>();
                ShootingBullet bullet = itemPrefab.GetComponent<ShootingBullet>();

                // Each Load call comes before its fields are copied, so the snapshot reflects
                // whatever Load restores. The three checks are independent: if a prefab carried
                // several components, the last matching block (bullet, then scope, then gun)
                // decides the info, type and model.
                if (gun != null)
                {
                    gun.Load();
                    itemInfo.propertyValue = gun.power;
                    itemInfo.icon = gun.icon;
                    itemInfo.isUnlock = gun.isUnlock;
                    itemInfo.price = gun.price;

                    m_itemType = 0;
                    m_uiPrefab = gun.uiModel;
                }

                if (redDot != null)
                {
                    redDot.Load();
                    itemInfo.propertyValue = redDot.zoom;
                    itemInfo.icon = redDot.icon;
                    itemInfo.isUnlock = redDot.isUnlock;
                    itemInfo.price = redDot.price;

                    m_itemType = 1;
                    m_uiPrefab = redDot.uiModel;
                }

                if (bullet != null)
                {
                    bullet.Load();
                    itemInfo.propertyValue = bullet.windResistance;
                    itemInfo.icon = bullet.icon;
                    itemInfo.isUnlock = bullet.isUnlock;
                    itemInfo.price = bullet.price;

                    m_itemType = 2;
                    m_uiPrefab = bullet.uiModel;
                }
            }
        }

        /// <summary>
        /// Forwards the unlock to each shooting component present on the prefab. It then marks the
        /// cached info as unlocked so the UI updates without another InitItemInfo.
        /// </summary>
        public void Unlock()
        {
            ShootingGun gun = itemPrefab.GetComponent<ShootingGun>();
            ShootingRedDot redDot = itemPrefab.GetComponent<ShootingRedDot>();
            ShootingBullet bullet = itemPrefab.GetComponent<ShootingBullet>();

            if (gun != null)
            {
                gun.Unlock();
            }

            if (redDot != null)
            {
                redDot.Unlock();
            }

            if (bullet != null)
            {
                bullet.Unlock();
            }

            itemInfo.isUnlock = true;
        }
    }

    /// <summary>
    /// Plain snapshot of the values the arsenal page displays for one item.
    /// </summary>
    public class ItemInfo
    {
        public ShootingPropertyValue propertyValue;
        public Sprite icon;
        public bool isUnlock;
        public int price;
    }

    public Camera arsenalCamera;

    public UI_Arsenal_ItemUI itemUI;
    public Transform itemUIRoot;

    public Transform arsenalRoot;
    public Transform gunRoot;
    public Transform redDotRoot;
    public Transform bulletRoot;

    [Header("Image")]
    public Image propertyValueIcon;

    [Header("Text")]
    public Text pageNameText;
    public Text introductionText;

    public Text propertyValueName;
    public Text propertyValueText;

    [Header("Buttons")]
    public GUI_Button gunsPageButton;
    public GUI_Button redDotsPageButton;
    public GUI_Button bulletsPageButton;
    public GUI_Button buyButton;
    public GUI_Button chooseButton;

    /// <summary>
    /// pageID is the open page (0 guns, 1 scopes, 2 bullets) and itemID is the index of the shown
    /// entry inside that page's list. SaveChooseItem stores itemID, so it is only meaningful right
    /// after ShowCurrentItem has set it.
    /// </summary>
    int pageID;
    int itemID;
    ItemData curShowItem;
    UI_Arsenal_ItemUI curShowItemUI;
    GameObject curShowModel;

    public List<ItemData> gunDatas = new List<ItemData>();
    public List<ItemData> redDotDatas = new List<ItemData>();
    public List<ItemData> bulletDatas = new List<ItemData>();
    public Color buttonShowColor = Color.white;
    public Color buttonHideColor = Color.black;

    /// <summary>
    /// Pool of tiles that only grows. Tiles beyond the current page's count stay inactive after
    /// HideAllItemUI.
    /// </summary>
    List<UI_Arsenal_ItemUI> itemUIList = new List<UI_Arsenal_ItemUI>();

    public override void Awake()
    {
        base.Awake();

        gunsPageButton.SetNewListener(gunsPageButton_OnClick);
        redDotsPageButton.SetNewListener(redDotsPageButton_OnClick);
        bulletsPageButton.SetNewListener(bulletsPageButton_OnClick);

        buyButton.SetNewListener(buyButton_OnClick);
        chooseButton.SetNewListener(chooseButton_OnClick);

        // Restores equipped items before any page is shown, so ShowCurrentButton can already tell
        // which entries are equipped.
        LoadChooseItem();

        //设置模型界面的大小
        float width = Screen.height * 1920f / 1080f;
        // width is the width a 16:9 area would have at the current screen height. The left and
        // right margins are 18.3% and 2.7% of that width, converted into viewport fractions. On a
        // 1920x1080 screen this gives x 0.183 and width 0.79. On 2400x1080 the 16:9 width is still
        // 1920, so x becomes about 0.146 and the viewport widens to about 0.83. Vertically the
        // camera covers 21% to 77% of the screen.
        float x = width * 0.183f / Screen.width;
        float width2 = width * 0.027f / Screen.width;
        arsenalCamera.rect = new Rect(x, 0.21f, 1 - x - width2, 0.56f);
    }

    /// <summary>
    /// Rebuilds a page. Tiles are hidden first so a shorter list does not leave stale tiles from
    /// the previous page; then the page's entries are bound, labels and tab colors are set, and the
    /// first entry is shown. pageID must be assigned before ShowCurrentItem, because that method
    /// chooses the list by it.
    /// </summary>
    public void ShowItemList(int id)
    {
        HideAllItemUI();
        SetItemUIList(id);

        switch (id)
        {
            case 0:
                introductionText.text = "选择一把枪来玩这个游戏.";//介绍内容 
                pageNameText.text = "枪支"; //名称
                SetSelectPageButton(gunsPageButton);
                break;
            case 1:
                introductionText.text = "选择一个瞄准镜来玩这个游戏.";//介绍内容 
                pageNameText.text = "瞄准镜"; //名称
                SetSelectPageButton(redDotsPageButton);
                break;
            case 2:
                introductionText.text = "选择一种弹药来玩这个游戏.";//介绍内容 
                pageNameText.text = "弹药"; //名称
                SetSelectPageButton(bulletsPageButton);
                break;
        }

        pageID = id;

        ShowCurrentItem(0);
    }

    /// <summary>
    /// 获取并初始化ID对应的页面的所有ItemUI（界面被调用时）
    /// </summary>
    /// <param name="id"></param>
    void SetItemUIList(int id)
    {
        switch (id)
        {
            case 0:
                // Every entry's info is re-read from its prefab here, so unlocks show up each time
                // the page opens. Tile i is bound with index i, which later comes back as the
                // tile's ID on click.
                for (int i = 0; i < gunDatas.Count; i++)
                {
                    UI_Arsenal_ItemUI thisUI = GetItemUI(i);
                    ItemData thisData = gunDatas[i];
                    thisData.InitItemInfo();

                    thisUI.SetItemData(thisData, i);
                }
                break;
            case 1:
                for (int i = 0; i < redDotDatas.Count; i++)
                {
                    UI_Arsenal_ItemUI thisUI = GetItemUI(i);
                    ItemData thisData = redDotDatas[i];
                    thisData.InitItemInfo();

                    thisUI.SetItemData(thisData, i);
                }
                break;
            case 2:
                for (int i = 0; i < bulletDatas.Count; i++)
                {
                    UI_Arsenal_ItemUI thisUI = GetItemUI(i);
                    ItemData thisData = bulletDatas[i];
                    thisData.InitItemInfo();

                    thisUI.SetItemData(thisData, i);
                }
                break;
        }
    }

    /// <summary>
    /// Reuses the pooled tile at index when it exists, otherwise creates one. Because the loops ask
    /// for indexes in order from 0, a newly created tile is appended exactly at that index. Either
    /// way the tile is activated.
    /// </summary>
    UI_Arsenal_ItemUI GetItemUI(int index)
    {
        UI_Arsenal_ItemUI returnUI = null;
        if (index < itemUIList.Count)
        {
            returnUI = itemUIList[index];
        }
        else
        {
            returnUI = GetItemUI();
        }

        returnUI.gameObject.SetActive(true);

        return returnUI;
    }

    /// <summary>
    /// 获取item的小界面
    /// </summary>
    /// <returns></returns>
    UI_Arsenal_ItemUI GetItemUI()
    {
        // Clones the tile template under itemUIRoot and hooks its click to ItemUI_OnClick once, at
        // creation, so reused tiles keep that listener.
        GameObject go = GameObject.Instantiate(itemUI.gameObject, itemUIRoot);
        UI_Arsenal_ItemUI returnUI = go.GetComponent<UI_Arsenal_ItemUI>();
        returnUI.SetNewListener(ItemUI_OnClick);

        itemUIList.Add(returnUI);

        return returnUI;
    }

    /// <summary>
    /// 隐藏所有item的小界面
    /// </summary>
    void HideAllItemUI()
    {
        foreach (var item in itemUIList)
        {
            item.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 展示当前界面在3D模型展示界面的模型，根据所属界面ID层级判断展示的模型
    /// </summary>
    /// <param name="index"></param>
    void ShowCurrentItem(int index)
    {
        // Only one display model exists at a time; the previous one is destroyed before a new one
        // is spawned.
        if (curShowModel != null)
        {
            Destroy(curShowModel);
        }
        // index is checked only against the list of the current page. The spawned model comes from
        // uiPrefab, not itemPrefab.
        switch (pageID)
        {
            case 0:
                if (index < gunDatas.Count)
                {
                    ItemData thisData = gunDatas[index];
                    curShowItem = thisData;
                    itemID = index;
                    curShowModel = GameObject.Instantiate(thisData.uiPrefab, gunRoot);
                }
                break;
            case 1:
                if (index < redDotDatas.Count)
                {
                    ItemData thisData = redDotDatas[index];
                    curShowItem = thisData;
                    itemID = index;
                    curShowModel = GameObject.Instantiate(thisData.uiPrefab, redDotRoot);
                }
                break;
            case 2:
                if (index < bulletDatas.Count)
                {
                    ItemData thisData = bulletDatas[index];
                    curShowItem = thisData;
                    itemID = index;
                    curShowModel = GameObject.Instantiate(thisData.uiPrefab, bulletRoot);
                }
                break;
        }
        // The pool tile at the same index is the one SetItemUIList bound to this entry.
        curShowItemUI = index < itemUIList.Count ? itemUIList[index] : null;

        ShootingPropertyValue thisPropertyValue = curShowItem.itemInfo.propertyValue;
        propertyValueIcon.sprite = thisPropertyValue.icon;
        // Maps the property's internal name to the displayed label; any other name leaves the
        // previous label in place.
        switch (thisPropertyValue.name)
        {
            case "Power":
                propertyValueName.text = "威力";
                break;
            case "Zoom":
                propertyValueName.text = "放大倍数";
                break;
            case "Wind Resistance":
                propertyValueName.text = "风向阻力";
                break;
        }
        // A value of 15 shows as +15%！.
        propertyValueText.text = "+" + thisPropertyValue.value.ToString()+ "%！";

        if (curShowModel != null)
        {
            // Resets the model to its root's origin and orientation so every item appears in the
            // same pose.
            curShowModel.transform.localEulerAngles = Vector3.zero;
            curShowModel.transform.localPosition = Vector3.zero;
        }
        ShowCurrentButton();
    }

    /// <summary>
    /// Unlocked items show the choose button, with a different label when the item is already
    /// equipped. Locked items show the buy button with the price as its text, for example 300.
    /// </summary>
    private void ShowCurrentButton()
    {
        if (curShowItem.itemInfo.isUnlock)
        {
            buyButton.gameObject.SetActive(false);
            chooseButton.gameObject.SetActive(true);
            if (IsEauipped(curShowItem))
            {
                chooseButton.SetText("确认选择");
            }
            else
            {
                chooseButton.SetText("选择");
            }
        }
        else
        {
            buyButton.gameObject.SetActive(true);
            chooseButton.gameObject.SetActive(false);
            buyButton.SetText(curShowItem.itemInfo.price.ToString());
        }
    }

    /// <summary>
    /// 点击item小界面时展示对应的模型
    /// </summary>
    /// <param name="go"></param>
    void ItemUI_OnClick(GameObject go)
    {
        // The tile's ID is its index in the page list, assigned in SetItemUIList.
        UI_Arsenal_ItemUI thisUI = go.GetComponent<UI_Arsenal_ItemUI>();
        curShowItemUI = thisUI;
        ShowCurrentItem(thisUI.ID);
    }

    /// <summary>
    /// Clicking the tab of the page already open does nothing, so the list and model are not
    /// rebuilt. pageID starts at 0, so before the first page switch this tab ignores clicks.
    /// </summary>
    void gunsPageButton_OnClick(GameObject go)
    {
        if (pageID == 0)
        {
            return;
        }
        ShowItemList(0);
    }

    void redDotsPageButton_OnClick(GameObject go)
    {
        if (pageID == 1)
        {
            return;
        }
        ShowItemList(1);
    }

    void bulletsPageButton_OnClick(GameObject go)
    {
        if (pageID == 2)
        {
            return;
        }
        ShowItemList(2);
    }

    void buyButton_OnClick(GameObject go)
    {
        if (curShowItem != null)
        {
            if (curShowItem.itemInfo.isUnlock)
            {
                return;
            }

            // A purchase needs gold at least equal to the price. With 500 gold and a price of 300,
            // the player keeps 200 and the item unlocks; with 200 gold the tips panel is shown and
            // nothing changes.
            if (PlayerDataManager.inter.gold >= curShowItem.itemInfo.price)
            {
                //扣除金币,解锁商品
                PlayerDataManager.inter.gold -= curShowItem.itemInfo.price;
                if (curShowItem.itemPrefab != null)
                {
                    curShowItem.Unlock();
                    // The button refresh and the tile update come after Unlock so both read the
                    // now-unlocked info.
                    ShowCurrentButton();
                    if (curShowItemUI != null)
                    {
                        curShowItemUI.SetItemData(curShowItem);
                    }
                }
            }
            else
            {
                UI_TipsUI.instance.Show();
            }
        }
    }

    /// <summary>
    /// Stores the prefab's component in the GameController slot for the item's type, refreshes the
    /// button so it shows the equipped label, and persists the page index. itemType and itemID both
    /// come from the last ShowCurrentItem.
    /// </summary>
    void chooseButton_OnClick(GameObject go)
    {
        if (curShowItem != null)
        {
            switch (curShowItem.itemType)
            {
                case 0:
                    GameController.gunPrefab = curShowItem.itemPrefab.GetComponent<ShootingGun>();
                    break;
                case 1:
                    GameController.redDotPrefab = curShowItem.itemPrefab.GetComponent<ShootingRedDot>();
                    break;
                case 2:
                    GameController.bulletPrefab = curShowItem.itemPrefab.GetComponent<ShootingBullet>();
                    break;
            }

            ShowCurrentButton();

            SaveChooseItem(curShowItem.itemType);
        }
    }

    /// <summary>
    /// Paints all three tabs with the hide color, then paints the selected one with the show color;
    /// null buttons are skipped.
    /// </summary>
    private void SetSelectPageButton(GUI_Button selectButton)
    {
        if (gunsPageButton != null)
        {
            gunsPageButton.targetGraphic.color = buttonHideColor;
        }

        if (redDotsPageButton != null)
        {
            redDotsPageButton.targetGraphic.color = buttonHideColor;
        }

        if (bulletsPageButton != null)
        {
            bulletsPageButton.targetGraphic.color = buttonHideColor;
        }

        if (selectButton != null)
        {
            selectButton.targetGraphic.color = buttonShowColor;
        }
    }

    /// <summary>
    /// 判断是否已经装备过
    /// </summary>
    /// <param name="thisData"></param>
    /// <returns></returns>
    public bool IsEauipped(ItemData thisData)
    {
        // Compares the prefab against all three equipped slots regardless of the item's type, so a
        // match in any slot counts.
        if (GameController.gunPrefab != null && GameController.gunPrefab.gameObject == thisData.itemPrefab.gameObject)
        {
            return true;
        }
        else if (GameController.redDotPrefab != null && GameController.redDotPrefab.gameObject == thisData.itemPrefab.gameObject)
        {
            return true;
        }
        else if (GameController.bulletPrefab != null && GameController.bulletPrefab.gameObject == thisData.itemPrefab.gameObject)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so on first run the first entry of each list
    /// is equipped when it has a prefab. A saved index at or past the list length leaves that slot
    /// unchanged.
    /// </summary>
    void LoadChooseItem()
    {
        int gunID = PlayerPrefs.GetInt("PlayerChooseGunID");
        int redDotID = PlayerPrefs.GetInt("PlayerChooseSnipeMirrorID");
        int bulletID = PlayerPrefs.GetInt("PlayerChooseBulletID");
        if (gunID < gunDatas.Count && gunDatas[gunID].itemPrefab != null)
        {
            GameController.gunPrefab = gunDatas[gunID].itemPrefab.GetComponent<ShootingGun>();
        }
        if (redDotID < redDotDatas.Count && redDotDatas[redDotID].itemPrefab != null)
        {
            GameController.redDotPrefab = redDotDatas[redDotID].itemPrefab.GetComponent<ShootingRedDot>();
        }
        if (bulletID < bulletDatas.Count && bulletDatas[bulletID].itemPrefab != null)
        {
            GameController.bulletPrefab = bulletDatas[bulletID].itemPrefab.GetComponent<ShootingBullet>();
        }
    }

    /// <summary>
    /// The keys match those read in LoadChooseItem; an itemType outside 0 to 2 saves nothing.
    /// </summary>
    void SaveChooseItem(int itemType)
    {
        switch (itemType)
        {
            case 0:
                PlayerPrefs.SetInt("PlayerChooseGunID", itemID);
                break;
            case 1:
                PlayerPrefs.SetInt("PlayerChooseSnipeMirrorID", itemID);
                break;
            case 2:
                PlayerPrefs.SetInt("PlayerChooseBulletID", itemID);
                break;
        }
    }

    /// <summary>
    /// 从3d模型展示界面UI的开关
    /// </summary>
    public override void Show()
    {
        base.Show();

        arsenalRoot.gameObject.SetActive(true);
        // Always reopens on the guns page with its first entry, whatever page was open before.
        ShowItemList(0);
    }

    public override void Hide()
    {
        base.Hide();
        // Hides the 3D model root together with the panel.
        arsenalRoot.gameObject.SetActive(false);
    }
}
