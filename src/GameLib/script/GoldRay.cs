/*
 * Shows a sparkle that starts at a random point on a circle of radius scope, spins 2 degrees per
 * frame and pulses in scale between 0 and 2. Start also sets Time.timeScale back to 1.
 */
using UnityEngine;

public class GoldRay : MonoBehaviour {
	private Vector3 v;
	public float dir = 1;
	
	public float scope = 20;
	private bool start;
	private int temp;
	// Use this for initialization
	void Start () {
		Time.timeScale =1;
		v = new Vector3(0,0,-0.01f);
		transform.localScale = new Vector3(0,0,0);
		v.x = Random.value*2-1;
		
		v.y = Random.value*2-1;
		if (v.y>0) {
			v.y = Mathf.Sqrt(1-v.x*v.x);
		}else{
			v.y = -Mathf.Sqrt(1-v.x*v.x);
		}
		transform.localPosition = v*scope;
	}
	
	// Update is called once per frame
	void Update () {
		if (!start) {
			transform.RotateAround(transform.position,Vector3.forward,2);
			transform.localScale +=new Vector3(0.02f,0.02f,0)*dir;
			// The direction flips at x ≤ 0 or x ≥ 2, about every 100 frames; every second flip
			// happens at size zero, and the sparkle moves then.
			if (Mathf.Abs(1-transform.localScale.x)>=1) {
				temp++;
				dir *=-1;
				if (temp%2==0) {
					v.x = Random.value*2-1;
					
					v.y = Random.value*2-1;
					if (v.y>0) {
						v.y = Mathf.Sqrt(1-v.x*v.x);
					}else{
						v.y = -Mathf.Sqrt(1-v.x*v.x);
					}
					transform.localPosition = v*scope;
				}
			}
		}
	}
}
