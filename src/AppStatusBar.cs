/*
 * Keeps a static reference to the most recently awoken instance and forwards a requested state to
 * AndroidStatusBar.statusBarState, but only on Android; on other platforms the call does nothing.
 */
using UnityEngine;
public class AppStatusBar : MonoBehaviour {
    public  static AppStatusBar _instance;
    public bool statusBar;
    public bool _IsStatusVisible;
    public AndroidStatusBar.States states = AndroidStatusBar.States.Visible;
    int index = 1;
    public void Awake()
    {
        _instance = this;
    }

    public void ChangeBarStatus(AndroidStatusBar.States state)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidStatusBar.statusBarState =state;
        }
       

    }
    
}
