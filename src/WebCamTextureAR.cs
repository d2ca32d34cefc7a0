/*
 * On Start, runs a coroutine that asks for camera permission. If it is granted, the coroutine
 * plays the first listed camera into the assigned RawImage, so the live feed shows behind the
 * model.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// AR相机效果实现
/// </summary>
public class WebCamTextureAR : MonoBehaviour
{
    public static WebCamTextureAR _instance;
    private WebCamTexture webCamTexture;
    public RawImage rawImage;
    private bool isCanShowObj;
    private bool isCanSetPosAndRot;
    private Touch m_touch;


    float time1=0;
    public GameObject showObj=null;

    void Awake()
    {
        _instance = this;
    }

    public void OpenCamera()
    {

        // Started by name, which lets StopAllCoroutines in StopCamera end it.
        StartCoroutine("CallWebCam");
        
    }
    public void StopCamera()
    {
        if (webCamTexture != null)
        {
            webCamTexture.Stop();
        }
        StopAllCoroutines();
    }
    void Start()
    {
        OpenCamera();       
        
    }    
  
    void Update()
    {
       
    }

    /// <summary>
    /// 移动端相机的实现
    /// </summary>
    /// <returns></returns>
    IEnumerator CallWebCam()
    {
        // Waits here until the user answers the permission prompt.
        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
        if (Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            webCamTexture = new WebCamTexture();
            WebCamDevice[] devices = WebCamTexture.devices;
            // Always takes the first device in the list that WebCamTexture reports.
            webCamTexture.deviceName = devices[0].name;
            rawImage.texture = webCamTexture;
            webCamTexture.Play();
        }
    }
}
