/*
 * Keeps the status bar state that AppStatusBar asks for and applies it to the Android activity's
 * window: scene2 lays the status bar translucent over the scene, Visible clears that flag.
 */
using UnityEngine;

public class AndroidStatusBar
{
    public enum States
    {
        Visible,
        scene2
    }

    private const int FLAG_TRANSLUCENT_STATUS = 0x04000000;
    private static States _statusBarState = States.Visible;

    public static States statusBarState
    {
        get { return _statusBarState; }
        set
        {
            _statusBarState = value;
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject window = jo.Call<AndroidJavaObject>("getWindow");
            if (value == States.scene2)
            {
                window.Call("addFlags", FLAG_TRANSLUCENT_STATUS);
            }
            else
            {
                window.Call("clearFlags", FLAG_TRANSLUCENT_STATUS);
            }
        }
    }
}
