/*
 * Boots the game: Start makes sure userinfo.xml under the persistent data path holds usable data,
 * resets the time scale, keeps the GameSound object alive across scene loads and then loads the
 * index scene. createXml does one of two things. If the file is missing or its version text is not
 * 2.3.0, it rebuilds the whole file from default values. Otherwise it calls ToolXML.UpdatePower
 * and resets gameNub to 1 on a new day. Move and MoveAdd ease a transform's y scale, and JumpUrl
 * loads index after a delay.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml;
using System.IO;
public class FontTransform : MonoBehaviour {

	// Use this for initialization
	void Start () {
        netUntils nt = AndroidTools.GetNetUntils;
        // createXml must run before LoadLevel below, because the index scene reads userinfo.xml in
        // its own Start.
        createXml();
        Time.timeScale = 1;
        // GameSound has to survive the scene change, since Index1.Start looks it up by name to
        // play or stop the music.
        DontDestroyOnLoad(GameObject.Find("GameSound"));
        Application.LoadLevel("index");
	}

    /// <summary>
    /// Sets the y scale to Lerp(0.5, current y, 20 * deltaTime), and Lerp clamps t to 0..1. At
    /// deltaTime 0.02, t is 0.4, so a y of 1 becomes 0.5 + 0.4 * 0.5 = 0.7. At deltaTime 0.05 or
    /// more, t is 1 and y keeps its value.
    /// </summary>
    void Move(Transform target)
    {
        float s1 = target.localScale.y;
        float s2 = 0.5f;
        s2 = Mathf.Lerp(s2, s1, 20 * 1 * Time.deltaTime);
        Vector3 s3 = target.localScale;
        s3.y = s2;
        target.localScale = s3;
    }

    /// <summary>
    /// Eases the y scale toward 1 by the same factor on each call. At deltaTime 0.02, a y of 0.5
    /// becomes 0.7, then 0.82, then about 0.89, and it never passes 1.
    /// </summary>
    void MoveAdd(Transform target)
    {
        float s1 = 1;
        float s2 = target.localScale.y;
        s2 = Mathf.Lerp(s2, s1, 20 * 1 * Time.deltaTime);
        Vector3 s3 = target.localScale;
        s3.y = s2;
        target.localScale = s3;
    }
	// Update is called once per frame
	void Update () {
        
	}

    /// <summary>
    /// Coroutine that waits waitTime seconds of scaled time before loading index, so it stalls
    /// while Time.timeScale is 0.
    /// </summary>
    IEnumerator JumpUrl(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Application.LoadLevel("index");  
        print("WaitAndPrint:" + Time.time);   
    
    }

    public void createXml(){
        string path = Application.persistentDataPath + "/userinfo.xml";
        // Rebuilds the file when it is missing or its version text differs from 2.3.0. Every
        // stored value is then replaced by the defaults below.
        if (!File.Exists(path) || ToolXML.ReadXml("version") != "2.3.0")
        {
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
            XmlElement qq = xmlDoc.CreateElement("qiu");
            XmlElement sound = xmlDoc.CreateElement("sound");
            // 星星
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
            XmlElement pass = xmlDoc.CreateElement("pass");

            XmlElement version = xmlDoc.CreateElement("version");


            XmlElement sina = xmlDoc.CreateElement("Sina");
            XmlElement tencent = xmlDoc.CreateElement("Tencent");
            XmlElement wechat = xmlDoc.CreateElement("WeChat");
            XmlElement qzone = xmlDoc.CreateElement("QZone");

            XmlElement time = xmlDoc.CreateElement("time");
            XmlElement power = xmlDoc.CreateElement("power");
            XmlElement gameNub = xmlDoc.CreateElement("gameNub");

            //加值
            jb.InnerText = "150";
            hd.InnerText = "0";
            ct.InnerText = "0";
            xy.InnerText = "1";
            sl.InnerText = "0";
            mj.InnerText = "0";
            gk.InnerText = "0";
            xg.InnerText = "0";

            dg.InnerText = "1";
            hj.InnerText = "1";
            sj.InnerText = "1";
            hy.InnerText = "1";
            dl.InnerText = "1";
            qq.InnerText = "1";
            sound.InnerText = "1";

            xin1.InnerText = ("0");
            xin2.InnerText = ("0");
            xin3.InnerText = ("0");
            xin4.InnerText = ("0");

            fufei1.InnerText = "0";
            fufei2.InnerText = "0";
            fufei3.InnerText = "0";
            pass.InnerText = "0";

            version.InnerText = "2.3.0";

            sina.InnerText = "0";
            tencent.InnerText = "0";
            wechat.InnerText = "0";
            qzone.InnerText = "0";

            // time stores the current time from the native helper as text. The else branch reads
            // it back with Convert.ToDateTime, so this text must stay in a form that call can
            // parse.
            time.InnerText = AndroidTools.GetNetUntils.getCurrTime().ToString();
            power.InnerText = "8";
            gameNub.InnerText = "1";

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
            info.AppendChild(qq);
            info.AppendChild(sound);

            info.AppendChild(xin1);
            info.AppendChild(xin2);
            info.AppendChild(xin3);
            info.AppendChild(xin4);

            info.AppendChild(fufei1);
            info.AppendChild(fufei2);
            info.AppendChild(fufei3);
            info.AppendChild(pass);

            info.AppendChild(version);

            info.AppendChild(tencent);
            info.AppendChild(sina);
            info.AppendChild(wechat);
            info.AppendChild(qzone);
            info.AppendChild(time);
            info.AppendChild(power);
            info.AppendChild(gameNub);

            xmlDoc.AppendChild(info);

            xmlDoc.Save(path);
            Debug.Log("createXml OK!");

            // A rebuilt file also resets the shop flag to 0, which lets Index1 show its one-time
            // shop pop again once guanka is above 0.
            PlayerPrefs.SetInt("shop", 0);
            PlayerPrefs.SetInt("jihuo", 1);
            PlayerPrefs.Save();

        }
        else
        {
            // For an existing file, the stored day is compared with today. A new day, or gameNub
            // already at 2, sets gameNub back to 1. For example, a stored time of 23:00 yesterday
            // read at 08:00 today resets it.
            ToolXML.UpdatePower();
            DateTime time = Convert.ToDateTime(ToolXML.ReadXml("time"));
            if (AndroidTools.GetNetUntils.getCurrTime().Date != time.Date || ToolXML.ReadXml("gameNub") == "2")
            {
                ToolXML.UpdateFreeXml("gameNub", 1);
            }
        }
    }
}
