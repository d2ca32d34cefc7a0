/*
 * Holds the scene's introduction text panel and its buttons, and reports button presses to the
 * hosting Android activity. Awake registers the singleton, takes the line height from the text the
 * label starts with, then clears it. ShowIntroduceText and HideIntroduceText turn the text,
 * background and scrollbar images on and off. Each touchButton method stores its number in
 * clickState, updates the images, and unless AssetBundleManager is in test mode sends that number
 * to the activity, in some cases after a 0.1 second coroutine delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.Runtime.InteropServices;

public class UIManager : MonoBehaviour
{
    public static UIManager _instance;

    public ClickchangeImage[] buttons;

    /// <summary>
    /// Last pressed button number, 1 to 5; the delayed coroutines read it when they send, not when
    /// they start.
    /// </summary>
    private int clickState;

    private Text mText;
    public GameObject showTextObj;
    public Scrollbar scrbar;
    public Image scrbarImage, HandleImage, TextImage;
    /// <summary>
    /// Preferred height of the label's starting text, used as the height of one line when counting
    /// lines.
    /// </summary>
    public float height;
    public bool isShowTextFinished;

    [DllImport("__Internal")]
    private static extern void GetClickButtonState(int index);


    private void Awake()
    {
        _instance = this;

        mText = showTextObj.GetComponent<Text>();
        // Must run before the text is cleared, because an empty label gives no useful height.
        height = mText.preferredHeight;  
        mText.text = string.Empty;

        // Relies on AssetBundleManager._instance already being set when this Awake runs.
        AssetBundleManager._instance.zy = GameObject.Find("zhongyao");
    }

    private void OnEnable()
    {
        if (AssetBundleManager._instance.isTest)
            return;
        TellAndroidEnterScene2(102);
    }

    public void TellAndroidEnterScene2(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
          AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
           jo.Call("EnterScene2", index);
    }
    void Start()
    {
     
    }

    int GetLineCount()
    {
        // Integer truncation: with height 20, a preferred height of 150 gives 7 lines and 160
        // gives 8.
        return (int)(mText.preferredHeight / height);
    }   
    

    void TellAndroidChoosButton(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
          AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
           jo.Call("GetClickButtonState", index);
           jo.Dispose();
           jc.Dispose();
    }
   public void ShowIntroduceText(string str)
    {
        isShowTextFinished = true;
        mText.text=str;

        int tempLine = GetLineCount();
        
        // Eight or more counted lines turn on the scrollbar at value 1; seven or fewer hide it and
        // reset it to 0.
        if (tempLine > 7)
        {
            scrbarImage.enabled = true;
            HandleImage.enabled = true;
            scrbar.value = 1;
        }
        else
        {
            scrbarImage.enabled = false;
            HandleImage.enabled = false;
            scrbar.value = 0;
        }
        TextImage.enabled = true;
    }

    public void HideIntroduceText()
    {
        isShowTextFinished = false;
        mText.text = string.Empty;
        scrbarImage.enabled = false;
        HandleImage.enabled = false;
        TextImage.enabled = false; 
    }

    /// <summary>
    /// The plant is destroyed first, and the press is reported 0.1 seconds later.
    /// </summary>
    IEnumerator touchExit()
    {
        AssetBundleManager._instance.DestroyPlant();
        yield return new WaitForSeconds(0.1f);
        TellAndroidChoosButton(clickState);
    }
    public void touchButton1()
    {
        clickState = 1;
        ResumeButtons();
        HideIntroduceText();
       
        if (AssetBundleManager._instance.isTest)
            return;
        // The coroutine is started by its string name, so renaming touchExit stops it from
        // running.
        StartCoroutine("touchExit");
    }

    public void touchButton2()
    {
        clickState = 2;

        scrbarImage.enabled = true;
        HandleImage.enabled = true;
        scrbar.value = 1;
        // Button 2 resets buttons[1], and button 3 below resets buttons[0].
        buttons[1].ResumeImage();

        if (AssetBundleManager._instance.isTest)
            return;
        TellAndroidChoosButton(clickState);
    }

    public void touchButton3()
    {
        clickState = 3;

        scrbarImage.enabled = true;
        HandleImage.enabled = true;
        scrbar.value = 1;
        buttons[0].ResumeImage();

        if (AssetBundleManager._instance.isTest)
            return;
        TellAndroidChoosButton(clickState);
    }

    IEnumerator touchBtn4()
    {
        yield return new WaitForSeconds(0.1f);
        TellAndroidChoosButton(clickState);
    }
    public void touchButton4()
    {

        clickState = 4;
        if (AssetBundleManager._instance.isTest)
            return;
        StartCoroutine("touchBtn4");
    }

    public void touchButton5()
    {
        clickState = 5;
        ResumeButtons();
        HideIntroduceText();

        if (AssetBundleManager._instance.isTest)
            return;
        TellAndroidChoosButton(clickState);
     
    }

    public void ResumeButtons()
    {
        buttons[0].ResumeImage();
        buttons[1].ResumeImage();
    
    }


}
