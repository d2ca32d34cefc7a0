/*
 * Drives a set of three body models in Unity: it shows one model at a time, steps it through
 * animation poses automatically or on tap, spins it with one finger and pinch-scales it with two,
 * and raycasts taps onto a baked collider to find the touched body part by vertex color, reporting
 * that part to the native Android activity. Public methods take numeric text to set the mode
 * (bgState), pick a model, and show or hide acupoint objects and camera views. Update runs the
 * input handlers in a fixed order, so ScaleAndRotateModel changes touchState only after TouchModel
 * and ChooseModelPart have read it, which keeps the lift at the end of a drag from counting as a
 * tap. Coroutines are started by name and stopped from Update once they raise a flag.
 */
using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine;

public class ModelManager : MonoBehaviour
{
    /// <summary>
    /// Acupoint objects for models 0, 1 and 2; PartLight switches on the same index in all three,
    /// so the arrays run in parallel and need at least 24 entries.
    /// </summary>
    public GameObject[] acupoint0;
    public GameObject[] acupoint1;
    public GameObject[] acupoint2;
    /// <summary>
    /// Allocated once in Start, overwritten by each bake in UpdateModelCollider and then handed to
    /// the collider.
    /// </summary>
    Mesh newMesh;
    MeshCollider meshCollider;
    SkinnedMeshRenderer meshRender;
    int getFrame;
    public int modelPoseIndex;
    GameObject nowModel;
    public GameObject[] models;
    public int modelIndex;
    bool isCanChoosePart;
    bool isTouchBody;
    Touch touch;
    Touch touch1;
    float oldDis;
    float newDis;
    int nowAcupointIndex;
    int oldAcupointIndex;
    public GameObject cameraObj;
    public GameObject[] cameraPos;
    float moveTimer;
    float rotateTimer;
    float disToTarget;
    float angleToTarget;
    bool isCanEndCoroutine;
    bool isTouchModel;
    bool isFinished;
    float offset;
    float scaleFator;
    /// <summary>
    /// Input mode: 0 enables timed and tap pose changes, 1 enables body-part picking, and only 0 or
    /// 1 allow rotating and pinching.
    /// </summary>
    int bgState;
    //动画
    Animator anim;
    /// <summary>
    /// Direction of the pose walk: 0 counts animIndex up, 1 counts it down.
    /// </summary>
    int animState;
    /// <summary>
    /// 0 when no finger is dragging, 1 after a one-finger move, 2 during a two-finger pinch; taps
    /// are acted on only at 0.
    /// </summary>
    int touchState;
    float changeAnimTimer;
    float transitionTimer;
    public float value;
    bool isCanStopChangeAnim;
    bool isCanTestFunc;
    float testFuncTimer;
    float t1;
    float t2; 

    GUIStyle fontStyle;
    float testTimer;
    /// <summary>
    /// Uppercase six-digit RGB hex strings in the form ColorUtility.ToHtmlStringRGB returns;
    /// position i is the part index sent to the native side and follows the member order of
    /// IDCorresponds and the values of ColorCorresponds.
    /// </summary>
    string[] partColor = { string.Empty,"FAFE45", "D6A520", "911909", "C0001D", "8A65FC", "FD0017", "FB26FD","A9CC32",
        "FD8D3E","BA6C15","F4B224","83267E","FEABAD","F8007E","AFFFFF","B24410"};
    int[] acupointIndexsPose1 = new int[50];
    int[] acupointIndexsPose2 = new int[50];
    int[] acupointIndexsPose3 = new int[50];
    int[] acupointIndexsPose4 = new int[50];
    int partIndex = -1;

    /// <summary>
    /// One flag per partColor entry; ShowPart sets them, HidePart clears them, and a tapped color
    /// counts only while its flag is set.
    /// </summary>
    bool[] isCanTouchPart = new bool[17];
    Vector3 oldPos = Vector3.zero;
    Quaternion oldRotation = Quaternion.identity;
    float cameraMoveSpeed = 1.1f;
    float cameraRoteSpeed = 1.1f;
    float modelRotateSpeed = 0.5f;
    Vector3 localScale = Vector3.zero;
    Vector3 scale = Vector3.zero;
    int animIndex = 1;
    bool isAuto = true;
    bool isCanChangeAnim = true;

