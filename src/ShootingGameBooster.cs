/*
 * Holds a count of one booster type, persisted in PlayerPrefs under "BoosterCount" plus the type
 * name. ChangeCount adds a signed amount, floors it at zero and saves at once. Load reads the
 * stored value back, and a missing key reads as 0.
 */
using UnityEngine;

public class ShootingGameBooster : MonoBehaviour
{
    public enum BoosterType
    {
        ClearWind,
        MaxZoom,
        ScoreBouns,
    }
    public BoosterType type;
    public Sprite icon;
    private int m_count;
    public int count
    {
        get { return m_count; }
    }
    public void ChangeCount(int changeValue)
    {
        m_count += changeValue;
        m_count = m_count < 0 ? 0 : m_count;
        Save();
    }
    public void Load()
    {
        m_count = PlayerPrefs.GetInt("BoosterCount" + type);
    }
    public void Save()
    {
        PlayerPrefs.SetInt("BoosterCount" + type, m_count);
    }
}
