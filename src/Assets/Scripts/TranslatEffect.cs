/*
 * Drives an intro where five children slide in opposite directions and reverse each time child 0
 * has travelled 480 on local z. Each reversal counts in startGames. On the second one it starts
 * loading SuperAge without activating it. If the stored stage is 2 to 6, it fills the preview
 * object "g" with a stage sprite and floor prefab and holds the scene until timeCube has moved far
 * enough. The jump field carries this handoff: 1 means loading, 2 means a preview is shown, 3
 * means loading is done and timeCube is animating.
 */
using UnityEngine;
using System.Collections;

public class TranslatEffect : MonoBehaviour {
	
	private float speed;
	private Vector3 oldPosition;
	private bool action;
	public int startGames;
	public GameObject activate;
	public GameObject Loading;
	private AsyncOperation asyncOperation;
	private int jump;
	// Use this for initialization
	void Start () {
		speed = 6;
		startGames = 0;
		action = true;
		// Starting layout for the five children; Update translates them from these points.
		transform.GetChild(0).transform.localPosition = new Vector3(0,490f-499.7f,0+329.3f);
		transform.GetChild(1).transform.localPosition = new Vector3(368.6f,440f-446.5f,0+58.6f);
		transform.GetChild(2).transform.localPosition = new Vector3(130-500.5f,440f-446.5f,0+58f);
		transform.GetChild(3).transform.localPosition = new Vector3(72.9f-328.8f,7.8f,0-241.3f);
		transform.GetChild(4).transform.localPosition = new Vector3(239.6f,2.6f,0-251.7f);
		// Reference z for the 480-unit travel test; it is reset at each reversal.
		oldPosition.z = transform.GetChild(0).localPosition.z;
		// Speed starts at -6, so child 0's first Translate(Vector3.down*speed) moves it along
		// positive local y.
		speed *= -1;
	}
	
	// Update is called once per frame
	void Update () {
		if (action && jump!=3) {
			transform.GetChild(0).transform.Translate(Vector3.down*speed);
			transform.GetChild(1).transform.Translate(-speed,-speed,0);
			transform.GetChild(2).transform.Translate(speed,-speed,0);
			transform.GetChild(3).transform.Translate(speed,speed,0);
			transform.GetChild(4).transform.Translate(-speed,speed,0);
			if(Mathf.Abs(transform.GetChild(0).localPosition.z-oldPosition.z)>=480) {
				speed *= -1;
				oldPosition.z = transform.GetChild(0).localPosition.z;
				startGames++;
				if (startGames == 1) {
					// Deactivating this object stops its Update, so the count only goes on if
					// something re-enables it.
					transform.gameObject.SetActive(false);
				}
				if (startGames == 2) {
					jump = 1;
					ToolXML.UpdateXml("xuanguan",1);
					Loading.SetActive(true);
					StartCoroutine("FadeScene");
					// The preview object must exist; the code below reads its child 0 without a
					// null check.
					GameObject preview = GameObject.Find("g");
					int xuanguan = int.Parse(ToolXML.ReadXml("xuanguan"));
					int daguan = int.Parse(ToolXML.ReadXml("daguan"));
					if (xuanguan > 1 && xuanguan<7) {
						jump = 2;
						string[,] floorNames = new string[3,5]{{"lieban","piaoyi","piaoban","fanban1","jianban1"},
							{"fanban2","jianban2","tanban","youban","dianliu"},
							{"chuansong","yunduo","hide","duanmu","xianjing"}};
						preview.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("g" + daguan + "-" + xuanguan);
						// Row is daguan-1 and column is xuanguan-2. For example, daguan 2 and
						// xuanguan 6 give floorNames[1,4], "dianliu", which gets the -150 x offset
						// below.
						GameObject floor = Instantiate(Resources.Load(floorNames[daguan-1,xuanguan-2]))as GameObject;
						floor.transform.parent = preview.transform;
						floor.transform.localScale = Vector3.one;
						if (floorNames[daguan-1,xuanguan-2] == "dianliu")
							floor.transform.localPosition = new Vector3(-150,-150);
						else
							floor.transform.localPosition = new Vector3(0,-150);
						floor.AddComponent<FloorEff>();
					}
					else
						preview.SetActive(false);
				}

			}
		}
		// Runs only after FadeScene has finished loading with a preview shown. timeCube moves
		// (1,1,1) per frame, so going from local x 0 past 150 takes about 151 frames.
		if (jump == 3) {
			GameObject.Find("timeCube").transform.localPosition += Vector3.one;
			if(GameObject.Find("timeCube").transform.localPosition.x>150) {
				asyncOperation.allowSceneActivation = true;
			}
		}
	}
	void waitTime() {
	}
	public IEnumerator FadeScene()
	{
		asyncOperation = Application.LoadLevelAsync("SuperAge");
		asyncOperation.allowSceneActivation = false;
		print(asyncOperation.progress);
		// With activation held, progress stops at 0.9, so the loop ends there rather than on
		// isDone.
		while (!asyncOperation.isDone && asyncOperation.progress < 0.9f)
		{
			Debug.Log("Loading " + asyncOperation.progress);
			yield return null;
		}
		Debug.Log("loading Complete!");
		// With a preview shown, activation is left to the timeCube animation in Update; otherwise
		// the scene switches at once.
		if (jump == 2)
			jump = 3;
		else
			asyncOperation.allowSceneActivation = true;
	}
	/// <summary>
	/// 购买取消的回调函数。
	/// </summary>
	private void Cancel()
	{
		//失败返回到主界面
		Application.LoadLevel("index");
	}
	/// <summary>
	/// 购买成功的回调。
	/// </summary>
	private void Activate()
	{
		result("Success");
	}
	
	/// <summary>
	/// 计费结果
	/// </summary>
	/// <param name="msg">Message.</param>
	private void result(string msg){
		Debug.Log ("Message $ result # msg = " + msg);
		//计费成功，进入游戏，失败回到主界面
		if (msg.Equals("Success")) {
			ToolXML.UpdateFreeXml("fufei1",1);
			ToolXML.UpdateFreeXml("xuanguan",4);
			Application.LoadLevel("SuperAge");
			Debug.Log("billing number is success");
		}else
			Cancel();
	}
}
