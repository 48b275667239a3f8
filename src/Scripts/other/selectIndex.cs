/*
 * Runs a level-select screen of three sliding pages. Start reads saved values through ToolXML,
 * builds 25 numbered tiles under "xiaoguan", shows star and lock state from ToolXML.ReadXing and
 * wires tile clicks to MyDelegateFunc. OnGUI turns horizontal drags into a slide request, and
 * Update animates it. Update also polls three flags on the shopScript of "arrow" to relabel the
 * same 25 tiles for another group of levels and place gift markers. Clicking a tile spends one
 * power and loads "SuperAge" through FadeScene; for tiles 2 to 6, activation waits for a preview.
 */
using UnityEngine;
using System.Collections;
using System;


public class selectIndex : MonoBehaviour {
//============================================================================
	GameObject target;
	GameObject tilePrefab;
	GameObject tile;
	string[] arr;
	string[] xing;
	/// <summary>
	/// Running tile number during Start; the relabel code in Update reuses it as the offset-free
	/// index into xing.
	/// </summary>
	int count;
	string daguan;
	int finishGuan;
	bool cz1;
	bool cz2;
	bool cz3;
	/// <summary>
	/// Current page, starting at 1. Each finished slide moves it by one, and it picks the target x
	/// and the "page" indicator to recolor.
	/// </summary>
	public int rollCount = 1;
	GameObject moveDiv;
	/// <summary>
	/// 0 means idle and accepting drags, 1 means sliding left, 2 means sliding right.
	/// </summary>
	public int  rightOff;
	/// <summary>
	/// Units moved per frame while sliding; set to 5 by OnGUI and back to 0 when a slide ends.
	/// </summary>
	public float speed;
	
	private float x;
	private Vector2 first;
	private Vector2 second;
	private int div;
	public GameObject Loading;
	tk2dTextMesh power_txt;//能量数值
	GameObject gift;
	
	public int power;
	private DateTime oldtime;
	
//============================================================================
		
