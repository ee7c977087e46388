/// <summary>
/// Classifies the screen resolution as one of several iOS device types and keeps the result in a
/// static field. The detection runs once, in the constructor of the static instance created at type
/// initialization, so it reads Screen size at that moment.
/// </summary>
public class ScreenAnalycs
{
    public static IOS_DEVICE_TYPE iosDeviceType;

    public enum IOS_DEVICE_TYPE
    {
        NONE = -1,      // なし
        iPhone,         // 320 x 480
        iPhoneRetina,   // 640 x 960
        iPhone5,        // 640 x 1136
        iPad,           // 768 x 1024
        iPadRetina,     // 768 x 1024 @2
    }

    static ScreenAnalycs screen_analycs = new ScreenAnalycs();

    private ScreenAnalycs()
    {
        // iOS端末を判別する
        SetIOSDeviceType();
    }

    public ScreenAnalycs GetInstance()
    {
        return screen_analycs;
    }

    // iOS端末を判別する
    static void SetIOSDeviceType()
    {
        // Any resolution that matches none of the checks below stays iPadRetina, so this is the
        // fallback for all unknown sizes.
        iosDeviceType = IOS_DEVICE_TYPE.iPadRetina;
        int w = UnityEngine.Screen.width;
        int h = UnityEngine.Screen.height;
        
        // The swap puts the shorter side in w, so a landscape 960x640 screen also matches
        // iPhoneRetina.
        if (w > h)
        {
            int tmp = w;
            w = h;
            h = tmp;
        }

        if ( w == 320 && h == 480)
        {
            UnityEngine.Debug.Log("iPhone");
            iosDeviceType = IOS_DEVICE_TYPE.iPhone;
        }
        else if (w == 640 && h == 960)
        {
            UnityEngine.Debug.Log("iPhone Retina");
            iosDeviceType = IOS_DEVICE_TYPE.iPhoneRetina;
        }
        else if (w == 640 && h == 1136)
        {
            UnityEngine.Debug.Log("iPhone5");
            iosDeviceType = IOS_DEVICE_TYPE.iPhone5;
        }
        else if (w == 768 && h == 1024)
        {
            UnityEngine.Debug.Log("iPad");
            iosDeviceType = IOS_DEVICE_TYPE.iPad;
        }
    }
}
