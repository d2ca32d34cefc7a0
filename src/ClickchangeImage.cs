/*
 * Swaps a button image between two sprites; each ChangeImage request waits until UIManager reports
 * its text has finished showing, and ResumeImage restores the first sprite and resets the
 * manager's click state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickchangeImage : MonoBehaviour
{

    public Image image;
    public Sprite image1;
    public Sprite image2;
    private int clickState=1;
    private bool isCanChange=false;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A request made while text is still showing stays pending and is applied on a later
        // frame.
        if(isCanChange&&UIManager._instance.isShowTextFinished)
        {
            if(clickState==1)
            {
                clickState = 2;
                image.sprite = image2;

            }
            else if(clickState==2)
            {
                clickState = 1;
                image.sprite = image1;
            }
           
            isCanChange = false;
        }
    }

    public void ChangeImage()
    {
        isCanChange = true;
    }

    public void ResumeImage()
    {
        clickState = 1;
        image.sprite = image1;
        AssetBundleManager._instance.clickButtonState = 0;
    }
}
