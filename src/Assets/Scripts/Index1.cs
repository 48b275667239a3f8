/*
 * Runs the index menu scene. Start reads saved values through ToolXML to set the sound state, the
 * button sprites and a one-time shop pop. Update then animates that pop through popState 1, 2 and
 * 3 until the WaitAndPrint coroutine hides it. A dialog opens when its panel and the black
 * backdrop are activated and WinStyle is added; it closes when they are deactivated and that
 * WinStyle is destroyed. Purchases go through PayManage with this object's name and a callback
 * method name; each callback reports to PayEnd, changes saved values when msg is 0 and logs other
 * results.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml;

public class Index1 : MonoBehaviour
{
    int block = 0;
    public GameObject bg;

    float oldIndex = 0f;
    string guanka;
    GameObject gameSound;
    public GameObject soudOff;
    public GameObject tishi2;
    public GameObject tishi3;
    public GameObject quit;
    public GameObject chongzhi;
    public GameObject cz1;
    public GameObject cz2;
    public GameObject cz3;
    public GameObject cz4;
    public GameObject black;
    public GameObject Loading;
    public GameObject pop;
    /// <summary>
    /// rate is the per-frame scale step of the pop. It grows during popState 1 and is reset to 0.01
    /// when the shrink ends.
    /// </summary>
    float rate = 0.01f;

    bool buttonDown = false;
    public GameObject sharePint;
    public GameObject shareOk;
    public GameObject shopPint;
    public GameObject openLibao;
    string pass = "";
    /// <summary>
    /// popState values: 0 is idle, 1 is growing, 2 is shrinking, and 3 is drifting upward until
    /// WaitAndPrint sets it back to 0.
    /// </summary>
    int popState = 0;
    Vector3 popPos;
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Only cz1 and cz2 are subscribed here, so these two buttons are what change plan.
        cz1.GetComponent<tk2dUIItem>().OnClickUIItem += MyDelegateFunc;//定义监听事件
        cz2.GetComponent<tk2dUIItem>().OnClickUIItem += MyDelegateFunc;

        string sound = ToolXML.ReadXml("sound");
        ToolXML.UpdateFreeXml("xuanguan", 0);
        GameObject s1 = GameObject.Find("soudOff");
        if (GameObject.Find("GameSound"))
        {
            gameSound = GameObject.Find("GameSound");
            // A sound value of 0 stops the music, mutes UI clicks and puts soudOff at z -1. Any
            // other value plays the music if it is stopped and sets z to 10. SoudCheck later reads
            // that z to tell the current state.
            if (sound == "0")
            {
                gameSound.GetComponent<AudioSource>().Stop();
                
                tk2dUIAudioManager.Instance.GetComponent<AudioSource>().mute = true;
                s1.transform.localPosition = new Vector3(0, 0, -1);
                
            }
            else
            {
                if (!gameSound.GetComponent<AudioSource>().isPlaying && sound != "0")
                {
                    gameSound.GetComponent<AudioSource>().Play();
                    
                    tk2dUIAudioManager.Instance.GetComponent<AudioSource>().mute = false;
                    s1.transform.localPosition = new Vector3(0, 0, 10);
                    
                }
            }

        }


        Time.timeScale = 1;
        // guanka is read only once, here. shop() uses this cached value, so changes made during
        // the scene are not seen by it.
        guanka = ToolXML.ReadFreeXml()[6];
        pass = ToolXML.ReadXml("pass");
        // shengcun shows UI-5 when the xing id 1 text is at least 25 characters long or fufei3 is
        // 1. showFlase tests the inverse of this to choose its dialog.
        if (ToolXML.ReadXing("1").Length >= 25 || ToolXML.ReadXml("fufei3")=="1")
        {

            GameObject.Find("shengcun").GetComponent<tk2dSlicedSprite>().SetSprite("UI-5");


        }

        if (int.Parse(guanka) > 0)
        {
            GameObject.Find("shop").GetComponent<tk2dSlicedSprite>().SetSprite("UI-6");
        }

        // The pop's starting position is saved because popState 3 moves it up. ResultLibao
        // restores it here before replaying the pop.
        popPos = pop.transform.localPosition;
        // The shop pop shows once: the flag is set to 1 and saved at once, and createXml's rebuild
        // sets it back to 0.
        if (PlayerPrefs.GetInt("shop") == 0 && int.Parse(guanka) > 0)
        {
            PlayerPrefs.SetInt("shop", 1);
            PlayerPrefs.Save();
            popState = 1;
            pop.SetActive(true);
            StartCoroutine("WaitAndPrint", 2);

        }
        GUI.color = Color.black;       
    }

    IEnumerator WaitAndPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        popState = 0;
        pop.SetActive(false);
    }

       void Update()
    {

        // Growth traced from scale 1: steps of 0.01, 0.02 … 0.06 give 1.21 after six frames, which
        // passes 1.2, and rate is then 0.07. Shrinking by 0.07 gives 1.14, 1.07, 1.00, then 0.93,
        // which is below 1, so the scale snaps to 1.
        if (popState == 1)
        {
            pop.transform.localScale += Vector3.one * rate;
            rate += 0.01f;
            if(pop.transform.localScale.x>1.2f){
                popState = 2;
            }

        }
        else if (popState == 2)
        {
            pop.transform.localScale -= Vector3.one * rate;
            if (pop.transform.localScale.x < 1f)
            {
                pop.transform.localScale = Vector3.one;
                popState = 3;
                rate = 0.01f;
            }
        }else if(popState == 3){
            // Moves 0.5 local units per frame, so the drift speed depends on the frame rate. The 2
            // second coroutine ends it.
            pop.transform.Translate(Vector3.up * 0.5f);
        }
        // buttonDown stops the quit dialog from reopening every frame while Escape is held.
        // showHide clears it.
        if (Input.GetKey(KeyCode.Escape) && !buttonDown)
        {
            showQuit();
            buttonDown = true;
        }


    }



    void GetLibao()
    {

        // PayManage receives this object's name and the callback's method name as a string.
        // Renaming this GameObject or ResultLibao breaks the callback.
        PayManage.GetInstance().Pay_Gift(gameObject.name, "ResultLibao");
    }

    void ResultLibao(string msg)
    {
        // msg is a numeric result code, and 0 means success. PayEnd receives the code plus one, so
        // 0 becomes 1. A non-numeric msg makes int.Parse throw before any saved value changes.
        AndroidTools.GetNetUntils.PayEnd(6, 5, int.Parse(msg) + 1);
        if (msg.Equals("0"))
        {
            // power rises by 10 and is capped at 99: 95 becomes 99, and 40 becomes 50. In this
            // class UpdateXml is used with a change amount (zhifuGold passes -20), and
            // UpdateFreeXml with the value to store.
            int power = int.Parse(ToolXML.ReadXml("power"));
            power += 10;
            if (power > 99)
                power = 99;
            ToolXML.UpdateFreeXml("gameNub", 0);
            ToolXML.UpdateFreeXml("power", power);
            ToolXML.UpdateXml("xingyun", 2);
            ToolXML.UpdateXml("huoyan", 2);
            ToolXML.UpdateXml("daliwan", 2);
            ToolXML.UpdateXml("shijian", 2);
            ToolXML.UpdateXml("qiu", 2);

            openLibao.SetActive(false);
            black.SetActive(false);
            Destroy(openLibao.GetComponent<WinStyle>());
            pop.SetActive(true);
            pop.GetComponent<tk2dSprite>().SetSprite("libao2");
            // Puts back the position that popState 3 moved, then replays the pop with the libao2
            // sprite.
            pop.transform.localPosition = popPos;
            popState = 1;
            StartCoroutine("WaitAndPrint", 2);
            if (AndroidTools.GetNetUntils.isConnect())
            {
                AndroidTools.GetNetUntils.RecordPayInfo(5);
            }



        } 
    }
    void GetKefu()
    {

    }

    void userFalse()
    {

        black.SetActive(false);

        sharePint.SetActive(false);

        shareOk.SetActive(false);
        Destroy(sharePint.GetComponent<WinStyle>());
        Destroy(shareOk.GetComponent<WinStyle>());
    }
    void ShowShare()
    {

        sharePint.SetActive(true);
        black.SetActive(true);
        sharePint.AddComponent("WinStyle");

    }
    /// <summary>
    /// Uses the same test as Start's shengcun check. When the test passes, the tishi object is
    /// brought forward to z -10; otherwise tishi2 opens. PayCancel, showHide and kaiqi move tishi
    /// back to z 3.
    /// </summary>
    void showFlase()
    {
        if (ToolXML.ReadXing("1").Length < 25 && ToolXML.ReadXml("fufei3") != "1")
        {
            GameObject.Find("tishi").transform.localPosition = new Vector3(-2, 24, -10);
            GameObject.Find("tishi").AddComponent("WinStyle");
            black.SetActive(true);
        }
        else
        {
            tishi2.SetActive(true);
            black.SetActive(true);
            tishi2.AddComponent("WinStyle");
        }
    }

    void zhifuGold()
    {
        // Costs 20. With 25, 5 remain and shengcun loads; with 15, the chongzhi panel opens
        // instead.
        if (int.Parse(ToolXML.ReadXml("jinbi")) >= 20)
        {

            ToolXML.UpdateXml("jinbi", -20);
            Application.LoadLevel("shengcun");

        }
        else
        {
            chongzhi.SetActive(true);
            black.SetActive(true);
            chongzhi.AddComponent("WinStyle");

        }

    }

    void addGold(int p)
    {

        // p is 1-based, so p of 2 adds 800. resultOther passes plan here.
        int[] addv = new int[] { 200, 800, 700, 1000 };


        ToolXML.UpdateXml("jinbi", addv[p-1]);


        chongzhi.SetActive(false);
        Destroy(chongzhi.GetComponent<WinStyle>());

    }

    void resultNews(String msg)
    {

        // A msg of "true" reveals the first child of kefu; any other msg is only logged.
        if (msg.Equals("true"))
        {
            GameObject.Find("kefu").transform.GetChild(0).gameObject.SetActive(true);

        }
        else
        {
            Debug.Log("msg:" + msg);
        }

    }

    /// <summary>
    /// plan is 1-based: values 1 to 4 come from MyDelegateFunc, and 0 stops Submit from paying.
    /// Pay_Gold receives plan - 1, so plan 1 becomes index 0.
    /// </summary>
    int plan = 1;
    void Submit()
    {
        string[] codes = new string[] { "PAYCODE_1", "PAYCODE_2" };
        if (plan != 0)
        {
            PayManage.GetInstance().Pay_Gold(plan-1, gameObject.name, "resultOther");

        }

    }
    void resultOther(String msg)
    {
        Debug.Log("Message $ result # msg = " + msg);
        int[] codes = new int[] { 2, 5 };
        int[] types = new int[] { 1, 2 };
        // types and codes are indexed by plan - 1. Plan 1 reports type 1 with code 2, and plan 2
        // reports type 2 with code 5.
        AndroidTools.GetNetUntils.PayEnd(types[plan-1], codes[plan-1], int.Parse(msg) + 1);
        if (msg.Equals("0"))
        {
            int[] codes1 = new int[] { 2, 5 };
            // On success, gold is added for the same plan and the panel then closes.
            addGold(plan);

            Debug.Log("billing number is success");

            chongzhi.SetActive(false);
            Destroy(chongzhi.GetComponent<WinStyle>());
            if (AndroidTools.GetNetUntils.isConnect())
            {
                AndroidTools.GetNetUntils.RecordPayInfo(codes1[plan-1]);
            }
        }
        else if (msg.Equals("1"))
        {
            //失敗
            Debug.Log("billing number is failure");
        }
        else if (msg.Equals("2"))
        {
            //取消
            Debug.Log("billing number is cancel");
        }
    }

    public void MyDelegateFunc(tk2dUIItem obj)
    {

        // cz1 and cz2 are pushed back to z 1, and the clicked item comes forward to z -1 to mark
        // the choice.
        cz1.transform.localPosition = new Vector3(cz1.transform.localPosition.x, cz1.transform.localPosition.y, 1);
        cz2.transform.localPosition = new Vector3(cz2.transform.localPosition.x, cz2.transform.localPosition.y, 1);
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, -1);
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
    /// Closes the chongzhi panel without paying.
    /// </summary>
    void xiaoshi()
    {

        int[] gold = new int[] { 2, 5};
        int[] types = new int[] { 3, 4};
      
        chongzhi.SetActive(false);
        Destroy(chongzhi.GetComponent<WinStyle>());

    }

    void showQuit()
    {
        quit.SetActive(true);
        black.SetActive(true);
        quit.AddComponent("WinStyle");
    }

    /// <summary>
    /// Closes tishi3 and returns tishi to z 3, undoing the z -10 that showFlase set.
    /// </summary>
    void PayCancel()
    {
        tishi3.SetActive(false);
        GameObject.Find("tishi").transform.localPosition = new Vector3(-2, 24, 3);
        black.SetActive(false);
        Destroy(tishi3.GetComponent<WinStyle>());
        Destroy(GameObject.Find("tishi").GetComponent<WinStyle>());
    }

    /// <summary>
    /// Closes all the menu dialogs at once, and clears buttonDown so Escape can open the quit
    /// dialog again.
    /// </summary>
    void showHide()
    {
        GameObject.Find("tishi").transform.localPosition = new Vector3(-2, 24, 3);
        tishi2.SetActive(false);
        tishi3.SetActive(false);
        quit.SetActive(false);
        bg.SetActive(false);
        black.SetActive(false);
        Destroy(GameObject.Find("tishi").GetComponent<WinStyle>());
        Destroy(tishi2.GetComponent<WinStyle>());
        Destroy(tishi3.GetComponent<WinStyle>());
        Destroy(quit.GetComponent<WinStyle>());
        buttonDown = false;
    }

    void PayMoney()
    {
        Debug.Log("PayMoney");
        PayManage.GetInstance().Pay_UnlockPattern(gameObject.name, "results");

    }


    void results(String msg)
    {
        Debug.Log("Message $ result # msg = " + msg);
        AndroidTools.GetNetUntils.PayEnd(7, 2, int.Parse(msg) + 1);
        // On success, fufei3 becomes 1, which makes the checks in Start and showFlase pass from
        // then on, and shengcun switches to UI-5 at once. showHide then closes everything.
        if (msg.Equals("0"))
        {
            ToolXML.UpdateFreeXml("fufei3", 1);

            GameObject.Find("shengcun").GetComponent<tk2dSlicedSprite>().SetSprite("UI-5");
            tishi3.SetActive(false);
            black.SetActive(false);
            Destroy(tishi3.GetComponent<WinStyle>());
            Debug.Log("billing number is success");
            this.showHide();
            if (AndroidTools.GetNetUntils.isConnect())
            {
                AndroidTools.GetNetUntils.RecordPayInfo(2);
            }

        }
        else if (msg.Equals("1"))
        {
            //失敗
            Debug.Log("billing number is failure");
        }
        else if (msg.Equals("2"))
        {
            //取消
            Debug.Log("billing number is cancel");
        }

    }
    /// <summary>
    /// Opens tishi3 and sends tishi back to z 3 so it is not left in front.
    /// </summary>
    void kaiqi()
    {

        tishi3.SetActive(true);
        black.SetActive(true);
        GameObject.Find("tishi").transform.localPosition = new Vector3(-2, 24, 3);
        tishi3.AddComponent("WinStyle");

    }



    void SoudCheck()
    {
        // A z above 0 means sound is on, since Start sets 10 for that case. Toggling also saves
        // sound as 0 or 1, so the next Start restores the same state.
        if (soudOff.transform.localPosition.z > 0)
        {
            soudOff.transform.localPosition = new Vector3(0, 0, -1);
            ToolXML.UpdateFreeXml("sound", 0);
            gameSound.GetComponent<AudioSource>().Stop();
            tk2dUIAudioManager.Instance.GetComponent<AudioSource>().mute = true;

        }
        else
        {
            soudOff.transform.localPosition = new Vector3(0, 0, 10);
            ToolXML.UpdateFreeXml("sound", 1);
            gameSound.GetComponent<AudioSource>().Play();
            tk2dUIAudioManager.Instance.GetComponent<AudioSource>().mute = false;


        }
    }

    /// <summary>
    /// Resets xuanguan, shows Loading and starts FadeScene by name.
    /// </summary>
    void beginOnce()
    {
        ToolXML.UpdateFreeXml("xuanguan", 0);
        Loading.SetActive(true);
        StartCoroutine("FadeScene");

    }


    AsyncOperation asyncOperation;
    /// <summary>
    /// With allowSceneActivation false, Unity holds the load progress at 0.9, and isDone cannot
    /// become true before activation. So the loop waits until 0.9 is reached and then lets the
    /// scene switch.
    /// </summary>
    public IEnumerator FadeScene()
{
 
        asyncOperation = Application.LoadLevelAsync("daguanaka");
        asyncOperation.allowSceneActivation = false;
        print(asyncOperation.progress);

    while (!asyncOperation.isDone && asyncOperation.progress < 0.9f)
    {
        Debug.Log("Loading "+asyncOperation.progress);
        yield return null;
    }
   asyncOperation.allowSceneActivation = true;
 
}



    void shop()
    {

        // When guanka is above 0 the shop scene loads; otherwise shopPint opens as a dialog.
        if (int.Parse(guanka) > 0)
        {
            Application.LoadLevel("UI_shop");
        }
        else
        {
            shopPint.SetActive(true);
            black.SetActive(true);
            shopPint.AddComponent<WinStyle>();
        }
    }

    /// <summary>
    /// Closes the shop dialog and also destroys openLibao's WinStyle, even though openLibao stays
    /// active.
    /// </summary>
    void close()
    {
        shopPint.SetActive(false);
        black.SetActive(false);
        Destroy(shopPint.GetComponent<WinStyle>());
        Destroy(openLibao.GetComponent<WinStyle>());
    }
    void CloseGift()
    {
        openLibao.SetActive(false);
        black.SetActive(false);
        Destroy(openLibao.GetComponent<WinStyle>());
    }

    /// <summary>
    /// AppPause is called first, so the native side gets the same pause call as when the app goes
    /// to the background.
    /// </summary>
    void Quit()
    {    
        AndroidTools.GetNetUntils.AppPause();
        Application.Quit();
    }

    void suofang()
    {
        bg.SetActive(true);
        black.SetActive(true);
        bg.AddComponent("WinStyle");
    }

    /// <summary>
    /// Overwrites userinfo.xml with a fixed preset: 500 jinbi, guanka 53 and fixed xing strings. It
    /// contains none of version, pass, qiu, time, power, gameNub or the share elements that
    /// createXml writes.
    /// </summary>
    void ClearData()
    {
        string path = Application.persistentDataPath + "/userinfo.xml";
        //建立XML
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement info = xmlDoc.CreateElement("userinfo");
        XmlElement jb = xmlDoc.CreateElement("jinbi");
        XmlElement hd = xmlDoc.CreateElement("hudun");
        XmlElement ct = xmlDoc.CreateElement("citie");
        XmlElement xy = xmlDoc.CreateElement("xingyun");
        XmlElement sl = xmlDoc.CreateElement("shalou");
        XmlElement mj = xmlDoc.CreateElement("minjie");
        XmlElement gk = xmlDoc.CreateElement("guanka");
        XmlElement xg = xmlDoc.CreateElement("xuanguan");
        XmlElement dg = xmlDoc.CreateElement("daguan");
        XmlElement hj = xmlDoc.CreateElement("huoju");
        XmlElement sj = xmlDoc.CreateElement("shijian");
        XmlElement hy = xmlDoc.CreateElement("huoyan");
        XmlElement dl = xmlDoc.CreateElement("daliwan");
        XmlElement sound = xmlDoc.CreateElement("sound");


        XmlElement xin1 = xmlDoc.CreateElement("xing");
        xin1.SetAttribute("id", "1");

        XmlElement xin2 = xmlDoc.CreateElement("xing");
        xin2.SetAttribute("id", "2");

        XmlElement xin3 = xmlDoc.CreateElement("xing");
        xin3.SetAttribute("id", "3");
        XmlElement xin4 = xmlDoc.CreateElement("xing");
        xin4.SetAttribute("id", "4");

        XmlElement fufei1 = xmlDoc.CreateElement("fufei1");
        XmlElement fufei2 = xmlDoc.CreateElement("fufei2");
        XmlElement fufei3 = xmlDoc.CreateElement("fufei3");

        //加值
        jb.InnerText = "500";
        hd.InnerText = "0";
        ct.InnerText = "0";
        xy.InnerText = "0";
        sl.InnerText = "0";
        mj.InnerText = "0";
        gk.InnerText = "53";
        xg.InnerText = "0";
        dg.InnerText = "1";
        hj.InnerText = "0";
        sj.InnerText = "0";
        hy.InnerText = "0";
        dl.InnerText = "0";
        sound.InnerText = "1";

        xin1.InnerText = (",1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1");
        xin2.InnerText = (",1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,2");
        xin2.InnerText = ("0");

        xin3.InnerText = (",1,1,1");
        xin4.InnerText = ("0");

        fufei1.InnerText = "0";
        fufei2.InnerText = "0";
        fufei3.InnerText = "0";


        //添加节点
        info.AppendChild(jb);
        info.AppendChild(hd);
        info.AppendChild(ct);
        info.AppendChild(xy);
        info.AppendChild(sl);
        info.AppendChild(mj);
        info.AppendChild(gk);
        info.AppendChild(xg);

        info.AppendChild(dg);
        info.AppendChild(hj);
        info.AppendChild(sj);
        info.AppendChild(hy);
        info.AppendChild(dl);
        info.AppendChild(sound);

        info.AppendChild(xin1);
        info.AppendChild(xin2);
        info.AppendChild(xin3);
        info.AppendChild(xin4);

        info.AppendChild(fufei1);
        info.AppendChild(fufei2);
        info.AppendChild(fufei3);
        xmlDoc.AppendChild(info);

        xmlDoc.Save(path);
        Debug.Log("Clear OK!");
    }

    /// <summary>
    /// Both flags start false each time the component is enabled.
    /// </summary>
    void OnEnable()
    {
        isPause = false;
        isFocus = false;
    }

    bool isPause = false, isFocus = false;

    /// <summary>
    /// Resuming calls AppResume, and pausing calls AppPause and sets isFocus. isPause becomes true
    /// in either case.
    /// </summary>
    void OnApplicationPause(bool ispause)
    {
        Debug.Log("OnApplicationPause  " + ispause + "  (" + isPause + "  " + isFocus + ")");
        if (!ispause)
        {
            AndroidTools.GetNetUntils.AppResume();
            Debug.Log("AppResume");
        }
        else
        {
            AndroidTools.GetNetUntils.AppPause();
            Debug.Log("AppPause");
            isFocus = true;
        }
        isPause = true;
    }

    /// <summary>
    /// Trace: a pause sets both flags true; focus then sees isFocus and clears both, and since
    /// isPause is now false, isFocus stays false. In this class the flags feed only the log lines
    /// and each other.
    /// </summary>
    void OnApplicationFocus()
    {
        Debug.Log("OnApplicationFocus  " + isPause + "  " + isFocus);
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
