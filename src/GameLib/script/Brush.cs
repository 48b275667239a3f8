/*
 * Runs a shop screen for five upgradeable items whose levels are saved in userinfo.xml. ReadXml
 * reads each level, brings the owned level markers forward, writes the next price into the
 * matching gold_N label and turns off the buttons of items at level 5. Start and Update then read
 * those prices back from the labels into goldArr, and tint red the ones costing more than the
 * saved jinbi balance. The item handlers only set comand; on the next frame, Update takes the
 * gold, raises the level, applies the item's effect to the role and animates the new marker.
 * patresult handles a billing result for the item picked through ShowPrice.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;

public class Brush : MonoBehaviour {

	private string filepath;          
	private XmlNodeList nodeList;
	private XmlDocument xmlDoc;
	string[] ReadArr;
	/// <summary>
	/// Pending purchase: 0 means none, 1 to 5 picks an item and indexes goldArr and shopArr as
	/// comand-1. The item handlers set it and Update resets it to 0.
	/// </summary>
	int comand;
	/// <summary>
	/// True while Update shrinks targ; cleared once its x scale reaches 0.2.
	/// </summary>
	bool state;
	private GameObject targ;
	private  Color cor;
	
	
	//OneKey
	public GameObject onkeyUp;
	//询问是否购买的窗口
	public GameObject pop;
	/// <summary>
	/// When 1, Update moves pop upward by 0.5 units every frame.
	/// </summary>
	private int popState;
	public GameObject lackGold;
	
	/// <summary>
	/// One-based item number taken from the clicked onekey button's name; patresult reads
	/// shopArr[PayIndex-1].
	/// </summary>
	private int PayIndex;
	
	/// <summary>
	/// One row per item, one column per current level 0 to 5, each holding the price of the next
	/// level; for example, hudun at level 2 shows "75", and column 5 holds "0" for a full item.
	/// </summary>
	private string[,] shopMoney = new string[,]{
		//护盾 次数
		{"30","50","75","105","150","0"},
		//磁铁 次数
		{"30","50","75","105","150","0"},
		//幸运币 类型
		{"42","70","105","147","210","0"},
		//杀手	类型
		{"51","95","127","178","255","0"},
		//敏捷靴子 类型
		{"60","100","150","210","300","0"}
	};
	
	/// <summary>
	/// Prices parsed from the gold_1..gold_5 labels; only the first five slots are filled.
	/// </summary>
	private int[] goldArr = new int[9];
	/// <summary>
	/// Saved XML keys, which are also the prefixes of scene object names, indexed by comand-1.
	/// </summary>
	private string[] shopArr = new string[]{
		"hudun",
		"citie",
		"xingyun",
		"shalou",
		"minjie",
		"huoju",
		"shijian",
		"huoyan",
		"daliwan"
	};
	// Use this for initialization
	void Start () {
		ReadXml();
		cor = GameObject.Find("gold_1").GetComponent<tk2dTextMesh>().color;
		
		for (int i = 1; i <= 5 ; i++) {
			// Every onekey button reports its click to ShowPrice so PayIndex is known before a
			// billing result arrives.
			GameObject.Find("onekey"+i).GetComponent<tk2dUIItem>().OnClickUIItem += ShowPrice;
		}
		
		for (int i = 1; i <= 5 ; i++) {
			// Must run after ReadXml, because ReadXml writes the current prices into these labels.
			goldArr[i-1] = int.Parse(GameObject.Find("gold_"+i).GetComponent<tk2dTextMesh>().text);
		}
		
		int max = int.Parse(ToolXML.ReadXml("jinbi"));
	
	for (int i = 1; i <= 5 ; i++) {
			if (goldArr[i-1]>max) {
				GameObject.Find("gold_"+i).GetComponent<tk2dTextMesh>().color = Color.red;
				GameObject.Find("gold_"+i).GetComponent<tk2dTextMesh>().Commit();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Shrinks by 0.016 per frame, so a marker set to 0.8 reaches 0.2 after about 38 frames.
		if (state==true) {
			targ.transform.localScale -=new Vector3(0.016f,0.016f,0.016f);
			if (targ.transform.localScale.x<=0.2f) {
				state = false;
			}
		}
		if (popState ==1) {
			pop.transform.Translate(Vector3.up*0.5f);
		}
		if (comand!=0) {
			int jinbi = int.Parse(ToolXML.ReadXml("jinbi"));
			// Example: balance 100 and hudun price 30 leave 70 in the save and raise the hudun
			// level by one.
			if (jinbi>=goldArr[comand-1]) {
				ToolXML.UpdateXml("jinbi",-goldArr[comand-1]);
				ToolXML.UpdateXml(shopArr[comand-1],1);
				// Re-reading the levels also refreshes the price labels and returns the new level
				// of each item.
				string[] Arr =ReadXml();
				switch (comand) {
				case 1:
					// Shield time becomes twice the new level, for example 6 at level 3; items 3
					// and 4 only change their saved level here.
					GameObject.Find("role").GetComponent<Gold_Scrip>().hudunTime =int.Parse(Arr[0])*2;
					break;
				case 2:
					GameObject.Find("role").GetComponent<Gold_Scrip>().citieTime = int.Parse(Arr[1])*2;
					break;
				case 5:
					// Adds a third of the new level to upSpeed, for example 1 at level 3.
					GameObject.Find("role").GetComponent<Control>().upSpeed +=float.Parse(Arr[4])/3;
					break;
				default:
					break;
				}
				// Keeps the local balance equal to the saved one without reading the file again.
				jinbi  -=goldArr[comand-1];
				// Prices are parsed again because ReadXml has just rewritten the labels.
				for (int i = 1; i <= 5 ; i++) {
					goldArr[i-1] = int.Parse(GameObject.Find("gold_"+i).GetComponent<tk2dTextMesh>().text);
				}
				for (int i = 1; i <= 5 ; i++) {
					if (goldArr[i-1]>jinbi) {
						GameObject.Find("gold_"+i).GetComponent<tk2dTextMesh>().color = Color.red;
						GameObject.Find("gold_"+i).GetComponent<tk2dTextMesh>().Commit();
					}
				}
				if (targ) {
					// Snaps the previous marker to its resting size in case its shrink has not
					// finished.
					targ.transform.localScale = new Vector3(.2f,.2f,1);
				}
				//判断买了什么
				if (comand<=5) {
					// Picks the marker of the new level, for example "hudun3".
					targ = GameObject.Find(shopArr[comand-1]+Arr[comand-1]);
					
				}else{
					targ = GameObject.Find(shopArr[comand-1]+"Text");
				}
				// Enlarged here, then shrunk back to 0.2 by the start of Update while state is
				// true.
				targ.transform.localScale = new Vector3(.8f,.8f,.8f);
				state = true;
				comand = 0;
			}else{
				// Too little gold drops the command and shows the lackGold popup with a WinStyle
				// component.
				comand = 0;
				lackGold.SetActive(true);
				lackGold.AddComponent("WinStyle");
			}
		}
	}
	
	void hudunDown(){
		comand = 1;
	}
	void citieDown(){
		comand = 2;
	}
	void xingyunDown(){
		comand = 3;
	}
	void shalouDown(){
		comand = 4;
	}
	void minjieDown(){
		comand = 5;
	}
	
	void userTrue(){
		lackGold.SetActive(false);
		GameObject.Find("role").GetComponent<Control>().chongzhi.SetActive(true);
	}
	private void ShowPrice(tk2dUIItem obj){
		// The item number is the character at index 6 of the button name, so "onekey3" gives 3.
		PayIndex = int.Parse(obj.name.Substring(6,1));
	}
	void userFalse(){
		onkeyUp.SetActive(false);
		lackGold.SetActive(false);
		// Removes the WinStyle components added when these popups were shown.
		Destroy(lackGold.GetComponent<WinStyle>());
		Destroy(onkeyUp.GetComponent<WinStyle>());
	}
	
	void OneKeyUp(){
		
	}
	
	void patresult(string msg){
				Debug.Log("Message $ result # msg = " + msg);
			if(msg.Equals("Success")) 
			{
				// On success the item's saved value is set through UpdateFreeXml and the labels
				// are refreshed; codes "1" and "2" are only logged, and the popups close in every
				// case.
				ToolXML.UpdateFreeXml(shopArr[PayIndex-1],5);
				string[] Data = ReadXml();
				Debug.Log("billing number is success");
				
			}else if(msg.Equals("1")){
				Debug.Log("billing number is failure");
			} else if(msg.Equals("2")){
				Debug.Log("billing number is cancel");
			}
			userFalse();
	}

	public string[] ReadXml (){
		// Slots stay null when the file is missing or an item element is absent.
		string[] temp = new string[5];
		filepath = Application.persistentDataPath +"/userinfo.xml"; 
		if (File.Exists(filepath)){
			xmlDoc = new XmlDocument();
			xmlDoc.Load(filepath);
			nodeList = xmlDoc.SelectSingleNode("userinfo").ChildNodes;
			foreach (XmlElement xe in nodeList)
        	{
				if (xe.Name == "hudun")
				{
					string hudun = xe.InnerText;
					// The level is parsed again on every loop pass; markers named prefix1 to
					// prefix-level must exist.
					for (int i = 1;i<=int.Parse(hudun) ;i++ ) {
						GameObject hudunTemp = GameObject.Find("hudun"+i);
						// Setting z to -2 brings each owned level marker forward.
						hudunTemp.transform.localPosition = new Vector3(hudunTemp.transform.localPosition.x,hudunTemp.transform.localPosition.y,-2);
					}
					GameObject.Find("gold_1").GetComponent<tk2dTextMesh>().text = shopMoney[0,int.Parse(hudun)];
					// maxChars is set to the price length so the whole text fits in the label.
					GameObject.Find("gold_1").GetComponent<tk2dTextMesh>().maxChars = shopMoney[0,int.Parse(hudun)].Length;
					GameObject.Find("gold_1").GetComponent<tk2dTextMesh>().Commit();
					temp[0] = hudun;
					
				}else if (xe.Name == "citie"){
					string citie = xe.InnerText;
					for (int i = 1;i<=int.Parse(citie) ;i++ ) {
						GameObject citietemp = GameObject.Find("citie"+i);
						citietemp.transform.localPosition = new Vector3(citietemp.transform.localPosition.x,citietemp.transform.localPosition.y,-2);
					}
					GameObject.Find("gold_2").GetComponent<tk2dTextMesh>().text = shopMoney[1,int.Parse(citie)];
					GameObject.Find("gold_2").GetComponent<tk2dTextMesh>().maxChars = shopMoney[1,int.Parse(citie)].Length;
					GameObject.Find("gold_2").GetComponent<tk2dTextMesh>().Commit();
					temp[1] = citie;
				}else if (xe.Name == "xingyun"){
					string xingyun = xe.InnerText;
					for (int i = 1;i<=int.Parse(xingyun) ;i++ ) {
						GameObject xingyuntemp = GameObject.Find("xingyun"+i);
						xingyuntemp.transform.localPosition = new Vector3(xingyuntemp.transform.localPosition.x,xingyuntemp.transform.localPosition.y,-2);
					}
					GameObject.Find("gold_3").GetComponent<tk2dTextMesh>().text = shopMoney[2,int.Parse(xingyun)];
					GameObject.Find("gold_3").GetComponent<tk2dTextMesh>().maxChars = shopMoney[2,int.Parse(xingyun)].Length;
					GameObject.Find("gold_3").GetComponent<tk2dTextMesh>().Commit();
					temp[2] = xingyun;
				}else if (xe.Name == "shalou"){
					string shalou = xe.InnerText;
					for (int i = 1;i<=int.Parse(shalou) ;i++ ) {
						GameObject shalouTemp = GameObject.Find("shalou"+i);
						shalouTemp.transform.localPosition = new Vector3(shalouTemp.transform.localPosition.x,shalouTemp.transform.localPosition.y,-2);
					}
					GameObject.Find("gold_4").GetComponent<tk2dTextMesh>().text = shopMoney[3,int.Parse(shalou)];
					GameObject.Find("gold_4").GetComponent<tk2dTextMesh>().maxChars = shopMoney[3,int.Parse(shalou)].Length;
					GameObject.Find("gold_4").GetComponent<tk2dTextMesh>().Commit();
					temp[3] = shalou;
				}else if (xe.Name == "minjie"){
					string minjie = xe.InnerText;
					for (int i = 1;i<=int.Parse(minjie) ;i++ ) {
						GameObject minjieTemp = GameObject.Find("minjie"+i);
						minjieTemp.transform.localPosition = new Vector3(minjieTemp.transform.localPosition.x,minjieTemp.transform.localPosition.y,-2);
					}
					GameObject.Find("gold_5").GetComponent<tk2dTextMesh>().text = shopMoney[4,int.Parse(minjie)];
					GameObject.Find("gold_5").GetComponent<tk2dTextMesh>().maxChars = shopMoney[4,int.Parse(minjie)].Length;
					GameObject.Find("gold_5").GetComponent<tk2dTextMesh>().Commit();
					temp[4] = minjie;
				}
        	}
		}
		string[] arr1 = new string[]{
			"hudun",
			"citie",
			"xingyun",
			"shalou",
			"minjie"
		};
		//如果买满就把按钮关闭
		for (int i = 0 ; i<5 ;i++ ) {
			// A level of "5" disables the colliders of both the price and onekey buttons of that
			// item.
			if (temp[i]=="5") {
				GameObject.Find(arr1[i]).transform.FindChild("price").GetComponent<BoxCollider>().enabled = false;
				GameObject.Find(arr1[i]).transform.FindChild("onekey"+(i+1)).GetComponent<BoxCollider>().enabled = false;
			}
		}
		return temp;
	}
}
