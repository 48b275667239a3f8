/*
 * Handles survival-mode buttons and pausing. again opens a confirm dialog, fou closes it, and shi
 * restarts the shengcun scene for 20 gold or shows the recharge panel. Escape freezes time and
 * shows the stop panel, and begin resumes. isPause and isFocus track pauses of the application so
 * the game comes back frozen after a pause.
 */
using UnityEngine;

public class ShengCunButtonEvent : MonoBehaviour {
	public GameObject tishi1;
	public GameObject stop;
	
	private bool isPause=false; 
	
	private bool isFocus=false;
	
	public GameObject black;
	void again(){
		tishi1.SetActive(true);
		black.SetActive(true);
		
		tishi1.AddComponent("WinStyle");
		
		// Resets the pause and focus flags.
		OnEnable();
	}
	
	void backIndex(){
		Application.LoadLevel("index");
	}
	void fou(){
		tishi1.SetActive(false);
		black.SetActive(false);
		Destroy(tishi1.GetComponent<WinStyle>());
	}
	void shi(){
		if (int.Parse(ToolXML.ReadXml("jinbi"))>=20) {
			ToolXML.UpdateXml("jinbi", -20);
			
			// Empties the object pool before the scene is reloaded.
			GameObjectPool.GetInstance().Clear();
			Application.LoadLevel("shengcun");
		}else{
			GameObject.Find("role").GetComponent<Control1>().chongzhi.SetActive(true);
			black.SetActive(true);
			GameObject.Find("role").GetComponent<Control1>().chongzhi.AddComponent("WinStyle");
		}
	}
	void begin(){
		Time.timeScale=1;
		stop.SetActive(false);
	}
	
	void LateUpdate(){
		// Checking timeScale keeps a held Escape from pausing again on every frame.
		if (Input.GetKey(KeyCode.Escape)&&Time.timeScale!=0) {
			Time.timeScale =0;
			stop.SetActive(true);
		}else{
			
		}
	}
	
	
	
	void OnEnable(){
		isPause=false;
		isFocus=false;
	}
	
	
	void OnApplicationPause(){
		Debug.Log("OnApplicationPause  "+isPause+"  "+isFocus);
		if (!isPause) {
			// Only the first pause reaches AppPause.
			AndroidTools.GetNetUntils.AppPause();
		}else{
			
		}
		isPause =true;
		
	}
	
	void OnApplicationFocus(){
		Debug.Log("OnApplicationFocus  "+isPause+"  "+isFocus);
		// A second focus event after the freeze clears both flags for the next pause cycle.
		if (isFocus) {
			isPause =false ;
			isFocus  =false;
		}
		if (isPause) {
			if(Time.timeScale!=0){
				Time.timeScale=0;
				stop.SetActive(true);
				AndroidTools.GetNetUntils.AppResume();
			}
			isFocus = true;
		}
	}
	
   
}
