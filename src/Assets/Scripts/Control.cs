/*
 * Runs one level of a vertical bouncing platform game on a single Unity MonoBehaviour: Start reads
 * saved settings and item counts through ToolXML and collects the platform objects, Update drives
 * sideways input and the air and landing physics every frame, and LateUpdate animates counter
 * labels and keeps background audio in step. Landing on a platform applies that platform tag's
 * effect and bounces the role up again. Item methods such as method_yao or method_qiu either spend
 * a stored item or open a purchase or recharge dialog and pause time. The NewOver field steps a
 * guided overlay sequence, with coroutines moving between its steps.
 */
using System;

using System.Collections;

using System.Collections.Generic;




using System.Xml.Serialization;

using UnityEngine;

public class Control : MonoBehaviour

{

	public GameObject role;

	public GameObject san;

	public GameObject yao;

	public GameObject du;

	public GameObject qiu;

	public int sanCount;

	public int yaoCount;

	public int duCount;

	public GameObject newPlay;

	public GameObject point_Back;

	public GameObject chongzhi;

	private bool chisan;

	private bool chiyao;

	private bool chidu;

	private bool chiqiu;

	private bool sanSound;

	public GameObject new2;

	public GameObject bk1;

	public GameObject daojuPay;

	public bool yunyou;

	public bool yunzuo;

	public GameObject ZPlane;

	public GameObject black;

	/// <summary>
	/// Platforms the landing test checks each frame; built in Start from the children of
	/// "tiaobans", then grown or shrunk as hidden, swapped or broken platforms change.
	/// </summary>
	private ArrayList floors;
	
	/// <summary>
	/// Broken platforms waiting to come back; WaitRecover restores them one per call, and
	/// TimeToFull restores all of them at once.
	/// </summary>
	private ArrayList vanishFloors;
	
	private GameObject currentFloor;
	
	/// <summary>
	/// Speed given on each bounce; Start adds minjie / 3 to it, and item effects change it for a
	/// while.
	/// </summary>
	public float upSpeed = 0.54f;

	public float ySpeed;

	private float oldSpeed;

	private float upJumpSpeed;

	private float yGravity = 0.3f;

	private float oldGravity;

	private float moveSpeed = 600f;

	private float OldMoveSpeed;

	private bool spaceFlag;

	private Vector3 screen;

	/// <summary>
	/// Ground means the role is standing on currentFloor; Air means gravity and the landing test
	/// run. A landing ends in Air again, so the role bounces at once.
	/// </summary>
	private Control.MoveStatus moveStatus;

	private float speed = 430f;

	/// <summary>
	/// Prices indexed by paydaoju - 1: 1 is the huoyan item (50), 2 the time item (60), 3 daliwan
	/// (70), 4 xingyun (50), 5 qiu (70).
	/// </summary>
	private int[] daojuPrice = new int[]
	{
		50,
		60,
		70,
		50,
		70
	};

	public float maxHigh = 3500f;

	private float minjie;

	private bool Dir;

	private float firstTime;

	private bool timeUp;

	public GameObject timeFull;

	private bool ready;

	public float guanka;

	public bool NewGame;

	/// <summary>
	/// Step of the overlay sequence: 1 to 4 are overlay steps, 6 to 10 point at item icon
	/// daoju-(NewOver - 5), 11 or more closes the overlay after 3 seconds, and 0 means no step.
	/// </summary>
	public int NewOver;

	private float h;

	private bool tan;

	private bool touch;

	public string xian;

	private GameObject tanhuang;

	private GameObject tagFloor;
	
	private Vector3 tagFloorPos;

	private GameObject xianjing;

	private bool daoju;

	public string yinyue;

	public GameObject huoyan;

	public GameObject huoju;

	private int huojuCount;

	private int huoyanCount;

	private int daliwanCount;

	private int timeCount;

	private int qiuCount;

	private int xingyunCount;

	/// <summary>
	/// Item counts in the order of the icons daoju-1 to daoju-5, used only to fill their labels in
	/// Start.
	/// </summary>
	private int[] userArr;

	/// <summary>
	/// One stored name shared by every hide platform; it holds the last six-character sprite name
	/// swapped out, so it is restored on that platform's next landing.
	/// </summary>
	private string oldSpriteName;

	private float stayTime = 3f;

	private string xuanguan;

	private int paydaoju;

	/// <summary>
	/// Names of lieban platforms landed on once; a second landing on a listed name breaks that
	/// platform.
	/// </summary>
	private ArrayList list = new ArrayList();

	private GameObject bag;

	public GameObject cz1;

	public GameObject cz2;

	public GameObject cz3;

	public GameObject cz4;

	public GameObject readys;

	public int readyState;

	public int findJewel;

	public GameObject daojuJin;

	private GameObject zanting;

	private GameObject compass;

	private GameObject star3;

	private AudioClip sansound;

	private AudioClip dusound;

	private AudioClip suiban;

	private AudioClip jumpsound;

	private AudioClip tanhuangSound;

	private bool recover;

	private string daguan;

	public GameObject skipButt;

	public GameObject smoke;

	public GameObject startEffect;

	public int jumpCount;

	private GameObject yanwu;

	private GameObject floorObjects;

	private GameObject beijing;

	private GameObject timeObj;

	private int oldOver;

	private GameObject stars;

	private float role_x;

	/// <summary>
	/// Label pop state read by LateUpdate: 1 grows TextObj, 2 shrinks it back, 0 does nothing.
	/// </summary>
	private int action;

	private GameObject TextObj;

	private float rate = 0.01f;

	private GameObject Sound;

	private string floorName;

	private float role_bottom;

	private float floor_top;

	private int playCount = 1;

	/// <summary>
	/// Selected recharge choice; Submit passes plan - 1 to the payment call, and resultOther
	/// indexes two-entry arrays with plan - 1, so it must be 1 or 2 there.
	/// </summary>
	private int plan = 1;
	
	private enum MoveStatus
	{
		Ground,
		
		Air
	}
	
