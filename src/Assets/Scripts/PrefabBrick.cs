/*
 * Builds one game level from an XML layout, then animates its moving and rotating platforms. Start
 * reads the selected world and level, sets the background and ground sprites, and calls showXml.
 * showXml finds the matching level element, splits each section's x and y text into coordinate
 * arrays, and instantiates platforms, enemies, items, gems and arrows at those points. Moving and
 * rotating platforms are kept in ArrayLists, which FixedUpdate walks every physics step.
 * startRotate, repeated from Start only if a rotating list is non-empty, begins each quarter or
 * half turn.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml;
using System.Collections.Generic;

public class PrefabBrick : MonoBehaviour
{
	public GameObject brick;
	private GameObject wall;
	private GameObject tiaobans,tiaoban;
	private int RandomNub;
	public GameObject target;
	/// <summary>
	/// Separators for the coordinate text in the XML. Because '.' is one of them, a value such as
	/// "12.5" splits into "12" and "5", so coordinates must be whole numbers. Split keeps empty
	/// entries, so two separators in a row give an empty string that float.Parse rejects.
	/// </summary>
	private char[] delimiterChars ={' ',',','.',':','\t','\0'};
	private char[] delimiter ={ '{', '}' };
	/// <summary>
	/// Arrays created as new string[1] hold a single null until showXml replaces them, so a later
	/// check of [0] != null means "this section was present". The Y arrays and daojuX start as
	/// null. Each Y array must have at least as many entries as its matching X array, because the
	/// spawn loops index both with the same i.
	/// </summary>
	private string[] xArray=new string[1],yArray,
					 xiaobanX = new string[1],xiaobanY,xianjingY,daojuX,daojuY,
					 xingxingY,guaiwuY,guaiwu2Y,duanmuY,hideY,yunyouY,yunzuoY,
					 chuansongY,dianbanY,tanbanY,youbanY,
					 jianpingY,jianshuY,piaozuoY,piaoyouY,fanpingY,fanshuY,piaoshangY,piaoxiaY,
					 liebanY,jinbix,jinbiy,huojuy;
	/// <summary>
	/// Each of these also starts as a one-element array holding null, so showXml can test index 0
	/// to skip sections the level does not define.
	/// </summary>
	private string[] liebanX=new string[1],piaozuoX=new string[1],piaoyouX=new string[1],
					 piaoshangX=new string[1],piaoxiaX=new string[1],fanpingX=new string[1],fanshuX=new string[1],
					 jianpingX=new string[1],jianshuX=new string[1],tanbanX=new string[1],youbanX=new string[1],
					 dianbanX=new string[1],chuansongX=new string[1],yunzuoX=new string[1],yunyouX=new string[1],
					 hideX=new string[1],duanmuX=new string[1],xianjingX=new string[1],xingxingX=new string[1],
					 guaiwuX=new string[1],guaiwu2X=new string[1],huojux=new string[1];
	/// <summary>
	/// Speeds in world units per second for the horizontal (moveSpeed) and vertical (upspeed)
	/// floating platforms. zuanshiX and zuanshiY come from the level XML.
	/// </summary>
	private float moveSpeed=200,upspeed=100,zuanshiX,zuanshiY;
	/// <summary>
	/// True means idle. startRotate sets rotateOver to false to begin a flip turn and rotateOver_JB
	/// to false to begin a half turn. FixedUpdate sets each back to true when its turn completes.
	/// </summary>
	private bool rotateOver=true,rotateOver_JB=true;
	private GameObject zuanshi;
	private string xuanguan,guanka;
	/// <summary>
	/// moveyou is one direction flag for every horizontal floater, and upover is one for every
	/// vertical floater. All platforms in a group therefore turn around together.
	/// </summary>
	private bool moveyou=false,upover=false;
	/// <summary>
	/// Counts finished flip turns. FixedUpdate uses its parity to set pingheng, so after an odd
	/// number of quarter turns the flat flip platforms are marked as not level.
	/// </summary>
	private int fanTurns=0;
	public bool jianheng;
	private GameObject beijing;
	public GameObject new4,new5;
	ArrayList piaozuo = new ArrayList();
	ArrayList piaoyou = new ArrayList();
	ArrayList piaoshang = new ArrayList();
	ArrayList piaoxia = new ArrayList();
	ArrayList fanping = new ArrayList();
	ArrayList fanshu = new ArrayList();
	ArrayList jianping = new ArrayList();
	ArrayList jianshu = new ArrayList();
	ArrayList youling = new ArrayList();
	ArrayList youState = new ArrayList();
	/// <summary>
	/// Holds the inactive arrow objects that huojuPref attaches to platforms. It is public so other
	/// components can reach and activate them.
	/// </summary>
	public ArrayList huojuArray=new ArrayList();
	private Transform role;
	private GameObject huojus;
	/// <summary>
	/// State of the half-turn animation. jianPrevious and jianNext bound the current turn (0 to
	/// 180, then 180 to 360). jianIndex counts FixedUpdate steps and drives the lerp factor.
	/// </summary>
	private float jianNext =180.0f,jianCurrent,jianPrevious;
	private int jianIndex;
	/// <summary>
	/// The same scheme in 90-degree steps for the flip platforms: 0→90, 90→180, 180→270, 270→360,
	/// then back to 0.
	/// </summary>
	private float fanNext =90.0f,fanCurrent,fanPrevious;
	private int fanIndex;
	private GameObject kulou,piaobans,xiaobans,piaoyis,jianbans,tanbans,youbans,dianbans,chuansongs,yunduos,hides,xianjings,
					   baoshi_Init,guaiwu_Init;
	private GameObject[] baoshis;
	private string daguan;
	private float[,] daojuPro = { { 0.4f, 0.7f, 0.8f, 0.9f }, { 0.4f, 0.6f, 0.75f, 0.85f }, { 0.3f, 0.5f, 0.65f, 0.8f }, { 0.25f, 0.45f, 0.6f, 0.8f }, { 0.2f, 0.4f, 0.65f, 0.85f }, { 0.2f, 0.4f, 0.65f, 0.9f } };
	private GameObject dan_Init;
	/// <summary>
	/// True while the flat flip platforms sit at 0 or 180 degrees. It is set here and read by other
	/// code through the public field.
	/// </summary>
	public bool pingheng=true;
	private int fanCount=0;

	void Start ()
	{		
		// Clears the shared object pool so objects from a previous level are not reused in this
		// one.
		GameObjectPool.GetInstance().Clear();
		daguan = ToolXML.ReadXml ("daguan");
		role = GameObject.Find ("role").transform;
		target = GameObject.Find ("bg");

		// Worlds 1 to 3 each get their own background prefab, placed under "bg" at the prefab's
		// own local position with unit scale. BgMove is switched off for these worlds.
		if (daguan == "1") {
			GameObject.Find ("bg").GetComponent<BgMove> ().enabled = false;
			// The integer overload of Random.Range excludes the upper bound, so this loads
			// "aijiBG1" or "aijiBG2". FloorToInt leaves the integer unchanged.
			brick = Resources.Load ("aijiBG" + Mathf.FloorToInt(Random.Range(1,3))) as GameObject;
			wall = Instantiate (brick) as GameObject;
			wall.transform.parent = target.transform;
			wall.transform.localPosition = brick.transform.localPosition;
			wall.transform.localScale = Vector3.one;
		} else if (daguan == "2") {
			GameObject.Find ("bg").GetComponent<BgMove> ().enabled = false;
			brick = Resources.Load ("gubaoBG") as GameObject;
			wall = Instantiate (brick) as GameObject;
			wall.transform.parent = target.transform;
			wall.transform.localPosition = brick.transform.localPosition;
			wall.transform.localScale = Vector3.one;
		} else if (daguan == "3") {
			GameObject.Find ("bg").GetComponent<BgMove> ().enabled = false;
			brick = Resources.Load ("jinglBG") as GameObject;
			wall = Instantiate (brick) as GameObject;
			wall.transform.parent = target.transform;
			wall.transform.localPosition = brick.transform.localPosition;
			wall.transform.localScale = Vector3.one;
		}
		// Every world except 1 re-skins the eight ground pieces "dimian1" to "dimian8" with the
		// sprite "diban" plus the world value, e.g. "diban2".
		if (daguan != "1") {
			for(int i=1;i<9;i++){
				GameObject.Find ("dimian"+i).GetComponent<tk2dSprite> ().SetSprite ("diban" + daguan);
			}
		}
		// Together with daguan, this value selects the level element in showXml by matching its id
		// attribute.
		xuanguan = ToolXML.ReadFreeXml () [7];
		dan_Init = Resources.Load ("dan") as GameObject;
		guanka = ToolXML.ReadFreeXml () [6];
		baoshi_Init = Resources.Load ("jinbi") as GameObject;
		// Must run before the lines below, which look up "dan0", "baoshi0" and the "coin" objects
		// and test the rotating lists that showXml fills.
		showXml ();
		if (xuanguan == "1"&&daguan=="1") {
			new4.SetActive (true);
			new5.SetActive (true);
			// Both positions are set in world space as ±200 on x from the first spawned dan and
			// gem. Parenting afterwards keeps those world positions, so the markers then follow
			// their targets.
			new4.transform.position = GameObject.Find ("dan0").transform.position + new Vector3 (200, 0, 0);
			new4.transform.parent = GameObject.Find ("dan0").transform;
			new5.transform.position = GameObject.Find ("baoshi0").transform.position - new Vector3 (200, 0, 0);
			new5.transform.parent = GameObject.Find ("baoshi0").transform;
		} else {
			// When the level number equals the length of what ReadXing returns for this world, a
			// key is spawned. It is a copy of the dan prefab with its animator removed, the "key"
			// sprite applied, and white tint on the child sprites.
			if (int.Parse (xuanguan).Equals (ToolXML.ReadXing (daguan).Length)) {
				GameObject xingdan = Instantiate (dan_Init) as GameObject;
				Destroy (xingdan.GetComponent<tk2dSpriteAnimator> ());
				xingdan.GetComponent<tk2dSprite> ().SetSprite ("key");
				xingdan.GetComponent<tk2dSprite> ().scale = Vector3.one;
				Transform animTran = xingdan.transform.GetChild (0);
				animTran.GetComponent<tk2dSprite> ().color = Color.white;
				foreach (Transform child in animTran) {
					child.GetComponent<tk2dSprite> ().color = Color.white;
				}
				xingdan.transform.parent = GameObject.Find ("jinbis").transform;
				xingdan.tag = "key";
				xingdan.name = "key";
				// The integer Random.Range excludes the upper bound, so the key lands at a world x
				// of 80 to 1189 and a y of 180 to 2299.
				xingdan.transform.position = new Vector3 (Random.Range (80, 1190), Random.Range (180, 2300), 4);
			}
		}
		zuanshi=GameObject.Find("zuanshi");
		pingheng = true;
		// Snapshot of the objects tagged "coin" right after the level is built. Objects tagged
		// later are not in this array.
		baoshis = GameObject.FindGameObjectsWithTag ("coin");
		// Schedules startRotate first after 2 seconds and then every 2 seconds, but only when
		// showXml created at least one flip or half-turn platform.
		if(fanshu.Count>0||fanping.Count>0||jianshu.Count>0||jianping.Count>0){
			InvokeRepeating("startRotate",2,2);
		}
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// Tests whether a box of size w by h centred at (x, y) overlaps a fixed 640×1024 view centred
	/// on the main camera. Each edge is compared as an open interval. Example: camera at (320, 512)
	/// gives a view of x 0..640 and y 0..1024. A box at x 700 with w 200 spans 600..800, and since
	/// 600 &lt; 640 and 800 &gt; 0, it overlaps on x.
	/// </summary>
	public static bool Onconnection(float x, float y, float w, float h)
 	{  
 		//获取相机位置Vector3
 		Vector3 cameraPos = Camera.main.transform.position;  
 		//开始判断物体是否进入视野
		float left = x - w / 2.0f;
		float top = y - h / 2.0f;
		float width = w;
		float height = h;
		float cameraLeft = cameraPos.x - 320.0f;
		float cameraTop = cameraPos.y - 512.0f;
		float cameraWidth = 640.0f;
		float cameraHeight = 1024.0f;
		return left + width > cameraLeft && left < cameraLeft + cameraWidth && top + height > cameraTop && top < cameraTop + cameraHeight;
	}
	
	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so every move below advances
	/// by a constant amount per physics step.
	/// </summary>
	private void FixedUpdate(){
		// Each rightward floater moves from its XML x up to that x plus 720 and back. IndexOf(g)
		// finds the XML entry because showXml added the objects in XML order. Since moveyou is
		// shared, the first floater to reach a bound turns all of them around.
		if (piaoyou.Count > 0) {
			foreach (GameObject g in piaoyou) {
				if(!moveyou){
					//向右移动距离
					g.transform.position+=new Vector3 (moveSpeed*Time.deltaTime, 0,0);
					if (g.transform.position.x > float.Parse (piaoyouX [piaoyou.IndexOf (g)]) + 720) {
						moveyou = true;
					}
				}else{
					g.transform.position-=new Vector3 (moveSpeed*Time.deltaTime, 0,0);
					if (g.transform.position.x < float.Parse (piaoyouX [piaoyou.IndexOf (g)])) {
						moveyou = false;
					}
				}
			}
		}
		// Leftward floaters check no bounds of their own. They only mirror the direction that the
		// rightward floaters' moveyou flag currently holds.
		if (piaozuo.Count > 0) {
			foreach(GameObject g in piaozuo){
				if(!moveyou){
					//向左移动距离
					g.transform.position-=new Vector3 (moveSpeed*Time.deltaTime, 0,0);
				}else{
					g.transform.position+=new Vector3 (moveSpeed*Time.deltaTime, 0,0);
				}
			}
		}
		// Rising floaters climb at upspeed from their XML y to that y plus 300 and back, spinning
		// their first child 180 degrees per second. The direction of the spin changes with the
		// direction of travel.
		if (piaoshang.Count > 0) {
			foreach (GameObject g in piaoshang) {
				if(!upover){
					//向上移动距离
					g.transform.GetChild(0).Rotate (Vector3.back*Time.deltaTime*180);
					g.transform.position+=new Vector3 (0,upspeed*Time.deltaTime, 0);
					if (g.transform.position.y > float.Parse (piaoshangY [piaoshang.IndexOf (g)]) + 300) {
						upover=true;
					}
				}
				else{
					g.transform.position-=new Vector3 (0, upspeed*Time.deltaTime, 0);
					g.transform.GetChild(0).Rotate (Vector3.forward*Time.deltaTime*180);
					if (g.transform.position.y < float.Parse (piaoshangY [piaoshang.IndexOf (g)])) {
						upover=false;
					}
				}
			}
		}
		// Falling floaters use the same shared upover flag in the opposite direction, so they turn
		// around exactly when the rising floaters do.
		if (piaoxia.Count > 0) {
			foreach (GameObject g in piaoxia) {
				if(!upover){
					g.transform.position-=new Vector3 (0, upspeed*Time.deltaTime, 0);
					g.transform.GetChild(0).Rotate(Vector3.forward*Time.deltaTime*180);
				}
				else{
					g.transform.GetChild(0).Rotate(Vector3.back*Time.deltaTime*180);
					g.transform.position+=new Vector3 (0, upspeed*Time.deltaTime, 0);
				}
			}
		}
		// The lerp factor grows by 0.06 per step and is clamped at 1 by Mathf.Lerp. Example for
		// 0→90: at index 16 the factor is 0.96, giving 86.4, which is below 89.5. At index 17 the
		// factor clamps to 1, giving 90. So a quarter turn takes 18 physics steps.
		if(!rotateOver) {
			fanCurrent = Mathf.Lerp(fanPrevious, fanNext, fanIndex++*0.06f);
			if (fanping.Count>0) {
				foreach(GameObject g in fanping){
					g.transform.localEulerAngles = new Vector3(0, 0, fanCurrent);
				}
			}
			// The 0.5 tolerance ends the turn on the clamped step. After a turn that reaches 360,
			// the angles wrap back to a 0→90 turn. Otherwise the window shifts by 90 degrees.
			if (fanCurrent >= fanNext - 0.5f) {
				rotateOver=true;
				fanIndex=0;
				if(fanCurrent>=350){
					fanPrevious = 0;
				}else{
					fanPrevious+=90;
				}
				fanNext=fanPrevious+90;
				// The parity of fanTurns tracks whether the flat platforms lie level. Even counts
				// correspond to 0 or 180 degrees.
				if(fanping.Count>0){ 
					fanTurns++;
					if(fanTurns%2==0){
						pingheng=true;
					}else{
						pingheng=false;
					}
				}
			}
			if (fanshu.Count>0) {
				foreach(GameObject g in fanshu){
					// Upright flip platforms keep a fixed 90-degree offset from the flat ones, so
					// both kinds turn in step.
					g.transform.localEulerAngles = new Vector3(0, 0, fanCurrent+90.0f);
				}
			}
		}

		if (!rotateOver_JB) {
			// The same lerp scheme as the flip turn, over 180 degrees. Upright half-turn platforms
			// are offset by 180, and in world 1 each one shows the "jianban_2" sprite while
			// turning.
			jianCurrent=Mathf.Lerp(jianPrevious,jianNext,jianIndex++*0.06f);
			if(jianshu.Count>0){
				foreach(GameObject g in jianshu){
					if(daguan=="1"){
						g.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("jianban_2");
					}
					g.transform.localEulerAngles = new Vector3(0, 0, jianCurrent+180.0f);
				}
			}
			if (jianping.Count>0){
				foreach(GameObject g in jianping){
					g.transform.localEulerAngles = new Vector3(0, 0, jianCurrent);
					if(daguan=="1"){
						g.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("jianban_2");
					}
				}
			}
			// When the half turn ends, world 1 switches every object tagged "jianci" to
			// "jianban_1". The window then advances 0→180, then 180→360, and after that wraps to
			// 0→180 again.
			if (jianCurrent >= jianNext - 0.5f) {
				GameObject[] jianci=GameObject.FindGameObjectsWithTag("jianci");
				if(daguan=="1"){
					foreach(GameObject g in jianci){
						g.GetComponent<tk2dSprite>().SetSprite("jianban_1");
					}
				}
				rotateOver_JB=true;
				jianIndex=0;
				if(jianCurrent>=350){
					jianPrevious=0;
				}else{
					jianPrevious+=180;
				}
				jianNext=jianPrevious+180;
			}
		}
	}
	/// <summary>
	/// Called by InvokeRepeating. It starts a new turn only for the kinds of platform that exist. A
	/// turn still in progress when this fires continues from its current index.
	/// </summary>
	private void startRotate(){
		fanCount++;
		if(fanshu.Count>0||fanping.Count>0){
			rotateOver=false;
		}
		if(jianshu.Count>0||jianping.Count>0){
			rotateOver_JB=false;
		}
	}
	/// <summary>
	/// Rotates g about world z by v degrees per second, stopping at the remaining angle w. Example:
	/// w = 5, v = 100, dt = 0.1 makes w −5, so the rotation is −5 + 10 = 5 and never exceeds w.
	/// Because w is passed by value, the caller must keep track of the remaining angle itself.
	/// </summary>
	public void RotateObj( GameObject g, float w ,float v){
		if (w!= 0) {
			w -= Time.deltaTime * v;
			if (w > 0) {
				g.transform.Rotate (Vector3.forward, Time.deltaTime * v, Space.World);
			} else {
				g.transform.Rotate (Vector3.forward, w + Time.deltaTime * v, Space.World);
			}
		}
	}
	public void showXml(){
		print (Application.persistentDataPath);
		// Reads the level layout from the "guanka" TextAsset. With XmlResolver set to null, no
		// external DTDs or entities are fetched while loading.
		TextAsset text=Resources.Load("guanka") as TextAsset;
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.Load(new StringReader(text.text));
		XmlNodeList nodeList=xmlDoc.SelectSingleNode("transforms").ChildNodes;
		foreach(XmlElement xmlE in nodeList){
			// Only the child of "transforms" whose id equals xuanguan and whose name equals daguan
			// is used. If none matches, nothing is spawned.
			if(xmlE.GetAttribute("id").Equals(xuanguan)&&xmlE.GetAttribute("name").Equals(daguan)){
				foreach(XmlElement xmlN in xmlE.ChildNodes){
					// Most sections hold an "x" and a "y" element whose text is split into
					// parallel string arrays. A later section of the same name overwrites the
					// arrays from an earlier one.
					if(xmlN.Name=="tiaoban"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								xArray=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								yArray=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="tiaoban2"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								xiaobanX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								xiaobanY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="jinbi"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								jinbix=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								jinbiy=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="lieban"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								liebanX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								liebanY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="piaozuo"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								piaozuoX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								piaozuoY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="piaoyou"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								piaoyouX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								piaoyouY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="fanping"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								fanpingX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								fanpingY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="fanshu"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								fanshuX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								fanshuY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="piaoshang"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								piaoshangX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								piaoshangY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="piaoxia"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								piaoxiaX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								piaoxiaY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="jianping"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								jianpingX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								jianpingY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="jianshu"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								jianshuX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								jianshuY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="tanban"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								tanbanX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								tanbanY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="youban"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								youbanX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								youbanY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="dianban"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								dianbanX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								dianbanY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="chuansong"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								chuansongX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								chuansongY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="yunyou"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								yunyouX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								yunyouY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="yunzuo"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								yunzuoX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								yunzuoY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="hide"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								hideX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								hideY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="duanmu"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								duanmuX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								duanmuY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="xianjing"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								xianjingX=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								xianjingY=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name=="huoju"){
						foreach(XmlElement xml in xmlN.ChildNodes){
							if(xml.Name=="x"){
								huojux=xml.InnerText.Split(delimiterChars);
							}
							if(xml.Name=="y"){
								huojuy=xml.InnerText.Split(delimiterChars);
							}
						}
					}else if(xmlN.Name == "zuanshiX"){
						zuanshiX=float.Parse(xmlN.InnerText);
					}else if (xmlN.Name == "zuanshiY"){
						zuanshiY=float.Parse(xmlN.InnerText);
					}else if (xmlN.Name == "xingxingX"){
							xingxingX = xmlN.InnerText.Split (delimiterChars);
					}else if (xmlN.Name == "xingxingY"){
						xingxingY = xmlN.InnerText.Split (delimiterChars);
					}else if(xmlN.Name == "guaiwuX"){
						guaiwuX = xmlN.InnerText.Split (delimiterChars);
					}else if (xmlN.Name == "guaiwuY"){
						guaiwuY = xmlN.InnerText.Split (delimiterChars);
					}else if(xmlN.Name == "guaiwu2X"){
						guaiwu2X = xmlN.InnerText.Split (delimiterChars);
					}else if (xmlN.Name == "guaiwu2Y"){
						guaiwu2Y = xmlN.InnerText.Split (delimiterChars);
					}else if (xmlN.Name == "daojuX") {
						daojuX = xmlN.InnerText.Split (delimiterChars);
					}else if (xmlN.Name == "daojuY") {
						daojuY = xmlN.InnerText.Split (delimiterChars);
					}
				}
				tiaobans=Resources.Load("tiaoban") as GameObject;
				xiaobans=Resources.Load("xiaoban") as GameObject;
				huojus=Resources.Load("arrow") as GameObject;
				// SetSprite is applied to the loaded prefab assets themselves, so every platform
				// instantiated from them below already shows the sprite for this world.
				tiaobans.GetComponent<tk2dSprite>().SetSprite("tiaotai"+daguan);
				xiaobans.GetComponent<tk2dSprite>().SetSprite("xiaoban"+daguan);
				guaiwu_Init = Resources.Load ("guaiwu") as GameObject;
				// Worlds 1 and 2 load the floater, half-turn, bounce, youban and electric prefabs,
				// and world 3 loads the teleport, cloud, hide and trap prefabs. Sections for
				// prefabs that a world does not load must stay empty in its XML.
				if(daguan=="1"||daguan=="2"){
					piaobans=Resources.Load("piaoban") as GameObject;
					piaoyis=Resources.Load("piaoyi") as GameObject;
					jianbans=Resources.Load("jianban"+daguan) as GameObject;
					tanbans=Resources.Load("tanban") as GameObject;
					youbans=Resources.Load("youban") as GameObject;
					dianbans=Resources.Load("dianliu") as GameObject;
				}else if(daguan=="3"){
					chuansongs=Resources.Load("chuansong") as GameObject;
					yunduos=Resources.Load("yunduo") as GameObject;
					hides=Resources.Load("hide") as GameObject;
					xianjings=Resources.Load("xianjing") as GameObject;
				}
				GameObject tiaoban_Init = GameObject.Find ("tiaobans"),
						   adorn = Resources.Load("adorn") as GameObject;
				// Each item point gets one of five item prefabs. The integer Random.Range(0, 5)
				// yields 0 to 4, so every name in the list can be picked, and the object is named
				// after it.
				if (daojuX != null) {
					for (int i = 0; i < daojuX.Length; i++) {
						List<string> daojuList = new List<string> (new string[] {"du","citie","san","compass","dunpai"});
						int nub = Random.Range(0,5);
						GameObject daojus = Resources.Load(daojuList[nub]) as GameObject;
						GameObject newDaoju = Instantiate (daojus)as GameObject;
						newDaoju.transform.parent = GameObject.Find("test").transform;
						newDaoju.name = daojuList[nub];
						newDaoju.transform.localPosition = new Vector3(float.Parse(daojuX[i]),float.Parse(daojuY[i]),0);
					}
				}
					// Enemies go under "tiaobans". In world 1 they play "guaiwu1-1" with distance
					// 100, and in other worlds they play "guaiwu" plus the world value with
					// distance 250.
					if (guaiwuX [0] != null) {
						for (int i = 0; i < guaiwuX.Length; i++) {
							GameObject guaiwu1 = Instantiate (guaiwu_Init) as GameObject;
							if (daguan == "1") {
								guaiwu1.GetComponent<tk2dSpriteAnimator> ().Play ("guaiwu1-1");
								guaiwu1.GetComponent<MoveGuaiwu> ().distance = 100;
							} else {
								guaiwu1.GetComponent<MoveGuaiwu> ().distance = 250;
								guaiwu1.GetComponent<tk2dSpriteAnimator> ().Play ("guaiwu"+daguan);
							}
							guaiwu1.transform.parent = tiaoban_Init.transform;
							guaiwu1.name = "guaiwu";
							guaiwu1.transform.localPosition = new Vector3 (float.Parse (guaiwuX [i]), float.Parse (guaiwuY [i]), 4);
						}
					}
					if (guaiwu2X [0] != null) {
						for (int i = 0; i < guaiwu2X.Length; i++) {
							GameObject guaiwu2 = Instantiate (guaiwu_Init) as GameObject;
							guaiwu2.GetComponent<MoveGuaiwu> ().distance = 250;
							guaiwu2.GetComponent<tk2dSpriteAnimator> ().Play ("guaiwu1-2");
							guaiwu2.transform.parent = tiaoban_Init.transform;
							guaiwu2.name = "guaiwu";
							guaiwu2.transform.localPosition = new Vector3 (float.Parse (guaiwu2X [i]), float.Parse (guaiwu2Y [i]), 4);
						}
					}
					// Stars are created from the dan prefab, tagged "dan" and named "dan0", "dan1"
					// and so on. Start relies on the name "dan0".
					if (xingxingX [0] != null) {
						for (int i = 0; i < xingxingX.Length; i++) {
							GameObject xingxing = Instantiate (dan_Init) as GameObject;
							xingxing.transform.parent = GameObject.Find ("baoshis").transform;
							xingxing.tag = "dan";
							xingxing.name = "dan" + i;
							xingxing.transform.localPosition = new Vector3 (float.Parse (xingxingX [i]), float.Parse (xingxingY [i]), 4);
						}
					}
					// Regular platforms are named "tiaoban1" and up, in XML order. Each one may
					// get an arrow from huojuPref and, with 80% chance, decorations from the adorn
					// prefab.
					if (xArray [0] != null) {
						for (int i = 0; i < xArray.Length; i++) {
							tiaoban = Instantiate (tiaobans) as GameObject;
							tiaoban.transform.parent = tiaoban_Init.transform;
							tiaoban.name = "tiaoban" + (i + 1);		
							tiaoban.transform.localPosition = new Vector3(float.Parse(xArray[i]),float.Parse(yArray[i]), 5);
							huojuPref (xArray [i], yArray [i], tiaoban);
							if(daguan=="1"&&Random.value>0.2f){
								GameObject muban=Instantiate(adorn) as GameObject;
								muban.transform.parent=tiaoban.transform;
								// Picks sprite 1 to 5. The "Chang" offset for this world places
								// it. Sprites 1, 2 and 5 get a second copy placed one sprite width
								// (twice the renderer's x extent) to the right.
								int nub=Random.Range(1,6);
								muban.GetComponent<tk2dSprite>().SetSprite(daguan+nub);
								Vector2 pos=AdornPos.AijiChang(nub);
								muban.transform.localPosition=new Vector3(pos.x,pos.y,-0.1f);
								if(nub==1||nub==2||nub==5){
									GameObject muban2=Instantiate(muban) as GameObject;
									muban2.transform.parent=tiaoban.transform;
									muban2.transform.localPosition=new Vector3(pos.x+muban.renderer.bounds.extents.x*2,pos.y,-0.1f);
								}
								// The loop bound is drawn again on every iteration, so the number
								// of extra sprite-6 decorations varies and is at most 3. Each
								// lands at a random local x of −62 to 61 and y of −9 to 1.
								for(int j=0;j<Random.Range(0,4);j++){
									GameObject muban3=Instantiate(muban) as GameObject;
									muban3.transform.parent=tiaoban.transform;
									muban3.GetComponent<tk2dSprite>().SetSprite(daguan+6);
									muban3.transform.localPosition=new Vector3(Random.Range(-62,62),Random.Range(-9,2),-0.1f);
								}
							}else if(daguan=="2"&&Random.value>0.2f){
								GameObject muban=Instantiate(adorn) as GameObject;
								muban.transform.parent=tiaoban.transform;
								// World 2 draws only sprites 1 to 4. Sprites 3 and 4 are doubled
								// one sprite width to the right.
								int nub=Random.Range(1,5);
								muban.GetComponent<tk2dSprite>().SetSprite(daguan+nub);
								Vector2 pos=AdornPos.gubaoChang(nub);
								muban.transform.localPosition=new Vector3(pos.x,pos.y,-0.1f);
								if(nub==3||nub==4){
									GameObject muban2=Instantiate(muban) as GameObject;
									muban2.transform.parent=tiaoban.transform;
									muban2.transform.localPosition=new Vector3(pos.x+muban.renderer.bounds.extents.x*2,pos.y,-0.1f);
								}
							}else if(daguan=="3"&&Random.value>0.2f){
								GameObject muban=Instantiate(adorn) as GameObject;
								muban.transform.parent=tiaoban.transform;
								int nub=Random.Range(1,6);
								muban.GetComponent<tk2dSprite>().SetSprite(daguan+nub);
								Vector2 pos=AdornPos.jinglingChang(nub);
								muban.transform.localPosition=new Vector3(pos.x,pos.y,-0.1f);
								// In world 3, sprites 2, 3 and 5 are doubled, with 10 extra units
								// between the two copies.
								if(nub!=1&&nub!=4){
									GameObject muban2=Instantiate(muban) as GameObject;
									muban2.transform.parent=tiaoban.transform;
									muban2.transform.localPosition=new Vector3(pos.x+muban.renderer.bounds.extents.x*2+10,pos.y,-0.1f);
								}
								for(int j=0;j<Random.Range(0,4);j++){
									GameObject muban3=Instantiate(muban) as GameObject;
									muban3.transform.parent=tiaoban.transform;
									muban3.GetComponent<tk2dSprite>().SetSprite(daguan+6);
									muban3.transform.localPosition=new Vector3(Random.Range(-62,62),Random.Range(-9,2),-0.1f);
								}
							}
						}
					}
					// Short platforms follow the same pattern as regular ones, using the "Duan"
					// offsets. Since nub is at most 5, the nub != 6 checks always pass.
					if (xiaobanX [0] != null) {
						for (int i = 0; i < xiaobanX.Length; i++) {
							tiaoban = Instantiate (xiaobans) as GameObject;
							tiaoban.transform.parent = tiaoban_Init.transform;
							tiaoban.name = "xiaoban" + (i + 1);		
							tiaoban.transform.localPosition = new Vector3 (float.Parse (xiaobanX [i]), float.Parse (xiaobanY [i]), 5);
							huojuPref (xiaobanX [i], xiaobanY [i], tiaoban);
							if(daguan=="1"&&Random.value>0.2f){
								GameObject muban=Instantiate(adorn) as GameObject;
								muban.transform.parent=tiaoban.transform;
								int nub=Random.Range(1,6);
								muban.GetComponent<tk2dSprite>().SetSprite(daguan+nub);
								if(nub!=6){
									Vector2 pos=AdornPos.AijiDuan(nub);                             
									muban.transform.localPosition=new Vector3(pos.x,pos.y,-0.1f);
								}
								// Even picks (2 or 4) also get a sprite-6 decoration at the
								// sprite-6 "Duan" offset.
								if(nub%2==0){
									GameObject muban2=Instantiate(muban) as GameObject;
									muban2.transform.parent=tiaoban.transform;
									muban2.GetComponent<tk2dSprite>().SetSprite(daguan+6);
									Vector2 pos=AdornPos.AijiDuan(6);
									muban2.transform.localPosition=new Vector3(pos.x,pos.y,-0.1f);
								}
							}else if(daguan=="2"&&Random.value>0.2f){
								GameObject muban=Instantiate(adorn) as GameObject;
								muban.transform.parent=tiaoban.transform;
								int nub=Random.Range(1,5);
								muban.GetComponent<tk2dSprite>().SetSprite(daguan+nub);
								if(nub!=6){
									Vector2 pos=AdornPos.gubaoDuan(nub);                             
									muban.transform.localPosition=new Vector3(pos.x,pos.y,-0.1f);
								}
							}else if(daguan=="3"&&Random.value>0.2f){
								GameObject muban=Instantiate(adorn) as GameObject;
								muban.transform.parent=tiaoban.transform;
								int nub=Random.Range(1,6);
								muban.GetComponent<tk2dSprite>().SetSprite(daguan+nub);
								if(nub!=6){
									Vector2 pos=AdornPos.jinglingDuan(nub);                             
									muban.transform.localPosition=new Vector3(pos.x,pos.y,-0.1f);
								}
								if(nub%2==0){
									GameObject muban2=Instantiate(muban) as GameObject;
									muban2.transform.parent=tiaoban.transform;
									muban2.GetComponent<tk2dSprite>().SetSprite(daguan+6);
									Vector2 pos=AdornPos.jinglingDuan(6);
									muban2.transform.localPosition=new Vector3(pos.x,pos.y,-0.1f);
								}
							}
						}
					}
					// Breaking and log platforms reuse the regular platform prefab with a swapped
					// sprite. Their tags distinguish them from ordinary platforms.
					if (liebanX [0] != null) {
						for (int i = 0; i < liebanX.Length; i++) {
							tiaoban = Instantiate (tiaobans) as GameObject;
							tiaoban.GetComponent<tk2dSprite> ().SetSprite ("lieban");
							tiaoban.transform.parent = tiaoban_Init.transform;
							tiaoban.name = "lieban" + (i + 1);		
							tiaoban.tag = "lieban";		
							tiaoban.transform.localPosition = new Vector3 (float.Parse (liebanX [i]), float.Parse (liebanY [i]), 5);		
						}
					}
					if (duanmuX [0] != null) {
						for (int i = 0; i < duanmuX.Length; i++) {
							tiaoban = Instantiate (tiaobans)as GameObject;
							tiaoban.GetComponent<tk2dSprite> ().SetSprite ("duanmu");
							tiaoban.transform.parent = tiaoban_Init.transform;
							tiaoban.name = "duanmu" + (i + 1);		
							tiaoban.tag = "duanmu";		
							tiaoban.transform.localPosition = new Vector3 (float.Parse (duanmuX [i]), float.Parse (duanmuY [i]), 5);		
						}
					}
					// Horizontal floaters are added to piaozuo or piaoyou in XML order.
					// FixedUpdate relies on that order when it looks up each floater's start x by
					// list index.
					if (piaozuoX [0] != null) {
						for (int i = 0; i < piaozuoX.Length; i++) {
							GameObject pianyi = Instantiate (piaoyis)as GameObject;
							pianyi.transform.parent = tiaoban_Init.transform;
							pianyi.name = "piaozuo" + (i + 1);		
							pianyi.transform.localPosition = new Vector3 (float.Parse (piaozuoX [i]), float.Parse (piaozuoY [i]), 5);
							piaozuo.Add (pianyi);			
						}
					}
					if (piaoyouX [0] != null) {
						for (int i = 0; i < piaoyouX.Length; i++) {
							GameObject pianyi = Instantiate (piaoyis)as GameObject;
							pianyi.transform.parent = tiaoban_Init.transform;
							pianyi.name = "piaoyou" + (i + 1);		
							pianyi.transform.localPosition = new Vector3 (float.Parse (piaoyouX [i]), float.Parse (piaoyouY [i]), 5);
							piaoyou.Add (pianyi);			
						}
					}
					// Vertical floaters are stored the same way. FixedUpdate reads their start y
					// from piaoshangY by list index.
					if (piaoshangX [0] != null) {
						for (int i = 0; i < piaoshangX.Length; i++) {
							tiaoban = Instantiate (piaobans) as GameObject;
							tiaoban.GetComponent<tk2dSprite> ().SetSprite ("piaoban");
							tiaoban.transform.parent = tiaoban_Init.transform;
							tiaoban.name = "piaoshang" + (i + 1);		
							tiaoban.transform.localPosition = new Vector3 (float.Parse (piaoshangX [i]), float.Parse (piaoshangY [i]), 5);
							piaoshang.Add (tiaoban);			
						}
					}
					if (piaoxiaX [0] != null) {
						for (int i = 0; i < piaoxiaX.Length; i++) {
							tiaoban = Instantiate (piaobans) as GameObject;
							tiaoban.GetComponent<tk2dSprite> ().SetSprite ("piaoban");
							tiaoban.transform.parent = tiaoban_Init.transform;
							tiaoban.name = "piaoxia" + (i + 1);		
							tiaoban.transform.localPosition = new Vector3 (float.Parse (piaoxiaX [i]), float.Parse (piaoxiaY [i]), 5);
							piaoxia.Add (tiaoban);			
						}
					}
					// Flip platforms are all named "fanping" or "fanshu" and tagged "fanban". In
					// world 2, a skull is also placed under "GameObject" at the same XML point,
					// one unit nearer on z.
					if (fanpingX [0] != null) {
						GameObject kuloupref = Resources.Load ("kulou") as GameObject;
						for (int i = 0; i < fanpingX.Length; i++) {
							tiaoban = Instantiate (tiaobans) as GameObject;
							tiaoban.GetComponent<tk2dSprite> ().SetSprite ("fanban"+daguan);
							tiaoban.transform.parent = tiaoban_Init.transform;
							tiaoban.name = "fanping";
							tiaoban.tag = "fanban";
							tiaoban.transform.localPosition = new Vector3(float.Parse(fanpingX[i]),float.Parse(fanpingY[i]), 5);
							if(daguan=="2"){
								kulou=Instantiate (kuloupref) as GameObject;
								kulou.transform.parent = GameObject.Find ("GameObject").transform;
								kulou.transform.localPosition = new Vector3(float.Parse(fanpingX[i]),float.Parse(fanpingY[i]), 4);
							} 
							fanping.Add (tiaoban);			
						}
					}
					if (fanshuX [0] != null) {
						GameObject kuloupref = Resources.Load ("kulou") as GameObject;
						for (int i = 0; i < fanshuX.Length; i++) {
							tiaoban = Instantiate (tiaobans) as GameObject;
							tiaoban.GetComponent<tk2dSprite> ().SetSprite ("fanban"+daguan);
							// Upright flip platforms begin at 90 degrees, which matches the +90
							// offset FixedUpdate applies to them.
							tiaoban.transform.rotation = Quaternion.Euler (0, 0, 90);
							tiaoban.transform.parent = tiaoban_Init.transform;
							tiaoban.name = "fanshu";
							tiaoban.tag = "fanban";
							tiaoban.transform.localPosition = new Vector3(float.Parse(fanshuX[i]),float.Parse(fanshuY[i]), 5);
							if(daguan=="2"){
								kulou=Instantiate(kuloupref) as GameObject;
								kulou.transform.parent=GameObject.Find("GameObject").transform;
								kulou.transform.localPosition=new Vector3(float.Parse(fanshuX[i]),float.Parse(fanshuY[i]), 4);
							} 
							fanshu.Add (tiaoban);			
						}
					}
					if (jianpingX [0] != null) {
						for (int i = 0; i < jianpingX.Length; i++) {
							GameObject jianbali = Instantiate (jianbans)as GameObject;
							jianbali.transform.parent = tiaoban_Init.transform;
							jianbali.name = "jianban";
							jianbali.transform.localPosition = new Vector3(float.Parse(jianpingX[i]),float.Parse(jianpingY[i]), 5);
							jianping.Add (jianbali);
						}
					}
					if (jianshuX [0] != null) {
						for (int i = 0; i < jianshuX.Length; i++) {
							GameObject jianbali = Instantiate (jianbans)as GameObject;
							// Upright half-turn platforms begin at 180 degrees, matching
							// FixedUpdate's +180 offset.
							jianbali.transform.rotation = Quaternion.Euler (0, 0, 180);
							jianbali.transform.parent = tiaoban_Init.transform;
							jianbali.name = "jianban";
							jianbali.transform.localPosition = new Vector3(float.Parse(jianshuX[i]),float.Parse(jianshuY[i]), 5);
							jianshu.Add (jianbali);
						}
					}
					if (tanbanX [0] != null) {
						for(int i=0;i<tanbanX.Length;i++){
							GameObject tanbanli=Instantiate(tanbans) as GameObject;
							tanbanli.transform.parent=tiaoban_Init.transform;
							tanbanli.name="tanban";
							tanbanli.transform.localPosition=new Vector3(float.Parse(tanbanX[i]),float.Parse(tanbanY[i]),5);
						}
					}
					if (youbanX [0] != null) {
						for(int i=0;i<youbanX.Length;i++){
							GameObject youbanli=Instantiate(youbans) as GameObject;
							youbanli.transform.parent=tiaoban_Init.transform;
							youbanli.name="youban";
							youbanli.transform.localPosition=new Vector3(float.Parse(youbanX[i]),float.Parse(youbanY[i]),5);
							// Shifts the child "tanban-1" left by a random whole amount from 0 to
							// 150, because the integer Random.Range excludes 151.
							float calX=Mathf.FloorToInt(Random.Range(0,151));
							youbanli.transform.FindChild("tanban-1").localPosition-=new Vector3(calX,0,0);
						}
					}
					if (dianbanX [0] != null) {
						for(int i=0;i<dianbanX.Length;i++){
							GameObject dianbanli=Instantiate(dianbans) as GameObject;
							// Electric platforms are parented under "beijing" instead of
							// "tiaobans", so their XML coordinates are relative to that object.
							dianbanli.transform.parent=GameObject.Find("beijing").transform;
							dianbanli.name="dianban";
							dianbanli.transform.localPosition=new Vector3(float.Parse(dianbanX[i]),float.Parse(dianbanY[i]),5);
						}
					}
					if(daguan=="3"){
						if(chuansongX[0]!=null){
							// Teleporters are handled in consecutive pairs: entries 0 and 1 get no
							// = 1, entries 2 and 3 get no = 2, and so on. Pairs 2 to 6 get
							// distinct child colours, and other pairs keep the prefab's colour.
							// Each is named by its index.
							int no=0;
							for(int i=0;i<chuansongX.Length;i++){
								if(i%2==0){
									no++;
								}
								GameObject chuansongli=Instantiate(chuansongs) as GameObject;
								switch(no){
								case 2: chuansongli.transform.GetChild(0).GetComponent<tk2dSprite>().color=Color.blue;
									break;
								case 3: chuansongli.transform.GetChild(0).GetComponent<tk2dSprite>().color=Color.cyan;
									break;
								case 4: chuansongli.transform.GetChild(0).GetComponent<tk2dSprite>().color=Color.red;
									break;
								case 5: chuansongli.transform.GetChild(0).GetComponent<tk2dSprite>().color=Color.green;
									break;
								case 6: chuansongli.transform.GetChild(0).GetComponent<tk2dSprite>().color=Color.magenta;
									break;
								}
								chuansongli.transform.parent=tiaoban_Init.transform;
								chuansongli.name=i+"";
								chuansongli.transform.localPosition=new Vector3(float.Parse(chuansongX[i]),float.Parse(chuansongY[i]),5);
							}
						}
						if (yunzuoX [0] != null) {
							for (int i = 0; i < yunzuoX.Length; i++) {
								GameObject yunduoli = Instantiate (yunduos)as GameObject;
								yunduoli.transform.parent = tiaoban_Init.transform;
								yunduoli.name = "yunzuo";
								yunduoli.transform.localPosition = new Vector3(float.Parse(yunzuoX[i]),float.Parse(yunzuoY[i]), 5);
							}
						}
						if (yunyouX [0] != null) {
							for (int i = 0; i < yunyouX.Length; i++) {
								GameObject yunduoli=Instantiate(yunduos)as GameObject;
								yunduoli.transform.parent=tiaoban_Init.transform;
								yunduoli.name="yunyou";
								yunduoli.transform.localPosition=new Vector3(float.Parse(yunyouX[i]),float.Parse(yunyouY[i]),5);
							}
						}
						if (hideX [0] != null) {
							for (int i = 0; i < hideX.Length; i++) {
								GameObject hideli=Instantiate(hides)as GameObject;
								hideli.transform.parent=tiaoban_Init.transform;
								hideli.name=i+"";
								hideli.transform.localPosition=new Vector3(float.Parse(hideX[i]),float.Parse(hideY[i]), 5);
								// Odd entries become "hide-2" with their child destroyed and the
								// renderer turned off. Even entries keep the child and set its
								// sprite to "hide-" plus (i + 6) / 2: entry 0 gives "hide-3",
								// entry 2 gives "hide-4", entry 4 gives "hide-5".
								if(i%2!=0){
									hideli.GetComponent<tk2dSprite>().SetSprite("hide-2");
									Destroy(hideli.transform.GetChild(0).gameObject);
									hideli.renderer.enabled=false;
								}else{
									hideli.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("hide-"+(i+6)*0.5f);
								}
							}
						}
					}
					if (xianjingX [0] != null) {
						for (int i = 0; i < xianjingX.Length; i++) {
							GameObject xianjingli = Instantiate (xianjings)as GameObject;
							xianjingli.transform.parent = tiaoban_Init.transform;
							xianjingli.name = "xianjing" + (i + 1);
							xianjingli.transform.localPosition = new Vector3(float.Parse(xianjingX[i]),float.Parse(xianjingY[i]), 5);
						}
					}
					// Gems are named "baoshi0" and up. Autoplay is switched off so one of
					// "baoshi1" to "baoshi4", picked from the integer range 1 to 4, plays instead.
					if (jinbix [0] != null) {
						for (int i = 0; i < jinbix.Length; i++) {
							GameObject baoshi = Instantiate (baoshi_Init)as GameObject;
							baoshi.GetComponent<tk2dSpriteAnimator> ().playAutomatically = false;
							baoshi.GetComponent<tk2dSpriteAnimator> ().Play ("baoshi" + Mathf.Floor (Random.Range (1, 5)));
							baoshi.transform.parent = GameObject.Find ("jinbis").transform;
							baoshi.name = "baoshi" + i;
							baoshi.transform.localPosition = new Vector3(float.Parse(jinbix[i]),float.Parse(jinbiy[i]), 5);
						}
					}
					// The position is set before parenting, so zuanshiX and zuanshiY act as world
					// coordinates. Assigning the parent afterwards keeps that world position.
					GameObject zuan =Instantiate(Resources.Load("zuanshi")) as GameObject;
					zuan.transform.localPosition=new Vector3(zuanshiX,zuanshiY,4);				
					zuan.transform.parent=GameObject.Find("zuanshi").transform;
			}
		}
		// Frees assets that are no longer referenced after the level prefabs have been loaded and
		// instantiated.
		Resources.UnloadUnusedAssets ();
	}
	/// <summary>
	/// Attaches an inactive arrow to obj for every huoju entry whose x and y strings exactly equal
	/// the platform's strings. For example, "120" does not match "120 " or "0120". The arrow sits
	/// 150 units above the platform's origin and is recorded in huojuArray for later activation.
	/// </summary>
	public void huojuPref(string listX,string listY,GameObject obj){
		if (huojux [0] != null) {
			for (int i = 0; i < huojux.Length; i++) {
				if (huojux [i] == listX && huojuy [i] == listY) {
					GameObject huoji=Instantiate(huojus) as GameObject;
					// Unity's bool conversion on obj is false for null or destroyed objects. In
					// that case the arrow stays unparented and its local position acts as a world
					// position.
					if(obj){
						huoji.transform.parent=obj.transform;
					}
					huoji.transform.localPosition=new Vector3(0,150,-1);
					huoji.SetActive(false);
					huojuArray.Add(huoji);
				}
			}
		}
	}
	/// <summary>
	/// Parses one coordinate section into the given arrays only when the element's name equals str.
	/// Otherwise x and y stay as they were. A section missing its "x" or "y" child likewise leaves
	/// that array unchanged.
	/// </summary>
	public void iterator(XmlElement xml,string str,ref string[] x,ref string[] y){
		if(xml.Name==str){
			foreach(XmlElement xml1 in xml.ChildNodes){
				if(xml1.Name=="x"){
					x=xml1.InnerText.Split(delimiterChars);
				}
				if(xml1.Name=="y"){
					y=xml1.InnerText.Split(delimiterChars);
				}
			}
		}
	}
	/// <summary>
	/// Coroutine that only waits waitTime seconds and then ends.
	/// </summary>
	IEnumerator WaitAndPrint(float waitTime) {
		yield return new WaitForSeconds(waitTime);
	}
}
