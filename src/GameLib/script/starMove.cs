using UnityEngine;

public class starMove : MonoBehaviour {
	private Vector3 oldStar;
	
	private Vector3 v = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		// Random unit direction. At 3 per step it is destroyed after about 67 steps, once 200 from
		// its start.
		v.x = Random.value*2-1;
		v.y = Random.value*2-1;
		if (v.y>0) {
			v.y = Mathf.Sqrt(1-v.x*v.x);
		}else{
			v.y = -Mathf.Sqrt(1-v.x*v.x);
		}
		oldStar = transform.position;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		transform.localPosition +=v*3;
		if (Vector3.Distance(transform.position,oldStar)>200) {
			Destroy(gameObject);
		}
	}
}
