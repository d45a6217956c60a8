// Stand-in for the Android plugin AndroidRotationLockUtil: asks the device whether the user allows
// auto-rotation. The stand-in device has rotation locked, so it answers false.
public static class AndroidRotationLockUtil
{
    public static bool AllowAutorotation()
    {
        return false;
    }
}
