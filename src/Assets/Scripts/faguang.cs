/*
 * Swaps two glows each second; temp starts at 1, so faguang2 shows first.
 */
using UnityEngine;

public class faguang : MonoBehaviour {
	public GameObject faguang1;
	public GameObject faguang2;
	private float temp = 1;
	void Start(){

	}
	void Update(){
		temp += 1*Time.deltaTime;
		int t=Mathf.FloorToInt(temp);
		if (t % 2 != 0) {
			faguang1.SetActive(false);
			faguang2.SetActive(true);
		}
		else {
			faguang2.SetActive(false);
			faguang1.SetActive(true);
		}
	}
}
