// Stand-in for the native ad views of the Facebook and Admob SDKs, closed by QuestManager.NativeDestroy.
using UnityEngine;

public class FbNativeAd : MonoBehaviour
{
    public static FbNativeAd ins;

    void Awake() { ins = this; }

    public void OnDestroy() { print("Facebook native ad closed"); }
}

public class AdmobNativeAd : MonoBehaviour
{
    public static AdmobNativeAd Instance;

    void Awake() { Instance = this; }

    public void destroy() { print("Admob native ad closed"); }
}
