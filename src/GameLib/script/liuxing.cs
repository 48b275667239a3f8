/*
 * Moves a pooled falling star down and sideways at 200 units per second, and returns it to the
 * "liuxing" pool once it is more than 2048 units from role.
 */
using UnityEngine;

public class liuxing : MonoBehaviour {
	private Vector3 oldStar;
	
	private Vector3 v = Vector3.zero;
	private GameObject role;
	// Use this for initialization
	void Start () {
		v.x = Random.value;
		v.y = -Mathf.Sqrt(1-v.x*v.x);
		oldStar = transform.position;
		
		role = GameObject.Find("role");
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		transform.localPosition +=v*200*Time.deltaTime;
		if (Vector3.Distance(transform.position,role.transform.position)>2048) {
			GameObjectPool.GetInstance().Return("liuxing", gameObject);
		}
	}
}
