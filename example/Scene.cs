// The host's part: what the Unity scene file would hold (objects, components, inspector fields),
// then its load and its first second of frames.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    public static void Start(string url, string dataPath)
    {
        // Reset comes first, so the object list and Host.Lines start empty and the next permission
        // request is granted unless a command says deny.
        Host.Reset();
        Application.persistentDataPath = dataPath;

        GameObject managerObj = Make("AssetBundleManager");
        AssetBundleManager manager = managerObj.AddComponent<AssetBundleManager>();
        managerObj.AddComponent<AppStatusBar>();
        // The base URL for the asset bundles: Program's first argument or its local default.
        manager.pathURL = url;

        GameObject uiObj = Make("UIManager");
        UIManager ui = uiObj.AddComponent<UIManager>();
        ui.showTextObj = Make("showTextObj", uiObj.transform);
        Text text = ui.showTextObj.AddComponent<Text>();
        text.text = "New Text";
        text.fontSize = 40;
        text.width = 900;
        GameObject bar = Make("Scrollbar", uiObj.transform);
        ui.scrbar = bar.AddComponent<Scrollbar>();
        ui.scrbarImage = bar.AddComponent<Image>();
        ui.HandleImage = Make("Handle", bar.transform).AddComponent<Image>();
        ui.TextImage = Make("TextImage", uiObj.transform).AddComponent<Image>();
        ui.buttons = new[] { Button("Button1", uiObj.transform), Button("Button2", uiObj.transform) };

        // UI_Prompt, MainCamera and LightEffectObj start inactive, so Host.Load wakes none of
        // their components; Camera is the camera that is active at start.
        manager.UI_Prompt = Make("UI_Prompt", null, false);
        manager.MainCamera = Make("MainCamera", null, false);
        manager.MainCamera.tag = "MainCamera";
        manager.MainCamera.AddComponent<Camera>();
        manager.Camera = Make("Camera");
        manager.Camera.AddComponent<Camera>();
        manager.LightEffectObj = Make("LightEffectObj", null, false);
        manager.scene1Obj = Make("scene1Obj");
        manager.scrollRect1 = ScrollList("scrollRect1", manager.scene1Obj.transform);
        manager.scrollRect2 = ScrollList("scrollRect2", manager.scene1Obj.transform);
        manager.scene2Obj = Make("scene2Obj");

        GameObject zhongyao = Make("zhongyao", null, true, new Vector3(0, 0, 5));
        zhongyao.AddComponent<myGyro>();
        // Only there so that myGyro finds a touch state before a plant brings its own.
        zhongyao.AddComponent<scaleAndRotate>().enabled = false;
        GameObject webCam = Make("WebCamTextureAR");
        webCam.AddComponent<WebCamTextureAR>().rawImage = webCam.AddComponent<RawImage>();
        Make("ARCamera");

        GameObject introduce = Make("introduce", null, true, new Vector3(0, 3, 10));
        introduce.AddComponent<introduceButton>();
        GameObject button = Make("button", introduce.transform);
        Make("Text", button.transform, false).AddComponent<Text>().text = "introduction";
        // The background's collider is one white quad, 2 wide, running from y -1 to 1 and centred
        // on its object.
        Make("buttonBG", introduce.transform).AddComponent<MeshCollider>().sharedMesh = Quads((-1, 1, "FFFFFF"));
        Make("halo", null, true, new Vector3(0, 0, 8)).AddComponent<rotateSelf>();

        GameObject modelObj = Make("ModelManager");
        ModelManager models = modelObj.AddComponent<ModelManager>();
        // Two parts of ModelManager's partColor: the chest, and the head above it.
        Mesh body = Quads((-1, 1, "FD0017"), (1, 2.5f, "FAFE45"));
        models.models = new GameObject[3];
        GameObject[][] acupoints = new GameObject[3][];
        for (int i = 0; i < 3; i++)
        {
            // The three models share one body mesh; only model0 starts active, and each sits 3
            // below and 10 ahead of ModelManager.
            GameObject model = Make("model" + i, modelObj.transform, i == 0, new Vector3(0, -3, 10));
            model.AddComponent<Animator>();
            GameObject b = Make("body", model.transform);
            b.tag = "Player";
            b.AddComponent<MeshFilter>().sharedMesh = body;
            b.AddComponent<MeshCollider>().sharedMesh = body;
            b.AddComponent<SkinnedMeshRenderer>().sharedMesh = body;
            models.models[i] = model;
            // Each model gets 24 inactive acupoint children, named acupointI_J, which ModelManager
            // receives as three separate arrays.
            acupoints[i] = new GameObject[24];
            for (int j = 0; j < 24; j++)
            {
                acupoints[i][j] = Make("acupoint" + i + "_" + j, model.transform, false);
            }
        }
        models.acupoint0 = acupoints[0];
        models.acupoint1 = acupoints[1];
        models.acupoint2 = acupoints[2];
        models.cameraPos = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Even indices step left and odd ones right, farther each time: i = 0 to 4 gives x =
            // 0, 0.5, -1, 1.5, -2 at z = i, and each is turned 5 * i degrees about y.
            models.cameraPos[i] = Make("cameraPos" + i, modelObj.transform, true, new Vector3(i % 2 == 0 ? -0.5f * i : 0.5f * i, 0, i));
            models.cameraPos[i].transform.eulerAngles = new Vector3(0, 5 * i, 0);
        }
        // This is the same object as AssetBundleManager's MainCamera, so both scripts work on one
        // camera.
        models.cameraObj = manager.MainCamera;

        // Awake and OnEnable run only here, after every field above is set; the wait then runs 30
        // frames at 1/30 s, and Start and the first Updates happen within them.
        Host.Load();
        Commands.Run("wait 1");
    }

    /// <summary>
    /// Makes a named object under parent, or at the root for null, at the given local position; it
    /// is active unless active is false.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true, Vector3 localPosition = default(Vector3))
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = localPosition;
        go.SetActive(active);
        return go;
    }

    static ClickchangeImage Button(string name, Transform parent)
    {
        GameObject go = Make(name, parent);
        ClickchangeImage button = go.AddComponent<ClickchangeImage>();
        button.image = go.AddComponent<Image>();
        button.image1 = new Sprite { name = name + "_normal" };
        button.image2 = new Sprite { name = name + "_pressed" };
        // Each button starts on its normal sprite; the two sprites differ only by the _normal and
        // _pressed endings of their names.
        button.image.sprite = button.image1;
        return button;
    }

    static myScrollRect ScrollList(string name, Transform parent)
    {
        GameObject go = Make(name, parent);
        myScrollRect list = go.AddComponent<myScrollRect>();
        // Scrolled part way, as a user leaves it.
        list.content = Make("content", go.transform, true, new Vector3(0, 300, 0)).transform;
        return list;
    }

    // Quads facing the camera, 2 wide, a part each: from bottom to top, its corners of one colour.
    static Mesh Quads(params (float bottom, float top, string color)[] parts)
    {
        List<Vector3> vertices = new List<Vector3>();
        List<int> triangles = new List<int>();
        List<Color> colors = new List<Color>();
        foreach ((float bottom, float top, string color) in parts)
        {
            // n is the index of this part's first vertex, so its two triangles (n, n+1, n+2) and
            // (n, n+2, n+3) use only its own corners. With two parts, the second gets vertices 4
            // to 7 and triangles 4, 5, 6 and 4, 6, 7.
            int n = vertices.Count;
            vertices.AddRange(new[] { new Vector3(-1, bottom, 0), new Vector3(1, bottom, 0), new Vector3(1, top, 0), new Vector3(-1, top, 0) });
            triangles.AddRange(new[] { n, n + 1, n + 2, n, n + 2, n + 3 });
            // All four corners get one colour, taken from the hex code's pairs at 0, 2 and 4 for
            // red, green and blue; alpha stays 1.
            Color c = new Color(Hex(color, 0), Hex(color, 2), Hex(color, 4));
            colors.AddRange(new[] { c, c, c, c });
        }
        return new Mesh { vertices = vertices.ToArray(), triangles = triangles.ToArray(), colors = colors.ToArray() };
    }

    /// <summary>
    /// Reads two hex digits from position at and scales them to 0..1: FF is 255 and gives 1, while
    /// 00 gives 0.
    /// </summary>
    static float Hex(string color, int at) { return System.Convert.ToInt32(color.Substring(at, 2), 16) / 255f; }
}
