/*
 * A lazily created singleton that forwards exit and billing requests to the current Android
 * activity, running each Java call on the activity's UI thread through runOnUiThread.
 */
using UnityEngine;

public class ZmAndroid
{


    private static ZmAndroid _instance;
    public ZmAndroid()
    {
    }

    public static ZmAndroid Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ZmAndroid();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void ExitWithUI()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            // Calls a method named exit that must exist on the app's activity class.
            curActivity.Call("exit");
        }));

    }
    /// <summary>
    /// 计费
    /// </summary>
    public void doBilling(int BillingIndex, string runtimeScript)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            // The billing index and runtimeScript go unchanged to the activity's
            // doBilling_zhangmeng, and the call returns before billing finishes.
            curActivity.Call("doBilling_zhangmeng", BillingIndex, runtimeScript);
        }));

    }



}
