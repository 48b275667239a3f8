using UnityEngine;

public class hudunEffect : MonoBehaviour {
	public float rodSpeed;
	public float zoomSpeed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.forward*rodSpeed*Time.deltaTime);
		transform.localScale -= new Vector3(Time.deltaTime*zoomSpeed,Time.deltaTime*zoomSpeed,0);
		// The only bound is |x| >= 2, so scale passes through zero to -2, mirrored, before growing
		// back.
		if(Mathf.Abs(transform.localScale.x)>=2)
			zoomSpeed *= -1;
	}
}
