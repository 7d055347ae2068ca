using MoreMountains.NiceVibrations;

public static class VibratorCtrl
{
    #region 震动相关

    public static void Vibrator(HapticTypes HapticTypes)
    {
#if UNITY_IOS || UNITY_ANDROID
        MMVibrationManager.Haptic(HapticTypes);
#endif
    }

    #endregion
}
