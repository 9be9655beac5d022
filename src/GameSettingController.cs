/*
 * A lazily created singleton exposing the control type, which is read from and written to
 * PlayerPrefs on every access, with Touch when nothing is saved.
 */
using UnityEngine;

/// <summary>
/// 游戏设置：操作方式，保存在 PlayerPrefs，默认触摸。
/// </summary>
public class GameSettingController
{
    private static GameSettingController m_inter;
    public static GameSettingController inter
    {
        get
        {
            if (m_inter == null)
            {
                m_inter = new GameSettingController();
            }
            return m_inter;
        }
    }

    public GameOperatingType gameOperatingType
    {
        // Stored as the enum's integer value.
        get { return (GameOperatingType)PlayerPrefs.GetInt("GameOperatingType", (int)GameOperatingType.Touch); }
        set { PlayerPrefs.SetInt("GameOperatingType", (int)value); }
    }
}
