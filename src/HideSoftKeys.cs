using UnityEngine;
using System;

public class HideSoftKeys : MonoBehaviour
{
#if UNITY_ANDROID && !UNITY_EDITOR
    void Awake()
    {
        SetUiVisibility();
    }

    void OnApplicationFocus(bool focus)
    {
        if (focus)
            SetUiVisibility();
    }

    void SetUiVisibility()
    {
        IntPtr clsVersion = AndroidJNI.FindClass("android.os.Build$VERSION");
        //now get the fieldID
        IntPtr fieldSDK_INT = AndroidJNI.GetStaticFieldID(clsVersion, "SDK_INT", "I");
        //and finally the value
        int sdkVersion = AndroidJNI.GetStaticIntField(clsVersion, fieldSDK_INT);
        AndroidJNI.DeleteLocalRef(clsVersion);

        if (sdkVersion >= 19)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("runOnUiThread", new AndroidJavaRunnable(RunnableSetSystemUiVisibility));
            }

        }
    }

    static void RunnableSetSystemUiVisibility()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        using (AndroidJavaObject jw = jo.Call<AndroidJavaObject>("getWindow"))
        using (AndroidJavaObject jv = jw.Call<AndroidJavaObject>("getDecorView"))
        {
            jv.Call("setSystemUiVisibility", 5895);
        }
    }
#endif
}
