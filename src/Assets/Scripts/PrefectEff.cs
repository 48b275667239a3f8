/*
 * Grows the object from zero scale by a step that rises by 0.01 each frame until x passes 2,
 * shrinks it back to exactly 1.5, then moves it upward each frame and destroys it once local y
 * exceeds -180.
 */
using UnityEngine;

public class PrefectEff : MonoBehaviour {
	int action = 0;
	public float rate = 0.01f;
	public float speed = 6;
	// Use this for initialization
	void Start () {
		transform.localScale = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		if (action == 0) {
			transform.localScale += Vector3.one * rate;
			rate += 0.01f;
			if(transform.localScale.x>2) {
				action = 2;
			}
		} else if (action == 1) {
			transform.Translate(Vector3.up*speed);
			if (transform.localPosition.y > -180) {
				Destroy(this.gameObject);
			}
		} else if (action == 2) {
			transform.localScale -= Vector3.one * rate;
			if(transform.localScale.x<1.5f) {
				transform.localScale = Vector3.one * 1.5f;
				action = 1;
			}
		}
	}
}
