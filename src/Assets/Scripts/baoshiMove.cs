/*
 * Flings a gem each physics step in a random direction, with components in [-1,1), a random spin
 * and an integer scale of 1 or 2. It slows and shrinks the gem, then hides it and restores its
 * scale and speed.
 */
using UnityEngine;
using System.Collections;

public class baoshiMove : MonoBehaviour {

	private Vector3 v = Vector3.zero;
	private float speed = 7;
	private Vector3 oldStar;
	private Vector3 v_Scale;
	private float rodate;
	private int t;
	// Use this for initialization
	void Start () {
		v.x = Random.value*2-1;
		v.y = Random.value*2-1;
		oldStar = transform.position;
		t =Random.Range(1, 3);
		transform.localScale = new Vector3(t,t,t);
		v_Scale = transform.localScale;
		rodate = Random.Range(1,10);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		transform.Rotate(new Vector3(0,0,rodate));
		transform.localPosition += v*speed;
		// Speed drops 3.5 per second, and scale loses half its start each second, so both reach
		// zero near two seconds.
		speed-=7*Time.deltaTime/2;
		transform.localScale -= v_Scale*Time.deltaTime/2;
		StartCoroutine(WaitAndPrint(2.0f));
	}
	IEnumerator WaitAndPrint(float waitTime){
		yield return new WaitForSeconds(waitTime);//延迟时间设置为2秒
		this.gameObject.SetActive(false);
		transform.localScale = new Vector3(t,t,t);
		speed = 7;
	}
}