	/// <summary>
	/// Loads clips and prefabs, sets up the platform list, reads saved state from ToolXML, and
	/// derives speeds and the height limit; every int.Parse and float.Parse throws if the saved
	/// value is not numeric.
	/// </summary>
	private void Start()
	{
		
		Application.targetFrameRate = 60;
		this.beijing = GameObject.Find("beijing");
		this.yanwu = GameObject.Find("yanwu");
		this.sansound = (Resources.Load("sanSound") as AudioClip);
		this.dusound = (Resources.Load("duSound") as AudioClip);
		this.suiban = (Resources.Load("suiSound") as AudioClip);
		this.jumpsound = (Resources.Load("jumpsound") as AudioClip);
		this.tanhuangSound = (Resources.Load("tanhuangSound") as AudioClip);
		this.star3 = (Resources.Load("star3") as GameObject);
		// Only cz1 and cz2 get the click handler here, so clicks can set plan only to 1 or 2.
		this.cz1.GetComponent<tk2dUIItem>().OnClickUIItem += new Action<tk2dUIItem>(this.MyDelegateFunc);
		this.cz2.GetComponent<tk2dUIItem>().OnClickUIItem += new Action<tk2dUIItem>(this.MyDelegateFunc);
		this.yinyue = ToolXML.ReadXml("sound");
		this.moveStatus = Control.MoveStatus.Air;
		this.floors = new ArrayList();
		this.vanishFloors = new ArrayList();
		this.floorObjects = GameObject.Find("tiaobans");
		foreach (Transform child in this.floorObjects.transform)
		{
			this.floors.Add(child.gameObject);
			// Hide platforms with an odd numeric name start out of the list; landing on the even
			// one just below, for example "4" for "5", adds them later.
			if (child.gameObject.tag == "hide" && int.Parse(child.name) % 2 != 0)
			{
				this.floors.Remove(child.gameObject);
			}
		}
		string[] freeXml = ToolXML.ReadFreeXml();
		this.minjie = float.Parse(freeXml[5]);
		this.guanka = float.Parse(freeXml[6]);
		this.xuanguan = ToolXML.ReadFreeXml()[7];
	
		
		this.huojuCount = int.Parse(freeXml[9]);
		this.huoyanCount = int.Parse(freeXml[11]);
		this.daliwanCount = int.Parse(freeXml[12]);
		this.xingyunCount = int.Parse(freeXml[3]);
		this.qiuCount = int.Parse(freeXml[13]);
		this.timeCount = int.Parse(freeXml[10]);
		// Same order as the daoju-1 to daoju-5 icons, so userArr[i - 1] labels icon i.
		this.userArr = new int[]
		{
this.xingyunCount,
			this.huoyanCount,
			this.daliwanCount,
			this.timeCount,
			this.qiuCount
		};
		for (int i = 1; i <= 5; i++)
		{
			GameObject daojuObj = GameObject.Find("daoju-" + i);
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "X" + this.userArr[i - 1];
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().maxChars = 4;
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
		}
		this.daguan = freeXml[8];
		// Short-circuit means xuanguan is parsed only when daguan is "1"; for example daguan "1"
		// and xuanguan "12" gives 3500, xuanguan "18" or any other daguan gives 4500.
		if (this.daguan == "1" && int.Parse(this.xuanguan) <= 17)
		{
			this.maxHigh = 3500f;
		}
		else
		{
			this.maxHigh = 4500f;
		}
		// Stage 1-1 starts the overlay at step 1 and stage 1-2 at step 6, the first item icon;
		// every other stage deletes the overlay objects.
		if (this.xuanguan == "1" && this.daguan == "1")
		{
			this.daojuJin.SetActive(true);
			this.NewOver = 1;
			this.bk1.SetActive(true);
		}
		else if (this.xuanguan == "2" && this.daguan == "1")
		{
			this.NewOver = 6;
			this.skipButt.SetActive(true);
		}
		else
		{
			UnityEngine.Object.Destroy(this.newPlay);
			UnityEngine.Object.Destroy(this.bk1);
		}
		// Example: minjie 1.5 gives upSpeed 0.54 + 0.5 = 1.04, and upJumpSpeed 5.04 for bounces
		// with Space held. The old values are kept so item effects can be undone.
		this.upSpeed += this.minjie / 3f;
		this.oldSpeed = this.upSpeed;
		this.oldGravity = this.yGravity;
		this.upJumpSpeed = this.upSpeed + 4f;
		this.OldMoveSpeed = this.moveSpeed;
		this.timeObj = GameObject.Find("time");
		this.firstTime = this.timeObj.transform.localScale.x;
		if (GameObject.Find("GameSound"))
		{
			GameObject.Find("GameSound").GetComponent<AudioSource>().clip = (Resources.Load("SoundBG" + this.daguan) as AudioClip);
		}
		this.h = GameObject.Find("GameObject").transform.localScale.x;
		Resources.UnloadUnusedAssets();
		// Random.Range with ints excludes the top value, so the sprite is one of poin-1 to poin-5.
		GameObject.Find("randPoint").GetComponent<tk2dSprite>().SetSprite("poin-" + UnityEngine.Random.Range(1, 6));
		this.zanting = GameObject.Find("zanting");
		this.compass = GameObject.Find("compass");
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Ends an overlay step 1 to 4 after waitTime seconds: undoes the z shifts made for steps 2 and
	/// 4, clears NewOver and hides the overlay, then schedules the next step.
	/// </summary>
	public IEnumerator waitTimeFor(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		this.NewGame = false;
		if (this.NewOver == 2)
		{
			GameObject.Find("Time").transform.position += new Vector3(0f, 0f, 40f);
		}
		else if (this.NewOver == 4)
		{
			GameObject.Find("dan0").transform.localPosition += new Vector3(0f, 0f, 175f);
			GameObject.Find("baoshi0").transform.localPosition += new Vector3(0f, 0f, 175f);
		}
		else if (this.NewOver == 3)
		{
			this.NewOver = 0;
		}
		this.NewOver = 0;
		this.newPlay.SetActive(false);
		base.StartCoroutine("waitTimeForPlay", 2);
	}

	/// <summary>
	/// Advances the sequence after the pause: playCount goes 1 to 2 on the first call, giving step
	/// 2; counts 3, 4 and 5 set NewOver back to 0 instead.
	/// </summary>
	private IEnumerator waitTimeForPlay(float time)
	{
		yield return new WaitForSeconds(time);
		playCount++;
		NewOver = playCount;
		if(NewOver == 3 || NewOver == 4 || NewOver == 5)
		{
			this.NewOver = 0;	
		}
	}

	private IEnumerator waitTimeForWait(float time)
	{
		yield return new WaitForSeconds(time);
		this.newPlay.SetActive(false);
		this.NewOver = 0;
		this.NewGame = false;
	}
	
	/// <summary>
	/// Ends the highlight of item icon daoju-(NewOver - 5) at once, holds NewOver at 0 for waitTime
	/// seconds so Update shows nothing, then moves to the next icon. Example: NewOver 6 becomes 7,
	/// and Update then highlights daoju-2.
	/// </summary>
	public IEnumerator waitTimeForDaoju(float waitTime)
	{
		GameObject.Find("daoju-" + (this.NewOver - 5)).transform.localPosition += new Vector3(0f, 0f, 9f);
		GameObject.Find("quan").transform.position -= new Vector3(0f, 200f, 0f);
		this.oldOver = this.NewOver;
		this.NewGame = false;
		this.newPlay.SetActive(false);
		this.oldOver++;
		this.NewOver = 0;
		yield return new WaitForSeconds(waitTime);
		this.NewOver = this.oldOver;
	}

	public IEnumerator waitTimeForPoint(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		this.readys.SetActive(true);
		GameObject.Find("randPoint").SetActive(false);
		base.StopCoroutine("waitTimeForPoint");
	}

	private void skip()
	{
		this.newPlay.SetActive(false);
		// Subtracting a z of -9 adds 9, undoing the -9 shift Update gave this icon; NewOver is
		// read before it is cleared.
		GameObject.Find("daoju-" + (this.NewOver - 5)).transform.localPosition -= new Vector3(0f, 0f, -9f);
		this.NewOver = 0;
		this.NewGame = false;
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Per frame: shows overlay steps, reads input and runs ground or air movement while the game
	/// runs, shrinks the time bar while it is full, and forces a garbage collection every 50th
	/// frame.
	/// </summary>
	private void Update()
	{
		// Nothing moves until startEffect is hidden, no overlay step is showing and findJewel
		// equals 3.
		if (!startEffect.activeSelf && !this.NewGame && findJewel.Equals(3))
		{
			if (Time.timeScale != 0f && readyState == 1)
			{
				this.zanting.GetComponent<BoxCollider>().enabled = true;
				if (this.NewOver > 0 && this.NewOver < 5)
				{
					this.NewGame = true;
					this.newPlay.SetActive(true);
					GameObject playObj = GameObject.Find("playpoint");
					GameObject playObj2;
					if (this.NewOver == 1)
					{
						playObj.GetComponent<tk2dSprite>().SetSprite("new1");
						playObj2 = (UnityEngine.Object.Instantiate(playObj) as GameObject);
						playObj2.name = "playpoint2";
						playObj2.GetComponent<tk2dSprite>().SetSprite("new2");
						playObj2.transform.parent = this.newPlay.transform;
						playObj2.transform.localPosition = new Vector3(0f, -80f, -1f);
						(this.beijing.GetComponent<PrefabBrick>().huojuArray[0] as GameObject).SetActive(true);
					}
					else if (this.NewOver == 2)
					{
						UnityEngine.Object.Destroy(GameObject.Find("playpoint2"));
						playObj.GetComponent<tk2dSprite>().SetSprite("new3");
						GameObject timePoint = GameObject.Find("Time");
						playObj.transform.position = timePoint.transform.position - new Vector3(0f, 70f, 0f);
						playObj.transform.localPosition -= new Vector3(0f, 0f, playObj.transform.localPosition.z + 1f);
						timePoint.transform.position -= new Vector3(0f, 0f, 40f);
					}
					else if (this.NewOver == 3)
					{
						base.StopAllCoroutines();
						playObj.GetComponent<MeshRenderer>().enabled = true;
						playObj.GetComponent<tk2dSprite>().SetSprite("new8");
						playObj.transform.parent = this.newPlay.transform;
						playObj.transform.localPosition = new Vector3(0f, 0f, -1f);
						
					}
					else if (this.NewOver == 4)
					{
						base.StopAllCoroutines();
						playObj.GetComponent<MeshRenderer>().enabled = false;
						GameObject.Find("dan0").transform.localPosition -= new Vector3(0f, 0f, 175f);
						GameObject.Find("baoshi0").transform.localPosition -= new Vector3(0f, 0f, 175f);
					}
					// String-named start so StopAllCoroutines in later steps can end it; step 2 is
					// shown by waitTimeForPlay after this ends.
					base.StartCoroutine("waitTimeFor", 4);
				}
				else if (this.NewOver > 5)
				{
					this.NewGame = true;
					this.newPlay.SetActive(true);
					GameObject playObj3 = GameObject.Find("playpoint");
					playObj3.GetComponent<tk2dSprite>().SetSprite("daoju" + (this.NewOver - 5));
					playObj3.transform.localPosition = new Vector3(0f, -360f, -1f);
					if (this.NewOver < 11)
					{
						// The icon moves forward 9 in z and the "quan" object jumps to it;
						// waitTimeForDaoju or skip moves it back by 9.
						GameObject.Find("daoju-" + (this.NewOver - 5)).transform.localPosition += new Vector3(0f, 0f, -9f);
						GameObject.Find("quan").transform.position = GameObject.Find("daoju-" + (this.NewOver - 5)).transform.position;
					}
					else
					{
						base.StartCoroutine("waitTimeForWait", 3);
					}
				}
				this.spaceFlag = false;
				if (Input.GetKey(KeyCode.Space))
				{
					this.spaceFlag = true;
				}
				this.ReadLeftOrRight();
				if (this.moveStatus == Control.MoveStatus.Ground)
				{
					this.role_x = this.role.transform.localPosition.x;
					// The role leaves the ground once its x is farther from the platform center
					// than the platform's half-width; for a half-width of 100, an offset of 101
					// starts the fall.
					if (Mathf.Abs(this.role_x - this.currentFloor.transform.localPosition.x) > this.currentFloor.renderer.bounds.extents.x)
					{
						this.moveStatus = Control.MoveStatus.Air;
						
					}
				}
				else if (this.moveStatus == Control.MoveStatus.Air)
				{
					if (this.chisan)
					{
						// While the san effect is on, falling uses gravity 0.02 instead of 0.3;
						// rising uses the normal value.
						if (this.ySpeed <= 0f)
						{
							this.yGravity = 0.02f;
							this.san.SetActive(true);
							if (this.yinyue != "0")
							{
								this.san.GetComponent<AudioSource>().clip = this.sansound;
							}
						}
						else
						{
							this.san.SetActive(false);
							this.yGravity = this.oldGravity;
						}
					}
					if (this.chiyao)
					{
						this.yao.transform.Rotate(Vector3.forward * Time.deltaTime * 360f);
						// Stars are spawned only while rising, taken from the pool first and
						// instantiated only when the pool returns null.
						if (this.ySpeed > 0f)
						{
							this.stars = GameObjectPool.GetInstance().Borrow("star");
							if (this.stars == null)
							{
								this.stars = (UnityEngine.Object.Instantiate(this.star3) as GameObject);
							}
							this.stars.transform.parent = GameObject.Find("rightDir").transform;
							this.stars.transform.position = this.role.transform.position - new Vector3(UnityEngine.Random.Range(-35, 35), 60f, -1f);
							if (UnityEngine.Random.value > 0.5f)
							{
								this.stars.transform.localScale = new Vector3(0.5f, 0.5f, 0f);
							}
						}
					}
					this.InTheAir();
				}
			}
			else
			{
				Camera.main.GetComponent<AudioSource>().Pause();
			}
			if (this.timeUp)
			{
				// Loses 0.2 of x scale per second, so a scale of 1 empties in 5 seconds;
				// Time.deltaTime is 0 while paused, so it stops then.
				this.timeObj.transform.localScale -= new Vector3(0.2f * Time.deltaTime, 0f, 0f);
				if (this.timeObj.transform.localScale.x <= 0f)
				{
					this.timeUp = false;
					this.timeFull.transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
					this.timeFull.SetActive(false);
					tk2dUIAudioManager.Instance.StopAllCoroutines();
					this.timeObj.GetComponent<timeUi>().timeHint = 0;
					this.timeObj.GetComponent<timeUi>().gameBack = false;
				}
			}
		}
		// At 60 frames per second this forces a collection about 1.2 times a second.
		if (Time.frameCount % 50 == 0)
		{
			GC.Collect();
		}
	}

	private void Awake()
	{
		this.Sound = GameObject.FindWithTag("Sound");
	}

	/// <summary>
	/// Runs the label pop and keeps UI and background sound in step with the yinyue setting and the
	/// pause state.
	/// </summary>
	private void LateUpdate()
	{
		// rate grows by 0.01 a frame while growing, so scale goes 1.01, 1.03, 1.06 and passes 1.5
		// on the tenth frame at 1.55, with rate then 0.11.
		if (this.action == 1)
		{
			this.TextObj.transform.localScale += Vector3.one * this.rate;
			this.rate += 0.01f;
			if (this.TextObj.transform.localScale.x > 1.5f)
			{
				this.action = 2;
			}
		}
		// A separate if, so shrinking starts the same frame action becomes 2; it shrinks by the
		// fixed rate, 0.11 in the example, until below 1, then snaps to 1 and resets rate.
		if (this.action == 2)
		{
			this.TextObj.transform.localScale -= Vector3.one * this.rate;
			if (this.TextObj.transform.localScale.x < 1f)
			{
				this.TextObj.transform.localScale = Vector3.one;
				this.action = 0;
				this.rate = 0.01f;
			}
		}
		if (this.yinyue != "0")
		{
			tk2dUIAudioManager.Instance.GetComponent<AudioSource>().mute = false;
		}
		else
		{
			tk2dUIAudioManager.Instance.GetComponent<AudioSource>().mute = true;
		}
		// Restarts the background source when it has stopped and sound is on; a paused game stops
		// it instead.
		if (!this.Sound.GetComponent<AudioSource>().isPlaying && this.yinyue != "0" && Time.timeScale != 0f)
		{
			this.Sound.GetComponent<AudioSource>().Play();
		}
		else if (Time.timeScale == 0f)
		{
			this.Sound.GetComponent<AudioSource>().Stop();
		}
	}

	/// <summary>
	/// Moves the role sideways from accelerometer tilt on Android, or from the A and D keys
	/// elsewhere, and records the facing in Dir.
	/// </summary>
	private void ReadLeftOrRight()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			// Tilt is stepped: above 0.25 gives 0.5, 0.1 to 0.25 gives 0.35, 0.08 to 0.1 gives
			// 0.3, and the negatives mirror these; smaller values pass unchanged.
			float inputXiang = Input.acceleration.x;
			if (inputXiang > 0.25f)
			{
				inputXiang = 0.5f;
			}
			else if (inputXiang < -0.25f)
			{
				inputXiang = -0.5f;
			}
			else if (inputXiang > 0.1f && inputXiang <= 0.25f)
			{
				inputXiang = 0.35f;
			}
			else if (inputXiang < -0.1f && inputXiang >= -0.25f)
			{
				inputXiang = -0.35f;
			}
			else if (inputXiang > 0.08f)
			{
				inputXiang = 0.3f;
			}
			else if (inputXiang < -0.08f)
			{
				inputXiang = -0.3f;
			}
			// Values inside ±0.05 leave the role still. Example: tilt 0.3 becomes 0.5, and 600 *
			// (1/60) * 0.5 * 2 moves 10 units a frame at 60 frames per second.
			if (inputXiang > 0.05f)
			{
				this.role.transform.Translate(-this.moveSpeed * Time.smoothDeltaTime * inputXiang * 2f, 0f, 0f);
				base.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
				this.Dir = true;
			}
			else if (inputXiang < -0.05f)
			{
				this.role.transform.Translate(this.moveSpeed * Time.smoothDeltaTime * inputXiang * 2f, 0f, 0f);
				base.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
				this.Dir = false;
			}
			else
			{
				this.role.transform.Translate(0f, 0f, 0f);
			}
		}
		else
		{
			if (Input.GetKey(KeyCode.A))
			{
				this.role.transform.Translate(-this.moveSpeed * Time.smoothDeltaTime, 0f, 0f);
				base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
				this.Dir = false;
			}
			if (Input.GetKey(KeyCode.D))
			{
				this.role.transform.Translate(-this.moveSpeed * Time.smoothDeltaTime, 0f, 0f);
				base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
				this.Dir = true;
			}
		}
	}

