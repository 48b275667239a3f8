/*
 * Plays a pop-in effect. Start records the configured scale and collapses x and y to zero. Update
 * grows them by 0.1 per frame until x passes 130% of the recorded scale, then shrinks them and
 * snaps back to it.
 */
using UnityEngine;

public class WinStyle : MonoBehaviour {
	
	private Vector3 winSize;
	
	// 0 zooming 1 zoomout 2 success end
	private int cmd;
	private float speed = 0.1f;
	
	// Use this for initialization
	void Start () {
		this.winSize = this.transform.localScale;
		cmd = 0;
		this.transform.localScale = new Vector3(0,0,1);
	}
	
	// Update is called once per frame
	void Update () {
		switch(cmd)
		{
		    case 0:
				this.transform.localScale += new Vector3(1,1,0) * speed;
			    if(this.transform.localScale.x - winSize.x  > winSize.x *0.3f)
			    {
				    cmd = 1;
			    }
			   	break;
		
		 	case 1:
				this.transform.localScale -= new Vector3(1,1,0) * speed;
			
				if(this.transform.localScale.x - winSize.x < 0)
				{
					this.transform.localScale =	winSize;
					// cmd 2 has no case in the switch, so Update does nothing after this.
					cmd = 2;
				}
				break;
		}
	
	}
}
