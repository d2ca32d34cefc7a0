/*
 * Turns this object about its own y axis by the change in gyroscope yaw, but only while
 * scaleAndRotate reports touchState 0, so dragging and pinching suspend it. Frames counted in that
 * state drive a start-up window: for counter values below 5, both the baseline and the current
 * reading are resampled, so no rotation builds up while the sensor settles. From 5 on, the yaw
 * difference since the last applied reading is applied. The counter goes from 11 back to 5, so the
 * window only covers the first four untouched frames after Start.
 */
using UnityEngine;

/// <summary>
/// 陀螺仪的应用
/// </summary>
public class myGyro : MonoBehaviour
{
    private GameObject zy;
    private const float slerpFactor = 0.5f;
    Vector3 yawEuler = Vector3.zero;
    private Touch m_touch;
    int frame = 0;

    //记录欧拉角，
    Vector3 lastEuler = Vector3.zero;   //上一阵欧拉角
    Vector3 nowEuler = Vector3.zero;    //当前欧拉角
    Vector3 detalEuler = Vector3.zero;  //差值欧拉角

    Vector3 useEuler = Vector3.zero;
    GUIStyle st;    

    void Start()
    {
        zy = GameObject.Find("zhongyao");
        Input.gyro.enabled = true;
        Input.gyro.updateInterval = 0.05f;  //刷新率
        //获取定位点的旋转角度
        lastEuler = ConvertRotation(Input.gyro.attitude).eulerAngles;
        nowEuler = ConvertRotation(Input.gyro.attitude).eulerAngles;
        useEuler = transform.eulerAngles;   //将当前物体的角度给userEuler
        st = new GUIStyle();
        st.fontSize = 40;
    }
    
    void Update()
    {
        
        if (Input.gyro.enabled)
        {

            // Needs scaleAndRotate's Awake to have set _instance before this runs.
            if (scaleAndRotate._instance.touchState == 0)   //收触状态  0
            {
                frame += 1;
                if (frame > 10)
                {
                    frame = 5;
                }

                if (frame < 5)
                {
                    //获取定位点的旋转角度
                    lastEuler = ConvertRotation(Input.gyro.attitude).eulerAngles;
                    nowEuler = ConvertRotation(Input.gyro.attitude).eulerAngles;
                }
                else
                {
                    nowEuler = ConvertRotation(Input.gyro.attitude).eulerAngles;
                    // The Euler difference can wrap, e.g. 359 to 1 gives -358, which as a y
                    // rotation lands the same as +2 degrees.
                    detalEuler = nowEuler - lastEuler;


                    if (detalEuler != Vector3.zero)
                    {
                        yawEuler = new Vector3(0, detalEuler.y, 0);


                        //绕自身y轴转动指定角度
                        transform.Rotate(yawEuler, Space.Self);
                        // The baseline only advances when a rotation was applied, so an unchanged
                        // reading leaves it in place.
                        lastEuler = nowEuler;

                    }



                }
            }
            else { useEuler = transform.eulerAngles; }
        }
    }
    /// <summary>
    /// 转换坐标系
    /// </summary>
    /// <param name="q"></param>
    /// <returns></returns>
    private Quaternion ConvertRotation(Quaternion q)
    {
        // Negates x and y to turn the sensor's right-handed attitude into Unity's left-handed
        // space, then turns it 90 degrees about x.
        return Quaternion.Euler(90f, 0f, 0f) * new Quaternion(-q.x, -q.y, q.z, q.w);
    }

   
   
}
