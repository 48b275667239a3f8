/*
 * Runs a vertical bounce-and-climb game from one Unity object. Update reads tilt or keys to slide
 * the role sideways, and through InTheAir it applies frame-based gravity and bounces the role off
 * the platforms in floors. OnTriggerEnter counts stars and applies items and enemies. LateUpdate
 * keeps spawning star groups, single stars, items and enemies above the player using the height
 * cursors and refStates, adds background tiles, and pulls stars toward the player while the magnet
 * is active. FindStar, invoked every 0.1 s, returns objects left far below to GameObjectPool.
 * Timed item effects share the daoju flag and are undone by their coroutines or by daojuClear, and
 * the recharge methods send a payment and credit gold from its result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Control1 : MonoBehaviour {
	/// <summary>
	/// Ground is set only inside InTheAir at a landing, which switches straight back to Air;
	/// Update's Ground branch turns Air once the role slides past the current floor's half width.
	/// </summary>
	private enum MoveStatus{
		Ground,
		Air
	}
	public GameObject role; //leon迷你动作
	public GameObject san; //降落伞道具
	public GameObject yao; //药道具
	public GameObject du;  //毒道具
	public GameObject qiu; //皮球道具
	//设置起跳速度
	private float upSpeed = 6.5f;
	//设置下落加速度
	private float yGravity = 0.18f;
	//设置移动速度
	private float moveSpeed = 400f; 
	//向左向右移动速度
	private float speed = 430f; 

	public int sanCount;  //使用降落伞次数
	public int yaoCount;  //使用药瓶次数
	public int duCount;   //使用毒药次数

	public GameObject chongzhi;

	private bool chisan;  //判断是否吃了降落伞道具
	private bool chiyao;  //判断是否吃了药道具
	private bool chidu;   //判断是否吃了毒道具
	private bool chiqiu;  //判断是否吃了皮球道具
	private bool sanSound;
	
	/// <summary>
	/// Platforms the role can still bounce on, filled in Start from the children of "tiaobans";
	/// InTheAir removes each one at its first bounce, so no platform is bounced on twice.
	/// </summary>
	private System.Collections.ArrayList floors; 
	private GameObject currentFloor; 
	/// <summary>
	/// Vertical step per frame; InTheAir moves the role by twice this each frame and then subtracts
	/// yGravity, so a 6.5 start with 0.18 gravity rises for about 36 frames.
	/// </summary>
	private float ySpeed = 0;
	/// <summary>
	/// oldSpeed, oldGravity and OldMoveSpeed are copied from the base values in Start so item
	/// effects can restore them.
	/// </summary>
	private float oldSpeed;
	//设置上升最高速度
	private float upJumpSpeed;

	private float oldGravity;
	private float OldMoveSpeed;

	private bool spaceFlag=false;
	private Vector3 screen;
	
	private MoveStatus moveStatus;
	//角色撞到不同跳板的节奏
	private float minjie;
	
	private bool Dir=false;
	
	private System.Collections.ArrayList list=new System.Collections.ArrayList();
	private bool ready=false;
	public float guanka=0;
	public bool NewGame=false;//判断玩家是否已经死亡
	public int NewOver=0;
	private float h=0f;//游戏窗口的缩放系数
	private GameObject tanhuang;
	private GameObject xianjing;
	private bool daoju=false;
	public string yinyue;
	public GameObject huoyan;
	private int[] userArr;
	private string oldSpriteName;
	private GameObject oldBgGround;
	private GameObject oldBg3;
	private GameObject xing;
		
	private GameObject newbgGround;
	
	/// <summary>
	/// Counter used only to give each new ground tile a distinct name.
	/// </summary>
	private int BgStates;
	/// <summary>
	/// Selects what LateUpdate spawns this frame: 0 stars, 2 one item, 3 one enemy, 1 nothing; it
	/// is recomputed at the end of LateUpdate from the cursors and the player height.
	/// </summary>
	private int refStates;
	
	/// <summary>
	/// starHight, daojuHight and AIHight are the next spawn heights; they start at 0 and only grow.
	/// </summary>
	private float starHight;//星星高度
	private float daojuHight;//道具高度
	private float AIHight;//AI高度
	
	private float stayTime=3;//角色在地面停留时间
	
	private int eatCount;//吃的星星数量
	private int starSum;//星星总数
	/// <summary>
	/// Counts consecutive empty rows in the star generator; at 4 a star is forced and the count
	/// resets.
	/// </summary>
	private int refSpace;
	private float tempStar_x;//临时星星坐标,解决转圈问题
	
	private int difficulty=1;
	
	/// <summary>
	/// Entry i of tempHight and tempWide sizes tempStarsObjs[i], the prefab loaded as
	/// "tempStar"+(i+1), so both arrays must keep 17 entries in that order.
	/// </summary>
	private float[] tempHight=new float[]{675,315,225,765,405,225,225,225,225,270,360,270,225,225,225,225,225};//星词图片高度
	private float[] tempWide=new float[]{225,405,225,585,225,360,270,270,315,270,405,360,315,225,270,315,225};//星词图片宽度
	
	/// <summary>
	/// Columns are difficulty levels 1-6. Row 0 is the chance of a star wall and row 1 the upper
	/// bound for a single star, so at level 1 a roll up to 0.2 places a wall, up to 0.9 a single
	/// star, and above that an empty row. Row 1 is also the threshold above which a single star is
	/// drawn at half size.
	/// </summary>
	private float[,] probabils=new float[,]{{0.2f,0.17f,0.14f,0.11f,0.08f,0.05f},{0.9f,0.9f,0.8f,0.7f,0.7f,0.6f}};
	/// <summary>
	/// Per level, the chance that a spawned item is one of the first four entries of ranDaojus
	/// rather than "du".
	/// </summary>
	private float[] daojus=new float[]{1,0.9f,0.8f,0.7f,0.6f,0.5f};
	/// <summary>
	/// Per level, the chance that an enemy appears at each AIHight step; at level 1 it is 0.
	/// </summary>
	private float[] AIs=new float[]{0,0.2f,0.3f,0.4f,0.6f,0.8f};
	private int condition;
	
	private GameObject ChiCiTie;
	private GameObject ChiDunPai;
	
	private float startHight;//刚开始时角色所处的高度

	private float roleHight;
	private float oldHight;//刚开始角色的高度

	private int lostStar;//失去多少颗星
	private int lostStarNum;
	private Vector3 lostPosition;//星星要飞到的位置
	
	/// <summary>
	/// Makes the coin reward be written to the XML store once per settlement.
	/// </summary>
	private bool updateCoinOver=false;

	private bool citie;
	private bool dunpai;
	
	private GameObject daojuPay;
	private int payMoney;
	
	//充值插件
	public GameObject cz1;
	public GameObject cz2;
	public GameObject cz3;
	public GameObject cz4;

	public GameObject userdun;
	public GameObject black;
	
	//支付
	private int coin=-1;

	/// <summary>
	/// Recharge option chosen in MyDelegateFunc, 1-based; payment arrays are indexed with plan-1.
	/// </summary>
	private int plan=1;
	
	private GameObject starCount;
	
	//音乐
	private AudioClip coinSound;
	private AudioClip shoushang;
	private AudioClip duSound;
	private AudioClip daojuSound;
	private AudioClip jumpsound;
	private AudioClip Sound_jisuan;
	
	private tk2dSpriteAnimation anim;
	
	//l临时星星
	private GameObject tempStars;
	
	private GameObject bgGrounds;
	private GameObject[] tempStarsObjs;
	/// <summary>
	/// Snapshot of objects tagged "star", refreshed by FindStar; the magnet loop in LateUpdate
	/// skips entries that have been destroyed.
	/// </summary>
	private GameObject[] starObjs = new GameObject[0];
	private GameObject starObj;
	
	private int indexDaoju;
	private List<string> daojuNames;
	//所有的道具数组
	private GameObject[] ranDaojus;
	private GameObject daojuObj;
	private GameObject AIObj;
	private GameObject backGround;

	private tk2dSpriteAnimation starAnim;
	private tk2dSpriteAnimationClip starClip;
	public GameObject stopObj;
	private AudioClip sanAudio;
	private Transform starHide;
	
	void Start(){
		starHide=GameObject.Find("starHide").transform;
		//上山的时候星星,AI,道具及层容器
		AIObj=GameObject.Find("AIs");
		starObj=GameObject.Find("stars");
		//背景
		backGround=GameObject.Find("bg3");
		daojusParent=GameObject.Find("daojus");
		

//加载道具
		daojuNames=new List<string>(new string[]{"qiqiu","san","dunpai","citie","du"});
			// ranDaojus[i] is loaded from daojuNames[i], so this order fixes which index is which
			// item; LateUpdate treats index 4 as "du".
			ranDaojus=new GameObject[5];
			for(int index=0;index<ranDaojus.Length;index++){
				ranDaojus[index]=Resources.Load(daojuNames[index]) as GameObject;
			}
			
			//加载音乐
			sanAudio=Resources.Load("sanSound") as AudioClip;
			coinSound=Resources.Load("coinSound") as AudioClip;
			shoushang=Resources.Load("shoushang") as AudioClip;
			duSound=Resources.Load("duSound") as AudioClip;
			daojuSound=Resources.Load("daojuSound") as AudioClip;
			jumpsound=Resources.Load("jumpsound") as AudioClip;
			Sound_jisuan=Resources.Load("Sound_jisuan") as AudioClip;
			
			//l临时星星
			tempStars=Resources.Load("tempStar") as GameObject;
			starAnim=tempStars.GetComponent<tk2dSpriteAnimator> ().Library;
			anim=Resources.Load("DaojuSpriteAnimation",typeof(tk2dSpriteAnimation))as tk2dSpriteAnimation;
		
			tempStarsObjs=new GameObject[17];//存储所有的临时星星对象的集合
			for(int index=0;index<tempStarsObjs.Length;index++){
				tempStarsObjs[index]=Resources.Load("tempStar"+(index+1)) as GameObject;
			}
			bgGrounds=GameObject.Find("bgGrounds");
		
			
			
		
			
			//背景音乐
			Time.timeScale=1;
			
			
			// Only cz1 and cz2 get the click handler here.
			cz1.GetComponent<tk2dUIItem>().OnClickUIItem+=MyDelegateFunc;
			cz2.GetComponent<tk2dUIItem>().OnClickUIItem+=MyDelegateFunc;
			
			// A stored sound setting of "0" mutes UI audio and any other value unmutes it;
			// GameSound music starts only if it exists, is not already playing, sound is on and
			// time is running.
			yinyue=ToolXML.ReadXml("sound");
			if(yinyue!="0"){
				tk2dUIAudioManager.Instance.GetComponent<AudioSource>().mute=false;
			}else{
				tk2dUIAudioManager.Instance.GetComponent<AudioSource>().mute=true;
				}
			if(GameObject.Find("GameSound") && 
				!GameObject.Find("GameSound").GetComponent<AudioSource>().isPlaying &&
				yinyue!="0" && 
				Time.timeScale!=0){
				GameObject.Find("GameSound").GetComponent<AudioSource>().Play();
			}
			
			
			
			moveStatus=MoveStatus.Air;
			
			floors=new System.Collections.ArrayList();
			GameObject temp=GameObject.Find("tiaobans");
			
			// Every child of "tiaobans" except the one named tempStar1 becomes a bounceable
			// platform.
			foreach(Transform t in temp.transform){
				if(t.name!="tempStar1"){
					floors.Add(t.gameObject);
				}
			}
			
			// Entries 5 and 6 of the free config give minjie and guanka; a guanka below 1 sets
			// NewOver to 1.
			string[] freeXml=ToolXML.ReadFreeXml();
			minjie=float.Parse(freeXml[5]);
			guanka=float.Parse(freeXml[6]);
			string Gameconfig=freeXml[8];
			if(guanka<1){
				NewOver=1;
			}
			oldSpeed=upSpeed;
			oldGravity=yGravity;
			// With the base upSpeed this is 6.5 + 4 = 10.5.
			upJumpSpeed=upSpeed+4f;
			OldMoveSpeed=moveSpeed;
			
			// The camera's x scale, applied to newly placed background tiles.
			h=GameObject.Find("Camera").transform.localScale.x;
			oldBgGround=GameObject.Find("z-bgGround");
			oldBg3=GameObject.Find("bgz");
			xing=Resources.Load("xing") as GameObject;
			startHight=transform.position.y;
			starCount = GameObject.Find("starCount");

			// FindStar first runs after 3 seconds and then every 0.1 seconds.
			InvokeRepeating ("FindStar",3f,0.1f);
			
		Resources.UnloadUnusedAssets();
	Application.targetFrameRate=60;
	}
	
	
	void Update(){
		// Input and motion run only after NewGame is set and while time is not paused.
		if(NewGame && Time.timeScale!=0){
			spaceFlag=false;
				if(Input.GetKey(KeyCode.Space)){
		  			spaceFlag=true;
				}
			
			//read left or right
			ReadLeftOrRight();
			if(moveStatus==MoveStatus.Ground){
				role_x=role.transform.localPosition.x;
				if(Mathf.Abs(role_x-currentFloor.transform.localPosition.x)>currentFloor.renderer.bounds.extents.x){
					moveStatus=MoveStatus.Air;
				}
			}else if(moveStatus==MoveStatus.Air){
				// With the parachute, falling uses gravity 0.02 and shows the canopy, while rising
				// uses 0.18; WaitSan ends the effect.
				if(chisan){
					if(ySpeed<=0){
						yGravity=0.02f;
						san.SetActive(true);
						san.GetComponent<AudioSource>().clip=sanAudio;
					}else{
						san.SetActive(false);
						yGravity=0.18f;
					}
				}

				InTheAir();
				
				
			}
			// Update starts another WaitBlow each frame while stars remain to burst; every copy
			// shares lostStarNum, so together they spawn exactly lostStar stars, and the first to
			// finish zeroes lostStar.
			if(lostStar>0){
				//对WaitBlow协程返回的时间为0进行调用
				StartCoroutine("WaitBlow");
			}
		}
	}
	// 等待被爆星星的协程
	IEnumerator WaitBlow(){
		// Spawns one star per frame at lostPosition, at half scale and with its collider off so it
		// cannot be eaten again; starMove then moves it.
		while(lostStar>lostStarNum){
			lostStarNum=lostStarNum+1;
			GameObject star1;
			star1=Instantiate(tempStars) as GameObject;
			star1.GetComponent<BoxCollider>().enabled=false;
			star1.tag=null;
			// The int overload of Random.Range(1, 6) returns 1-5, so one of the clips star1 to
			// star5 plays.
			star1.GetComponent<tk2dSpriteAnimator>().Play("star" + Mathf.FloorToInt(Random.Range(1, 6)));
			star1.transform.localScale=new Vector3(0.5f,0.5f,0.5f);
			star1.transform.position=lostPosition;
			star1.AddComponent<starMove>();
			yield return 0;									
		}
		lostStar=0;
	}

	/// <summary>
	/// Pulls a star toward this object with factor 5*deltaTime; at 60 fps that is about 0.083, so
	/// the star covers roughly 8% of the remaining gap each frame and eases in without
	/// overshooting.
	/// </summary>
	void Move(Transform jinbiTransform){
		wantedHeight=transform.position.y;
		currentHeight=jinbiTransform.position.y;
		wantedWidth=transform.position.x;
		currentWidth=jinbiTransform.position.x;
		
		currentHeight=Mathf.Lerp(currentHeight,wantedHeight,5*Time.deltaTime);
		currentWidth=Mathf.Lerp(currentWidth,wantedWidth,5*Time.deltaTime);
		Vector3 pos=jinbiTransform.position;
		pos.y=currentHeight;
		pos.x=currentWidth;
		jinbiTransform.position=pos;
	}
	
	void ReadLeftOrRight(){
		// On Android tilt is quantized: beyond ±0.25 to ±0.5, ±0.1 to 0.25 to ±0.45, ±0.05 to 0.1
		// to ±0.3, and anything smaller is left as is and treated as no input. For example 0.07
		// becomes 0.3, a step of 400*dt*0.3*2 = 240*dt.
		if(Application.platform==RuntimePlatform.Android){
			float inputXiang=Input.acceleration.x;
			if(inputXiang>0.25f){
				inputXiang=0.5f;
			}else if(inputXiang<-0.25f){
				inputXiang=-0.5f;
			}else if(inputXiang>0.1f&&inputXiang<=0.25f){
				inputXiang=0.45f;
			}else if(inputXiang<-0.1f&&inputXiang>=-0.25f){
				inputXiang=-0.45f;
			}else if(inputXiang>0.05f){
				inputXiang=0.3f;
			}else if(inputXiang<-0.05f){
				inputXiang=-0.3f;
			}else{
			}
			if(inputXiang>0.05f){
				// Both branches give the same negative local-x step of size moveSpeed*dt*|tilt|*2
				// and differ only in the rotation set on this object and in Dir; a negative
				// moveSpeed from poison flips the step.
				role.transform.Translate(-moveSpeed *Time.smoothDeltaTime*inputXiang*2,0,0);
				transform.rotation=Quaternion.Euler(0,180,0);
				Dir=true;
			}else if(inputXiang<-0.05f){
				role.transform.Translate(moveSpeed *Time.smoothDeltaTime*inputXiang*2,0,0);
				transform.rotation=Quaternion.Euler(0,0,0);
				Dir=false;
			}else{
				role.transform.Translate(0,0,0);
			}
		}else{
			//判断玩家按下的是 上下左右 那个键
			if(Input.GetKey(KeyCode.A)){
				role.transform.Translate(-moveSpeed *Time.smoothDeltaTime,0,0);
				transform.eulerAngles=new Vector3(0,0,0);
				Dir=false;
			}
			if(Input.GetKey(KeyCode.D)){
				role.transform.Translate(-moveSpeed *Time.smoothDeltaTime,0,0);
				transform.eulerAngles=new Vector3(0,180,0);
				Dir=true;
			}
		}
	}
	
	//角色碰撞不同物体后的反应
	void OnTriggerEnter(Collider collider){
		if(collider.tag=="star"){
			// The collider is disabled so a star counts only once; the animation callback turns it
			// back on before hiding the star for reuse.
			collider.enabled=false;
			eatCount=eatCount+1;
			starCount.GetComponent<tk2dTextMesh>().text=eatCount.ToString();
			// maxChars is set to the digit count so the text mesh fits the number.
			starCount.GetComponent<tk2dTextMesh>().maxChars=eatCount.ToString().Length;
			starCount.GetComponent<tk2dTextMesh>().Commit();

			// Difficulty changes only when the count lands exactly on a threshold, e.g. 49 to 50
			// sets level 2; enemy hits can drop the count so it reaches the same threshold again.
			switch(eatCount){
				case 50:
					difficulty=2;
					break;
				case 100:
					difficulty=3;
					break;
				case 200:
					difficulty=4;
					break;
				case 300:
					difficulty=5;
					break;
				case 500:
					difficulty=6;
					break;
			}
			moveStatus=MoveStatus.Air;
			// While the ball is active, pickups do not override its constant rise.
			if(!chiqiu){
				ySpeed=upSpeed;
			}
			transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();//改变角色动画
			if(!chiyao){
				transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play("jump");
			}else{
				transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play("jump2");
			}
					
			// The star's current clip is kept, "jinbiDong" plays from the item library, and on
			// completion the original library and clip are restored so the pooled star looks right
			// when reused.
			tk2dSpriteAnimator anm=collider.GetComponent<tk2dSpriteAnimator>();
			starClip=anm.CurrentClip;
			anm.Library=anim;
			anm.Play("jinbiDong");
			tk2dUIAudioManager.Instance.Play(coinSound);
			
			anm.AnimationCompleted=delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
				collider.enabled=true;
				anm.Library=starAnim;
				anm.Play(starClip);
				collider.gameObject.SetActive(false);
			};
		}else if(collider.tag=="AI"){
			// Without a shield the player loses up to 25 stars: 40 becomes 15 with 25 bursting
			// out, while 10 becomes 0 with 10 bursting out; the enemy is destroyed instead of
			// returned to the pool.
			if(!dunpai){
				tk2dUIAudioManager.Instance.Play(shoushang);
				if(!chiqiu){
					ySpeed=upSpeed;
				}	
				lostPosition=collider.transform.position;
				Destroy(collider.gameObject);

				if(eatCount>=25){
					eatCount=eatCount-25;
					lostStar=25;
				}else{
					lostStar=eatCount;
					eatCount=0;
				}
				lostStarNum=0;
				
			 	starCount.GetComponent<tk2dTextMesh>().text=eatCount.ToString();
			 	starCount.GetComponent<tk2dTextMesh>().maxChars=eatCount.ToString().Length;
			 	starCount.GetComponent<tk2dTextMesh>().Commit();

			}else{
				// With the shield up the enemy is only deactivated and no stars are lost.
				if(!chiqiu){
					ySpeed=upSpeed;
				}
				collider.gameObject.SetActive(false);
			}
		}else if(collider.tag=="qiu"){
			collider.gameObject.SetActive(false);
			method_qiu();
		}else if(collider.tag=="san"){
			collider.gameObject.SetActive(false);
			method_san();
		}else if(collider.tag=="du"){
			tk2dUIAudioManager.Instance.Play(duSound);

			collider.gameObject.SetActive(false);
			method_du();   //吃了毒药后左右移动方向反转
		}else if(collider.tag=="citie"){
			//切换吸铁石时，停止未完成的协程
			StopCoroutine("WaitCitie");
			// The previous magnet is hidden before the new one takes its place.
			if(ChiCiTie){
				ChiCiTie.SetActive(false);
			}
		
			tk2dUIAudioManager.Instance.Play(daojuSound);
			ChiCiTie=collider.gameObject;
			ChiCiTie.GetComponent<tk2dSpriteAnimator>().Play("ChiCiTie");
			ChiCiTie.transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z);
			// Parenting makes the magnet follow the player until WaitCitie hides it after 8
			// seconds.
			ChiCiTie.transform.parent=transform;
			citie=true;
			StartCoroutine("WaitCitie",8f);
		}else if(collider.tag=="dunpai"){
			//切换盾牌时，停止未完成的协程
			StopCoroutine("WaitDunPai");
			collider.gameObject.SetActive(false);
			tk2dUIAudioManager.Instance.Play(daojuSound);

			// The AI branch reads this flag to decide whether stars are lost.
			dunpai=true;
			userdun.SetActive(true);
			
			//执行wait协程
			StartCoroutine("WaitDunPai",8f);
		}
	}
	
	//等待吸铁石效果结束
	IEnumerator WaitCitie(float waitTime){
		// Calling StopCoroutine by name in OnTriggerEnter cancels an earlier timer, so a new
		// pickup restarts the full 8 seconds.
		yield return new WaitForSeconds(waitTime);
		ChiCiTie.SetActive(false);
		citie=false;
	}
	
	/// <summary>
	/// Ends the shield after waitTime; a new shield pickup cancels this timer by name first and
	/// starts a fresh one.
	/// </summary>
	IEnumerator WaitDunPai(float waitTime){
		yield return new WaitForSeconds(waitTime);
		userdun.SetActive(false);
		dunpai=false;
	}
	
	//判断角色是否踩到了台阶
	float role_x=0;//角色x坐标
	float wantedHeight;
	float currentHeight;
	float wantedWidth;
	float currentWidth;
	float role_bottom;
	float floor_top;
	
	GameObject tempObj; //临时星星图片对象
	public tk2dTextMesh text1;
	public tk2dTextMesh text2;
	GameObject tempStar;//临时星星对象
	GameObject AI;
	GameObject daojusParent;
	
	void InTheAir(){
		// Motion is per frame, ySpeed*2, with no deltaTime scaling.
		role.transform.Translate(0,ySpeed*2,0);
					// Landings are tested only while falling, so a rising role passes through
					// platforms.
					if(ySpeed<=0){
					
						role_x=role.transform.localPosition.x;
						if(floors.Count>0){
							foreach(GameObject floor in floors){
								// Horizontally the edges must overlap by more than 40 units: with
								// a role half width of 30 and a floor half width of 100, the
								// centres must be less than 90 apart.
								if(Mathf.Abs(role_x-floor.transform.localPosition.x)-role.renderer.bounds.extents.x<floor.renderer.bounds.extents.x-40){
									
									role_bottom=role.transform.localPosition.y-role.renderer.bounds.extents.y;
									floor_top=floor.transform.localPosition.y+floor.renderer.bounds.extents.y;
									// Vertically the role's bottom must lie within the floor's
									// half height of the floor's centre.
									if(Mathf.Abs(role_bottom-floor.transform.localPosition.y)<=floor.renderer.bounds.extents.y){
										moveStatus=MoveStatus.Ground;
										// The role is snapped onto the floor top and given a
										// bounce of 12, higher than the 6.5 start speed; setting
										// Ground and then Air here changes only currentFloor.
										role.transform.localPosition=new Vector3(role.transform.localPosition.x,floor_top+role.renderer.bounds.extents.y,role.transform.localPosition.z);
										ySpeed=0;
										currentFloor=floor;
										moveStatus=MoveStatus.Air;
										
										tk2dUIAudioManager.Instance.Play(jumpsound);
										ySpeed=12;
										// The return right after Remove is needed, since
										// continuing a foreach over an ArrayList modified this way
										// would throw InvalidOperationException.
										floors.Remove(floor);
										
										
										// The potion counts bounces and ends on the fifth,
										// restoring upSpeed.
										if(chiyao){
											yaoCount=yaoCount+1;
											if(yaoCount==5){
												chiyao=false;
												yao.SetActive(false);
												upSpeed=oldSpeed;
												daoju=false;	
											}	
										}
										transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
										if(!chiyao){
											transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play("jump");
										}else{
											transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play("jump2");
										}

										
										return;	//落脚到台阶上，结束此次函数执行
									}
								}
							}
						}

					}
					// Gravity is applied only on frames without a landing.
					ySpeed=ySpeed-yGravity;
	}
	
	void LateUpdate(){
		// Settlement runs while time is stopped and stopObj is inactive.
		if(Time.timeScale==0f && !stopObj.activeSelf){
			//停止游戏，开始动态结算星星
			if(eatCount>0){
				if(!updateCoinOver){
					// The reward uses integer division and is written once: 100 stars store 6.
					ToolXML.UpdateXml("jinbi",Mathf.FloorToInt(eatCount/15));
					updateCoinOver=true;
				}
				
				// The counter drains by 1 per frame up to 150 stars, adding a coin at each
				// multiple of 15. From 1500 up it drains by 150 per frame and adds 10 coins, and
				// between those by 15 per frame with one coin. For example 160 drains to 145 in
				// one frame and then steps by 1; at 0 the audio stops.
				if(eatCount<=150){
					eatCount=eatCount-1;
					tk2dUIAudioManager.Instance.Play(Sound_jisuan);
					if(eatCount%15==0){
						coin=coin+1;
					}
				}else if(eatCount>=1500){
					eatCount=eatCount-150;
					coin=coin+10;
					tk2dUIAudioManager.Instance.Play(Sound_jisuan);
				}else{
					eatCount=eatCount-15;
					coin=coin+1;
					tk2dUIAudioManager.Instance.Play(Sound_jisuan);
				}
				text1.text=eatCount.ToString();
				text1.maxChars=eatCount.ToString().Length;
				text1.Commit();
				text2.text=coin.ToString();
				text2.maxChars=coin.ToString().Length;
				text2.Commit();
			}else{
				tk2dUIAudioManager.Instance.GetComponent<AudioSource>().Stop();
			}
	}
		//背景
		Transform oldBgTransform=oldBgGround.transform.FindChild("bg");
		
		// A new ground tile is placed 1000 units above once the role is within 512 of the current
		// tile's "bg" child, taken from the pool's last "bg" entry when there is one.
		if(Mathf.Abs(role.transform.position.y-oldBgTransform.position.y)<512){
			newbgGround=GameObjectPool.GetInstance().BorrowLast("bg");
			if(newbgGround==null){
				newbgGround=Instantiate(oldBgGround) as GameObject;
			}
			BgStates=BgStates+1;
			newbgGround.name="bgGround"+BgStates;
			newbgGround.transform.position=oldBgGround.transform.position+new Vector3(0,1000,0);
			newbgGround.transform.localScale=new Vector3(h,1,1);
			newbgGround.transform.parent=bgGrounds.transform;
			newbgGround.transform.localScale=Vector3.one;
			oldBgGround=newbgGround;
		}
	
	///////////////////////////////////////////////////////////////////////	
		Transform oldTransform=oldBg3.transform;
		// When the current top "bgz" tile is less than 512 above the role, the next one is placed
		// 2048 higher.
		if(oldTransform.position.y-role.transform.position.y<512){
			GameObject newbg3;
			newbg3=GameObjectPool.GetInstance().Borrow("bgz");
			if(newbg3==null){
				newbg3=Instantiate(oldBg3) as GameObject;
			}
			
			newbg3.name="bgz";
			newbg3.transform.position=oldBg3.transform.position+new Vector3(0,2048,0);
			
			Vector3 oldBg3Pos=newbg3.transform.localPosition;
			// The int Random.Range(1, 6) returns 1-5, which picks the sprite and BgMove speed;
			// kind 3 is also shifted to x 200.
			float kind=Mathf.Floor(Random.Range(1,6));
			newbg3.GetComponent<tk2dSprite>().SetSprite("bg3-"+kind);
			if(kind==4){
				newbg3.GetComponent<BgMove>().moveSpeed=0.8f;
			}else if(kind==5){
				newbg3.GetComponent<BgMove>().moveSpeed=0.05f;
			}else if(kind==2){
				newbg3.GetComponent<BgMove>().moveSpeed=0.36f;
			}else if(kind==3){
				newbg3.GetComponent<BgMove>().moveSpeed=0.36f;
				newbg3.transform.localPosition=new Vector3(200,oldBg3Pos.y,oldBg3Pos.z);
			}else{
				newbg3.GetComponent<BgMove>().moveSpeed=0.14f;
			}
			newbg3.transform.localScale=new Vector3(h,1,1);
			
			newbg3.transform.parent=backGround.transform;
			
			//背景替换
			oldBg3=newbg3;
			
			
			
			//添加流星
			GameObject newxing;
			// Each new "bgz" tile adds a meteor at x -400, 1500 above this object; Random.Range(1,
			// 3) gives sprite bg1 or bg2.
			newxing=GameObjectPool.GetInstance().Borrow("liuxing");
			if(newxing==null){
				newxing=Instantiate(xing) as GameObject;
			}
			newxing.name="liuxing";
			newxing.transform.parent=GameObject.Find("liuxing1").transform;
			newxing.transform.position=new Vector3(-400,transform.position.y+1500,xing.transform.position.z);
			newxing.GetComponent<tk2dSprite>().SetSprite("bg"+Mathf.Floor(Random.Range(1,3)));
		}
		//设置障碍
		if(refStates==0){
			float tempPerCount=Random.value;
			if(tempPerCount<=probabils[0,difficulty-1]){
				// The int overload returns 0-16, one of the 17 wall prefabs.
				int index=Mathf.FloorToInt(Random.Range(0,tempStarsObjs.Length));//星星组合取值
				
				tempObj=tempStarsObjs[index];
				
				tempStar=GameObjectPool.GetInstance().Borrow(tempObj.name);
				
				if(tempStar==null){
					tempStar=Instantiate(tempObj)as GameObject;
				}else{
					foreach(Transform t in tempStar.transform){
						t.gameObject.SetActive(true);
					}
				}
				
				tempStar.name=tempObj.name;
				
				//产生一个随机数，随机决定生成的临时墙靠左还是靠右分布
				float side=Random.Range(-1,1);
				if(side>=0){
					side=1;
				}else{
					side=-1;
				}
				
				// The wall is pushed to one side of a 585-wide band: for index 0 (width 225),
				// (585-225)/2 = 180, so x is -90 ± 180.
				tempStar_x=(585-tempWide[index])*side/2;
				
				//设置随机数生成的临时墙的位置
				tempStar.transform.position=new Vector3(-90+tempStar_x,starHight,0);
				tempStar.transform.parent = starObj.transform;
				
				//根据所选图片的高度设置新的高度坐标；90的上下偏移量
				starHight=starHight+tempHight[index]+90;
				refSpace=0;
			}else if(tempPerCount>probabils[0,difficulty-1] && tempPerCount<=probabils[1,difficulty-1]){//按难度概率生成星星
				//星星对象的池化中返回一个星星对象，如果为空，返回一个新的星星对象
				tempStar=GameObjectPool.GetInstance().Borrow("tempStar");
				
				if(tempStar==null){
					tempStar=Instantiate(tempStars) as GameObject;
				}
				
				tempStar.name="tempStar";
				
				if(Random.value>probabils[1,difficulty-1]){
					tempStar.transform.localScale=new Vector3(0.5f,0.5f,0.5f);
				}
				tempStar.GetComponent<tk2dSpriteAnimator>().Play("star" + Mathf.FloorToInt(Random.Range(1, 6)));
				tempStar.transform.position=new Vector3(Random.Range(-300,300),starHight,0);
				tempStar.transform.parent = starObj.transform;
				starHight=starHight+45;
				refSpace=0;
			}else{
				// An empty row still advances the cursor by 45; the fourth empty row in a row
				// forces a star.
				starHight=starHight+45;
				refSpace++;
				if(refSpace>=4){
					tempStar=GameObjectPool.GetInstance().Borrow("tempStar");
					if(tempStar==null){
						tempStar=Instantiate(tempStars) as GameObject;
					}
					tempStar.GetComponent<tk2dSpriteAnimator>().Play("star" + Mathf.FloorToInt(Random.Range(1, 6)));
					tempStar.transform.position=new Vector3(Random.Range(-300,300),starHight,0);
				tempStar.transform.parent = starObj.transform;
					starHight=starHight+45;
					refSpace=0;
				}
			}
		}else if(refStates==2){   //道具
			// Items are spaced 2048 units apart.
			daojuHight=daojuHight+2048;	//更新道具高度
			//按难度概率生成普通道具，否则生成毒药
			if(Random.value<daojus[difficulty-1]){
				// The int Range(0, 4) gives 0-3 (qiqiu, san, dunpai, citie); otherwise index 4,
				// "du", is used.
				indexDaoju=Mathf.FloorToInt(Random.Range(0,4));
			}else{
				indexDaoju=4;
			}
			daojuObj=ranDaojus[indexDaoju];
			//读取随机道具				
			GameObject newDaoju=GameObjectPool.GetInstance().Borrow(daojuObj.name);
			if(newDaoju==null){
				newDaoju=Instantiate(daojuObj) as GameObject;
			}
			newDaoju.name=daojuObj.name;
			newDaoju.transform.parent=daojusParent.transform;
			newDaoju.transform.position=new Vector3(Mathf.FloorToInt(Random.Range(-300,300)),daojuHight,-1);
			// Back to idle until the checks below pick a state again.
			refStates=1;

		}else if(refStates==3){ //AI  
			// Enemies are spaced 1024 apart and reuse the star prefab, retagged "AI" and playing
			// clip "AI".
			AIHight=AIHight+1024;
			//按难度概率刷出AI
			if(Random.value<AIs[difficulty-1]){
				AI=GameObjectPool.GetInstance().Borrow("AI");
				if(AI==null){
					AI=Instantiate(tempStars) as GameObject;
				}
				AI.GetComponent<tk2dSpriteAnimator>().Play("AI");
				AI.name="AI";
				AI.tag="AI";
				AI.transform.position=new Vector3(Random.Range(-300,300),AIHight,-2);
				AI.transform.parent = AIObj.transform;				
				
			}
			refStates=1;
		}//if  refStates
		
		//设置刷新点，判断生成那个对象
		if(starHight-transform.position.y>2048){
			refStates=1;
		}else if(starHight-transform.position.y<1024){
			refStates=0;
		}
		if(daojuHight-transform.position.y<2048){
			refStates=2;
		}
		if(AIHight-transform.position.y<1024){
			refStates=3;
		}
		
		// While the magnet is active, stars within 300 units are pulled in.
		if(citie){
			foreach(GameObject obj in starObjs){
				if(obj && Vector3.Distance(transform.position,obj.transform.position)<300){
					Move(obj.transform);
				}
			}
		}
	}
	
	private void FindStar(){
		// Refreshes the star list used by the magnet.
		starObjs=GameObject.FindGameObjectsWithTag("star");
		foreach(Transform obj in starObj.transform){
			// Star objects more than 2500 below are returned to the pool and reparented to
			// starHide, out of the star container.
			if(transform.position.y-obj.transform.position.y>2048+452){
				GameObjectPool.GetInstance().Return(obj.name,obj.gameObject);
				obj.parent = starHide;
			}
		}
		
		// Items more than 1000 below go back to the pool, only one per call because of the break.
		foreach(Transform obj in daojusParent.transform){
			if(transform.position.y-obj.transform.position.y>1000){
				GameObjectPool.GetInstance().Return(obj.name,obj.gameObject);
				obj.parent = starHide;
				break;
			}
		}
		
		// At most 3 ground tiles are kept by returning the oldest child.
		if(bgGrounds.transform.childCount>3){
			GameObjectPool.GetInstance().Return("bg",bgGrounds.transform.GetChild(0).gameObject);
			System.GC.Collect();
		}
		if(backGround.transform.childCount>2){
			GameObjectPool.GetInstance().Return("bgz",backGround.transform.FindChild("bgz").gameObject);
		}
		
		
		// Enemies more than 1048 below are returned, only one per call.
		foreach(Transform obj in AIObj.transform){
			if(transform.position.y-obj.transform.position.y>1048){
				GameObjectPool.GetInstance().Return("AI",obj.gameObject);
				obj.parent = starHide;
				break;
			}
		}
	}

	//吃到降落伞道具执行的方法
	void method_san(){
		// daojuClear cancels any running timed item first, so item effects do not stack; the
		// parachute lasts 10 seconds.
		daojuClear();
		if(!daoju){
			daoju=true;
			sanSound=true;
			chisan=true;
			StartCoroutine("WaitSan",10f);
		}
	}

	//吃到毒道具执行的方法
	void method_du(){
		daojuClear();
		if(!daoju){
			daoju=true;
			tk2dUIAudioManager.Instance.Play(duSound);
			
			chidu=true;
			// Negating moveSpeed reverses steering until WaitDu or daojuClear restores it.
			moveSpeed=-moveSpeed;
			du.SetActive(true);
			StartCoroutine("WaitDu",10);
		}
	}

	/// <summary>
	/// Resets every timed-item flag, hides the item icons and restores base speeds; stopping by
	/// name works because these coroutines are started by name.
	/// </summary>
	void daojuClear(){
		StopCoroutine("WaitDu");
		StopCoroutine("WaitSan");
		StopCoroutine("WaitQiu");
		
		chiqiu=false;
		daoju=false;
		chisan=false;
		chiyao=false;
		chidu=false;
		qiu.SetActive(false);
		san.SetActive(false);
		du.SetActive(false);
		yao.SetActive(false);
		moveSpeed=OldMoveSpeed;
		upSpeed=oldSpeed;
		yGravity=oldGravity;
	}
	void method_qiu(){
		daojuClear();
		daoju=true;
		chiqiu=true;
		qiu.SetActive(true);
		// Cuts sideways speed by 20%, from 400 to 320.
		moveSpeed=moveSpeed-moveSpeed*0.2f;
		// With zero gravity the role rises a constant 16 units per frame for 8 seconds.
		ySpeed=8f;
		yGravity=0;
		StartCoroutine("WaitQiu",8f);
		
	}
	
	/// <summary>
	/// Hides the item purchase panel.
	/// </summary>
	void quitPay(){
		daojuPay.SetActive(false);
	}
	
	//使用毒药道具后执行的协程
	IEnumerator WaitDu(float waitTime){
		// Ends the poison effect after waitTime and restores steering speed.
		yield return new WaitForSeconds(waitTime);
		chidu=false;
		daoju=false;
		du.SetActive (false);
		moveSpeed=OldMoveSpeed;
		
	}

	//使用降落伞道具后执行的协程
	IEnumerator WaitSan(float waitTime){
		// Ends the parachute after waitTime and restores normal gravity.
		yield return new WaitForSeconds(waitTime);
		chisan=false;
		san.SetActive (false);
		yGravity=oldGravity;
		daoju=false;
	}
	
	IEnumerator WaitQiu(float waitTime){
		// Ends the ball after waitTime, restoring gravity and sideways speed.
		yield return new WaitForSeconds(waitTime);
		daoju=false;
		chiqiu=false;
		yGravity=oldGravity;
		qiu.SetActive(false);
		moveSpeed=OldMoveSpeed;
	}
	IEnumerator WaitHuoyan(float waitTime){
		// Ends the huoyan effect after waitTime, restoring gravity and upSpeed.
		yield return new WaitForSeconds(waitTime);
		daoju=false;
		yGravity=oldGravity;
		huoyan.SetActive(false);
		upSpeed=oldSpeed;
	}
	
	///////////////////////////////////////////////
	private void addGold(int p){
		// p from 1 to 4 adds 200, 800, 700 or 1000 to "jinbi" and then closes the recharge panel.
		int[] moneys=new int[]{200,800,700,1000};
		ToolXML.UpdateXml("jinbi",moneys[p-1]);
		chongzhi.SetActive(false);
		Destroy(chongzhi.GetComponent<WinStyle>());
		
	}
	
	void Submit(){
		string[] payCodes=new string[]{"PAYCODE_PLACEHOLDER_1","PAYCODE_PLACEHOLDER_2"};
		// Plan 0 sends nothing; Pay_Gold gets the 0-based plan, this object's name and
		// "resultOther", the name of the handler below.
		if(plan!=0){
			PayManage.GetInstance().Pay_Gold(plan-1,gameObject.name,"resultOther");
		}
	}
	
	void resultOther(string msg){
			Debug.Log("Message $ result # msg = "+msg);
			
			int[] payType=new int[]{2,5};
			int[] plan_start=new int[]{1,2};
			// int.Parse runs before any branch, so msg must be numeric; PayEnd receives the result
			// plus 1, e.g. "0" becomes 1.
			AndroidTools.GetNetUntils.PayEnd(plan_start[plan-1],payType[plan-1],int.Parse(msg)+1);
			// On success gold is credited, the panel closes and the payment is recorded when the
			// network is connected.
			if(msg.Equals("0")){
				int[] plan2=new int[]{2,5};
				 addGold(plan);
				Debug.Log("billing number is success");
				
				
				xiaoshi();
				if(AndroidTools.GetNetUntils.isConnect()){
					
					AndroidTools.GetNetUntils.RecordPayInfo(plan2[plan-1]);

				}
				
			}else if(msg.Equals("1")){
				Debug.Log("billing number is failure");
			}else if(msg.Equals("2")){
				Debug.Log("billing number is cancel");
			}
	}

		
	/// <summary>
	/// Marks the clicked option by z depth, with all options at 1 and the clicked one at -0.1, and
	/// sets plan to match.
	/// </summary>
	public void MyDelegateFunc(tk2dUIItem obj)
	{
		cz1.transform.localPosition=new Vector3(cz1.transform.localPosition.x,
		                                        cz1.transform.localPosition.y,
		                                        1
		                                        );
		cz2.transform.localPosition=new Vector3(cz2.transform.localPosition.x,
		                                        cz2.transform.localPosition.y,
		                                        1
		                                        );
		obj.transform.localPosition=new Vector3(obj.transform.localPosition.x,
		                                        obj.transform.localPosition.y,
		                                        -0.1f
		                                        );
		                                     
		if(obj.gameObject==cz1){
			plan=1;
		}
		if(obj.gameObject==cz2){
			plan=2;
		}
		if(obj.gameObject==cz3){
			plan=3;
		}
		if(obj.gameObject==cz4){
			plan=4;
		}
	}
	
	//充值成功后隐藏充值页面
	void xiaoshi(){
		chongzhi.SetActive(false);
		Destroy(chongzhi.GetComponent<WinStyle>());
	}
	
	
	/// <summary>
	/// Closes the recharge panel without crediting anything.
	/// </summary>
	void PayCancle(){
		int[] plan2=new int[]{2,5};
		int[] plan=new int[]{1,2};
		chongzhi.SetActive(false);
		Destroy(chongzhi.GetComponent<WinStyle>());
	}
}
