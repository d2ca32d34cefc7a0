using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.IO;
using UnityEngine.UI;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class AssetBundleManager : MonoBehaviour
{
    public static AssetBundleManager _instance;

    #region 公用数据类容
    //公用数据
    public GameObject UI_Prompt;
    public GameObject MainCamera;
    public GameObject Camera;
    public GameObject LightEffectObj;
    public GameObject StartCamera;
    public GameObject lightObj;
    private float testlongestLoadTime=0;
    private float testLoadTime = 0;
    private int loadState = 0;

    public string manifestName = "AssetBundles";  
   
    public string pathURL = "https://assets.example/2018/09/07/";

    private string path = string.Empty;

    private string localPathURL = string.Empty;
    #endregion

    #region 界面1脚本引用
    //界面1用到的数据
    public GameObject[] lights = new GameObject[2];
    public GameObject[] lights1 = new GameObject[2];
    private bool isFirstEnterScene1;
    public int[] isIconsLoaded1;
    public int[] isIconsLoaded2;
    public int[] lastIconIndexs={121,122,123,124, 125,126,127 ,130 ,160 ,199 ,208, 217, 258 ,272 ,273, 345, 348 ,357 ,384 ,386 ,416};
    private AsyncOperation async;
    #endregion

    #region 界面2脚本引用
    //界面2用到的数据
    public GameObject scene1Obj;
    public GameObject scene2Obj;
    public GameObject scene1AllObjs;
    public myScrollRect scrollRect1;
    public myScrollRect scrollRect2;
    private bool isFirstEnterScene2 = true;

    private WWW www1;
    private WWW www2;
    private WWW www3;
    private WWW wwwZhongyaoAB;
    private WWW wwwZhongyao;

    public bool isCreated = false;
    private float createTimer;
    private float progress1;
    private float progress2;
    private float progress3;

    public GameObject zy;
    private GameObject objPos;
    private GameObject zPrefab;
    private GameObject zGo;
    private bool isAddZhongyaoFinished = false;
    public int clickButtonState = 0;

    #endregion

    //切换场景其它数据
    private AssetBundleManifest manifest;
    public int sceneState = 1;
    public bool isCanLoadScene1 = false;

    public string sceneName;
    public string scene2Name;
    public string scene3Name;

    public bool isScene1Added = false;

    private UnityEngine.Touch m_touch;

    #region 测试数据
    private GUIStyle style=new GUIStyle();
    public int num111 = 1;
    public int oldnum111 = 0;
    private int testIndex = 0;
    public int testNum = 74;
    public bool isTest = false;
    private bool isShot = false;
    private bool isFindPath = false;
    #endregion

    //单元测试调试需要
    private int[] allZhongyaoIndex = { 1,2,3,4,5,6,8,9,23,28,38,59,75,86,98,100,107,130,160,199,208,217,258,272,273,345,348,357,384,386,416};

    void Awake()
    {

        Screen.fullScreen = false;
        //初始化static成员
        _instance = this;
        DontDestroyOnLoad(gameObject);

        //初始化路径设置
        path = Application.persistentDataPath;

        localPathURL = "file://" + Application.persistentDataPath;

        style = new GUIStyle();
        style.fontSize = 40;
        isIconsLoaded1 = new int[4];
        isIconsLoaded2 = new int[4];

    }

    void Start()
    {
        Caching.ClearCache();
        EnterGameScene2_Func();
    }

    public void EnterGameScene2_Func()
    {

        if (isFirstEnterScene2)
        {
            ShowGameScene2Obj();
            StartCoroutine("EnterGameScene2_IE");
            isFirstEnterScene2 = false;
        }
        else
        {
            ShowGameScene2Obj();
            
        }
    }

    IEnumerator EnterGameScene2_IE()
    {
        yield return StartCoroutine("LoadGameScene2Resources");
        if (isTest)
        {
        }

    }

    public void ShowGameScene1Obj()
    {
        scene2Obj.SetActive(false);
        scene1Obj.SetActive(true);
        if (sceneState == 2)
        {
            StopAllCoroutines();
        }
        sceneState = 1;
        AppStatusBar._instance.ChangeBarStatus(AndroidStatusBar.States.scene2);
    }

    public void ShowGameScene2Obj()
    {
        scene1Obj.SetActive(false);
        scene2Obj.SetActive(true);
        sceneState = 2;
        if(zGo!=null)
        {
            DestroyImmediate(zGo);
        }
        AppStatusBar._instance.ChangeBarStatus(AndroidStatusBar.States.scene2);
    }

    IEnumerator LoadGameScene2Resources()
    {
        yield return StartCoroutine("DownSceneFile", "startcamera");

        yield return StartCoroutine("DownSceneFile", "scene1allobj");

        yield return StartCoroutine("LoadStartGameObj", "startcamera");

        yield return StartCoroutine("LoadSceneAllObj", "scene1allobj");
        DestroyImmediate(StartCamera);
        MainCamera.SetActive(true);
        Camera.SetActive(false);
        LightEffectObj.SetActive(true);
        DisposeAllAsset();
        UIManager._instance.HideIntroduceText();
        testIsCanShowUI = true;
        lights[0] = GameObject.Find("Directional Light");
        lights[1] = GameObject.Find("Directional light");
        lights[0].SetActive(false);
        lights[1].SetActive(false);
    }

    IEnumerator LoadIconAssets(int index)
    {
        return null;
    }

    IEnumerator DownSceneFile(string str)
    {
        if (!File.Exists(path + "/" + str + ".assetbundle"))
        {
            WWW tmpwww = new WWW(pathURL + str);
            yield return tmpwww;
            if (tmpwww.progress >= 1 && tmpwww.error == null)
            {
                byte[] results = tmpwww.bytes;
                CreateAssetbundleFile(results, str);
            }
        }
        else
        {
            File.Delete(path + "/" + str + ".assetbundle");
            WWW tmpwww = new WWW(pathURL + str);
            yield return tmpwww;
            if (tmpwww.progress >= 1 && tmpwww.error == null)
            {
                byte[] results = tmpwww.bytes;
                CreateAssetbundleFile(results, str);
            }
        }
    }


    IEnumerator LoadStartGameObj(string abName)
    {
        WWW www = new WWW(localPathURL + "/" + abName + ".assetbundle");
        yield return www;
        if (www.error == null && www.assetBundle != null)
        {
            AssetBundle ab = www.assetBundle;
            GameObject go = ab.LoadAsset<GameObject>("startCamera.prefab");
            if (go != null)
            {
               StartCamera=Instantiate(go);
            }
            ab.Unload(false);
        }
        www.Dispose();
    }

    IEnumerator LoadSceneAllObj(string abName)
    {
        WWW www = new WWW(localPathURL + "/" + abName + ".assetbundle");
        yield return www;
        if (www.error == null && www.assetBundle != null)
        {
            AssetBundle ab = www.assetBundle;
            GameObject go = ab.LoadAsset<GameObject>("scene1AllObj.prefab");
            if (go != null)
            {
                scene1AllObjs = Instantiate(go);
                scene1AllObjs.transform.SetParent(scene2Obj.transform);
            }
            ab.Unload(false);
        }
        www.Dispose();
    }

    void Update()
    {
        if (sceneState == 1)
        {   

            if (Input.GetKeyDown(KeyCode.W))
            {
                ShowGameScene2Obj();
                StartCoroutine("LoadGameScene2Resources");
            }
            if(Input.GetKeyDown(KeyCode.E))
            {
                ShowGameScene2Obj();
                if (num111<99599)
                {
                    num111++;
                }
                else
                {
                    num111=1;
                }
               
                ShowPlant(num111.ToString());
            }

            if (Input.GetKeyDown(KeyCode.Space))
            {
                SetScrollRectPosition();
            }
        }
        else if (sceneState == 2)
        {
            //测试---------------------------------------------------------
            if (Input.GetKeyDown(KeyCode.Q))
            {
                DestroyPlant();
                

                ShowGameScene1Obj();
            }

            if(isAddZhongyaoFinished)
            {
                StopCoroutine("LoadZhongyaoByIndex");
                if (UIManager._instance != null)
                {
                    UIManager._instance.ResumeButtons();
                    UIManager._instance.HideIntroduceText();
                }
                               
                isAddZhongyaoFinished = false;
            }
            if (isCreated)
            {
                createTimer += Time.deltaTime;
                if (createTimer > 1.0f && zGo != null)
                {
                    ChangeZhongyaoStatu();
                    isCreated = false;
                    createTimer = 0.0f;
                }
            }
        }
        TestInput();
        if (loadState == 1)
        {
            testLoadTime += Time.deltaTime;
        }
    }

    private void TestInput()
    {
            if(Input.GetKeyDown(KeyCode.S))//钩藤
            {
                ShowPlant(testNum.ToString());
            }
            if(Input.GetKeyDown(KeyCode.D))
            {
                if (num111 < 99599)
                {
                    num111++;
                }
                else
                {
                    num111 = 1;
                }

                ShowPlant(num111.ToString());
            }
            if(Input.GetKeyDown(KeyCode.F))
            {
                DestroyPlant();
                logString1 = "植物删除";
                logString2 = "植物删除";
                logString3 = "植物删除";
                logString4 = "植物删除";

            }
            if(Input.GetKeyDown(KeyCode.G))
            {
                RestoreZhongyao();
            }
            if (Input.GetKeyDown(KeyCode.H))
            {
                string str = "人参（Panax ginseng C. A. Mey）为多年生草本植物，喜阴凉，叶片无气孔和栅栏组织，无法保留水分，温度高于32度叶片会灼伤，郁闭度0.7-0.8。通常3年开花，5-6年结果，花期5-6月，果期6-9月。生长于北纬33度-48度之间的海拔数百米的以红松为主的针阔混交林或落叶阔叶林下，产于中国东北、朝鲜、韩国、日本、俄罗斯东部。/n 人参（Panax ginseng C. A. Mey）为多年生草本植物，喜阴凉，叶片无气孔和栅栏组织，无法保留水分，温度高于32度叶片会灼伤，郁闭度0.7-0.8。通常3年开花，5-6年结果，花期5-6月，果期6-9月。生长于北纬33度-48度之间的海拔数百米的以红松为主的针阔混交林或落叶阔叶林下，产于中国东北、朝鲜、韩国、日本、俄罗斯东部。";
                UIManager._instance.ShowIntroduceText(str);

            }
            if (Input.GetKeyDown(KeyCode.J))
            {
                UIManager._instance.HideIntroduceText();
            }


            if(Input.GetKeyDown(KeyCode.K))
            {
            Screenshot();
            }
    }



    public void SetScrollRectPosition()
    {
        scrollRect1.SetScrollRectPosition();
        scrollRect2.SetScrollRectPosition();
    }

    public void ShowPlant(string str)
    {
        StartCoroutine(ShowPlantIEnumerator(str));
    }

    IEnumerator ShowPlantIEnumerator(string str)
    {
        if(zGo!=null)
        {
            DestroyImmediate(zGo);
        }
       
        yield return null;
        if (UIManager._instance != null)
        {
            UIManager._instance.HideIntroduceText();
        }
        LoadChineseMedicineByName(str);
    }

    private void DeleteAllFiles()
    {
        if (Directory.Exists(path))
        {
            DirectoryInfo di = new DirectoryInfo(path);
            FileInfo[] fis = di.GetFiles("*", SearchOption.AllDirectories);
            for (int i = 0; i < fis.Length; i++)
            {
                if (fis[i].Name.EndsWith(".meta"))
                {
                    continue;
                }
                if (fis[i].Name.EndsWith(".txt") || fis[i].Name.EndsWith(".assetbundle"))
                {
                    fis[i].Delete();
                    Debug.Log("删除了名字为：" + fis[i].Name + "的文件");
                }
#if UNITY_EDITOR
                EditorUtility.DisplayCancelableProgressBar(null, "删除文件中", (float)i / fis.Length);
#endif
            }
#if UNITY_EDITOR
            EditorUtility.ClearProgressBar();
#endif
        }
    }
    public void DestroyPlant()
    {
        UI_Prompt.SetActive(false);
        createTimer = 0.0f;
        if (zGo != null)
        {
            DestroyImmediate(zGo);
        }

        UIManager._instance.ResumeButtons();
        UIManager._instance.HideIntroduceText();

        DisposeAllAsset();
        DeleteAllFiles();
    }

    private void ChangeMaterial(GameObject go)
    {
        List<Transform> trans=FindAllChild(go);
        for(int i=0;i<trans.Count;i++)
        {
            MeshRenderer mr = trans[i].GetComponent<MeshRenderer>();
            Material material = new Material(Shader.Find(("Mobile/VertexLit")));
            Texture texture = mr.sharedMaterial.GetTexture("_MainTex");
            material.SetTexture("_MainTex", texture);
            mr.material = material;
            Debug.Log("给物体"+go.name+"所有有材质的子物体替换了材质");
        
        }
    }

    private List<Transform> FindAllChild(GameObject go)
    {
        List<Transform> re=new List<Transform>();
        if(go.transform.childCount>0)
        {
            for(int i=0;i<go.transform.childCount;i++)
            {
                MeshRenderer mr = go.transform.GetChild(i).GetComponent<MeshRenderer>();
          
                if(mr!=null)
            {
               re.Add(go.transform.GetChild(i));
            }
               List<Transform> tmp = FindAllChild(go.transform.GetChild(i).gameObject);
               for(int j=0;j<tmp.Count;j++)
                {
                  re.Add(tmp[j]);
                }
            }
        }
        return re;
    }

    private Quaternion oldRotation=Quaternion.identity;
    private Vector3 oldScale=Vector3.zero;
    public void Screenshot()
    {
        StartCoroutine("MyScreenshot");

    }
    IEnumerator MyScreenshot()
    {
        DateTime now = DateTime.Now;
        string times = now.ToString();
        times = times.Trim();
        times = times.Replace("/","-");
        string fileName="ScreenShot.jpg";
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);  
        yield return new WaitForEndOfFrame();  
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);  
        texture.Apply();  
        byte[] bytes = texture.EncodeToJPG(60);
        Destroy(texture);
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        else
        {
            isFindPath = true;
        }

        string pathSave= path +"/"+fileName;
        CreatePictureFile(bytes, pathSave);
        UIManager._instance.TellAndroidEnterScene2(103);
    }

    IEnumerator DownFile(string str)
    {
        loadState = 1;
        testLoadTime = 0;
        if (!File.Exists(path + "/" + str + ".assetbundle"))
        {
            wwwZhongyaoAB = new WWW(pathURL + str);
            yield return wwwZhongyaoAB;
            if (wwwZhongyaoAB.isDone)
            {
                byte[] results = wwwZhongyaoAB.bytes;
                CreateAssetbundleFile(results, str);
                UIManager._instance.HideIntroduceText();
                LoadChineseMedicineByName(str);
            }
        }
        else
        {
            byte[] tfile = File.ReadAllBytes(path + "/" + str + ".assetbundle");
            if (tfile.Length < 3072)
            {
                File.Delete(path + "/" + str + ".assetbundle");
                wwwZhongyaoAB = new WWW(pathURL + str);
                yield return wwwZhongyaoAB;
                if (wwwZhongyaoAB.isDone)
                {
                    byte[] results = wwwZhongyaoAB.bytes;
                    CreateAssetbundleFile(results, str);
                    UIManager._instance.HideIntroduceText();
                    LoadChineseMedicineByName(str);
                }
            }
            else
            {
                if (UIManager._instance != null)
                {
                    UIManager._instance.HideIntroduceText();
                }
                LoadChineseMedicineByName(str);
                yield return null;
            }
        }
    }

    private void CreateAssetbundleFile(byte[] bytes, string str)
    {
        FileInfo fileInfo = new FileInfo(path + "/" + str + ".assetbundle");
        using (Stream sw = fileInfo.Create())
        {
            sw.Write(bytes, 0, bytes.Length);

            sw.Close();
            sw.Dispose();
        }

    }


    private void CreatePictureFile(byte[] bytes,string str)
    {
        Stream sw;
        FileInfo fileInfo = new FileInfo(str);
        sw = fileInfo.Create();
        sw.Write(bytes, 0, bytes.Length);

        sw.Close();
        sw.Dispose();

    }


    public void LoadChineseMedicineByName(string str)
    {
        StartCoroutine("LoadZhongyaoByIndex", str);
    }

    IEnumerator LoadZhongyaoByIndex(string str)
    {
        //写死了下载资源的路径为哪里
        using (WWW wwwTmp = WWW.LoadFromCacheOrDownload(pathURL + str, 0))
        {

            yield return wwwTmp;
            if (wwwTmp.error == null && wwwTmp.assetBundle != null && wwwTmp.progress >= 1.0f)
            {
                AssetBundle ab = wwwTmp.assetBundle;
                ////写死了加载资源的文件名
                zPrefab = ab.LoadAsset<GameObject>(str);
                if (zPrefab != null)
                {
                    Destroy(zGo);
                    zGo = Instantiate(zPrefab);
                    zGo.transform.position = new Vector3(100, 0, 0);
                    zGo.AddComponent<scaleAndRotate>();              
                    isAddZhongyaoFinished = true;

                    isCreated = true;
                    ChangeMaterial(zGo);
                }
                ab.Unload(false);
            }
            else
            {
                UI_Prompt.SetActive(true);
            }
        }
    }

  
    private void DisposeAllAsset()
    {
        clickButtonState = 0;
        if(zPrefab!=null)
        {
            zPrefab = null;   
        }
                
        Destroy(zGo);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    private void ChangeZhongyaoStatu()
    {
        try
        {
            zGo.transform.parent = zy.transform;
            zGo.transform.localPosition = Vector3.zero;
            zGo.transform.localEulerAngles = Vector3.zero;
            zGo.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
            oldRotation = zGo.transform.rotation;
            oldScale = zGo.transform.localScale;
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public void RestoreZhongyao()
    {
        if (zGo != null)
        {
            zGo.transform.rotation = oldRotation;
            zGo.transform.localScale = oldScale;
        }
    }


 
#region 历史版本相关的函数
    /// <summary>
    /// 从资源服务器上下载资源文件
    /// </summary>
    IEnumerator DownLoadResourcesAndCheckUpdate(string serverUrl, string fileName)
    {
        if (string.IsNullOrEmpty(serverUrl) || string.IsNullOrEmpty(fileName))
            yield break;

        //1下载资源服务器校验文件
        string fileURL = serverUrl + "ProjectVerifyFiles" + fileName + ".txt";
        WWW www = new WWW(fileURL);
        yield return www;
        if (www.error != null && !string.IsNullOrEmpty(www.error))
        {
            Debug.Log("发生网络错误，请检查网络！" + www.error);
            yield break;
        }
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        //2将服务器校验文件写入本地
        string tmpFilePath = path + "/ProjectVerifyFiles" + fileName + ".txt";
        File.WriteAllBytes(tmpFilePath, www.bytes);
        logString1= "名字为 ProjectVerifyFiles" + fileName + ".txt 的校验文件下载完成！";
        Debug.Log(logString1);
        //3解析资源服务器校验文件
        string strServerFileText = www.text;	//获取文本中的文本.

        string[] lines = strServerFileText.Split('\n');		//将获取的文本行分离到数组
        for (int i = 0; i < lines.Length; i++)
        {
            if (string.IsNullOrEmpty(lines[i]))
            {
                continue;
            }
            string[] fileAndMD5 = lines[i].Split('|');

            string strServerFileName = fileAndMD5[0].Trim();//服务器上文件名
            string strServerFileMD5 = fileAndMD5[1].Trim(); //服务器上文件MD5码

            //资源服务器文件路径对应的本地文件路径
            string strLocalFile = path + "/" + strServerFileName + ".assetbundle";
            if (!File.Exists(strLocalFile))
            {
                 Debug.Log(GetType() + "/DownLoadResourcesAndCheckUpdate()/"+"strLocalFile:" + strLocalFile + "不存在，需要从服务器下载");
                #region 从新建目录
                //新建空问文件夹
                string dir = Path.GetDirectoryName(strLocalFile);
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                yield return StartCoroutine(DownLoadFileByWWW(serverUrl+strServerFileName, strLocalFile));
                #endregion

                logString2 = "客户端没有名字为"+ strServerFileName+"的AB文件,资源下载完成";
                Debug.Log(logString2);
            }
            else
            {
                //对比MD5码
                string strLocalMD5 =  HotUpdateModel.Helps.GetMD5Values(strLocalFile);
                if (!strLocalMD5.Equals(strServerFileMD5))
                {
                             File.Delete(strLocalFile);
                    //删除后重新下载新的同名文件覆盖掉了旧文件
                    yield return StartCoroutine(DownLoadFileByWWW(serverUrl + strServerFileName, strLocalFile));

                    logString3 = "名字为"+ strServerFileName+ "的AB包的MD5码对比不一致，资源替换完毕";
                    Debug.Log(logString3);
                }
                else
                {
                    logString4 = "名字为"+ strServerFileName+ "的AB包的MD5码对比一致，不用更新";
                    Debug.Log(logString4);
                }
            }
        }
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 下载文件并写入本地
    /// </summary>
    IEnumerator DownLoadFileByWWW(string url, string localFilePath)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null && !string.IsNullOrEmpty(www.error))
        {

            Debug.Log(GetType()+ "/DownLoadFileByWWW()/"+" www下载失败，请检查！" + www.error);
            yield break;
        }
        File.WriteAllBytes(localFilePath, www.bytes);   //写入磁盘.
    }
    #endregion


    private void ShowOrHideObjLights()
    {
        lights[0].SetActive(true);
        lights[1].SetActive(true);
        lights1[0].SetActive(false);
        lights1[1].SetActive(false);
    }

    private void ShowOrHideObjLights1()
    {
        lights[0].SetActive(false);
        lights[1].SetActive(false);
        lights1[0].SetActive(true);
        lights1[1].SetActive(true);
    }

    private bool testIsCanShowUI = true;
    private string logString1 = "暂时没信息";
    private string logString2 = "暂时没信息";
    private string logString3 = "暂时没信息";
    private string logString4 = "暂时没信息";
}
