/*
 * Reads touches each frame. One finger in the lower half of the screen turns the object in world
 * space by the drag delta. Two fingers pinch-scale it from the scale held when the second finger
 * came down. touchState records the mode: 1 while dragging, 2 while pinching, 0 on release or when
 * no finger is down. myGyro reads touchState to pause gyro rotation.
 */
using UnityEngine;


public class scaleAndRotate : MonoBehaviour
{
    public static scaleAndRotate _instance;
    private Touch touch;
    private Touch touch1;
    private float oldDis, newDis;
    float modelRotateSpeed = 0.5f;
    public int touchState;

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        ScaleAndRotateModel();
    }
    private void ScaleAndRotateModel()
    {
        //从这里开始是全局可以随意触摸旋转
        //单点触摸     用于控制物体的旋转
        if (Input.touchCount == 1)
        {
            touch = Input.touches[0];
            // Screen y starts at the bottom, so this accepts only the lower half; touches above it
            // change nothing, not even touchState.
            if (touch.position.y <= Screen.height * 0.5f)
            {
                //旋转时尽量不要缩放,避免出现因不同步而导致的BUG
               if (touch.phase == TouchPhase.Moved)
                {
                    // Began and Stationary phases leave touchState as it was.
                    touchState = 1;
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    touchState = 0;
                }

                Vector2 deltaPos = touch.deltaPosition;
                // A 10-pixel drag up turns the object 5 degrees about world x. A 10-pixel drag
                // right turns it -5 degrees about world up.
                transform.Rotate(Vector3.right * deltaPos.y * modelRotateSpeed, Space.World);
                transform.Rotate(Vector3.up * deltaPos.x * -modelRotateSpeed, Space.World);





            }
            
           
            
        }
        //此接触方式用于  缩放 物体的  缩大小    是 当前有 两个手指在屏幕上 的时候
        else if (Input.touchCount == 2)
        {
            touchState = 2;
            touch = Input.touches[0];
            touch1 = Input.touches[1];
            //只能对游戏物体做缩放.轴心依然是物体的轴心不变
            //判断第二根手指的相位变化,当它发生Began时
            if (touch1.phase == TouchPhase.Began)
            {
                //获取开始时手指的距离
                oldDis = Vector2.Distance(touch.position, touch1.position);
                // Both the distance and the scale baseline are captured only here.
                localScale = transform.localScale;
            }
            newDis = Vector2.Distance(touch.position, touch1.position);
            offset = newDis - oldDis;
            scaleFator = offset * 0.001f;

            // Spreading the fingers 200 pixels adds 0.2 to each axis, e.g. 2.5 becomes 2.7.
            scale = new Vector3(localScale.x + scaleFator, localScale.y + scaleFator, localScale.z + scaleFator);
            // A scale is applied only when every axis is strictly between 2 and 3.3. Otherwise the
            // last accepted scale stays.
            if ( scale.x>2f && scale.y>2f&& scale.z>2f && scale.x < 3.3f && scale.y < 3.3f && scale.z < 3.3f )
            {
                transform.localScale = scale;

            }
        }
        else if (Input.touchCount == 0)
        {
            touchState = 0;    //改变触摸状态
            
        }
       

    }
    private Vector3 localScale = Vector3.zero;
    private Vector3 scale = Vector3.zero;
    private float offset = 0;
    private float scaleFator = 0;


}
