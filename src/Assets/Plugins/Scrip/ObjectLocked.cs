/*
 * Moves this camera object in two modes, with Control.findJewel shared as the state. Starting at
 * 0, LateUpdate pans from the start position to the zuanshi object and sets 1, and WaitStay sets 2
 * two seconds later. LateUpdate then pans back, sets 3 and shows control.readys. From then on it
 * follows target within fixed limits and wraps target between leftFrame and rightFrame. Nothing
 * moves while control.startEffect is active.
 */
using UnityEngine;
using System.Collections;
[AddComponentMenu("Camera-Control/Object Locked")]

public class ObjectLocked : MonoBehaviour
{

    public Transform target;

    public float distance = 10.0f;
    public float height = 5.0f;
    public float leftFrame;
    public float rightFrame = 1280.0f;

    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    /// <summary>
    /// Only y is read, as the camera's base height.
    /// </summary>
    public Vector2 offext = new Vector2(0, -100);
    private Vector3 vCamera;
    private float h;
    private float new2_x;
    private Camera camera;
    private Vector3 ICamera;
    /// <summary>
    /// Lerp counter read twice per frame, so it rises by 2 each frame.
    /// </summary>
    private float curryTime = 1.0f;
    private Transform zuanshi;
    private Control control;
    private Vector3 v;
    void Start() {
        //当屏幕一直处于高亮允许状态
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        //得到主摄像机
        camera = Camera.main;
        //得到摄像机的初始位置
        ICamera.x = camera.transform.position.x;
        // Captured once; both pans lerp from or to this fixed point, not the current position.
        ICamera.y = camera.transform.position.y;
        ICamera.z = camera.transform.position.z;
        //将宝石的标签赋给宝石变量
        zuanshi = GameObject.FindWithTag("zuanshi").transform;
        control = target.GetComponent<Control>();
    }
    //开场动画等待的方法
    IEnumerator WaitMoment(float waitTime) {
        //开启特效动画
        control.new2.SetActive(true);
        //让特效的x为宝石的x-90，y、z不变；宝石的z设为-250
        GameObject new2 = control.new2;
        new2.transform.position = new Vector3(zuanshi.transform.position.x-90, new2.transform.position.y, new2.transform.position.z);
        zuanshi.localPosition = new Vector3(zuanshi.localPosition.x, zuanshi.localPosition.y, -250);
        yield return new WaitForSeconds(waitTime);
        //缓冲n秒之后继续运动
        control.new2.SetActive(false);
        zuanshi.localPosition = new Vector3(zuanshi.localPosition.x, zuanshi.localPosition.y, 0);
    }
    //停留两秒
    IEnumerator WaitStay(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        // Hands state 2 to LateUpdate, which starts the return pan.
        control.findJewel = 2;
    }
    void LateUpdate() {
        if (!control.startEffect.activeSelf)
        {
            //当findJewel为0时，将摄像机移向宝石
            if (control.findJewel.Equals(0))
            {
                //摄像机坐标x,y变化
                camera.transform.position = new Vector3(Mathf.Lerp(ICamera.x, zuanshi.position.x, curryTime++ * 0.01f), Mathf.Lerp(ICamera.y, zuanshi.position.y, curryTime++ * 0.01f), ICamera.z);
                //当位置相等的时候，等待两秒
                if (camera.transform.position.y.Equals(zuanshi.position.y))
                {
                    // curryTime is reset so the return pan also starts at t = 0.01.
                    control.findJewel = 1;
                    curryTime = 1.0f;
                    StartCoroutine("WaitStay", 2.0f);
                }
            }
            else
            {
                //当findJewel为1时摄像机停住两秒
                if (control.findJewel.Equals(1)) { return; }
                else
                {
                    //摄像机坐标变化
                    if (control.findJewel.Equals(2))
                    {
                        camera.transform.position = new Vector3(Mathf.Lerp(zuanshi.position.x, ICamera.x, curryTime++ * 0.01f), Mathf.Lerp(zuanshi.position.y, ICamera.y, curryTime++ * 0.01f), ICamera.z);
                        if (camera.transform.position.y.Equals(ICamera.y))
                        {
                            curryTime = 1.0f;
                            control.findJewel = 3;
                            // The return pan is the mirror of the first. Once y is back at the
                            // start, state 3 enables following.
                            control.readys.SetActive(true);
                        }
                    }
                    else
                    {
                        //确保这个目标是存在的
                        if (!target) { return; }
                        //当目标超出左右边界时，将目标移动到另一侧
                        v = target.localPosition;
                        // v was read before the wrap, so this frame the camera still uses the
                        // pre-wrap x. The wrapped target gets z = 1.
                        if (v.x > rightFrame)
                        {
                            target.transform.localPosition = new Vector3(leftFrame, target.transform.localPosition.y, 1);
                        }
                        else if (v.x < leftFrame)
                        {
                            target.transform.localPosition = new Vector3(rightFrame, target.transform.localPosition.y, 1);
                        }
                        //摄像机的x限制在350到950之间
                        if (v.x <= 350)
                        {
                            // Clamps the camera's copy only; target itself is not moved.
                            v.x = 350;
                        }
                        else if (v.x >= 950)
                        {
                            v.x = 950;
                        }
                        //目标的高度小于510时，摄像机不会运动，否则随目标的y进行运动
                        if (target.position.y < 510)
                        {
                            // Below 510 the camera height stays fixed at offext.y. Local x is
                            // mixed with world y here.
                            v.y = offext.y;
                        }
                        else
                        {
                            // Above 510 the camera rises one to one: with offext.y at −100 and
                            // target y at 700, v.y is 90. Next, distance is subtracted from z and
                            // the result is written to this object's own transform.
                            v.y = offext.y + target.position.y - 510;
                        }
                        //将偏移量与目标的位置进行相加得到摄像机的位置
                        v -= Vector3.forward * distance;
                        //将移动后的距离赋给摄像机的位置
                        transform.position = v;
                    }
                }
            }
        }
    }
}