	private AsyncOperation asyncOperation;
	/// <summary>
	/// Load state: 1 after a click, 2 when a preview is built, 3 once the scene is loaded and
	/// activation waits on the timeCube animation.
	/// </summary>
	int jump;
	// Use this for initialization
	void Start () {
		
		
		gift = Resources.Load("gift") as GameObject;
		Resources.UnloadUnusedAssets();
		
		power = int.Parse(ToolXML.ReadXml("power"));
		oldtime = Convert.ToDateTime(ToolXML.ReadXml("time"));
		
		arr  = ToolXML.ReadFreeXml();
		finishGuan = int.Parse(arr[6]);
		
		xing = ToolXML.ReadXing("1");
		
		moveDiv = GameObject.Find("UI");
		target = GameObject.Find("xiaoguan");
		tilePrefab = Resources.Load("xiaoguan") as GameObject;
		
		// Marks page 1 as the current page; Update later swaps these colors as pages change.
		GameObject.Find("page1").GetComponent<tk2dSprite>().color = Color.black;
		
		// Rows at y 40, 0 and -40 with columns -50, -15 and 20 give nine tiles. The two following
		// blocks use columns 70/105/140 and 190/225/260, for 27 tiles in all.
		for(float i=40;i>=-40;i=i-40)
		{
			for(float j=-50;j<=25;j=j+35)
			{
				tile = Instantiate(tilePrefab)as GameObject;
				tile.name =++count + "";
				
				// Each new tile's children still carry the prefab names, while earlier tiles were
				// already renamed. So Find returns this tile's child, and the renaming must finish
				// before the next Instantiate.
				GameObject.Find("text").name = "text" + count;
				GameObject.Find("text" + count).GetComponent<tk2dTextMesh>().text = tile.name;
				
				GameObject.Find("text" + count).GetComponent<tk2dTextMesh>().maxChars = 2;
				GameObject.Find("text" + count).GetComponent<tk2dTextMesh>().Commit();
				GameObject.Find("lock").name = "lock" + count;
				
				GameObject.Find("xing1").name = "xing" + count + "_1";
				GameObject.Find("xing2").name = "xing" + count + "_2";
				GameObject.Find("xing3").name = "xing" + count + "_3";
				
				// xing[count] holds the star count for tile count; each earned star is moved 1
				// unit along -z. Tiles at or past xing.Length keep all stars unmoved.
				if(xing.Length > count)
				{
					for(int p=1;p<=int.Parse(xing[count]);p++)
					{
						GameObject.Find("xing" + count + "_" + p).transform.localPosition += new Vector3(0,0,-1);  
					}
				}
				tile.GetComponent<tk2dUIItem>().sendMessageTarget = GameObject.Find("xiaoguan");
				tile.transform.parent = target.transform;
				tile.transform.localPosition = new Vector3(j,i,0);
				
			}
		}
		for(float i=40;i>=-40;i=i-40)
		{
			for(float j=70;j<=145;j=j+35)
			{
				tile = Instantiate(tilePrefab)as GameObject;
				tile.name =++count + "";
				
				GameObject.Find("text").name = "text" + count;
				GameObject.Find("text" + count).GetComponent<tk2dTextMesh>().text = tile.name;
				
				GameObject.Find("text" + count).GetComponent<tk2dTextMesh>().maxChars = 2;
				GameObject.Find("text" + count).GetComponent<tk2dTextMesh>().Commit();
				GameObject.Find("lock").name = "lock" + count;
				
				GameObject.Find("xing1").name = "xing" + count + "_1";
				GameObject.Find("xing2").name = "xing" + count + "_2";
				GameObject.Find("xing3").name = "xing" + count + "_3";
				
				if(xing.Length > count)
				{
					for(int p=1;p<=int.Parse(xing[count]);p++)
					{
						GameObject.Find("xing" + count + "_" + p).transform.localPosition += new Vector3(0,0,-1); 
					}
				}
				tile.GetComponent<tk2dUIItem>().sendMessageTarget = GameObject.Find("xiaoguan");  
				
				tile.transform.parent = target.transform;
				tile.transform.localPosition = new Vector3(j,i,0);
				
			}
		}
		
		for(float i=40;i>=-40;i=i-40)
		{
			for(float j=190;j<=260;j=j+35)
			{
				tile = Instantiate(tilePrefab)as GameObject;
				tile.name =++count + "";
				
				GameObject.Find("text").name = "text" + count;
				GameObject.Find("text" + count).GetComponent<tk2dTextMesh>().text = tile.name;
				
				GameObject.Find("text" + count).GetComponent<tk2dTextMesh>().maxChars = 2;
				GameObject.Find("text" + count).GetComponent<tk2dTextMesh>().Commit();
				GameObject.Find("lock").name = "lock" + count;
				
				GameObject.Find("xing1").name = "xing" + count + "_1";
				GameObject.Find("xing2").name = "xing" + count + "_2";
				GameObject.Find("xing3").name = "xing" + count + "_3";
				
				if(xing.Length > count)
				{
					for(int p=1;p<=int.Parse(xing[count]);p++)
					{
						GameObject.Find("xing" + count + "_" + p).transform.localPosition += new Vector3(0,0,-1);  
					}
				}
				tile.GetComponent<tk2dUIItem>().sendMessageTarget = GameObject.Find("xiaoguan");  
				
				tile.transform.parent = target.transform;
				tile.transform.localPosition = new Vector3(j,i,0);
				
				// The last block makes tiles 26 and 27, which are destroyed right after setup,
				// leaving 25.
				if(count > 25)
				{
					
					Destroy(tile);
				}
				
			}
		}
		// Pushes the lock of tiles 1 to xing.Length back 10 units on z, capped at tile 25. With
		// xing.Length 4, locks 1 to 4 move.
		for(int i=1;i<=xing.Length;i++)
		{
			
			if(i == 26)
				break;
			GameObject.Find("lock" + i).transform.localPosition += new Vector3(0,0,10); 
		}
	
		for(int i=1;i<=25;i++)
		{
			// Only the 25 remaining tiles get the click handler.
			GameObject.Find(i+"").GetComponent<tk2dUIItem>().OnClickUIItem += MyDelegateFunc;
		}
	}
	
	
	/// <summary>
	/// Clears all objects tagged "gift", then puts a gift on each listed level that has no
	/// PlayerPrefs key of that number. Levels in groups 2 and 3 are shifted by 25 or 50 to the tile
	/// that shows them, so in group 2, level 35 goes on tile 10.
	/// </summary>
	void GiftCheck(int pass)
	{
		
		GameObject[] remove = GameObject.FindGameObjectsWithTag("gift");
		foreach (GameObject next in remove) {
			Destroy(next);
		}
		
		
		// Any pass other than 1 to 3 keeps this full list and uses no offset.
		int[] gifts = new int[]{5,15,25,35,45,55,65};
		switch(pass)
		{
		case 1:gifts =new int[]{5,15,25};
			break;
		case 2:gifts = new int[]{35,45};
			break;
		case 3:gifts = new int[]{55,65};
			break;
		}
		foreach (int next in gifts) {
			if(!PlayerPrefs.HasKey(next.ToString()))
			{
				int tmp = next;
				switch(pass)
				{
				case 2:tmp -= 25;
					break;
				case 3:tmp -= 50;
					break;
				}
				Transform gridTran = GameObject.Find(tmp+"").transform;
				GameObject giftObj = Instantiate(gift) as GameObject;
				giftObj.transform.parent = gridTran;
				giftObj.transform.localPosition = new Vector3(10,-11,-1.3f);
			}
		}
	}
		
	
	void OnGUI() {
		// Drags are read only while no slide is running.
		if(this.rightOff == 0)
		{
			if(Event.current.type == EventType.mouseDown)
			{
				first = Event.current.mousePosition;
			}
			if(Event.current.type == EventType.mouseDrag )
			{
				div =1;
				second = Event.current.mousePosition;
				
				// Slides start only while the UI sits at x -200 or further left. A leftward drag
				// of more than 10 pixels is refused on the last page at -440, and a rightward one
				// on the first page at -200.
				if (moveDiv.transform.localPosition.x <= -200) {
					
				
					if(second.x  - first.x < -10 ) 
					{
						if(moveDiv.transform.localPosition.x != -440)
						{
							this.rightOff = 1;
						
							this.speed = 5.0f;
						}
					}
					if(second.x - first.x > 10)
					{
						if(moveDiv.transform.localPosition.x  != -200  )
						{
							this.rightOff = 2;
							this.speed = 5.0f;
						}
					}
					// Each drag event is measured from the previous one, so only a fast move of
					// more than 10 pixels between events starts a slide.
					first = second;
					
				}
			}
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {

		if(this.rightOff == 1)
		{
			if(rollCount<=2)
				moveDiv.transform.localPosition += Vector3.left * this.speed;
			
			// Page n rests at x = -200 - 120*(n-1). Sliding left from rollCount 1 stops at -320,
			// and from rollCount 2 at -440.
			if(moveDiv.transform.localPosition.x  <= -200-120*rollCount)
			{
				
				
				moveDiv.transform.localPosition = new Vector3(-200-120*rollCount, 0, 0);
				speed = 0.0f;
				rightOff = 0;
				div = 0;
				
				rollCount +=1;
				GameObject.Find("page"+(rollCount-1)).GetComponent<tk2dSprite>().color = Color.white;
				GameObject.Find("page"+rollCount).GetComponent<tk2dSprite>().color = Color.black;
			}
		}
		else if(this.rightOff == 2)
		{
			if(rollCount-1>=0)
				moveDiv.transform.localPosition += Vector3.right * this.speed;
			// Sliding right from rollCount 3 stops at -320, and from rollCount 2 at -200, the
			// first page.
			if(moveDiv.transform.localPosition.x >= -200-120*(rollCount-2))
			{
				moveDiv.transform.localPosition =new Vector3(-200-120*(rollCount-2),0,0);
				speed = 0.0f;
				rightOff = 0;
				div = 0;
				
				rollCount -=1;
				GameObject.Find("page"+(rollCount+1)).GetComponent<tk2dSprite>().color = Color.white;
				GameObject.Find("page"+rollCount).GetComponent<tk2dSprite>().color = Color.black;
			}
		}
		
		// Polled every frame. Only one flag is handled per frame, in the order 2, 1, 3, and each
		// flag is reset to false after use so its branch runs once.
		cz1 = GameObject.Find("arrow").GetComponent<shopScript>().chongzhi1;
		cz2 = GameObject.Find("arrow").GetComponent<shopScript>().chongzhi2;
		cz3 = GameObject.Find("arrow").GetComponent<shopScript>().chongzhi3;
		int index = 0;
		// Relabels the same tiles as levels 26 to 50. Each tile's child 0 becomes its lock and
		// children 2 to 4 its stars, with z values reset before stars and locks are applied again
		// from ReadXing("2").
		if(cz2)
		{
			index = 25;
			finishGuan = int.Parse(arr[6]);
			
			xing = ToolXML.ReadXing("2");
			{
				foreach(Transform t in GameObject.Find("xiaoguan").transform)
				{
					index ++;
					
					t.GetComponent<tk2dSprite>().SetSprite("xiao1-2");
						
					
					t.GetChild(0).name = "lock" + index;
					t.GetChild(0).transform.localPosition = new Vector3(t.GetChild(0).transform.localPosition.x,t.GetChild(0).transform.localPosition.y,-1);
					
					t.GetChild(2).name = "xing" + index + "_1";
					t.GetChild(3).name = "xing" + index + "_2";
					t.GetChild(4).name = "xing" + index + "_3";
					t.GetChild(2).transform.localPosition = new Vector3(t.GetChild(2).transform.localPosition.x,t.GetChild(2).transform.localPosition.y,0.1f);  
					t.GetChild(3).transform.localPosition = new Vector3(t.GetChild(3).transform.localPosition.x,t.GetChild(3).transform.localPosition.y,0.1f);  
					t.GetChild(4).transform.localPosition = new Vector3(t.GetChild(4).transform.localPosition.x,t.GetChild(4).transform.localPosition.y,0.1f);  
					
					// count is the position within the group: tile index 30 reads xing[5].
					count = index - 25;
					if(xing.Length > count)
					{
						for(int p=1;p<=int.Parse(xing[count]);p++)
						{
							GameObject.Find("xing" + index + "_" + p).transform.localPosition += new Vector3(0,0,-1);  
						}
					}
					
				}
				
				// Locks 26 up to 25 + xing.Length are pushed back, capped at 50.
				for(int p=26;p<=xing.Length+25;p++)
				{
					
					if(p == 51)
						break;
					GameObject.Find("lock" + p).transform.localPosition += new Vector3(0,0,10); 
				}
			}
			
			GameObject.Find("arrow").GetComponent<shopScript>().chongzhi2 = false;
			GiftCheck(2);
		}
		else if(cz1)
		{
			index = 0;
			// Group 1 needs no offset, so xing is indexed by index directly and the lock loop is
			// capped at 25.
			finishGuan = int.Parse(arr[6]);
			
			xing = ToolXML.ReadXing("1");
			{
				foreach(Transform t in GameObject.Find("xiaoguan").transform)
				{
					index ++;
					
					t.GetComponent<tk2dSprite>().SetSprite("xiao1-1");
					
					t.GetChild(0).name = "lock" + index;
					t.GetChild(0).transform.localPosition = new Vector3(t.GetChild(0).transform.localPosition.x,t.GetChild(0).transform.localPosition.y,-1);
					
					t.GetChild(2).name = "xing" + index + "_1";
					t.GetChild(3).name = "xing" + index + "_2";
					t.GetChild(4).name = "xing" + index + "_3";
					t.GetChild(2).transform.localPosition = new Vector3(t.GetChild(2).transform.localPosition.x,t.GetChild(2).transform.localPosition.y,0.1f);  
					t.GetChild(3).transform.localPosition = new Vector3(t.GetChild(3).transform.localPosition.x,t.GetChild(3).transform.localPosition.y,0.1f);  
					t.GetChild(4).transform.localPosition = new Vector3(t.GetChild(4).transform.localPosition.x,t.GetChild(4).transform.localPosition.y,0.1f);  
					
					if(xing.Length > index)
					{
						for(int p=1;p<=int.Parse(xing[index]);p++)
						{
							GameObject.Find("xing" + index + "_" + p).transform.localPosition += new Vector3(0,0,-1);  
						}
					}
				}
				
				for(int p=1;p<=xing.Length;p++)
				{
					
					if(p == 26)
						break;
					GameObject.Find("lock" + p).transform.localPosition += new Vector3(0,0,10); 
				}
			}
			
			GameObject.Find("arrow").GetComponent<shopScript>().chongzhi1 = false;
			GiftCheck(1);
		}
		else if(cz3)
		{
			index = 50;
			// Group 3 uses offset 50: index runs 51 to 75, xing[index - 50] gives stars, and locks
			// stop at 75.
			finishGuan = int.Parse(arr[6]);
			
			xing = ToolXML.ReadXing("3");
			{
			foreach(Transform t in GameObject.Find("xiaoguan").transform)
			{
				index ++;
					
				t.GetComponent<tk2dSprite>().SetSprite("xiao1-3");
					
				
				t.GetChild(0).name = "lock" + index;
				t.GetChild(0).transform.localPosition = new Vector3(t.GetChild(0).transform.localPosition.x,t.GetChild(0).transform.localPosition.y,-1);
				
				t.GetChild(2).name = "xing" + index + "_1";
				t.GetChild(3).name = "xing" + index + "_2";
				t.GetChild(4).name = "xing" + index + "_3";
				t.GetChild(2).transform.localPosition = new Vector3(t.GetChild(2).transform.localPosition.x,t.GetChild(2).transform.localPosition.y,0.1f);  
				t.GetChild(3).transform.localPosition = new Vector3(t.GetChild(3).transform.localPosition.x,t.GetChild(3).transform.localPosition.y,0.1f);  
				t.GetChild(4).transform.localPosition = new Vector3(t.GetChild(4).transform.localPosition.x,t.GetChild(4).transform.localPosition.y,0.1f);  
				
				count = index - 50;
				if(xing.Length > count)
				{
					for(int p=1;p<=int.Parse(xing[count]);p++)
					{
						GameObject.Find("xing" + index + "_" + p).transform.localPosition += new Vector3(0,0,-1);  
					}
				}
			}
				
			for(int p=51;p<=xing.Length + 50;p++)
			{
					
				if(p == 76)
					break;
				GameObject.Find("lock" + p).transform.localPosition += new Vector3(0,0,10); 
			}
		}
			
			GameObject.Find("arrow").GetComponent<shopScript>().chongzhi3 = false;
			GiftCheck(3);
		}
		// With a preview shown, the loaded scene activates only after timeCube moves one unit per
		// frame on every axis and passes x 150.
		if(jump == 3)
		{
			GameObject.Find("timeCube").transform.localPosition += Vector3.one;
			if(GameObject.Find("timeCube").transform.localPosition.x > 150)
			{
				asyncOperation.allowSceneActivation = true;
			}
		}
	}
	
	void MyDelegateFunc(tk2dUIItem obj)
	{
		// Reads daguan and power fresh from the XML on every click rather than using the values
		// read in Start.
		daguan = ToolXML.ReadXml("daguan");
		power = int.Parse(ToolXML.ReadXml("power"));
		if(power > 0)
		{
			
			// The current time is stored only when power drops from 6 to 5.
			if(power ==6)
			{
				
				ToolXML.UpdateFreeXml("time",AndroidTools.GetNetUntils.getCurrTime().ToString());
			}
			power--;
			jump = 1;
			print(power);
			ToolXML.UpdateFreeXml("power",power);
			// The clicked tile's name is its number, 1 to 25, and is saved as the selection.
			ToolXML.UpdateFreeXml("xuanguan",int.Parse(obj.name));
			GameObject.Find("arrow").GetComponent<shopScript>().showTime = false;
			Loading.SetActive(true);
			StartCoroutine("FadeScene");
			
			GameObject preview = GameObject.Find("g");
			// Tiles 2 to 6 show a preview. The row is daguan - 1 and the column is tile - 2, so
			// daguan "2" with tile 4 loads "tanban" and sets sprite "g2-4". daguan outside 1 to 3
			// throws.
			if(int.Parse(obj.name) > 1 && int.Parse(obj.name) < 7)
			{
				jump = 2;
				string[,] floorNames= new string[,]{{"lieban","piaoyi","piaoban","fanban1","jianban1"},
											   { "fanban2","jianban2","tanban", "youban", "dianliu"},
											   {"chuansong","yunduo","hide","duanmu","xianjing"}
											  };
			
				preview.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("g"+daguan+"-" + int.Parse(obj.name));
				GameObject floor = Instantiate(Resources.Load(floorNames[int.Parse(daguan)-1,int.Parse(obj.name)-2])) as GameObject;
				floor.transform.parent = preview.transform;
				floor.transform.localScale = Vector3.one*1.2f;
				
				// Only "dianliu" (daguan 2, tile 6) is placed at x -150; all others are centered.
				if(floorNames[int.Parse(daguan)-1,int.Parse(obj.name)-2] == "dianliu")
				{
					floor.transform.localPosition = new Vector3(-150,-135,0);
				}
				else 	
				{
					floor.transform.localPosition = new Vector3(0,-135,0);
				}
				floor.AddComponent<FloorEff>();
			}
			else
			{
				preview.SetActive(false);
			}
			
		}	
		else if(power <1)
		{
			GameObject.Find("arrow").GetComponent<shopScript>().buyPower();
		}
	}
	
	/// <summary>
	/// Loads "SuperAge" with activation held, so Unity stops progress at 0.9 and isDone stays
	/// false. The loop therefore ends on progress. Without a preview the scene activates at once;
	/// with one, jump moves to 3 and Update activates it.
	/// </summary>
	public IEnumerator FadeScene(){
		
		asyncOperation = Application.LoadLevelAsync("SuperAge");
		asyncOperation.allowSceneActivation = false;
		print(asyncOperation.progress);
		while(!asyncOperation.isDone&&asyncOperation.progress<0.9f){
			Debug.Log("Loading "+asyncOperation.progress);
			yield return null;
			
		}
		Debug.Log("loading Complete!");
		if(jump == 2)
		{
			jump = 3;
		}
		else
		{
			asyncOperation.allowSceneActivation = true;
		}
	}
}
