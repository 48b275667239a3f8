/*
 * Runs a chapter-select screen with a stamina ("power") regeneration timer, gold and power
 * purchase popups, a gift pack and paid chapter unlocks. Start reads saved values through ToolXML,
 * fills the labels, wires click handlers, unlocks chapters by star totals or payment flags and may
 * slide straight to the second page. Update slides the "UI" object between local x 0 and -200
 * according to move and speed, and plays a scale animation on pop driven by popState. Purchase
 * methods pass this GameObject's name and a callback method name to PayManage; each callback
 * grants the goods only when its message is "0". Popups share the black mask: they are opened by
 * activating them and adding WinStyle, and closed by deactivating them and destroying that
 * component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// Payment callbacks are named as strings (GiftResult, payResult, PowerResults, UnlockResults), so
/// renaming those methods or changing the GameObject's name must be kept in step with the calls
/// that pass them.
/// </summary>
public class shopScript : MonoBehaviour
{
#region variable
    //记录第一页面UI滚动的速度
    private float speed;
    /// <summary>
    /// Per-frame scale step for the pop animation; it grows by 0.01 every frame while pop is
    /// growing, so the growth speeds up, and the shrink phase reuses the value it reached.
    /// </summary>
    private float rate = 0.01f;
    //记录相对于父物体UI的偏移量
    private float localX;
    //记录通关情况
    private string guanka;
    //记录面是否是第一页
    private bool FirstPage=true;

    private Vector3 dir;
    //记录页面物体
    private GameObject moveUI;
    //记录移动的状态 1是向左,2是向右,0停止移动
    private int move;

    /// <summary>
    /// chongzhi1 to chongzhi3 are set true when chapter 1, 2 or 3 is entered, whether by click,
    /// paid unlock or the resume path in Start; this class only writes them.
    /// </summary>
    public bool chongzhi1;

    public bool chongzhi2;

    public bool chongzhi3;
    //玩家礼包类型
    private string libaoIndex;
    //遮罩
    public GameObject black;

    /// <summary>
    /// num1 to num3 hold the star-total labels of chapters 1 to 3 as child text meshes.
    /// </summary>
    public GameObject num1;
    public GameObject num2;
    public GameObject num3;

    //活力值
    private int power;
    //金币
    private tk2dTextMesh userGold;
    private int gold;
    //解锁提示
    public GameObject tishi;

    /// <summary>
    /// poin is closed together with the other popups in PointDown and PayPass.
    /// </summary>
    public GameObject poin;

    public GameObject libao;

    /// <summary>
    /// poin1 and poin2 are active exactly when chapters 2 and 3 are still locked; MyDelegateFunc
    /// reads activeSelf to decide between opening the unlock prompt and entering the chapter.
    /// </summary>
    public GameObject poin1;

    public GameObject poin2;

    public GameObject lookover;

    //钥匙洞过关显示技能点
    public GameObject newMap;
    //支付第几关
    private int payPass;
    //充值选择物体
    private Vector3 arrowPos;
    //页面
    private Vector3 pagePos;
    //金币充值方案
    private int plan = 1;
    //体力充值方案
    private int planPower = 1;

    /// <summary>
    /// Star totals of chapters 1 to 3 as strings from Sum_xing, parsed again wherever they are
    /// compared.
    /// </summary>
    private string xing_1;
    private string xing_2;
    private string xing_3;
    //购买礼包UI
    public GameObject libaoUI;

    /// <summary>
    /// cz1 and cz2 are the gold options; cz3 and cz4 are also compared in both plan handlers.
    /// </summary>
    public GameObject cz1;
    public GameObject cz2;
    public GameObject cz3;
    public GameObject cz4;

    public GameObject chongzhi;

    public GameObject cz5_1;
    public GameObject cz5_2;

    public GameObject recharge;

    public GameObject pop;

    /// <summary>
    /// Label showing the current power value, looked up again by name in CountDown and
    /// OnApplicationPause.
    /// </summary>
    tk2dTextMesh power_txt;
    //记录系统时间
    private DateTime oldtime;

    /// <summary>
    /// Parent of the countdown labels; its children are shown or hidden together as a group.
    /// </summary>
    Transform timeText;

    tk2dTextMesh txt_minute;
    tk2dTextMesh txt_second;

    System.TimeSpan ts;

    /// <summary>
    /// Countdown to the next power point, decremented once per second by CountDown.
    /// </summary>
    int minutes = 0;
    int seconds = 0;

    /// <summary>
    /// Pop animation phase: 0 idle, 1 growing, 2 shrinking back to 1, 3 drifting upward;
    /// WaitAndPrint returns it to 0.
    /// </summary>
    int popState = 0;
    public bool showTime = true;

    /// <summary>
    /// isPause and isFocus are toggled by the pause and focus callbacks and are only read in their
    /// log lines.
    /// </summary>
    private bool isPause;
    private bool isFocus;
#endregion
#region defualt function

    //-----------------------------------------------------------------
    // 开始方法
    //-----------------------------------------------------------------
    void Start()
    {
        // Countdown labels are the children "txt0" and "txt2" of the object named "Txt".
        timeText = GameObject.Find("Txt").transform;

        txt_minute = timeText.FindChild("txt0").gameObject.GetComponent<tk2dTextMesh>();
        txt_second = timeText.FindChild("txt2").gameObject.GetComponent<tk2dTextMesh>();
        //地图上礼包显示
        libaoIndex = GiftCheck();
        // Saved values come back as strings, and int.Parse throws if the power entry is not
        // numeric.
        power = int.Parse(ToolXML.ReadXml("power"));
        power_txt = GameObject.Find("powerNub").GetComponent<tk2dTextMesh>();
        power_txt.text = power + string.Empty;
        power_txt.Commit(); 
        //读出上一次的系统时间
        oldtime = Convert.ToDateTime(ToolXML.ReadXml("time"));
        // Remaining time is 14 minutes minus the elapsed minutes component and 60 minus the
        // elapsed seconds; for example 3 min 20 s elapsed gives 11 and 40, and the first CountDown
        // tick, which runs at once, shows 11:39.
        ts = AndroidTools.GetNetUntils.getCurrTime().Subtract(oldtime);
        minutes = 14 - ts.Minutes;
        seconds = 60 - ts.Seconds;
        //打开活力值恢复倒计时
        InvokeRepeating("CountDown", 0.0f, 1.0f);

        // CountDown is repeated every second whatever the power, but it idles at 6 or more, so the
        // timer labels are only shown below that cap.
        if (power < 6)
        {
            foreach (Transform child in timeText)
            {
                child.gameObject.SetActive(true);
            }
        }
        //金币
        string gold = ToolXML.ReadXml("jinbi");
        // The local string gold hides the int field of the same name, and maxChars is set to its
        // length so the mesh can hold every digit.
        userGold = GameObject.Find("userGold").GetComponent<tk2dTextMesh>();
        userGold.text = gold + string.Empty;
        userGold.maxChars = gold.Length;
        userGold.Commit();

        // Gold option buttons go to MyDelegateFunction and power option buttons to
        // MyDelegateFunc2, which set plan and planPower.
        cz1.GetComponent<tk2dUIItem>().OnClickUIItem += MyDelegateFunction;
        cz2.GetComponent<tk2dUIItem>().OnClickUIItem += MyDelegateFunction;
        cz5_1.GetComponent<tk2dUIItem>().OnClickUIItem += MyDelegateFunc2;
        cz5_2.GetComponent<tk2dUIItem>().OnClickUIItem += MyDelegateFunc2;
        // World position of the page dots, restored by Update once the slide back to the first
        // page ends.
        pagePos = GameObject.Find("pages").transform.position;

        UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
        //获取背景音乐的开关
        string BGSound = ToolXML.ReadXml("sound");

        // GameSound may be absent; a "sound" setting of "0" stops the music and mutes UI sounds,
        // any other value starts the music if it is not already playing.
        if (GameObject.Find("GameSound"))
        {
            GameObject soundObj = GameObject.Find("GameSound");
            //判断
            if (BGSound == "0")
            {
                //关闭
                soundObj.GetComponent<AudioSource>().Stop();
                //开关
                tk2dUIAudioManager.Instance.GetComponent<AudioSource>().mute = true;
            }
            else if (!soundObj.GetComponent<AudioSource>().isPlaying && BGSound != "0")
            {
                soundObj.GetComponent<AudioSource>().Play();
                tk2dUIAudioManager.Instance.GetComponent<AudioSource>().mute = false;
            }
        }

        dir.Normalize();

        moveUI = GameObject.Find("UI");

        localX = GameObject.Find("GameObject").transform.localScale.x;

        // Resets timeScale to 1 in case the previous scene left the game paused.
        Time.timeScale = 1;

        // guanka is element 6 of the free save array and is compared with 75 to unlock chapter 4.
        guanka = (ToolXML.ReadFreeXml())[6];

        xing_1 = Sum_xing("1");
        xing_2 = Sum_xing("2");
        xing_3 = Sum_xing("3");
        num1.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = xing_1;
        num1.transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit();
        string fufei1 = ToolXML.ReadXml("fufei1");
        string fufei2 = ToolXML.ReadXml("fufei2");

        // Chapter 2 opens with at least 60 stars in chapter 1 or a saved fufei1 of "1"; otherwise
        // poin1 is shown, which marks it as locked for MyDelegateFunc.
        if (int.Parse(xing_1) >= 60 || fufei1=="1")
        {
            GameObject.Find("daguan2").GetComponent<tk2dUIItem>().enabled = true;
            GameObject.Find("zhezhao2").SetActive(false);
            num2.SetActive(true);
            num2.transform.FindChild("TextMesh").GetComponent<tk2dTextMesh>().text = Sum_xing("2");
            num2.transform.FindChild("TextMesh").GetComponent<tk2dTextMesh>().Commit();
            //过关后显示技能点
            if (ToolXML.ReadXml("pass") == "0")
            {
                // With "pass" at "0" the newMap popup is shown once for the chapter 2 unlock, and
                // "pass" is then written.
                newMap.SetActive(true);
                ToolXML.UpdateXml("pass", 1);
                black.SetActive(true);
                newMap.AddComponent("WinStyle");
            }
           
        }
        else
        {
            poin1.SetActive(true);
            poin1.AddComponent("WinStyle");
        }

        // Chapter 3 needs the combined stars of chapters 1 and 2 to reach 120, for example 70 +
        // 50, or a saved fufei2 of "1".
        if (int.Parse(xing_2) + int.Parse(xing_1) >= 120 || fufei2 == "1")
        {
            GameObject.Find("daguan3").GetComponent<tk2dUIItem>().enabled = true;
            GameObject.Find("zhezhao3").SetActive(false);
            num3.SetActive(true);
            num3.transform.FindChild("TextMesh").GetComponent<tk2dTextMesh>().text =xing_3;
            num3.transform.FindChild("TextMesh").GetComponent<tk2dTextMesh>().Commit();
            if (ToolXML.ReadXml("pass") == "1")
            {
                newMap.SetActive(true);
                ToolXML.UpdateXml("pass", 1);
                black.SetActive(true);
                newMap.AddComponent("WinStyle");
            }
        }
        else {
            poin2.SetActive(true);
            poin2.AddComponent("WinStyle");
        }

        // Chapter 4 has no payment path and depends only on guanka being 75 or more.
        if (int.Parse(guanka) >= 75)
        {
            GameObject.Find("daguan4").GetComponent<tk2dUIItem>().enabled = true;
            GameObject.Find("zhezhao4").SetActive(false);
            if (ToolXML.ReadXml("pass") == "2")
            {
                newMap.SetActive(true);
                ToolXML.UpdateXml("pass", 1);
                black.SetActive(true);
                newMap.AddComponent("WinStyle");
            }
        }

        for (int i = 1; i <= 4; i++)
        {
            // Button names "daguan1" to "daguan4" are looked up in turn, so each must exist in the
            // scene or GetComponent on null throws.
            GameObject.Find("daguan" + i).GetComponent<tk2dUIItem>().OnClickUIItem +=MyDelegateFunc;
        }

        //远征回退
        if (ToolXML.ReadXml("xuanguan") != "0" && ToolXML.ReadXml("xuanguan") != "25")
        {
            //判断
            int huitui = int.Parse(ToolXML.ReadXml("daguan"));
            // When xuanguan is neither "0" nor "25", the chapter saved in "daguan" is flagged and
            // the slide starts at speed 100; Update clamps it at -200 after two frames (-100, then
            // -200).
            switch (huitui)
            {
                case 1: chongzhi1 = true; speed = 100f; move = 1; break;
                case 2: chongzhi2 = true; speed = 100f; move = 1; break;
                case 3: chongzhi3 = true; speed = 100f; move = 1; break;
            }
        }
    }

    /// <summary>
    /// Sums a chapter's per-level star strings, skipping empty entries; for example {"3", "", "2"}
    /// gives "5".
    /// </summary>
    private string Sum_xing(string num)
    {
        string[] xing = ToolXML.ReadXing(num);
        int sum = 0;
        foreach (string i in xing)
        {
            if (i != string.Empty)
                sum += int.Parse(i);
        }
        return sum.ToString();
    }

    void CountDown() {
        // Each tick decrements seconds; below 0 it wraps to 59 and takes a minute, and when
        // minutes also go below 0 one power point is granted and minutes restart at 14, so each
        // point takes 15 minutes.
        if (power < 6)
        {
            //秒数--
            seconds--;
            if (seconds < 0) {
                //分数--
                minutes--;
                seconds = 59;

                // Example: at 00:00 the next tick yields power + 1 and shows 14:59.
                if (minutes < 0)
                {
                    //体力回复1点
                    power++;
                    power_txt = GameObject.Find("powerNub").GetComponent<tk2dTextMesh>();
                    power_txt.text = power + string.Empty;
                    power_txt.maxChars = 3;
                    power_txt.Commit();

                    //重置时间
                    minutes =14;
                    ////记录当前时间
                    oldtime = AndroidTools.GetNetUntils.getCurrTime();
                    ////写入存档--活力值和基准时间
                    ToolXML.UpdateFreeXml("power", power);
                    // The current time is saved as the new base so Start and resume measure the
                    // next point from here.
                    ToolXML.UpdateFreeXml("time", oldtime + string.Empty);
                    //显示满活力值
                    if (power >= 6)
                    {
                        foreach (Transform child in timeText)
                        {
                            child.gameObject.SetActive(false);
                        }

                        // Once power reaches 6 the labels are hidden and the repeating call is
                        // stopped.
                        CancelInvoke("CountDown");
                    }
                }
            }

            txt_minute.text = minutes.ToString();
            txt_second.text = seconds.ToString();

            // Values under 10 get a leading zero, so 5 shows as "05".
            if (minutes < 10)
                txt_minute.text = "0" + minutes;

            if (seconds < 10)
                txt_second.text = "0" + seconds;

            txt_minute.Commit();
            txt_second.Commit();
        }
    }

    //-----------------------------------------------------------------
    // 更新方法
    //-----------------------------------------------------------------
    void Update()
    {
        // Movement is per frame, not time-scaled: at speed 10 the slide from 0 to -200 takes 20
        // frames, and the position is then clamped exactly.
        if (move == 1)
        {
            moveUI.transform.localPosition += Vector3.left * speed;
            if (moveUI.transform.localPosition.x <= -200f)
            {
                FirstPage = false;
                moveUI.transform.localPosition = new Vector3(-200f, 0f, 0f);                 //插值搞得有点乱位置预设
                speed = 0.0f;//第一页的速度重置
                move = 0;
                // The page dots are moved under the main camera while the second page is shown;
                // backIndex and backDaguan put them back under UI before sliding back.
                GameObject.Find("pages").transform.parent = Camera.main.transform;
            }
        }
        else if (move == 2)
        {
            moveUI.transform.localPosition += Vector3.right * speed;
            if (moveUI.transform.localPosition.x >= 0f)
            {//返回第一页
                FirstPage = true;
                moveUI.transform.localPosition = new Vector3(0, 0, 0);                //插值搞得有点乱位置预设
                speed = 0.0f;//第一页的速度重置
                move = 0;
                // At the end of the slide back, the dots return to their saved position and the
                // first dot is marked black.
                GameObject.Find("pages").transform.position = pagePos;
                //圆点更改
                GameObject.Find("page1").GetComponent<tk2dSprite>().color = Color.black;
                GameObject.Find("page2").GetComponent<tk2dSprite>().color = Color.white;
                GameObject.Find("page3").GetComponent<tk2dSprite>().color = Color.white;
            }
        }
        //android返回键
        if (Input.GetKey(KeyCode.Escape))
        {
            // Escape acts only when x is exactly 0 or -200, so presses during a slide are ignored;
            // on the first page it loads the "index" scene.
            if (moveUI.transform.localPosition.x == 0f)
            {

                UnityEngine.Application.LoadLevel("index");
            }
            else if (moveUI.transform.localPosition.x == -200)
            {
                speed = 10f;
                move = 2;
            }
             
        }
        //体力消耗 动效
        if (popState == 1)
        {
            // Starting from scale 1, growth steps of 0.01, 0.02 … 0.06 reach 1.21 after six
            // frames, which switches to shrinking.
            pop.transform.localScale += Vector3.one * rate;
            rate += 0.01f;
            if (pop.transform.localScale.x > 1.2f) {
                popState = 2;
            }
           
        }
        else if (popState == 2)
        {
            // Shrinks by the step reached while growing until the scale drops below 1, then snaps
            // to exactly 1.
            pop.transform.localScale -= Vector3.one * rate;
            if (pop.transform.localScale.x < 1f)
            {
                pop.transform.localScale = Vector3.one;
                popState = 3;
            }
        }
        else if (popState == 3)
        {
            // Moves up by 0.5 units each frame until WaitAndPrint hides it.
            pop.transform.Translate(Vector3.up * .5f);
        }
      

    }
#endregion
#region buttom Events
    //-----------------------------------------------------------------
    // 返回
    //-----------------------------------------------------------------
    void backIndex()
    {
        // On the second page, the selectIndex scroll fields on "xiaoguan" are reset and the dots
        // reattached to UI before the slide back starts.
        if (FirstPage == true)
        {
            UnityEngine.Application.LoadLevel("index");
        }
        else
        {
            GameObject.Find("xiaoguan").GetComponent<selectIndex>().speed = 0f;
            GameObject.Find("xiaoguan").GetComponent<selectIndex>().rollCount = 1;
            GameObject.Find("xiaoguan").GetComponent<selectIndex>().rightOff = 0;
            GameObject.Find("pages").transform.parent = GameObject.Find("UI").transform;
            speed = 10f;
            move = 2;
        }
    }


    void selectUI()
    {
        UnityEngine.Application.LoadLevel("index");
    }

    /// <summary>
    /// Same return as backIndex without the first-page check, and also reattaches arrow2 to UI.
    /// </summary>
    void backDaguan()
    {
        GameObject.Find("xiaoguan").GetComponent<selectIndex>().speed = 0f;
        GameObject.Find("xiaoguan").GetComponent<selectIndex>().rollCount = 1;
        GameObject.Find("xiaoguan").GetComponent<selectIndex>().rightOff = 0;
        GameObject.Find("arrow2").transform.parent = GameObject.Find("UI").transform;
        GameObject.Find("pages").transform.parent = GameObject.Find("UI").transform;
        speed = 10f;
        move = 2;
    }

    /// <summary>
    /// Opens the gift popup with the mask; GiftResult and PointDown close it.
    /// </summary>
    void openlibao()
    {
        libao.SetActive(true);
        libao.AddComponent("WinStyle");
        black.SetActive(true);
    }

    void getlibao()
    {
       // PayManage is expected to call GiftResult on this GameObject with the outcome.
       PayManage.GetInstance().Pay_Gift(gameObject.name, "GiftResult");
    }

    
    /// <summary>
    /// Returns the first listed key present in PlayerPrefs, in array order, and shows libaoUI; with
    /// none present it hides libaoUI and returns an empty string.
    /// </summary>
    string GiftCheck()
    {
        //数组用于赋值
        string[] gifIndex = { "5k", "15k", "25k", "35k", "45k", "55k", "65k" };
        foreach (string i in gifIndex)
        {
            if (PlayerPrefs.HasKey(i))
            {
                libaoUI.SetActive(true);
                return i;
            }
               
        }
        libaoUI.SetActive(false);
        return string.Empty;
    }

    void GiftResult(string msg)
    {
        // The outcome is reported before checking it, with the message plus one ("0" becomes 1);
        // int.Parse throws on a non-numeric message.
        AndroidTools.GetNetUntils.PayEnd(6, 5, int.Parse(msg) + 1);
        if (msg.Equals("0")) {
            //礼包－增加体力10点
            power += 10;
            // Power is clamped at 99, so 95 + 10 becomes 99.
            if (power > 99)
                power = 99;

            ToolXML.UpdateFreeXml("power", power);
            //礼包－增加水晶卡牌
            ToolXML.UpdateXml("xingyun",2);
            ToolXML.UpdateXml("huoyan", 2);
            ToolXML.UpdateXml("daliwan", 2);
            ToolXML.UpdateXml("shijian", 2);
            ToolXML.UpdateXml("qiu", 2);
            libao.SetActive(false);

            black.SetActive(false);
            Destroy(libao.GetComponent<WinStyle>());
            //远征状态判断
            int daguan = int.Parse(ToolXML.ReadXml("daguan"));
            int xuanguan = int.Parse(ToolXML.ReadXml("xuanguan"));
           
            // Removes the key found earlier and checks again, so the next listed key, if any,
            // shows the gift button.
            PlayerPrefs.DeleteKey(libaoIndex + string.Empty);
            PlayerPrefs.Save();
            libaoIndex = GiftCheck();

            //发放点击礼包后显示新章节智能点
            PointDown();

            power_txt.text = power + string.Empty;
            power_txt.Commit();
            if (AndroidTools.GetNetUntils.isConnect())
            {
                AndroidTools.GetNetUntils.RecordPayInfo(5);
            }
        }     
    }

    IEnumerator WaitAndPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        popState = 0;
        pop.SetActive(false);
    }

    /// <summary>
    /// p is a 1-based option index into the amounts; p = 2 passes 800, and the label then shows
    /// whatever the save now holds.
    /// </summary>
    void addGold(int p)
    {
        int[] moneys = { 200, 800, 700, 1000 };

        ToolXML.UpdateXml("jinbi", moneys[ p-1]);

        string gold = ToolXML.ReadXml("jinbi");
        userGold.text = gold + string.Empty;
        userGold.maxChars = gold.Length;
        userGold.Commit();

        chongzhi.SetActive(false);
        Destroy(chongzhi.GetComponent<WinStyle>());
    }

    void Submit()
    {
        //平台交易代码
        string [] code = { "PAYCODE_GOLD_1", "PAYCODE_GOLD_2"};
        // plan is 1-based, and plan - 1 is the option index passed to PayManage.
        print(code[plan-1]);
        //submit
        if (plan != 0)
        {
            PayManage.GetInstance().Pay_Gold(plan - 1, gameObject.name, "payResult");        
        }
    }

    void payResult(string msg)
    {
        Debug.Log("Message $ result # msg = " + msg);
        int[] type = {2, 5};
        int[] doccode = { 1, 2 };
        // Document code and type are picked by plan, for example plan 2 gives 2 and 5.
        AndroidTools.GetNetUntils.PayEnd(doccode[plan - 1], type[plan - 1], int.Parse(msg) + 1);
        if (msg.Equals("0"))
        {
            int[] param = {2, 5};

            addGold(plan);
            xiaoshi();

            Debug.LogError("isConnect:" + AndroidTools.GetNetUntils.isConnect());
            //账户记录购买信息
            if (AndroidTools.GetNetUntils.isConnect())
            {
                AndroidTools.GetNetUntils.RecordPayInfo(param[plan - 1]);
            }
            
        }        
    }

    /// <summary>
    /// Closes both purchase popups and the mask, removing WinStyle so that the next open can add it
    /// again.
    /// </summary>
    void xiaoshi()
    {
        chongzhi.SetActive(false);
        recharge.SetActive(false);
        black.SetActive(false);
        
        Destroy(chongzhi.GetComponent<WinStyle>());
        Destroy(recharge.GetComponent<WinStyle>());
    }

    void PayClose()
    {
        int[] type = { 2, 5 };
        int[] doccode = { 1, 2 };
        int[] code = { 3, 4 };
        
        // Only popups that are currently open are closed.
        if (chongzhi.activeSelf)
        {
            chongzhi.SetActive(false);
            Destroy(chongzhi.GetComponent<WinStyle>());
        }
        if (recharge.activeSelf)
        {
            recharge.SetActive(false);
            Destroy(recharge.GetComponent<WinStyle>());
        }
        black.SetActive(false);
    }

    void BuyGold()
    {
        // Opens the gold popup; xiaoshi or PayClose closes it.
        chongzhi.SetActive(true);
        black.SetActive(true);
        chongzhi.AddComponent("WinStyle");
    }
    //购买体力值
    public void buyPower()
    {
        recharge.SetActive(true);
        black.SetActive(true);
        recharge.AddComponent("WinStyle");
    }

    /// <summary>
    /// p is 1-based into {10, 30}; unlike GiftResult no upper clamp is applied, so power 3 with p =
    /// 2 becomes 33.
    /// </summary>
    void AddPower(int p)
    { 
        //添加体力值
        int[] powers = { 10, 30 };
        // 设置体力值
        power += powers[p - 1];
        ToolXML.UpdateFreeXml("power", power);
        power_txt.text = power + string.Empty;
        power_txt.maxChars = 3;
        power_txt.Commit();
        // The labels are hidden at 6 or more; the repeating CountDown keeps running but idles.
        if (power >= 6)
        {
            foreach (Transform child in timeText)
            {
                child.gameObject.SetActive(false);
            }
        }

        xiaoshi();

        // Passes the new value to the selectIndex on "xiaoguan".
        GameObject.Find("xiaoguan").GetComponent<selectIndex>().power = power;
    }

    void SubmitPower()
    {
        string [] code = { "PAYCODE_POWER_1", "PAYCODE_POWER_2"};

        // planPower - 1 is the option index, and PowerResults receives the outcome.
        PayManage.GetInstance().Pay_Power(planPower - 1, gameObject.name, "PowerResults");   
        
    }

    void PowerResults(string msg)
    {
        int[] type = { 2, 5 };
        int[] doccode = { 3, 4 };
        if(msg.Equals("0"))
        {
            int[] param = { 2, 5 };
            AddPower(planPower);

            if (AndroidTools.GetNetUntils.isConnect())
            {
                AndroidTools.GetNetUntils.RecordPayInfo(param[plan - 1]);
            }

        }
        // Here the outcome is reported after the goods are granted, the reverse of payResult.
        AndroidTools.GetNetUntils.PayEnd(doccode[planPower - 1], type[planPower - 1], int.Parse(msg) + 1);
        
    }

    //———————————————————
    // 体力充值方案
    //———————————————————
    private void MyDelegateFunc2(tk2dUIItem obj)
    {
        //重置层级
        cz5_1.transform.localPosition = new Vector3(cz5_1.transform.localPosition.x, cz5_1.transform.localPosition.y, 1);
        // Every option is pushed back to z 1 and the clicked one to -1, so only the chosen option
        // sits in front.
        cz5_2.transform.localPosition = new Vector3(cz5_2.transform.localPosition.x, cz5_2.transform.localPosition.y, 1);
        //将选中物体放到顶部
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, -1f);

        if (obj.gameObject == cz5_1)
        {
            planPower = 1;
        }

        if (obj.gameObject == cz5_2)
        {
            planPower = 2;
        }

        if (obj.gameObject == cz3)
        {
            planPower = 3;
        }
        if (obj.gameObject == cz4)
        {
            planPower = 4;
        }
    }
    //金币充值方案
    public void MyDelegateFunction(tk2dUIItem obj)
    {
          //重置层级
        cz1.transform.localPosition = new Vector3(cz1.transform.localPosition.x, cz1.transform.localPosition.y, 1);
        // Same layering as MyDelegateFunc2, for the gold options, setting plan.
        cz2.transform.localPosition = new Vector3(cz2.transform.localPosition.x, cz2.transform.localPosition.y, 1);
        //将选中物体放到顶部
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, -1f);

        if (obj.gameObject == cz1)
        {
            plan = 1;
        }

        if (obj.gameObject == cz2)
        {
            plan = 2;
        }

        if (obj.gameObject == cz3)
        {
            plan = 3;
        }
        if (obj.gameObject == cz4)
        {
            plan = 4;
        }
    }

    /// <summary>
    /// Closes the unlock prompt and the mask, dropping WinStyle so Tishi can add it again.
    /// </summary>
    void Tishihide()
    {
        tishi.SetActive(false);
        black.SetActive(false);
        Destroy(tishi.GetComponent<WinStyle>());        
    }

    void PayCancel()
    {
        tishi.SetActive(false);
        black.SetActive(false);
        Destroy(tishi.GetComponent<WinStyle>());

        int[] type = { 8, 9 };
    }

    /// <summary>
    /// Opens the unlock prompt; MyDelegateFunc sets payPass right after this call.
    /// </summary>
    void Tishi()
    {
        tishi.SetActive(true);
        black.SetActive(true);
        tishi.AddComponent("WinStyle");
    }
	/// <summary>
	/// Loads the "SuperAge" scene.
	/// </summary>
	void selectGuan(){
		UnityEngine.Application.LoadLevel("SuperAge");

	}

    /// <summary>
    /// Closes the gift, poin and newMap popups together with the mask.
    /// </summary>
    void PointDown()
    {
        libao.SetActive(false);
        poin.SetActive(false);
        newMap.SetActive(false);
        black.SetActive(false);

        Destroy(newMap.GetComponent<WinStyle>());
        Destroy(poin.GetComponent<WinStyle>());
        Destroy(libao.GetComponent<WinStyle>());
    }

    /// <summary>
    /// Runs the success branch of result directly, without calling PayManage.
    /// </summary>
    void Activate()
    {
        result("0");
    }

    /// <summary>
    /// On "0" it saves fufei1 as 1 and xuanguan as 4 before loading "SuperAge".
    /// </summary>
    void result(string msg)
    {
        Debug.Log("BillingResult=" + msg);
        if (msg == "0")
        {
            ToolXML.UpdateFreeXml("fufei1", 1);
            ToolXML.UpdateFreeXml("xuanguan", 4);
            UnityEngine.Application.LoadLevel("SuperAge");
        }
    }

    void PassUnlock()
    {
        //计费
       int unlockPass = payPass;

       // payPass 2 or 3 maps to option index 0 or 1.
       PayManage.GetInstance().Pay_UnlockPass(payPass - 2, gameObject.name, "UnlockResults");


    }

    void UnlockResults(string msg)
    {
        int[] type = { 8, 9 };
        // Document code is 8 for chapter 2 and 9 for chapter 3.
        AndroidTools.GetNetUntils.PayEnd(type[payPass - 2], 2, int.Parse(msg) + 1);
        if(msg.Equals("0"))
        {
            //解锁关卡 
            PayPass();
            //账户记录购买信息
            if (AndroidTools.GetNetUntils.isConnect())
            {
                AndroidTools.GetNetUntils.RecordPayInfo(2);
            }
        }

    }

    void PayPass()
    { 
        print(payPass);
        // Each case saves the chapter, starts the slide, hides its lock marker so later clicks
        // enter directly, and saves its fufei flag so Start unlocks it on the next load.
        switch(payPass)
        {
            case 2:
                //解锁第二关
                ToolXML.UpdateFreeXml("daguan", 2);
                chongzhi2 = true;

                move = 1;
                speed = 10f;

                poin.SetActive(false);
                poin1.SetActive(false);
                black.SetActive(false);
                GameObject.Find("zhezhao2").SetActive(false);

                Destroy(poin.GetComponent<WinStyle>());
                Destroy(poin1.GetComponent<WinStyle>());
                ToolXML.UpdateFreeXml("fufei1", 1);       
                newMap.SetActive(true);
                ToolXML.UpdateXml("pass", 1);
                black.SetActive(true);
                newMap.AddComponent("WinStyle");
                Tishihide();
                break; 
            case 3: 
                //解锁第三关
                ToolXML.UpdateFreeXml("daguan", 3);
                chongzhi3 = true;

                move = 1;
                speed = 10f;

                poin.SetActive(false);
                poin2.SetActive(false);
                black.SetActive(false);
                GameObject.Find("zhezhao3").SetActive(false);
                Destroy(poin.GetComponent<WinStyle>());
                Destroy(poin2.GetComponent<WinStyle>());
                ToolXML.UpdateFreeXml("fufei2", 1);           
                newMap.SetActive(true);
                ToolXML.UpdateXml("pass", 1);
                black.SetActive(true);
                newMap.AddComponent("WinStyle");
                Tishihide();
                break; 
             
        }
        
    }

    void LookStar()
    {
        lookover.SetActive(true);
        black.SetActive(true);
        lookover.AddComponent("WinStyle");   
    }

    void LookOver()
    {
        lookover.SetActive(false);
        black.SetActive(false);
        Destroy(lookover.GetComponent<WinStyle>());
    }

    /// <summary>
    /// Chapter 1 is always entered; chapters 2 and 3 open the unlock prompt while their lock marker
    /// is active, and are otherwise entered by saving "daguan" and sliding at speed 10.
    /// </summary>
    void MyDelegateFunc(tk2dUIItem obj)
    {
        {
             
            if (obj.name == "daguan2")
            {
                if (poin1.activeSelf)
                {
                    //弹出解锁界面
                    Tishi();
                    //payPass指定解锁关卡编号
                    payPass = 2;

                }
                else
                {

                    ToolXML.UpdateFreeXml("daguan", 2);
                    chongzhi2 = true;
                    
                    move = 1;
                    speed = 10f;

                }
            }
            else if (obj.name == "daguan1")
            {
                ToolXML.UpdateFreeXml("daguan", 1);
                chongzhi1 = true;
                
                move = 1;
                speed = 10f;
		    }
            else if (obj.name == "daguan3")
            {
                if (poin2.activeSelf)
                {
                    //弹出解锁界面
                    Tishi(); 
                    //payPass指定解锁关卡编号
                    payPass = 3;
                }
                else
                {
                    
                    ToolXML.UpdateFreeXml("daguan", 3);
                    chongzhi3 = true;
                    
                    move = 1;
                    speed = 10f;
                }
            }
        }
    }

#endregion
    void OnEnable()
    {
        isPause = false;
        isFocus = false;
    }

    /// <summary>
    /// When paused it only notifies AndroidTools; on resume below 6 power it asks ToolXML to update
    /// power, then reloads power and the base time and recomputes the countdown as Start does.
    /// </summary>
    void OnApplicationPause(bool ispause)
    {
        Debug.Log("OnApplicationPause  " + isPause + "  " + isFocus);
        if (ispause)
        {
            AndroidTools.GetNetUntils.AppPause();
            Debug.Log("AppPause");
            isFocus = true;
        }
        else
        {
            //如果体力没满         
            if (power < 6)
            {
                ToolXML.UpdatePower();
                //读出上一次的系统时间
                oldtime = Convert.ToDateTime(ToolXML.ReadXml("time"));
                power = int.Parse(ToolXML.ReadXml("power"));
                power_txt = GameObject.Find("powerNub").GetComponent<tk2dTextMesh>();
                power_txt.text = power + string.Empty;
                power_txt.maxChars = 3;
                power_txt.Commit();
                ts = AndroidTools.GetNetUntils.getCurrTime().Subtract(oldtime);
                minutes = 14 - ts.Minutes;
                seconds = 60 - ts.Seconds;

            }
            else
            {
                foreach (Transform child in timeText)
                {
                    child.gameObject.SetActive(false);
                }

                // At full power the labels are hidden and the repeating CountDown is stopped.
                CancelInvoke("CountDown");
            }
            AndroidTools.GetNetUntils.AppResume();
            Debug.Log("AppResume");
        }
        isPause = true;
    }

    void OnApplicationFocus()
    { 
        Debug.Log("OnApplicationFocus  " + isPause + "  " + isFocus);
        // After a pause, isFocus is set, so the next focus call clears both flags; isPause is then
        // false, so isFocus stays cleared.
        if (isFocus == true)
        {
            isPause = false;
            isFocus = false;
        }

        if(isPause== true)
        {
            isFocus = true;
        }
        
    }
}
