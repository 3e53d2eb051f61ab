/*
 * Subscribes ContinuousZhenDong on its own channel after base.Awake creates it, vibrates once per
 * publish, and unsubscribes in OnDestroy before the base clears Instance.
 */
using UnityEngine;

/// <summary>
/// Vibrates the device.
/// </summary>
public class ZhenDong : SingletonMono<ZhenDong>
{
    private object ContinuousZhenDongFun;

    protected override void Awake()
    {
        base.Awake();
        ContinuousZhenDongFun = cSPublicSubscribeSystem.Subscribe("ContinuousZhenDong", ContinuousZhenDong);
    }

    protected override void OnDestroy()
    {
        cSPublicSubscribeSystem.RemoveLitener(ContinuousZhenDongFun);
        base.OnDestroy();
    }

    private void ContinuousZhenDong()
    {
        Handheld.Vibrate();
    }
}
