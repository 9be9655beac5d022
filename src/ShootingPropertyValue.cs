using UnityEngine;

/// <summary>
/// 武器属性值（"Power"、"Zoom"、"Wind Resistance"），value 为百分比。
/// </summary>
[System.Serializable]
public class ShootingPropertyValue
{
    public string name;
    public Sprite icon;
    public float value;
}
