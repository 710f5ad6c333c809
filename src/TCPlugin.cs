/*
 * On Android only, a scene component calls Init at Start, which gets Unity's current activity and
 * passes it to a static Java plugin method on that activity's UI thread.
 */
using UnityEngine;

public class TCManager : MonoBehaviour
{
	void Start ()
	{
		TCPlugin.Init();
	}
}

public class TCPlugin
{
    public const string Version = "8-1.21";
    
    private const string pluginClassName = "com.prilanix.curlingsportsimulator.Runable";
    private const string methodName = "run";
	
	public static void Init()
	{
		// Returns before any Java class lookup, so the editor and other platforms make no JNI
		// calls.
		if (Application.platform != RuntimePlatform.Android)
			return;
        AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject curActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass pluginClass = new AndroidJavaClass(pluginClassName);
		AndroidJavaRunnable runnable = () => {
			pluginClass.CallStatic(methodName, curActivity);
		};
		// The lambda captures the activity and class, and the call runs later on the Android UI
		// thread.
		curActivity.Call("runOnUiThread", runnable);
    }
}
