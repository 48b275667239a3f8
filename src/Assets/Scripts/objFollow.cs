/*
 * Moves this object by moveSpeed times the role's local movement, only while the role's y is above
 * zero. With 0.5, a role step of 10 moves it 5.
 */
using UnityEngine;

public class objFollow : MonoBehaviour {
	
	// Use this for initialization
	//物体跟随角色的移动而移动
	private GameObject player;
	public float moveSpeed = 0.5f;
	private Vector3 dir = new Vector3 (0, 0, 0);
	private Vector3 OldlocalPosition;
	void Start () {
		player =GameObject.Find("role");
		OldlocalPosition = player.transform.localPosition;
	}
	// Update is called once per frame
	void Update () {
		if(player.transform.localPosition.y>0) {
			dir = player.transform.localPosition - OldlocalPosition;
			Vector3 motion = dir * moveSpeed;
			// Updated only in qualifying frames, so movement made while y was at or below zero is
			// applied all at once later.
			OldlocalPosition = player.transform.localPosition;
			transform.localPosition = transform.localPosition + motion;
		}
	}
}