	/// <summary>
	/// Air step: handles one air jump, moves by ySpeed, keeps the swap platforms listed, plays
	/// platform animations, tests every listed platform for a landing while falling, then applies
	/// gravity.
	/// </summary>
	private void InTheAir()
	{
		// One air jump per bounce: jumpCount is reset to 0 only on landing.
		if (jumpCount == 0 && Input.GetKey(KeyCode.Mouse0))
		{
			ySpeed = 8;
			jumpCount++;
			smoke.transform.position = role.transform.position - new Vector3(0,40,0);
			this.smoke.transform.localScale = Vector3.zero;
			smoke.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
			smoke.GetComponent<SmokeEff>().sealdA = 1.0f;
			smoke.GetComponent<SmokeEff>().enabledControl = false;
		}
		// Vertical step is twice ySpeed per frame; with the default gravity of 0.3, a bounce of
		// 1.04 turns into a fall after 4 frames.
		this.role.transform.Translate(0f, this.ySpeed * 2f, 0f);
		// pingheng picks which named set, "fanping" or "fanshu", is added here; the landing loop
		// removes the other set.
		if (this.beijing.GetComponent<PrefabBrick>().pingheng)
		{
			foreach (Transform child in this.floorObjects.transform)
			{
				if (child.name == "fanping" && !this.floors.Contains(child.gameObject))
				{
					this.floors.Add(child.gameObject);
				}
			}
		}
		else
		{
			foreach (Transform child in this.floorObjects.transform)
			{
				if (child.name == "fanshu" && !this.floors.Contains(child.gameObject))
				{
					this.floors.Add(child.gameObject);
				}
			}
		}
		if (this.tan)
		{
			// Spring part slides down at 50 per second from the 55 set on landing until it reaches
			// 20.
			this.tanhuang.transform.FindChild("tanban-1").Translate(Vector3.down * Time.deltaTime * 50f);
			if (this.tanhuang.transform.FindChild("tanban-1").localPosition.y <= 20f)
			{
				this.tan = false;
			}
		}
		if (this.touch)
		{
			// A pressed platform rises at 100 per second back to its saved position, 40 units in
			// 0.4 seconds, and is then snapped exactly to it.
			this.tagFloor.transform.Translate(Vector3.up * Time.deltaTime * 100f);
			if (this.tagFloor.transform.position.y >= this.tagFloorPos.y)
			{
				this.tagFloor.transform.position = this.tagFloorPos;
				this.touch = false;
			}
		}
		if (this.ySpeed <= 0f)
		{
			this.role_x = this.role.transform.localPosition.x;
			foreach (GameObject floor in this.floors)
			{
				if (!this.beijing.GetComponent<PrefabBrick>().pingheng)
				{
					if (floor.name == "fanping")
					{
						// Break right after Remove, since changing an ArrayList inside foreach
						// would make the enumerator throw; the landing test is skipped for that
						// frame and one entry goes per frame.
						this.floors.Remove(floor);
						break;
					}
				}
				else if (floor.name == "fanshu")
				{
					this.floors.Remove(floor);
					break;
				}
				// Horizontal overlap with a 30-unit margin: role half-width 20 and platform
				// half-width 100 give a hit at 80 apart (60 < 70) and a miss at 100 apart (80 is
				// not < 70).
				if (Mathf.Abs(this.role_x - floor.transform.localPosition.x) - this.role.renderer.bounds.extents.x < floor.renderer.bounds.extents.x - 30f)
				{
					this.role_bottom = this.role.transform.localPosition.y - this.role.renderer.bounds.extents.y;
					this.floor_top = floor.transform.localPosition.y + floor.renderer.bounds.extents.y;
					// Vertical test: the role's bottom must be within the platform's half-height
					// of its center, so a fast fall can pass through a thin platform between
					// frames.
					if (Mathf.Abs(this.role_bottom - floor.transform.localPosition.y) <= floor.renderer.bounds.extents.y)
					{
						this.moveStatus = Control.MoveStatus.Ground;
						this.role.transform.localPosition = new Vector3(this.role.transform.localPosition.x, this.floor_top + this.role.renderer.bounds.extents.y, this.role.transform.localPosition.z);
						this.ySpeed = 0f;
						this.currentFloor = floor;
						this.moveStatus = Control.MoveStatus.Air;
						if (floor.tag == "tanban")
						{
							// A spring starts the new bounce at 3, to which upSpeed is added
							// below, for example 3 + 1.04.
							this.ySpeed = 3f;
							this.tanhuang = floor.gameObject;
							this.tanhuang.transform.FindChild("tanban-1").localPosition = new Vector3(1.5f, 55f, 1f);
							tk2dUIAudioManager.Instance.Play(this.tanhuangSound);
							this.tan = true;
						}
						else if (floor.tag == "chuansong")
						{
							// Teleports pair by name: an even name pairs with the next number and
							// an odd one with the previous, so "4" and "5" link; the move happens
							// only if the partner is also tagged chuansong.
							if (int.Parse(floor.name) % 2 == 0)
							{
								GameObject pair = GameObject.Find(int.Parse(floor.name) + 1 + "");
								if (pair.tag == "chuansong")
								{
									this.role.transform.position = pair.transform.position;
								}
							}
							else
							{
								GameObject pair = GameObject.Find(int.Parse(floor.name) - 1 + "");
								if (pair.tag == "chuansong")
								{
									this.role.transform.position = pair.transform.position;
								}
							}
						}
						else if (floor.tag == "yunduo")
						{
							if (floor.GetComponent<yunMove>().move == 0)
							{
								floor.GetComponent<yunMove>().move = 1;
								if (floor.name == "yunyou")
								{
									floor.GetComponent<yunMove>().moveyou = true;
								}
								else
								{
									floor.GetComponent<yunMove>().moveyou = false;
								}
							}
						}
						else if (floor.tag == "hide")
						{
							GameObject[] hides = GameObject.FindGameObjectsWithTag("hide");
							if (int.Parse(floor.name) % 2 == 0)
							{
								tk2dSprite sprite = floor.transform.GetChild(0).GetComponent<tk2dSprite>();
								// A six-character sprite name means the partner is hidden:
								// appending "0" makes it seven characters and shows the partner
								// numbered one higher; landing again restores the stored name and
								// hides it.
								if (sprite.CurrentSprite.name.Length == 6)
								{
									this.oldSpriteName = sprite.CurrentSprite.name;
									sprite.SetSprite(sprite.CurrentSprite.name + 0);
									foreach (GameObject hiddenFloor in hides)
									{
										if (hiddenFloor.name == int.Parse(floor.name) + 1 + "")
										{
											hiddenFloor.renderer.enabled = true;
											this.floors.Add(hiddenFloor);
										}
									}
								}
								else
								{
									sprite.SetSprite(this.oldSpriteName);
									foreach (GameObject hiddenFloor in hides)
									{
										if (hiddenFloor.name == int.Parse(floor.name) + 1 + "")
										{
											hiddenFloor.renderer.enabled = false;
											this.floors.Remove(hiddenFloor);
										}
									}
								}
							}
						}
						else if (floor.tag != "ground" && floor.tag != "fanban" && floor.tag != "piaoyi" && floor.tag != "piaoban" && floor.name != "jianban")
						{
							this.tagFloor = floor;
							this.tagFloorPos = this.tagFloor.transform.position;
							this.tagFloor.transform.position -= new Vector3(0f, 40f, 0f);
							this.touch = true;
						}
						tk2dUIAudioManager.Instance.Play(this.jumpsound);
						// New bounce speed: spring start or 0 plus upSpeed, or upJumpSpeed when
						// Space was held on this frame.
						this.ySpeed = this.ySpeed + ((!this.spaceFlag) ? this.upSpeed : this.upJumpSpeed);
						this.jumpCount = 0;
						if (this.chisan)
						{
							this.sanCount++;
							// The san effect lasts five landings, then speeds and gravity return
							// to their saved values.
							if (this.sanCount == 5)
							{
								this.chisan = false;
								this.san.SetActive(false);
								this.yGravity = this.oldGravity;
								this.daoju = false;
								this.moveSpeed = this.OldMoveSpeed;
							}
						}
						if (floor.tag == "lieban")
						{
							this.floorName = floor.name;
							// First landing marks the platform cracked; the second plays the break
							// animation, and when it finishes the platform leaves floors and waits
							// in vanishFloors.
							if (!this.list.Contains(this.floorName))
							{
								this.list.Add(this.floorName);
								floor.GetComponent<tk2dSprite>().SetSprite("lieban2");
							}
							else
							{
								tk2dSpriteAnimator anim = floor.AddComponent<tk2dSpriteAnimator>();
								anim.Library = (Resources.Load("DaojuSpriteAnimation", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation);
								anim.Play("suilie");
								tk2dUIAudioManager.Instance.Play(this.suiban);
								anim.AnimationCompleted = delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
								{
									this.list.Remove(floor.name);
									this.floors.Remove(floor);
									this.vanishFloors.Add(floor);
									floor.SetActive(false);
								};
							}
						}
						else if (floor.tag == "piaoyi")
						{
							floor.transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("zayan");
						}
						else if (floor.tag == "duanmu")
						{
							tk2dSpriteAnimator anim = floor.AddComponent<tk2dSpriteAnimator>();
							anim.Library = (Resources.Load("DaojuSpriteAnimation", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation);
							anim.Play("duanmu");
							tk2dUIAudioManager.Instance.Play(this.suiban);
							anim.AnimationCompleted = delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
							{
								this.floors.Remove(floor);
								this.vanishFloors.Add(floor);
								floor.SetActive(false);
							};
						}
						else if (floor.tag == "xianjing")
						{
							floor.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("xianjing-2");
							this.xian = floor.name;
						}
						GetComponent<tk2dSpriteAnimator>().Stop();
						this.yanwu.GetComponent<tk2dSpriteAnimator>().Stop();
						this.yanwu.GetComponent<tk2dSpriteAnimator>().Play("qiti");
						if (this.Dir)
						{
							this.yanwu.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
						}
						else
						{
							this.yanwu.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
						}
						this.yanwu.transform.localPosition = base.transform.localPosition;
						if (!this.chiyao)
						{
							GetComponent<tk2dSpriteAnimator>().Play("jump");
						}
						else
						{
							GetComponent<tk2dSpriteAnimator>().Play("jump2");
						}
						// recover lets only one WaitRecover run at a time; the break animation
						// finishes after a landing, so the restore is usually started by a later
						// landing.
						if (!this.recover && this.vanishFloors.Count > 0)
						{
							this.recover = true;
							base.StartCoroutine("WaitRecover", 3);
						}
						return;
					}
				}
			}
		}
		// Near the top of a bounce, ySpeed between 0 and -0.5, gravity drops to 0.015 for a short
		// hang; the huoyan, san and qiu effects keep their own gravity.
		if (!this.huoyan.activeSelf && !this.chisan && !this.chiqiu)
		{
			if (this.ySpeed < 0f && this.ySpeed > -0.5f)
			{
				this.yGravity = 0.015f;
			}
			else
			{
				this.yGravity = this.oldGravity;
			}
		}
		this.ySpeed -= this.yGravity;
		// Clamps this object's own height, not the role's, at maxHigh.
		if (base.transform.localPosition.y >= this.maxHigh)
		{
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, this.maxHigh, base.transform.localPosition.z);
		}
	}
	/// <summary>
	/// Brings back the oldest broken platform after waitTime seconds, resets its sprite from the
	/// shared collection, and clears recover for the next landing to start another.
	/// </summary>
	private IEnumerator WaitRecover(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		if (vanishFloors.Count == 0)
		{
			this.recover = false;
			yield break;
		}
		GameObject floor = vanishFloors[0] as GameObject;
		floor.SetActive(true);
		this.floors.Add(floor);
		tk2dSprite sp = floor.GetComponent<tk2dSprite>();
		sp.Collection = (Resources.Load("PublicSpriteCollection", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
		if (floor.tag.Equals("lieban"))
		{		
			sp.SetSprite("lieban");
		}
		else if (floor.tag.Equals("duanmu"))
		{
			sp.SetSprite("duanmu");
		}
		vanishFloors.Remove(floor);
		this.recover = false;
	}
	/// <summary>
	/// daojuClear sets daoju to false, so the check after it always passes; the effect lowers
	/// sideways speed by 30 percent, for example 600 to 420.
	/// </summary>
	public void method_san()
	{
		daojuClear();
		if (!this.daoju)
		{
			this.daoju = true;
			this.sanSound = true;
			this.chisan = true;
			this.sanCount = 0;
			this.moveSpeed -= this.moveSpeed * 0.3f;
		}
	}
	/// <summary>
	/// Item use pattern shared by the stored-item methods: with stock, count down unless an overlay
	/// step is active, update and pop the icon label, and save the count; otherwise open the
	/// purchase dialog when jinbi covers the price, or the recharge dialog when not, pausing time.
	/// </summary>
	private void method_yao()
	{
		this.paydaoju = 3;
		if (this.daliwanCount > 0)
		{
			if (NewOver == 0)
			{
				this.daliwanCount--;
			}
			else
			{
				base.StartCoroutine("waitTimeForDaoju", 3);
			}

			GameObject daojuObj = GameObject.Find("daoju-3");
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "X" + this.daliwanCount;
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().maxChars = 4;
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
			if (this.TextObj)
			{
				this.TextObj.transform.localScale = Vector3.one;
			}
			this.TextObj = daojuObj.transform.GetChild(0).gameObject;
			this.action = 1;
			ToolXML.UpdateFreeXml("daliwan", this.daliwanCount);
			daojuClear();
			if (!this.daoju)
			{
				this.daoju = true;
				// Resets upSpeed before adding 2, so repeated use does not stack the boost.
				this.upSpeed = this.oldSpeed;
				this.chiyao = true;
				this.upSpeed += 2f;
				this.yao.SetActive(true);
				this.yaoCount = 0;
				Time.timeScale = 1f;
			}
		}
		else if (int.Parse(ToolXML.ReadXml("jinbi")) >= this.daojuPrice[this.paydaoju - 1])
		{
			
				this.daojuPay.SetActive(true);
			this.black.SetActive(true);
			this.daojuPay.AddComponent("WinStyle");
			Time.timeScale = 0f;
			
		}
		else
		{
			this.chongzhi.SetActive(true);
			this.black.SetActive(true);
			this.chongzhi.AddComponent("WinStyle");
			Time.timeScale = 0f;
		}
	}

	/// <summary>
	/// Starts the payment for the time refill; the payment manager replies by calling result on
	/// this object by name.
	/// </summary>
	public void ComeBack() 	{
		this.timeObj.GetComponent<timeUi>().clearState = 0;
		PayManage.GetInstance().Pay_Comeback(base.gameObject.name,  "result");
	}
	//预支付回调
	private void result(string msg)
	{
		Debug.Log("Message $ result # msg = " + msg);
		// msg must be numeric, or int.Parse throws before the success check; "0" is success.
		AndroidTools.GetNetUntils.PayEnd(11, 2,int.Parse(msg)+1);
		if(msg.Equals("0"))
		{
			Time.timeScale = 1f;
			//返回成功后  执行之前点击的按钮事件
			point_Back.SetActive(false);
			black.SetActive(false);
			UnityEngine.Object.Destroy(point_Back.GetComponent<WinStyle>());
			TimeToFull();
			if (AndroidTools.GetNetUntils.isConnect() == true) {
				AndroidTools.GetNetUntils.RecordPayInfo(2);
			}
		}else{
			this.timeObj.GetComponent<timeUi>().clearState = 1;
		}
	}

	/// <summary>
	/// Fills the time bar, makes Update start shrinking it, restores every broken platform at once
	/// and resumes time.
	/// </summary>
	private void TimeToFull(){
		this.timeFull.SetActive(true);
		this.timeFull.GetComponent<tk2dSpriteAnimator>().Play("timeFull");
		this.timeUp = true;
		foreach (GameObject floor in this.vanishFloors)
		{
			floor.SetActive(true);
			this.floors.Add(floor);
			tk2dSprite sp = floor.GetComponent<tk2dSprite>();
			sp.Collection = (Resources.Load("PublicSpriteCollection", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
			if (floor.tag == "lieban")
			{
				sp.SetSprite("lieban");
			}
			else if (floor.tag == "duanmu")
			{
				sp.SetSprite("duanmu");
			}
		}
		if (GameObject.Find("timeWarn")) {
			GameObject.Find("timeWarn").SetActive (false);
		}
		this.vanishFloors.Clear();
		tk2dUIAudioManager.Instance.Play(Resources.Load("timefull") as AudioClip);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Pauses first and resumes only on the stock path; the purchase and recharge paths leave time
	/// stopped for their dialogs.
	/// </summary>
	private void method_time()
	{
		if (Time.timeScale != 0f)
		{
			Time.timeScale = 0f;
		}
		this.paydaoju = 2;
		if (this.timeCount > 0)
		{
			if (this.NewOver == 0)
			{
				this.timeCount--;
			}
			else
			{
				base.StartCoroutine("waitTimeForDaoju", 3);
			}

			GameObject daojuObj = GameObject.Find("daoju-4");
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "X" + this.timeCount;
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().maxChars = 4;
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
			if (this.TextObj)
			{
				this.TextObj.transform.localScale = Vector3.one;
			}
			this.TextObj = daojuObj.transform.GetChild(0).gameObject;
			this.action = 1;
			ToolXML.UpdateFreeXml("shijian", this.timeCount);
			TimeToFull();
			Time.timeScale = 1f;
		}
		else if (int.Parse(ToolXML.ReadXml("jinbi")) >= this.daojuPrice[this.paydaoju - 1])
		{
			this.daojuPay.SetActive(true);
			this.black.SetActive(true);
			this.daojuPay.AddComponent("WinStyle");
			Time.timeScale = 0f;
		}
		else
		{
			this.chongzhi.SetActive(true);
			this.black.SetActive(true);
			this.chongzhi.AddComponent("WinStyle");
			Time.timeScale = 0f;
		}
	}
	private void method_huoyan()
	{
		this.paydaoju = 1;
		if (this.huoyanCount > 0)
		{
			if (NewOver == 0)
			{
				this.huoyanCount--;
			}
			else
			{
				base.StartCoroutine("waitTimeForDaoju", 3);
			}

			GameObject daojuObj = GameObject.Find("daoju-2");
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "X" + this.huoyanCount;
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().maxChars = 4;
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
			if (this.TextObj)
			{
				this.TextObj.transform.localScale = Vector3.one;
			}
			this.TextObj = daojuObj.transform.GetChild(0).gameObject;
			this.action = 1;
			ToolXML.UpdateFreeXml("huoyan", this.huoyanCount);
			daojuClear();
			if (!this.daoju)
			{
				this.daoju = true;
				this.huoyan.SetActive(true);
				// Cuts upSpeed by 40 percent and gravity to 30 percent, for example 0.3 to 0.09;
				// the gravity override in InTheAir is skipped while huoyan is active.
				this.upSpeed -= this.upSpeed * 0.4f;
				this.yGravity -= this.yGravity * 0.7f;
				Time.timeScale = 1f;
			}
		}
		else if (int.Parse(ToolXML.ReadXml("jinbi")) >= this.daojuPrice[this.paydaoju - 1])
		{
			this.daojuPay.SetActive(true);
			this.black.SetActive(true);
			this.daojuPay.AddComponent("WinStyle");
			Time.timeScale = 0f;
		}
		else
		{
			this.chongzhi.SetActive(true);
			this.black.SetActive(true);
			this.chongzhi.AddComponent("WinStyle");
			Time.timeScale = 0f;
		}
	}
	public void method_compass()
	{
		
		this.compass.renderer.enabled = true;
	}
	/// <summary>
	/// Uses no daojuClear: spawns three pickups from four prefabs, at x 0 to 1027 and y 80 to
	/// maxHigh, under the "test" object.
	/// </summary>
	public void method_xingyun()
	{
		this.paydaoju = 4;
		if (this.xingyunCount > 0)
		{
			for (int i = 0; i < 3; i++)
			{
				List<string> daojuList = new List<string>
				{
					"citie",
					"san",
					"compass",
					"dunpai"
				};
				int index = UnityEngine.Random.Range(0, 4);
				GameObject original = Resources.Load(daojuList[index]) as GameObject;
				GameObject newDaoju = UnityEngine.Object.Instantiate(original) as GameObject;
				newDaoju.transform.parent = GameObject.Find("test").transform;
				newDaoju.name = daojuList[index];
				newDaoju.transform.localPosition = new Vector3(UnityEngine.Random.Range(0, 1028), UnityEngine.Random.Range(80f,maxHigh), 0f);
			}
			if (NewOver == 0)
			{
				this.xingyunCount--;
			}
			else
			{
				base.StartCoroutine("waitTimeForDaoju", 3);
			}
			GameObject daojuObj = GameObject.Find("daoju-1");
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "X" + this.xingyunCount;
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().maxChars = 4;
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
			if (this.TextObj)
			{
				this.TextObj.transform.localScale = Vector3.one;
			}
			this.TextObj = daojuObj.transform.GetChild(0).gameObject;
			this.action = 1;
			ToolXML.UpdateFreeXml("xingyun", this.xingyunCount);
			Time.timeScale = 1f;
		}
		else if (int.Parse(ToolXML.ReadXml("jinbi")) >= this.daojuPrice[this.paydaoju - 1])
		{
			this.daojuPay.SetActive(true);
			this.black.SetActive(true);
			this.daojuPay.AddComponent("WinStyle");
			Time.timeScale = 0f;
		}
		else
		{
			this.chongzhi.SetActive(true);
			this.black.SetActive(true);
			this.chongzhi.AddComponent("WinStyle");
			Time.timeScale = 0f;
		}
	}
	public void method_du()
	{
		daojuClear();
		if (!this.daoju)
		{
			this.daoju = true;
			tk2dUIAudioManager.Instance.Play(this.dusound);
			this.chidu = true;
			this.moveSpeed = -this.moveSpeed;
			this.du.SetActive(true);
			base.StartCoroutine("WaitDu", 10f);
		}
	}
	/// <summary>
	/// Ends every item effect: stops the timed coroutines, hides all effect objects and restores
	/// saved speeds and gravity. Must run before a new effect so two never combine.
	/// </summary>
	private void daojuClear()
	{
		base.StopCoroutine("WaitDu");
		base.StopCoroutine("WaitQiu");
		this.daoju = false;
		this.chisan = false;
		this.chiyao = false;
		this.chidu = false;
		this.chiqiu = false;
		this.qiu.SetActive(false);
		this.san.SetActive(false);
		this.du.SetActive(false);
		this.yao.SetActive(false);
		this.huoyan.SetActive(false);
		this.moveSpeed = this.OldMoveSpeed;
		this.upSpeed = this.oldSpeed;
		this.yGravity = this.oldGravity;
	}
	/// <summary>
	/// Unlike the other items, the effect starts before the count is checked against NewOver.
	/// </summary>
	public void method_qiu()
	{
		this.paydaoju = 5;
		if (this.qiuCount > 0)
		{
			this.daojuClear();
			print(this.daoju);
			if (!this.daoju)
			{
				this.daoju = true;
				this.chiqiu = true;
				this.qiu.SetActive(true);
				this.moveSpeed -= this.moveSpeed * 0.2f;
				// Gravity 0 with ySpeed 1.5 lifts the role 3 units each frame until WaitQiu ends
				// it after 5 seconds.
				this.ySpeed = 1.5f;
				this.yGravity = 0f;
				base.StartCoroutine("WaitQiu", 5f);
			}
			if (NewOver == 0)
			{
				this.qiuCount--;
			}
			else
			{
				base.StartCoroutine("waitTimeForDaoju", 3);
			}

			GameObject daojuObj = GameObject.Find("daoju-5");
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "X" + this.qiuCount;
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().maxChars = 4;
			daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
			if (this.TextObj)
			{
				this.TextObj.transform.localScale = Vector3.one;
			}
			this.TextObj = daojuObj.transform.GetChild(0).gameObject;
			this.action = 1;
			ToolXML.UpdateFreeXml("qiu", this.qiuCount);
			Time.timeScale = 1f;
		}
		else if (int.Parse(ToolXML.ReadXml("jinbi")) >= this.daojuPrice[this.paydaoju - 1])
		{
			this.daojuPay.SetActive(true);
			this.black.SetActive(true);
			this.daojuPay.AddComponent("WinStyle");
			Time.timeScale = 0f;
		}
		else
		{
			this.chongzhi.SetActive(true);
			this.black.SetActive(true);
			this.chongzhi.AddComponent("WinStyle");
			Time.timeScale = 0f;
		}
	}
	/// <summary>
	/// Buys one of the item chosen by paydaoju: takes its price from jinbi, adds one to the saved
	/// and shown count, and closes the dialog; without enough jinbi it swaps to the recharge
	/// dialog.
	/// </summary>
	private void addDaoju()
	{
		if (int.Parse(ToolXML.ReadXml("jinbi")) >= this.daojuPrice[this.paydaoju - 1])
		{
			ToolXML.UpdateXml("jinbi", -this.daojuPrice[this.paydaoju - 1]);
			switch (this.paydaoju)
			{
			case 1:
				ToolXML.UpdateFreeXml("huoyan", 1);
				this.huoyanCount++;
				
				GameObject daojuObj = GameObject.Find("daoju-2");
				daojuObj.GetComponent<tk2dSprite>().SetSprite("huoyan");
				daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "X" + this.huoyanCount;
				daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().maxChars = 4;
				daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
				if (this.TextObj)
				{
					this.TextObj.transform.localScale = Vector3.one;
				}
				this.TextObj = daojuObj.transform.GetChild(0).gameObject;
				this.action = 1;
				break;
			case 2:
				ToolXML.UpdateFreeXml("shijian", 1);
				this.timeCount++;
				daojuObj = GameObject.Find("daoju-4");
				daojuObj.GetComponent<tk2dSprite>().SetSprite("TimeBiao");
				daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "X" + this.timeCount;
				daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().maxChars = 4;
				daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
				if (this.TextObj)
				{
					this.TextObj.transform.localScale = Vector3.one;
				}
				this.TextObj = daojuObj.transform.GetChild(0).gameObject;
				this.action = 1;
				break;
			case 3:
				ToolXML.UpdateFreeXml("daliwan", 1);
				this.daliwanCount++;
				daojuObj = GameObject.Find("daoju-3");
				daojuObj.GetComponent<tk2dSprite>().SetSprite("yao");
				daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "X" + this.daliwanCount;
				daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().maxChars = 4;
				daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
				if (this.TextObj)
				{
					this.TextObj.transform.localScale = Vector3.one;
				}
				this.TextObj = daojuObj.transform.GetChild(0).gameObject;
				this.action = 1;
				break;
			case 4:
				ToolXML.UpdateFreeXml("xingyun", 1);
				this.xingyunCount++;
				daojuObj = GameObject.Find("daoju-1");
				daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "X" + this.xingyunCount;
				daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().maxChars = 4;
				daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
				if (this.TextObj)
				{
					this.TextObj.transform.localScale = Vector3.one;
				}
				this.TextObj = daojuObj.transform.GetChild(0).gameObject;
				this.action = 1;
				break;
			case 5:
				ToolXML.UpdateFreeXml("qiu", 1);
				this.qiuCount++;
				daojuObj = GameObject.Find("daoju-5");
				daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "X" + this.qiuCount;
				daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().maxChars = 4;
				daojuObj.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
				if (this.TextObj)
				{
					this.TextObj.transform.localScale = Vector3.one;
				}
				this.TextObj = daojuObj.transform.GetChild(0).gameObject;
				this.action = 1;
				break;
			}
			this.daojuPay.SetActive(false);
			this.black.SetActive(false);
			UnityEngine.Object.Destroy(this.daojuPay.GetComponent<WinStyle>());
		}
		else
		{
			this.daojuPay.SetActive(false);
			this.chongzhi.SetActive(true);
		}
		// Time stays paused while an overlay step is showing.
		if (!this.NewGame)
		{
			Time.timeScale = 1f;
		}
	}
	private void quitPay()
	{
		if (!this.NewGame)
		{
			Time.timeScale = 1f;
		}
		this.daojuPay.SetActive(false);
		this.black.SetActive(false);
		UnityEngine.Object.Destroy(this.daojuPay.GetComponent<WinStyle>());
	}
	/// <summary>
	/// Ends the du effect after waitTime seconds; method_du negates moveSpeed, reversing sideways
	/// input until then.
	/// </summary>
	private IEnumerator WaitDu(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		this.chidu = false;
		this.daoju = false;
		this.du.SetActive(false);
		this.moveSpeed = this.OldMoveSpeed;
	}
	private IEnumerator WaitQiu(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		this.daoju = false;
		// The 0.18 is at once replaced by the saved gravity.
		this.yGravity = 0.18f;
		this.chiqiu = false;
		this.yGravity = this.oldGravity;
		this.qiu.SetActive(false);
		this.moveSpeed = this.OldMoveSpeed;
	}
	private IEnumerator WaitHuoyan(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		this.daoju = false;
		this.yGravity = this.oldGravity;
		this.huoyan.SetActive(false);
		this.upSpeed = this.oldSpeed;
	}
	private IEnumerator WaitAndPrint(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		this.daoju = false;
	}
	/// <summary>
	/// Adds jinbi for recharge choice p: 1 gives 200, 2 gives 800, 3 gives 700, 4 gives 1000.
	/// </summary>
	private void addGold(int p)
	{
		int[] moneys = new int[]
		{
200,
			800,
			700,
			1000
		};
		ToolXML.UpdateXml("jinbi", moneys[p - 1]);
		this.chongzhi.SetActive(false);
		this.black.SetActive(false);
		UnityEngine.Object.Destroy(this.chongzhi.GetComponent<WinStyle>());
	}
	private void Submit()
	{
		string[] array = new string[]
		{
"PAYCODE_1",
			"PAYCODE_2"
		};
		if (this.plan != 0)
		{
			// plan - 1 is the index passed to the payment manager; its reply arrives at
			// resultOther on this object by name.
			PayManage.GetInstance().Pay_Gold(plan - 1,  base.gameObject.name,  "resultOther");
		}
	}
	//计费点支付接口回调
	private void resultOther(string msg)
	{
		Debug.Log("Message $ result # msg = " + msg);
		// Arrays indexed by plan - 1; plan 1 sends 1 and 2 to PayEnd, plan 2 sends 2 and 5.
		int[] changyong = new int[]{2,5};
		int[] danci = new int[]{1,2};
		AndroidTools.GetNetUntils.PayEnd(danci[plan-1], changyong[plan-1],int.Parse(msg)+1);
		if(msg.Equals("0"))
		{
			int[] feida = new int[]{2,5};
			addGold(plan);
			// Resumes only when no overlay step is showing and the round is not over.
			if (!this.NewGame && !this.timeObj.GetComponent<timeUi>().GameOver)
			{
				Time.timeScale = 1f;
			}
			this.chongzhi.SetActive(false);
			black.SetActive(false);
			UnityEngine.Object.Destroy(this.chongzhi.GetComponent<WinStyle>());
			Debug.Log("billing number is success");
			//向服务器发送回调信息
			if (AndroidTools.GetNetUntils.isConnect() == true) {
				AndroidTools.GetNetUntils.RecordPayInfo(feida[plan-1]);
			}
		}
	}
	/// <summary>
	/// Marks the clicked recharge button by moving it to z -1 in front and the two others back to z
	/// 1, and stores its plan number.
	/// </summary>
	public void MyDelegateFunc(tk2dUIItem obj)
	{
		this.cz1.transform.localPosition = new Vector3(this.cz1.transform.localPosition.x, this.cz1.transform.localPosition.y, 1f);
		this.cz2.transform.localPosition = new Vector3(this.cz2.transform.localPosition.x, this.cz2.transform.localPosition.y, 1f);
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, -1f);
		if (obj.gameObject == this.cz1)
		{
			this.plan = 1;
		}
		if (obj.gameObject == this.cz2)
		{
			this.plan = 2;
		}
		if (obj.gameObject == this.cz3)
		{
			this.plan = 3;
		}
		if (obj.gameObject == this.cz4)
		{
			this.plan = 4;
		}
	}
	/// <summary>
	/// Closes the recharge dialog without paying, resuming time under the same rule as a successful
	/// payment.
	/// </summary>
	private void xiaoshi()
	{
		if (!this.NewGame && !this.timeObj.GetComponent<timeUi>().GameOver)
		{
			Time.timeScale = 1f;
		}
		this.chongzhi.SetActive(false);
		this.black.SetActive(false);
		UnityEngine.Object.Destroy(this.chongzhi.GetComponent<WinStyle>());
		int[] changyong = new int[]{2,5};
		int[] danci = new int[]{1,2};
	}
}
