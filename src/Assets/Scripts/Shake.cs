using UnityEngine;

public class Shake : MonoBehaviour {
	
	public float dirSpeed = 0;
	private float rota;
	// Use this for initialization
	void Start () {
		rota = transform.rotation.z;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.forward*dirSpeed,5);
		// rotation.z is the quaternion component, not degrees, so 0.5 is a quaternion difference.
		if(Mathf.Abs(transform.rotation.z-rota)>0.5) {
			dirSpeed *= -1;
			rota = transform.rotation.z;
		}
	}
}