    /// <summary>
    /// Returns the scene to the home state: mode 0, all acupoints hidden, an upward pose walk from
    /// index 1, and automatic cycling restarted from zero. The animator is told the new pose only
    /// when animIndex was not already 1.
    /// </summary>
    public void InitData()
    {
        bgState = 0;
        HidePart();
        animState = 0;
        if (animIndex != 1)
        {
            animIndex = 1;
            anim = nowModel.GetComponent<Animator>();
            anim.SetInteger("poseIndex", animIndex);
        }
        isAuto = true;
        changeAnimTimer = 0;
        isCanChangeAnim = true;
    }
    
    /// <summary>
    /// Caches the collider and skinned renderer of the active model's child named body; a model
    /// without that child fails here.
    /// </summary>
    void Start()
    {
        nowModel = models[modelIndex];
        newMesh = new Mesh();
        meshCollider = nowModel.transform.Find("body").GetComponent<MeshCollider>();
        meshRender = nowModel.transform.Find("body").GetComponent<SkinnedMeshRenderer>();
        localScale = nowModel.transform.localScale;
        //测试
        fontStyle = new GUIStyle();
        fontStyle.normal.background = new Texture2D(240, 70);
        fontStyle.normal.textColor = new Color(1.0f, 0.0f, 0.0f);
        fontStyle.fontSize = 60;
    }

