/*
 * Static bridge from Unity to Java: each helper loads a Java class through AndroidJavaClass and
 * calls one static method on it, and the using block releases the class reference afterward. It
 * also creates the AndroidCustomAPI receiver object and records one-time log tags in PlayerPrefs.
 */
using System;
using UnityEngine;

public class AndroidModel
{
    public static void AdShowFailed()
    {
        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.kuaiyouxi.gamepad.sdk.shell.assist.SDKAssist"))
            androidJavaClass.CallStatic("showLog", new object[0]);
    }
    public static void AdShowVideoAd()
    {
        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.kuaiyouxi.gamepad.sdk.shell.assist.SDKAssist"))
            androidJavaClass.CallStatic("showVideoAd", new object[0]);
    }
    public static void InitAndroidCustomAPI()
    {
        GameObject gameObject = new GameObject("AndroidCustomAPI");
        gameObject.AddComponent<AndroidCustomAPI>();
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
    }
    public static bool isRewardLoaded(string tag)
    {
        Debug.Log("qq  isAvailable");
        bool result;
        // Off Android the Java class is never touched and the answer is false.
        if (Application.platform != RuntimePlatform.Android)
        {
            result = false;
        }
        else
        {
            AndroidJNIHelper.debug = false;
            using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.fwunfe.zxky.business.AdBusiness"))
            {
                result = androidJavaClass.CallStatic<bool>("isVideoReady", tag);
            }
        }
        return result;
    }
    public static void AdInjectLog(string tag)
    {
        // A missing key reads as 0, so each tag is logged once and then marked with 1 across
        // sessions.
        if (PlayerPrefs.GetInt(tag) <= 0)
        {
            Debug.Log(tag);
            PlayerPrefs.SetInt(tag, 1);
        }
    }
    public static void AdNopLinker(string type)
    {
        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.kuaiyouxi.gamepad.sdk.shell.full.FullScreenCpActivity"))
        {
            androidJavaClass.CallStatic("showFull", new object[0]);
        }
    }
}
