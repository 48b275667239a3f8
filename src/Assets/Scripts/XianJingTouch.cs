/*
 * Springs a trap when the role's Control.xian equals this object's name. After one second, child 1
 * appears at local (-50,10,1) and rises 200 units per second until y reaches 55. Three seconds
 * later it hides, and child 0 switches to the xianjing-3 sprite.
 */
using UnityEngine;
using System.Collections;

public class XianJingTouch : MonoBehaviour {
	private GameObject xianjing;
	private int cmd;
	private GameObject role;
	// Use this for initialization
	void Start () {
		role = GameObject.Find("role");
	}
	
	// Update is called once per frame
	void Update () {
		if (role.GetComponent<Control>().xian.Equals(transform.name)) {
			// Cancels a pending rise or hide, so a new trigger restarts the sequence.
			StopAllCoroutines();
			StartCoroutine("starXianJing",1);
			// Clearing xian makes the trigger fire once per assignment.
			role.GetComponent<Control>().xian = "0";
		}
		if (cmd == 1) {
			xianjing.transform.Translate(Vector3.up*Time.deltaTime*200);
			if(xianjing.transform.localPosition.y>=55) {
				cmd = 2;
				StartCoroutine("WaitXianJing",3.0f);
			}
		}
	}
	IEnumerator starXianJing(float waitTime){
		yield return new WaitForSeconds(waitTime);
		xianjing = transform.GetChild(1).gameObject;
		xianjing.SetActive(true);
		xianjing.transform.localPosition = new Vector3(-50,-110+120,1);
		cmd = 1;
	}
	IEnumerator WaitXianJing(float waitTime){
		yield return new WaitForSeconds(waitTime);
		xianjing.SetActive(false);
		xianjing.transform.parent.GetChild(0).GetComponent<tk2dSprite>().SetSprite("xianjing-3");
		cmd = 0;
	}
}
