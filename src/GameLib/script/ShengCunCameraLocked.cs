/*
 * Makes the camera follow its target upward only. height holds the highest y the target has
 * reached, and the camera moves only while the target is at or above it. The target's x wraps past
 * ±330 to the other side. A fall of more than 550 units below the camera shows jiesuan and stops
 * time.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Object Locked")]
public class ShengCunCameraLocked : MonoBehaviour {
	public Transform target;
	public float distance = 10.0f;
	public float height;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	private Vector3 vCamera;
	
	public Vector2 offext =new Vector2(0,0);
	private float curryTime=1f;
	//角色
	private float h;
	private float new2_x;
	//摄像机
	public GameObject jiesuan;
	private Camera camera;
	private float spaceCamera_role;
	private Vector3 v;
	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		height = target.transform.localPosition.y;
		camera = Camera.main;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (!target) {
			return ;
		}
		if (height<target.transform.localPosition.y) {
			height = target.transform.localPosition.y;
		}

		v=target.localPosition;
		if (v.x > 330) {
			// The wrap also sets z to -1.
			target.transform.localPosition = new Vector3(-330,target.transform.localPosition.y,-1);
		}else if (v.x < -330) {
			target.transform.localPosition = new Vector3(330,target.transform.localPosition.y,-1);
		}
		
		spaceCamera_role = target.position.y-camera.transform.position.y;
		
		if (target.localPosition.y >= height) {
			// Example: target y 350 and camera y 200 give a gap of 150, so the camera moves to
			// 250; a gap under 100 puts the camera at offext.y.
			if (spaceCamera_role<100) {
				v.y =offext.y;
			}else{
				v.y = target.position.y-100;
			}
			transform.position = new Vector3(0,v.y,-80);
			
		}
		if (spaceCamera_role<-550 && Time.timeScale!=0) {
			jiesuan.SetActive(true);
			Time.timeScale = 0;
		}


	}
		
}
