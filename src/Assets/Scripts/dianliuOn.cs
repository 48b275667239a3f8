/*
 * Every interval seconds, a random integer from 4 to 7, it shows target, plays dianliuSound and
 * hides target after half that interval.
 */
using UnityEngine;
using System.Collections;

public class dianliuOn : MonoBehaviour {
	// Use this for initialization
	public GameObject target;
	private bool fashe;
	private float time;
	void Start () {
		time = Mathf.FloorToInt(Random.Range(4,8));
		InvokeRepeating("Fadian", time, time);
	}
	IEnumerator waitTimeFor(float waitTime){
		yield return new WaitForSeconds(waitTime);
		target.SetActive(false);
	}
	void Fadian(){
		target.SetActive(true);
		StartCoroutine("waitTimeFor", time/2);
		tk2dUIAudioManager.Instance.Play(Resources.Load("dianliuSound") as AudioClip);
	}
}
