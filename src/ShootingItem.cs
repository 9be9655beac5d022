/*
 * Base for buyable items. An item counts as unlocked if set so in the inspector or if the player
 * unlocked it, and only the player flag is saved. The key is "Unlock" plus the GameObject name, so
 * items sharing a name share one flag, and a missing key loads as locked.
 */
using UnityEngine;

public class ShootingItem : MonoBehaviour
{
    [Header("Data")]
    public GameObject uiModel;
    public Sprite icon;
    public int price;
    [SerializeField]
    private bool unlock;
    bool playerUnlock;
    string saveKey = "Unlock";
    public bool isUnlock
    {
        get
        {
            if (unlock) { return true; }
            return playerUnlock;
        }
    }
    public virtual void Unlock()
    {
        playerUnlock = true;
        Save();
    }
    /// <summary>
    /// 加载
    /// </summary>
    public virtual void Load()
    {
        playerUnlock = PlayerPrefs.GetInt(saveKey + gameObject.name) == 0 ? false : true;
    }
    /// <summary>
    /// 保存
    /// </summary>
    public virtual void Save()
    {
        PlayerPrefs.SetInt(saveKey + gameObject.name, playerUnlock == true ? 1 : 0);
    }
}
