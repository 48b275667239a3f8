/*
 * Runs the skill shop and dice screen. It spends gold on skills, tracks stamina and its refill
 * countdown, and opens and closes the recharge, share and notice popups. Button handlers only set
 * state such as comand or plan. Update carries out a pending purchase on the next frame and
 * animates the gold counter. Payment calls name this GameObject and a callback method (payResult,
 * results or result), which then grants gold, stamina or props. Gold and skill counts are stored
 * through ToolXML and jiNeng, and the displayed totals are refreshed from there.
 */
using UnityEngine;
using System;
using System.Timers;
using System.Collections;
public class buttonEvent : MonoBehaviour {
    /// <summary>
    /// Pending purchase: 0 means none, and 1 to 5 is one plus the index into goldArr and shopArr.
    /// For example, 4 buys "qiu" at the price read from gold_4.
    /// </summary>
    private int comand = 0;
    /// <summary>
    /// Filled in Start from the text of the labels gold_1 to gold_5, so prices come from the scene
    /// and not from code.
    /// </summary>
    int[] goldArr = new int[5]; //技能价格数组
    private GameObject target;
	public  GameObject cz1;
    public  GameObject cz2;
    public GameObject cz3;
    public GameObject cz4;
    public GameObject cz5_1;
    public GameObject cz5_2;
	public GameObject moveDiv;
	public GameObject black;
	public GameObject lackGold; //金币不足
    public GameObject sharePint;
    public GameObject shareOk;
    public GameObject onkeyUp;
	/// <summary>
	/// In-memory copy of the displayed gold, compared with goldArr before each purchase.
	/// </summary>
	private int gold;
    public GameObject pop;
    private int popState = 0;
	private bool rightOff;
	private float speed = 0;
	private float x;
	private bool state = false;
	private GameObject targ;
	private Color cor;
	/// <summary>
	/// Set to 1 while a popup with a dark backdrop is open, and back to 0 when it closes.
	/// </summary>
	private int div =0;
    private GameObject userGold;
    private string[] shopArr = { "xingyun", "huoyan", "daliwan", "qiu", "shijian" };//技能名称集
	/// <summary>
	/// Gold counter animation state: 0 idle, 1 growing, 2 shrinking back to normal size.
	/// </summary>
	private int action = 0;
    public GameObject introduce;//说明
    public GameObject shopUI;
    public GameObject diceUI;
    public GameObject prop;
    public GameObject dice;
    private int power;
    private DateTime oldtime;
    private tk2dTextMesh power_txt;
    /// <summary>
    /// Number of dice rolls in the current dice session. From the second roll on, the previous
    /// roll's prop is granted before rolling again.
    /// </summary>
    private int castNub=0;
    private Transform timeText;
    private tk2dTextMesh txt_minute;
    private tk2dTextMesh txt_second;
    /// <summary>
    /// Time elapsed since the stored "time" value, used to seed the minutes and seconds of the
    /// stamina countdown.
    /// </summary>
    private TimeSpan ts = new TimeSpan();
    private int minutes;
    private int seconds;
    /// <summary>
    /// Skill name from shopArr rolled by the last dice roll, granted on the next roll or on cancel.
    /// </summary>
    private string selectProp;
    /// <summary>
    /// The countdown labels are cached here, before Start runs, because both Start and CountDown
    /// write to them.
    /// </summary>
    void Awake() {
        timeText = GameObject.Find("Txt").transform;
        txt_minute = timeText.FindChild("txt0").gameObject.GetComponent<tk2dTextMesh>();
        txt_second = timeText.FindChild("txt2").gameObject.GetComponent<tk2dTextMesh>();
    }
	// Use this for initialization
	void Start () {
        // Stamina is stored as text in the XML store and must parse as an integer.
        power = int.Parse(ToolXML.ReadXml("power"));
        power_txt = GameObject.Find("powerNub").GetComponent<tk2dTextMesh>();
        power_txt.text = power + "";
        power_txt.maxChars = 2;
        power_txt.Commit();
       

		// Below 6 stamina, the countdown is shown and ticks once per second. For example, 3 min 20
		// s elapsed gives minutes 11 and seconds 40.
		if(power < 6){
			foreach(Transform t in timeText){
                t.gameObject.SetActive(true);
            }
            oldtime = Convert.ToDateTime(ToolXML.ReadXml("time"));
            ts = AndroidTools.GetNetUntils.getCurrTime().Subtract(oldtime);
            minutes = 14 - ts.Minutes;
            seconds = 60 - ts.Seconds;
			InvokeRepeating("CountDown",0,1);
		}
        string sound = ToolXML.ReadXml("sound");
        if (GameObject.Find("GameSound"))
        {
            GameObject sd = GameObject.Find("GameSound");
            if (sound == "0")
            {
                sd.GetComponent<AudioSource>().Stop();
                tk2dUIAudioManager.Instance.GetComponent<AudioSource>().mute = true;
            }
            else if (!sd.GetComponent<AudioSource>().isPlaying && sound!="0")
            {
                sd.GetComponent<AudioSource>().Play();
                tk2dUIAudioManager.Instance.GetComponent<AudioSource>().mute = false;
            }
        }

        // Only cz1, cz2, cz5_1 and cz5_2 get click handlers here. cz5 buttons choose a stamina
        // plan and cz1/cz2 choose a gold plan.
        cz5_1.GetComponent<tk2dUIItem>().OnClickUIItem += MyDelegateFunc2;
        cz5_2.GetComponent<tk2dUIItem>().OnClickUIItem += MyDelegateFunc2;
        cz1.GetComponent<tk2dUIItem>().OnClickUIItem += MyDelegateFunc;
        cz2.GetComponent<tk2dUIItem>().OnClickUIItem += MyDelegateFunc;
        x = transform.eulerAngles.y;
        userGold = GameObject.Find("userGold");
        gold = int.Parse(GameObject.Find("userGold").GetComponent<tk2dTextMesh>().text);
        // Remembers the normal price colour so addGold can restore it on labels that become
        // affordable.
        cor = GameObject.Find("gold_1").GetComponent<tk2dTextMesh>().color;
        //技能价格数组
        for (int i = 1; i <= 5; i++ )
        {
            // Each label text must be an integer, or Start throws before all prices are read.
            goldArr[i - 1] = int.Parse(GameObject.Find("gold_" + i).GetComponent<tk2dTextMesh>().text);
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("index");
        }
		//场景硬币变化动作
        if (action == 1)
        {
            // The growth step gets larger every frame because rate rises by 0.01 per frame. Growth
            // continues until the x scale passes 1.5.
            userGold.transform.localScale += Vector3.one * rate;
            rate += 0.01f;
            if (userGold.transform.localScale.x > 1.5f)
            {
                action = 2;
            }
        }
        else if (action == 2)
        {
            // Shrinks by a fixed 0.06 per frame. Once below 1 it snaps to exactly one, and rate
            // resets so the next animation starts slow again.
            userGold.transform.localScale -= Vector3.one * 0.06f;
            if (userGold.transform.localScale.x < 1)
            {
                userGold.transform.localScale = Vector3.one;
                action = 0;
                rate = 0.01f;
            }
        }
        if (comand!=0)
        {
            // The purchase runs in Update, one frame after the button handler sets comand. This
            // way every skill button shares the same check-and-pay path.
            if (gold >= goldArr[comand - 1])
            {
                //保存至数据表
                jiNeng jn = new jiNeng();
                // Subtracts the price from "jinbi" by passing a negative amount. The skill count
                // is then raised by 1 through ToolXML, and jn.ReadXml rewrites the on-screen
                // totals.
                jn.UpdateXml("jinbi", -goldArr[comand - 1]);
                ToolXML.UpdateXml(shopArr[comand - 1], 1);
                jn.ReadXml();
                //改变显示的金币数量
                gold = int.Parse(GameObject.Find("userGold").GetComponent<tk2dTextMesh>().text);
                // Vector3.zero times 0.2 is still zero, so the counter starts invisible and grows
                // in phase 1.
                userGold.transform.localScale = Vector3.zero * 0.2f;
                action = 1;

                state = true;
                comand = 0;
            }
            else
            {
                comand = 0;
                // When gold is short, the notice and backdrop appear and comand is cleared. The
                // purchase is dropped rather than retried.
                lackGold.SetActive(true);
                black.SetActive(true);
                lackGold.AddComponent("WinStyle");
                div = 1;
            }
        }
	}
    //技能面板界面倒计时
    void CountDown() {
        // Once stamina reaches 6 the body does nothing. Ticks left scheduled after addPower raises
        // stamina are harmless.
        if (power < 6)
        {
            seconds--;
            if (seconds < 0)
            {
                // Seconds wrap from -1 to 59 and borrow one minute. When minutes also go below 0,
                // one stamina point is earned.
                minutes--;
                seconds = 59;
                if (minutes < 0)
                {
                    power++;
                    power_txt = GameObject.Find("powerNub").GetComponent<tk2dTextMesh>();
                    power_txt.text = power + "";
                    power_txt.maxChars = 3;
                    power_txt.Commit();
                    minutes = 14;
                    // Moves the stored start time forward by one 15-minute period rather than to
                    // now, so leftover seconds carry into the next period. Both values are then
                    // saved.
                    oldtime = oldtime.AddMinutes(15);
                    ToolXML.UpdateFreeXml("power", power);
                    ToolXML.UpdateFreeXml("time", oldtime.ToString());
                    if (power >= 6)
                    {
                        foreach (Transform t in timeText)
                        {
                            t.gameObject.SetActive(false);
                        }
                        // The timer stops itself at 6 stamina; OnApplicationPause or Start restart
                        // it.
                        CancelInvoke("CountDown");
                    }
                }
            }
            txt_minute.text = minutes.ToString();
            txt_second.text = seconds.ToString();
            // Zero-pads single digits, for example 7 minutes becomes "07".
            if (minutes < 10)
            {
                txt_minute.text = "0" + minutes;
            }
            if (seconds < 10)
            {
                txt_second.text = "0" + seconds;
            }
            txt_minute.Commit();
            txt_second.Commit();
        }
    }
    //设定显示时间
    IEnumerator WaitAndPrint(float waitTime)
    {
        // Closes the popup after waitTime seconds and resets popState.
        yield return new WaitForSeconds(waitTime);
        popState = 0;
        pop.SetActive(false);
    }
    //显示说明界面
    void ShowIntroduce() {
        // Toggles the help panel together with the backdrop, adding the WinStyle component when it
        // opens and removing it when it closes.
        if (introduce.activeSelf)
        {
            introduce.SetActive(false);
            black.SetActive(false);
            Destroy(introduce.GetComponent<WinStyle>());
        }
        else {
            introduce.SetActive(true);
            black.SetActive(true);
            introduce.AddComponent<WinStyle>();
        }
    }
    //打开摇骰子界面
    void Dice() { 
        // Replaces the shop with the dice screen, showing the dice at its starting face and hiding
        // the previous prop.
        shopUI.SetActive(false);
        diceUI.SetActive(true);
        dice.SetActive(true);
        prop.SetActive(false);
        dice.GetComponent<tk2dSprite>().SetSprite("dice5");
        GameObject.Find("buttonTxt1").GetComponent<tk2dSprite>().SetSprite("button3");
    }
    //调支付扔骰子
    void PayDice()
    {
        // Starts a payment whose result is sent back by name to payResult on this GameObject.
        PayManage.GetInstance().Pay_Dice(this.gameObject.name, "payResult");
    }
    //扔骰子支付回调
    void payResult(string msg) {
        Debug.Log("Message $ result # msg = " + msg);
        // Reports the result code plus one, so "0" is reported as 1. The parse throws if msg is
        // not an integer.
        AndroidTools.GetNetUntils.PayEnd(5, 2, int.Parse(msg) + 1);
        if (msg.Equals("0"))
        {
            // Only a "0" result rolls the dice.
            CastDice();
            if (AndroidTools.GetNetUntils.isConnect())
            {
                AndroidTools.GetNetUntils.RecordPayInfo(2);
            }
        }
    }
    //扔骰子方法
    void CastDice() {
        // On a re-roll, the prop from the previous roll is granted with 5 before a new one is
        // rolled.
        if (castNub>0)
        {
            ToolXML.UpdateXml(selectProp, 5);
            prop.SetActive(false);
        }
        dice.SetActive(true);
        dice.GetComponent<tk2dSpriteAnimator>().Play();
        // Starts the WaitTime coroutine with 3 seconds. Both buttons are disabled until it ends,
        // so a second roll cannot start mid-animation.
        StartCoroutine("WaitTime",3);
        GameObject.Find("button1").GetComponent<BoxCollider>().enabled = false;
        GameObject.Find("button2").GetComponent<BoxCollider>().enabled = false;
        castNub ++;
    }
    //等待时间
    IEnumerator WaitTime(float time)
    {
        yield return new WaitForSeconds(time);
        GameObject.Find("button1").GetComponent<BoxCollider>().enabled = true;
        GameObject.Find("button2").GetComponent<BoxCollider>().enabled = true;
        dice.GetComponent<tk2dSpriteAnimator>().Stop();
        dice.SetActive(false); 
        prop.SetActive(true);
        // The int overload of Random.Range excludes the upper bound, so randProp is 0 to 4. That
        // value picks both the sprite shopitem_N and the skill name.
        int randProp = UnityEngine.Random.Range(0, 5);
        prop.GetComponent<tk2dSprite>().SetSprite("shopitem_"+randProp);
        selectProp = shopArr[randProp];
        GameObject.Find("buttonTxt1").GetComponent<tk2dSprite>().SetSprite("button1");
    }
    //摇骰子界面取消
    void Cancle(){
        if (castNub > 0)
        {
            // Leaving the dice screen grants the last rolled prop, if a roll happened. castNub is
            // then reset for the next session.
            ToolXML.UpdateXml(selectProp, 5);
        }
        castNub = 0;
        dice.GetComponent<DiceEff>().state = false;
        shopUI.SetActive(true);
        diceUI.SetActive(false);
        // Refreshes the shop counts from storage so the granted prop shows once the shop is
        // visible again.
        GameObject.Find("arrow").GetComponent<jiNeng>().ReadXml();
    }
    //买技能
    void qiuDown() {
        // Each skill button only records its purchase code; Update does the buying.
        comand = 4;
    }
    void xingyunDown()
    {
        comand = 1;
    }
    void shijianDown()
    {
        comand = 5;
    }
    void huoyanDown()
    {
        comand = 2;
    }
    void daliwanDown()
    {
            comand = 3;
    }
    //弹出窗口消失
    void hide() {
        // Both popups are hidden by moving them to z = 10, whichever one is open. showPage and
        // buyPower move them to z = -10 to show them.
        GameObject.Find("chongzhi").transform.localPosition = new Vector3(0, -10, 10);
        black.SetActive(false);
        Destroy(GameObject.Find("chongzhi").GetComponent<WinStyle>());
        GameObject.Find("recharge").transform.localPosition = new Vector3(0, -10, 10);
        black.SetActive(false);
        Destroy(GameObject.Find("recharge").GetComponent<WinStyle>());
        div = 0;
    }
    //窗口消失
    void PayCancle() {
        //关闭窗口
        if (GameObject.Find("chongzhi").transform.localPosition.z < 0)
        {
            GameObject.Find("chongzhi").transform.localPosition = new Vector3(0, -10, 10);
            Destroy(GameObject.Find("chongzhi").GetComponent<WinStyle>());
            black.SetActive(false);
        }
        //关闭体力页面
        if (GameObject.Find("recharge").transform.localPosition.z < 0)
        {
            GameObject.Find("recharge").transform.localPosition = new Vector3(0, -10, 10);
            Destroy(GameObject.Find("recharge").GetComponent<WinStyle>());
            black.SetActive(false);
        }
        div = 0;
    }
    void Right() {
        // Records the direction and speed for a scroll that the code here only stores.
        rightOff = true;
        speed = 5f;
    }
    void Left()
    {
        rightOff = false;
        speed = 5f;
    }
    //出现金币充值界面
	private void showPage(){
		GameObject.Find("chongzhi").transform.localPosition = new Vector3(0, -10, -10);
		black.SetActive(true);
		// WinStyle is added each time the popup opens and destroyed when it closes, so opening
		// twice without closing adds it twice.
		GameObject.Find("chongzhi").AddComponent("WinStyle");
        div = 1;
	}
    float rate = 0.01f;//每次增加的数值
	private void userTrue(){
		// Accepting the low-gold notice leads straight to the gold recharge popup.
		lackGold.SetActive(false);
        showPage();
	}
    //支付方式选择类型
    private int plan = 1;
    /// <summary>
    /// Chosen stamina plan, 1-based, used as planPower - 1 for Pay_Power and for the arrays in
    /// results.
    /// </summary>
    private int planPower = 1;
    //计费点选择
    public void MyDelegateFunc(tk2dUIItem obj)
    {
        // Pushes both buttons back to z = 1 and brings the clicked one forward to z = -1, which
        // marks it as the selection.
        cz1.transform.localPosition = new Vector3(cz1.transform.localPosition.x, cz1.transform.localPosition.y, 1);
        cz2.transform.localPosition = new Vector3(cz2.transform.localPosition.x, cz2.transform.localPosition.y, 1);
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, -1);
        if (obj.gameObject == cz1)
            plan = 1;
        if (obj.gameObject == cz2)
            plan = 2;
        if (obj.gameObject == cz3)
            plan = 3;
        if (obj.gameObject == cz4)
            plan = 4;
    }
    public void MyDelegateFunc2(tk2dUIItem obj)
    {
        cz5_1.transform.localPosition = new Vector3(cz5_1.transform.localPosition.x, cz5_1.transform.localPosition.y, 1);
        cz5_2.transform.localPosition = new Vector3(cz5_2.transform.localPosition.x, cz5_2.transform.localPosition.y, 1);
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, -1);
        if (obj.gameObject == cz5_1)
            planPower = 1;
        if (obj.gameObject == cz5_2)
            planPower = 2;
        if (obj.gameObject == cz3)
            planPower = 3;
        if (obj.gameObject == cz4)
            planPower = 4;
    }
    //买钱界面
	private void buyPower(){
		GameObject.Find("recharge").transform.localPosition = new Vector3(0, -10, -10);
		black.SetActive(true);
		GameObject.Find("recharge").AddComponent("WinStyle");
	}
    //分享好友界面
    private void ShowShare()
    {
        sharePint.SetActive(true);
        black.SetActive(true);
		sharePint.AddComponent("WinStyle");
		div = 1;
    }
    //一键上阵
    private void OneKeyUp(){
    }
	private void userFalse(){
        onkeyUp.SetActive(false);
        black.SetActive(false);
        lackGold.SetActive(false);
        sharePint.SetActive(false);
        shareOk.SetActive(false);
        Destroy(sharePint.GetComponent<WinStyle>());
        Destroy(shareOk.GetComponent<WinStyle>());
        Destroy(lackGold.GetComponent<WinStyle>());
        Destroy(onkeyUp.GetComponent<WinStyle>());
        div = 0;
	}
    private int PayIndex;//记录购买的计费点
    //显示技能支付界面
    private void ShowPrice(tk2dUIItem obj) {
        div = 1;
        // Takes the single character at index 6 of the clicked item's name as a 1-based skill
        // index. A name whose seventh character is '3' selects "daliwan".
        PayIndex = int.Parse(obj.name.Substring(6,1));
        // Calls the skill callback directly with "Success", with no payment step in between.
        resultOther("Success");
    }
    /* 金币结果回调 */
    //充值界面
    //金币充值界面
    private void addGold(int p) {
        // Gold granted per plan, indexed by p - 1. For example, plan 2 adds 800.
        int[] goldnub = { 200, 800, 700, 1000 };//不同计费点充值不同金币
        ToolXML.UpdateXml("jinbi", goldnub[p - 1]);
		// Stored gold and the local copy are both raised, then the label is set from the stored
		// value and its maxChars widened to fit.
		gold += goldnub[p-1];
        GameObject.Find("chongzhi").transform.localPosition = new Vector3(0, -10, 10);
        string jinbiNub = ToolXML.ReadXml("jinbi");
        GameObject.Find("userGold").GetComponent<tk2dTextMesh>().text = jinbiNub;
        GameObject.Find("userGold").GetComponent<tk2dTextMesh>().maxChars = jinbiNub.Length;
        GameObject.Find("userGold").GetComponent<tk2dTextMesh>().Commit();

        for (int i = 1; i <= 5; i++)
        {
            //判断是否可以买金币不足时,改变技能颜色
            if (goldArr[i - 1] <= int.Parse(jinbiNub))
            {
                GameObject.Find("gold_" + i).GetComponent<tk2dTextMesh>().color = cor;
                GameObject.Find("gold_" + i).GetComponent<tk2dTextMesh>().Commit();
            }
        }
        black.SetActive(false);
        Destroy(GameObject.Find("chongzhi").GetComponent<WinStyle>());
        div = 0;
    }
    /* 体力结果回调 */
    //提交支付体力
    private void SubmitPower() {
        PayManage.GetInstance().Pay_Power(planPower - 1, this.gameObject.name, "results");
    }
    //体力结果回调
    void results(string msg)
    {
        // Each of the two stamina plans has one entry in each table, so planPower must be 1 or 2.
        int[] power_index = { 3, 4 };//计费点
        int[] nub_index = { 2, 5 };//提交体力支付数额
        AndroidTools.GetNetUntils.PayEnd(power_index[planPower - 1], nub_index[planPower - 1], int.Parse(msg) + 1);
        if (msg.Equals("0"))
        {
            int[] paynub = { 2, 5 };
            // Stamina is granted only for result "0". The payment record is sent only when there
            // is a network connection.
            addPower(planPower);
            if (AndroidTools.GetNetUntils.isConnect())
            {
                AndroidTools.GetNetUntils.RecordPayInfo(paynub[planPower - 1]);
            }
        }
    }
    //加体力值方法
    void addPower(int p) {
        // Plan 1 adds 10 and plan 2 adds 30. The total is capped at 99, so 95 plus 10 gives 99.
        int[] poweru = { 10, 30 };
        power += poweru[p-1];
        if (power > 99) {
            power = 99;
        }
        ToolXML.UpdateFreeXml("power", power);
        power_txt.text = power + "";
        power_txt.maxChars = 2;
        power_txt.Commit();
        hide();
        // Hides the countdown once stamina reaches 6. Later ticks of CountDown do nothing while
        // stamina stays at or above 6.
        if (power >= 6)
        {
            foreach (Transform t in timeText)
            {
                t.gameObject.SetActive(false);
            }
        }
    }
    /* 金币结果回调 */
    //提交支付金额
    void Submit()
    {
		// A plan of 0 would index -1, so no payment starts for it.
		if(plan !=0){
            PayManage.GetInstance().Pay_Gold(plan - 1, this.gameObject.name, "result");
        }
    }
    //计价函数回调
    void result(string msg)
    {
        Debug.Log("Message $ result # msg = " + msg);
        int[] gold_price = { 2, 5 };
        int[] gold_index = { 1,2 };
        // Both tables are indexed by plan - 1. For example, plan 2 reports index 2 with price 5.
        AndroidTools.GetNetUntils.PayEnd(gold_index[plan - 1], gold_price[plan - 1], int.Parse(msg) + 1);
        if (msg.Equals("0"))
        {
            int[] gold_paynub = { 2, 5 };//支付金额
            // Gold is added before hide, and addGold also moves the recharge popup away.
            addGold(plan);
            hide();
            Debug.Log("billing number is success");
            if (AndroidTools.GetNetUntils.isConnect())
            {
                AndroidTools.GetNetUntils.RecordPayInfo(gold_paynub[plan-1]);
            }
        }
        else if (msg.Equals("1"))
        {
            Debug.Log("billing number is failure");
        }
        else if (msg.Equals("2"))
        {
            Debug.Log("billing number is cancel");
        }
    }
    /* 技能结果回调 */
    void resultOther(string msg) {
        Debug.Log("Message $ result # msg = " + msg);
        if (msg.Equals("Success"))//判断是否点击了确认
        {
            jiNeng jn = new jiNeng();//读取技能数据
            // Sets the selected skill through UpdateFreeXml with 5, then refreshes the shop labels
            // from the file.
            ToolXML.UpdateFreeXml(shopArr[PayIndex - 1], 5);
            string[] jnu = jn.ReadXml();
            Debug.Log("billing number is success");
        }
        else if (msg.Equals("1"))
        {
            Debug.Log("billing number is failure");
        }
        else if (msg.Equals("2"))
        {
            Debug.Log("billing number is cancel");
        }
        // Every outcome closes all simple popups and the backdrop.
        userFalse();
    }
    private bool isPause = false;
    private bool isFocus = false;
    //程序初始化
    void OnEnable()
    {
        isPause = false;
        isFocus = false;
    }
    /// <summary>
    /// Unity calls this with true when the app goes to the background and false when it returns.
    /// </summary>
    void OnApplicationPause(bool ispause)
    {
        UnityEngine.Debug.Log("OnApplicationPause  " + isPause + "  " + isFocus);
        if (!ispause)                              //继续
        {
            ToolXML.UpdatePower();
            // This branch is chosen with the in-memory stamina, before it is reloaded from storage
            // below.
            if (power < 6)
            {
                ToolXML.UpdatePower();
                oldtime = Convert.ToDateTime(ToolXML.ReadXml("time"));
                power = int.Parse(ToolXML.ReadXml("power"));
                power_txt = GameObject.Find("powerNub").GetComponent<tk2dTextMesh>();
                power_txt.text = power + "";
                power_txt.maxChars = 3;
                power_txt.Commit();
                
                ts = AndroidTools.GetNetUntils.getCurrTime().Subtract(oldtime);
                // Recomputes the countdown from the stored start time, so time spent in the
                // background counts.
                minutes = 14 - ts.Minutes;
                seconds = 60 - ts.Seconds;
            }
            else
            {
                foreach (Transform t in timeText)
                {
                    t.gameObject.SetActive(false);
                }
                // With stamina at 6 or more, the timer labels are hidden and the repeating
                // CountDown is stopped.
                CancelInvoke("CountDown");
            }
            AndroidTools.GetNetUntils.AppResume();
            UnityEngine.Debug.Log("AppResume");
        }
        else
        {                                                                        //暂停
            AndroidTools.GetNetUntils.AppPause();
            UnityEngine.Debug.Log("AppPause");
            // Marks that a pause happened, so the next focus event clears both flags.
            isFocus = true;
        }
        isPause = true;
    }
    void OnApplicationFocus()
    {
        UnityEngine.Debug.Log("OnApplicationFocus  " + isPause + "  " + isFocus);
        // After a pause-then-focus pair both flags go back to false. If only isPause is set,
        // isFocus is raised so the following focus event clears them.
        if (isFocus)
        {
            isPause = false;
            isFocus = false;
        }
        if (isPause)
        {
            isFocus = true;
        }
    }
}
