/*
 * Static bridge from Unity scripts to the running Android activity. Each call looks up
 * UnityPlayer's currentActivity through JNI and invokes a Java method by name, so the activity
 * class must define methods with these names and matching argument types. The lookups are not
 * cached, so every call repeats them, and they need an Android player.
 */
using UnityEngine;

public class VunglePlugin : MonoBehaviour {
    
    public static void VungleInit(string ID, GameObject CallbackObject)
    {

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Only the callback object's name is sent to Java, so the Java side can address that
        // GameObject by name.
        jo.Call("ADInit", ID, CallbackObject.name);

    }

    public static void VungleShow()
    {

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("ADShow");
    }

    public static void VungleShowIncentivized(bool ShowCloseButton, string Username)
    {

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("ADIncentivized", ShowCloseButton, Username);
    }

    public static void Toast(string Message)
    {

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("DoToast", Message);
    }

    public static void SetSoundEnabled(bool Enabled)
    {

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("SetSound",Enabled);
    }
    public static bool isAdAvailable()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        // CallStatic invokes a static method of the activity object's Java class, not an instance
        // method.
        return jo.CallStatic<bool>("isAdAvailable");

    }
}
