/*
 * A gun item that fires by spawning a fresh copy of its bullet prefab for each shot. The copy is
 * placed at the fire data's start point, aimed at its first hit position, handed the data, and the
 * fire sound plays.
 */
using UnityEngine;
/// <summary>
/// 射击游戏枪械
/// </summary>
public class ShootingGun : ShootingItem
{
    /// <summary>
    /// 枪口位置
    /// </summary>
    [Header("GunSetting")]
    public Transform firePosition;
    public Transform redDotPosition;
    public ShootingBullet bullet;
    [Header("Hand")]
    public Transform hand;

    public ShootingPropertyValue power = new ShootingPropertyValue();

    [Header("AudioSetting")]
    public Cyvotor_AudioSetting loadBulletAudio = new Cyvotor_AudioSetting();
    public Cyvotor_AudioSetting toAimAudio = new Cyvotor_AudioSetting();
    public Cyvotor_AudioSetting fireAudio = new Cyvotor_AudioSetting();
    /// <summary>
    /// 开火
    /// </summary>
    public ShootingBullet Fire(FireData fireData)
    {
        if(fireData == null)
        {
            // With null fire data nothing is spawned and null is returned.
            return null;
        }

        // A null parent puts the bullet at the scene root, so it does not follow the gun after
        // firing.
        GameObject go = GameObject.Instantiate(bullet.gameObject, null);
        ShootingBullet cBullet = go.GetComponent<ShootingBullet>();

        //子弹渲染
        cBullet.transform.position = fireData.firePosition;
        cBullet.transform.LookAt(fireData.GetHitPosition(0));
        //计算目标方向 生成子弹
        cBullet.Fire(fireData);
        Cyvotor_AudioManager.inter.Play(fireAudio);
        return cBullet;
    }

    public void HideHand()
    {
        hand.gameObject.SetActive(false);
    }
    public void ShowHand()
    {
        hand.gameObject.SetActive(true);
    }
    void OnTransformChildrenChanged()
    {
        // Runs Cyvotor_Tools.SetLayer with layer 8 each time the gun's direct children change, for
        // example when an attachment is parented under it.
        Cyvotor_Tools.SetLayer(gameObject, 8);
    }
}