    /// <summary>
    /// The stop checks after the handlers end coroutines whose flags were set by ChangeCameraView,
    /// ChangeAnim or UpdateModelCollider.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            HidePart();
        }
        AotoChangeAnim();
        TouchModel();
        ChooseModelPart();
        ScaleAndRotateModel();
        if (isCanEndCoroutine)
        {
            StopCoroutine("ChangeCameraView");
            StopCoroutine("WaitToChangeCamera");
            isCanEndCoroutine = false;
        }
        if (isCanStopChangeAnim)
        {
            StopCoroutine("ChangeAnim");
            isCanStopChangeAnim = false;
        }

        if (isFinished)
        {
            StopCoroutine("UpdateModelCollider");
            isFinished = false;
        }
    }

    /// <summary>
    /// Either branch calls ChangeAnim1, so every model steps its pose through the same
    /// back-and-forth walk here.
    /// </summary>
    private void ChangeModelAnim()
    {
        if (modelIndex == 0)
        {
            ChangeAnim1();
        }
        else
        {
            ChangeAnim1();
        }
    }

    //处理首页切换动画
    private void AotoChangeAnim()
    {
        // The pose changes once when the timer passes 8 s, and the timer restarts at 10 s, so
        // after the first change at 8 s the next ones come at 18 s, 28 s and so on.
        // isCanChangeAnim keeps the 8-to-10 s window from firing every frame. Nothing runs while
        // isAuto is false; UpdateModelCollider clears it and InitData sets it.
        if (isAuto && bgState == 0)
        {
            changeAnimTimer += Time.deltaTime;
            if (changeAnimTimer >= 8)
            {
                if (isCanChangeAnim)
                {
                    ChangeModelAnim();
                    isCanChangeAnim = false;
                }
            }
            if (changeAnimTimer >= 10)
            {
                changeAnimTimer = 0;
                isCanChangeAnim = true;
            }
        }
    }
    //点击屏幕切换动   
    private void TouchModel()
    {
        if (Input.touchCount == 1 && bgState == 0)
        {
            touch = Input.touches[0];
            // Touches with x below 300 and y above 780 pixels are ignored; touch coordinates start
            // at the bottom left, so this is an upper-left region.
            if (touch.position.x < 300)
            {
                if (touch.position.y > 780)
                {
                    return;
                }
            }
            if (touch.phase == TouchPhase.Ended)
            {
                // A lift counts as a tap only if no drag or pinch came before it. Jumping the
                // timer to 8 with the flag cleared makes the automatic cycle treat this as its own
                // change, so the timer resets at 10 s and the next automatic change follows 8 s
                // later; taps between 8 and 10 s do nothing.
                if (touchState == 0)
                {
                    if (changeAnimTimer < 8)
                    {
                        ChangeModelAnim();
                        changeAnimTimer = 8;
                        isCanChangeAnim = false;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Waits 0.2 s so the animator has moved into the pose set by EnterIdleAnim, then bakes the
    /// skinned mesh into newMesh and makes that the collider shape, so raycasts hit the posed body.
    /// It also parks the pose walk at index 0, counting up, and turns off automatic cycling until
    /// InitData turns it back on.
    /// </summary>
    IEnumerator UpdateModelCollider()
    {
        yield return new WaitForSeconds(0.2f);
        isFinished = true;
        meshRender.BakeMesh(newMesh);
        meshCollider.sharedMesh = newMesh;
        animState = 0;
        animIndex = 0;
        isAuto = false;
        changeAnimTimer = 0;
        isCanChangeAnim = true;
    }
    //选择模组
    public void ChooseModel(string index)
    {
        // Non-numeric text throws here; the switch also clears every acupoint and every pickable
        // part.
        modelIndex = System.Int32.Parse(index);
        ChangeModel();
        HidePart();
    }

    /// <summary>
    /// Same switch as ChooseModel, but it keeps the acupoints and puts the new model into the idle
    /// pose, which rebakes its collider.
    /// </summary>
    public void ChooseModelTwoPage(string index)
    {
        modelIndex = System.Int32.Parse(index);
        ChangeModel();
        EnterIdleAnim();
    }

    /// <summary>
    /// Only models 0 to 2 are toggled: the chosen one is shown and the rest hidden, and its body
    /// collider and renderer are cached again. A modelIndex outside 0 to 2 hides all three before
    /// models[modelIndex] is read. The automatic pose timer restarts.
    /// </summary>
    void ChangeModel()
    {
        for (int i = 0; i < 3; i++)
        {
            if (i == modelIndex)
            {
                models[i].SetActive(true);
            }
            else
            {
                models[i].SetActive(false);
            }
        }
        nowModel = models[modelIndex];
        meshCollider = nowModel.transform.Find("body").GetComponent<MeshCollider>();
        meshRender = nowModel.transform.Find("body").GetComponent<SkinnedMeshRenderer>();
        getFrame = 0;
        changeAnimTimer = 0;
        isCanChangeAnim = true;
    }

    public void SetBgState(string value)
    {
        bgState = System.Int32.Parse(value);
    }

    //选择模组部位对应穴位
    void ChooseModelPart()
    {
        // Picking works only in mode 1 and only on a lift that did not end a drag.
        if (Input.touchCount == 1 && bgState == 1)
        {
            touch = Input.touches[0];
            if (touch.phase == TouchPhase.Ended)
            {
                if (touchState == 0)
                {
                    Ray ray = Camera.main.ScreenPointToRay(touch.position);
                    // This local hides the field of the same name. Only colliders tagged Player
                    // are considered.
                    bool isTouchModel = Physics.Raycast(ray, out RaycastHit hit);
                    if (isTouchModel && hit.collider.tag == "Player")
                    {
                        // The triangle index comes from the hit collider, but its vertex indices
                        // and colors are read from the MeshFilter mesh of the same object, so the
                        // two meshes must share triangle order. Each corner's vertex color becomes
                        // hex for comparison with partColor.
                        int indexTri = hit.triangleIndex;
                        MeshFilter meshFilter = hit.transform.GetComponent<MeshFilter>();
                        Mesh mesh = meshFilter.sharedMesh;
                        int index1 = mesh.triangles[(indexTri * 3) + 0];
                        int index2 = mesh.triangles[(indexTri * 3) + 1];
                        int index3 = mesh.triangles[(indexTri * 3) + 2];
                        string hexColor1 = ColorUtility.ToHtmlStringRGB(mesh.colors[index1]);
                        string hexColor2 = ColorUtility.ToHtmlStringRGB(mesh.colors[index2]);
                        string hexColor3 = ColorUtility.ToHtmlStringRGB(mesh.colors[index3]);
                        // Parts are tested in index order and each part is tried against all three
                        // corners, so the lowest enabled part found on any corner wins. Example:
                        // corners matching entries 6, 6 and 1, both enabled, give partIndex 1.
                        for (int i = 0; i < partColor.Length; i++)
                        {
                            if (hexColor1 == partColor[i] && isCanTouchPart[i])
                            {
                                partIndex = i;
                                isTouchBody = true;
                                break;
                            }
                            if (hexColor2 == partColor[i] && isCanTouchPart[i])
                            {
                                partIndex = i;
                                isTouchBody = true;
                                break;
                            }
                            if (hexColor3 == partColor[i] && isCanTouchPart[i])
                            {
                                partIndex = i;
                                isTouchBody = true;
                                break;
                            }
                        }
                    }
                }
            }
            // Sends the part only when this frame found a match, then clears the flag so each tap
            // is sent once.
            if (isTouchBody)
            {
                TellAndroidChoosPart(partIndex);
                isTouchBody = false;
            }
        }
    }

    //通知Android选中模组部位
    void TellAndroidChoosPart(int index)
    {
        // Reaches the current Android activity through UnityPlayer, calls its Java method
        // GetTouchPart with the part index, and then releases both JNI references. Works only in
        // an Android player.
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("GetTouchPart", index);
        jo.Dispose();
        up.Dispose();
    }

    /// <summary>
    /// Calls the natively linked GetTouchPart function, the way plugins compiled into an iOS build
    /// are reached.
    /// </summary>
    void TellIosChoosPart(int index)
    {
        GetTouchPart(index);
    }
    [DllImport("__Internal")]
    private static extern void GetTouchPart(int index);
    void SendTestMsg(int index)
    {
        // Calls GetTestMeg on the Android activity with the given number.
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("GetTestMeg", index);
    }
    //设置测试功能是否可开启
    public void SetTestFunctionEnable(string value)
    {
        // Text 1 turns the test flag on and any other number turns it off; non-numeric text
        // throws.
        int index = System.Int32.Parse(value);
        isCanTestFunc = index == 1;
    }

    //隐藏所有穴位
    public void HidePart()
    {
        // Works on all three models' arrays whatever model is active, and also disables picking
        // for every part.
        for (int i = 0; i < acupoint0.Length; i++)
        {
            acupoint0[i].SetActive(false);
        }
        for (int i = 0; i < acupoint1.Length; i++)
        {
            acupoint1[i].SetActive(false);
        }
        for (int i = 0; i < acupoint2.Length; i++)
        {
            acupoint2[i].SetActive(false);
        }
        System.Array.Clear(isCanTouchPart, 0, isCanTouchPart.Length);
    }
    //显示部位对应穴位
    public void ShowPart(string strs)
    {
        // Input is part indices joined by the letter a. Example: 4a12 lights part 4 with extra
        // slot 17 and part 12 with slot 21, and enables picking of parts 4 and 12. Each index must
        // be 0 to 16; an empty or non-numeric piece throws. Parts lit earlier stay lit, since
        // nothing is hidden first.
        string[] arrs = strs.Split('a');
        for (int i = 0; i < arrs.Length; i++)
        {
            int index = System.Int32.Parse(arrs[i]);
            PartLight(index);
            isCanTouchPart[index] = true;
        }
        EnterIdleAnim();
    }
    /// <summary>
    /// Sets poseIndex to 100, outside the 0 to 3 range the pose walk uses, and starts the bake by
    /// name so Update can stop it with StopCoroutine.
    /// </summary>
    public void EnterIdleAnim()
    {
        anim = nowModel.GetComponent<Animator>();
        anim.SetInteger("poseIndex", 100);
        StartCoroutine("UpdateModelCollider");
    }
    //亮出部位对应穴位，index对应0-16
    void PartLight(int index)
    {
        // Parts 4, 5, 10, 11, 12, 13 and 14 also light one extra object, at slots 17 to 23 in that
        // order. The part's own slot is lit in every case.
        if (index == 4)
        {
            acupoint0[17].SetActive(true);
            acupoint1[17].SetActive(true);
            acupoint2[17].SetActive(true);
        }
        else if (index == 5)
        {
            acupoint0[18].SetActive(true);
            acupoint1[18].SetActive(true);
            acupoint2[18].SetActive(true);
        }
        else if (index == 10)
        {
            acupoint0[19].SetActive(true);
            acupoint1[19].SetActive(true);
            acupoint2[19].SetActive(true);
        }
        else if (index == 11)
        {
            acupoint0[20].SetActive(true);
            acupoint1[20].SetActive(true);
            acupoint2[20].SetActive(true);
        }
        else if (index == 12)
        {
            acupoint0[21].SetActive(true);
            acupoint1[21].SetActive(true);
            acupoint2[21].SetActive(true);
        }
        else if (index == 13)
        {
            acupoint0[22].SetActive(true);
            acupoint1[22].SetActive(true);
            acupoint2[22].SetActive(true);
        }
        else if (index == 14)
        {
            acupoint0[23].SetActive(true);
            acupoint1[23].SetActive(true);
            acupoint2[23].SetActive(true);
        }
        acupoint0[index].SetActive(true);
        acupoint1[index].SetActive(true);
        acupoint2[index].SetActive(true);
    }
    //隐藏上个穴位
    public void HideAcupoint()
    {
        // Hides the last lit acupoint only in the array of the model active now.
        if (modelIndex == 0)
        {
            acupoint0[oldAcupointIndex].SetActive(false);
        }
        else if (modelIndex == 1)
        {
            acupoint1[oldAcupointIndex].SetActive(false);
        }
        else if (modelIndex == 2)
        {
            acupoint2[oldAcupointIndex].SetActive(false);
        }
    }

    //选择当前部位对应穴位亮起
    void AcupointLight(int index)
    {
        // Records the index so the next HideAcupoint turns this acupoint off.
        nowAcupointIndex = index;
        if (modelIndex == 0)
        {
            acupoint0[nowAcupointIndex].SetActive(true);
        }
        else if (modelIndex == 1)
        {
            acupoint1[nowAcupointIndex].SetActive(true);
        }
        else if (modelIndex == 2)
        {
            acupoint2[nowAcupointIndex].SetActive(true);
        }
        oldAcupointIndex = index;
    }

    //展示穴位
    public void ShowAcupoint(string str)
    {
        // With integer bounds Random.Range excludes the upper bound, so the camera goes to one of
        // cameraPos entries 1 to 4 and never 0; cameraPos needs at least five entries.
        int index = int.Parse(str);
        HideAcupoint();
        modelPoseIndex = Random.Range(1, 5);
        // Stopping both camera coroutines and zeroing the shared timers lets the new move start
        // from wherever the camera is now, even mid-flight.
        StopCoroutine("WaitToChangeCamera");
        StopCoroutine("ChangeCameraView");
        moveTimer = 0;
        rotateTimer = 0;
        StartCoroutine("WaitToChangeCamera");
        // Model 0 blends poses over two seconds through ChangeAnim; the other models jump straight
        // to the next pose.
        if (modelIndex == 0)
        {
            StartCoroutine("ChangeAnim");
        }
        else
        {
            ChangeAnim1();
        }
        AcupointLight(index);
    }

    IEnumerator WaitToChangeCamera()
    {
        yield return new WaitForSeconds(0.1f);
        StartCoroutine("ChangeCameraView");
    }
    //相机移动坐标切换,旋转在Inspector调整
    IEnumerator ChangeCameraView()
    {
        // Start and end are captured once. Lerp clamps its factor at 1, and timer times 1.1
        // reaches 1 after 1/1.1 s, so the move takes about 0.91 s.
        Vector3 startPos = cameraObj.transform.position;
        Vector3 endPos = cameraPos[modelPoseIndex].transform.position;
        Quaternion startRotation = cameraObj.transform.rotation;
        Quaternion endRotation = cameraPos[modelPoseIndex].transform.rotation;
        while (true)
        {
            cameraObj.transform.position = Vector3.Lerp(startPos, endPos, moveTimer * cameraMoveSpeed);
            cameraObj.transform.rotation = Quaternion.Lerp(startRotation, endRotation, rotateTimer * cameraRoteSpeed);
            moveTimer += Time.deltaTime;
            rotateTimer += Time.deltaTime;
            yield return null;
            disToTarget = Vector3.Distance(cameraObj.transform.position, endPos);
            angleToTarget = Quaternion.Angle(cameraObj.transform.rotation, endRotation);
            // The check runs after the frame yield, on the pose just applied; within 0.1 units and
            // 1 degree the loop ends and raises the flag Update uses to stop the camera
            // coroutines.
            if (disToTarget < 0.1f && angleToTarget < 1f)
            {
                isCanEndCoroutine = true;
                moveTimer = 0;
                rotateTimer = 0;
                break;
            }
        }
    }

    void ScaleAndRotateModel()
    {
        if (bgState != 0 && bgState != 1) { return; }
        if (Input.touchCount == 1)
        {
            touch = Input.touches[0];

            // A move marks the gesture as a drag until the finger lifts; stationary frames leave
            // touchState as it was.
            if (touch.phase == TouchPhase.Moved)
            {
                touchState = 1;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                touchState = 0;
            }
            // Horizontal finger travel spins the model about world up at 0.5 degrees per pixel,
            // negated: 20 pixels to the right turn it by -10 degrees.
            Vector2 a = touch.deltaPosition;
            nowModel.transform.Rotate(Vector3.up * a.x * -modelRotateSpeed, Space.World);
        }
        else if (Input.touchCount == 2)
        {
            touchState = 2;
            touch = Input.touches[0];
            touch1 = Input.touches[1];
            // The baseline distance and scale are captured when the second finger lands, so each
            // pinch scales relative to the size at its start.
            if (touch1.phase == TouchPhase.Began)
            {
                oldDis = Vector2.Distance(touch.position, touch1.position);
                localScale = nowModel.transform.localScale;
            }

            newDis = Vector2.Distance(touch.position, touch1.position);
            offset = newDis - oldDis;
            // Each pixel of extra spread adds 0.001 to every axis: from scale 1.0, fingers moving
            // 200 pixels further apart give 1.2. A result at or beyond 0.6 or 1.4 on any axis is
            // dropped, not clamped, leaving the last accepted scale.
            scaleFator = offset * 0.001f;
            scale = new Vector3(localScale.x + scaleFator, localScale.y + scaleFator, localScale.z + scaleFator);
            if (scale.x > 0.6f && scale.y > 0.6f && scale.z > 0.6f && scale.x < 1.4f && scale.y < 1.4f && scale.z < 1.4f)
            {
                nowModel.transform.localScale = scale;
            }

        }
        else if (Input.touchCount == 0)
        {
            touchState = 0;
        }
    }

    /// <summary>
    /// Walks animIndex back and forth between 0 and 3: from 1 it goes 2, 3, 2, 1, 0, 1 and so on,
    /// with animState flipping at each end. The index advances even while a finger is down, but the
    /// animator receives it only when touchState is 0.
    /// </summary>
    private void ChangeAnim1()
    {
        if (animState == 0)
        {
            animIndex++;
            if (animIndex >= 3)
            {
                animState = 1;
            }
        }
        else if (animState == 1)
        {
            animIndex--;
            if (animIndex <= 0)
            {
                animState = 0;
            }
        }
        anim = nowModel.GetComponent<Animator>();
        if (touchState == 0)
        {
            anim.SetInteger("poseIndex", animIndex);
        }
    }

    /// <summary>
    /// Takes the same step as ChangeAnim1, then over two seconds moves the animator float value
    /// from the previous pose number to the new one at half a unit per second. The six branches
    /// cover every state and index pair a step can produce: counting down from 3 gives state 1 and
    /// index 2, so value runs from 3 to 2. After two seconds it raises the flag Update uses to stop
    /// it.
    /// </summary>
    private IEnumerator ChangeAnim()
    {
            if (animState == 0)
            {
                animIndex++;
                if (animIndex >= 3)
                {
                    animState = 1;
                }
            }
            else if (animState == 1)
            {
                animIndex--;
                if (animIndex <= 0)
                {
                    animState = 0;
                }
            }
            transitionTimer = 0;
            anim = nowModel.GetComponent<Animator>();
            AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
            while (transitionTimer < 2)
            {
                transitionTimer += Time.deltaTime;
                if (animState == 0 && animIndex == 0)
                {
                    value = Mathf.Lerp(1, 0, transitionTimer * 0.5f);
                    anim.SetFloat("value", value);
                }
                else if (animState == 0 && animIndex == 1)
                {
                    value = Mathf.Lerp(0, 1, transitionTimer * 0.5f);
                    anim.SetFloat("value", value);
                }
                else if (animState == 0 && animIndex == 2)
                {
                    value = Mathf.Lerp(1, 2, transitionTimer * 0.5f);
                    anim.SetFloat("value", value);
                }
                else if (animState == 1 && animIndex == 3)
                {
                    value = Mathf.Lerp(2, 3, transitionTimer * 0.5f);
                    anim.SetFloat("value", value);
                }
                else if (animState == 1 && animIndex == 2)
                {
                    value = Mathf.Lerp(3, 2, transitionTimer * 0.5f);
                    anim.SetFloat("value", value);
                }
                else if (animState == 1 && animIndex == 1)
                {
                    value = Mathf.Lerp(2, 1, transitionTimer * 0.5f);
                    anim.SetFloat("value", value);
                }
                yield return null;
                if (transitionTimer >= 2)
                {
                    transitionTimer = 0;
                    isCanStopChangeAnim = true;
                    break;
                }
            }
    }

    //退出程序
    public void QuitUnity()
    {
        // Application.Quit has no effect when running in the editor.
        Application.Quit();
    }

    /// <summary>
    /// Cycles the model through 0, 1, 2 and back to 0.
    /// </summary>
    void TestChangeModel()
    {
        modelIndex++;
        if (modelIndex >= 3)
        {
            modelIndex = 0;
        }
        ChangeModel();
    }

}

/// <summary>
/// Body part names mapped to the same 24-bit RGB values listed in partColor, in the same order;
/// Empty has the value 0.
/// </summary>
public enum ColorCorresponds
{
    Empty,
    Head = 0xfafe45,
    Face = 0xd6a520,
    Neck = 0x911909,
    Hand = 0xc0001d,
    Foot = 0x8a65fc,
    Chest = 0xfd0017,
    Back = 0xfb26fd,
    Waist = 0xa9cc32,
    Abdominal = 0xfd8d3e,
    Shoulder = 0xba6c15,
    OnTheArm = 0xf4b224,
    UnderTheArm = 0x83267e,
    Thigh = 0xfeabad,
    Shank = 0xf8007e,
    Hips = 0xafffff,
    ReproductiveDepartment = 0xb24410
}

/// <summary>
/// Body part numbers 0 to 16 in the order of partColor and isCanTouchPart, so a member's value is
/// the part index sent to the native side.
/// </summary>
public enum IDCorresponds
{
    Empty,
    Head,
    Face,
    Neck,
    Hand,
    Foot,
    Chest,
    Back,
    Waist,
    Abdominal,
    Shoulder,
    OnTheArm,
    UnderTheArm,
    Thigh,
    Shank,
    Hips,
    ReproductiveDepartment
}
