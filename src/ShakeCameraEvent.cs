/*
 * Starts a local camera shake at once by passing shakeTime, delayTime and strength to
 * CameraManager as an iTween hash; the delay is handled by the shake itself.
 */
using UnityEngine;

public class ShakeCameraEvent : EventBase
{
    public float delayTime;
    public float shakeTime;
    public Vector3 strength;
 
    public override void BeginEvent()
    {
        base.BeginEvent();
        MonoSingleton<CameraManager>.instance.ShakeCamera(iTween.Hash(
            "time", shakeTime,
            "delay", delayTime,
            "amount", strength,
            "islocal", true
           ));
    }
}
