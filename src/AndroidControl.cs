using UnityEngine;

/// <summary>
/// Calls into the game's Android activity, which reports analytics events.
/// </summary>
public class AndroidControl : ControlsBase<AndroidControl>
{
    public void CallAndroidUseToolsFunc(string funcName, string arg)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call(funcName, arg);
    }
}
