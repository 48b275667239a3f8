/*
 * Moves a pooled star each frame by a fixed random offset, spins it 5 degrees and shrinks it. It
 * then hands it back to the "star" pool with its scale restored.
 */
using UnityEngine;

public class moveFreeRota : MonoBehaviour {
	
	public float chenx;
	public float jianx;
	public float cheny;
	public float jiany;
	private Vector3 v = Vector3.zero;
	private Vector3 oldStar;
	private float showTime;
	private Vector3 v_Scale;
	// Use this for initialization
	void Start () {
		showTime = 0.02f;
		v.x = (Random.value*chenx-jianx)*5;
		v.y = (Random.value*cheny-jiany)*5;
		oldStar = transform.position;
		v_Scale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale -= v_Scale*Time.deltaTime/2;
		// This counts frames, not seconds: going from 0.02 past 1.5 takes about 74 frames.
		showTime += 0.02f;
		transform.Rotate(Vector3.forward,5);
		transform.localPosition += v;
		if (showTime >= 1.5f) {
			GameObjectPool.GetInstance().Return("star",this.gameObject);
			showTime = 0.02f;
			transform.localScale = v_Scale;
		}
	}
}
