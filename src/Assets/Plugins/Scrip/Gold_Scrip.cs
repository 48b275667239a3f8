/*
 * Handles what happens when this object's trigger touches tagged objects, and drives the per-frame
 * effects those contacts start. Start caches scene objects, sounds and values read through
 * ToolXML. OnTriggerEnter sets shared flags such as citie, dunpai, upZuanshi and hurtState, and
 * LateUpdate reads them each frame: it pulls the jinbis objects in, grows the zuanshi object until
 * the jiesuan panel opens, and animates the shoushang popup. Timed effects end in coroutines
 * started by name, so a repeat pickup can stop the running timer and start a fresh one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gold_Scrip : MonoBehaviour {
    //金币数组
    private ArrayList jinbis;
    //是否吃到磁铁
    private bool citie = false;
    //吃磁铁节点
    private GameObject ChiCiTie = null;
    //盾牌状态
    private bool dunpai = false;
    private GameObject ChiDunPai = null;
    //角色节点
    public Transform target;
    //宝石节点
    private GameObject zuanshi;
    //宝石外形
    private GameObject zuanshixing;
    //结算节点
    public GameObject jiesuan;
    //暂停界面
    public GameObject zanting;
    //受伤资源
    public GameObject shoushang;
    //0表示不受伤，1表示放大中，2表示缩小中，3表示上升中
    private int hurtState = 0;
    //金币数量
    public int jinbiCount = 0;
    //存储xml中所有的字符
    private string[] arr;
    //是否碰触宝石
    private bool upZuanshi = false;
    //选关
    private int xuanguan = 0;
    //第一个关卡
    private string guanka;
    //大关
    private int daguan;
    //子弹数
    public int dan = 0;
    //计时节点
    private tk2dTextMesh timeText;
    //盾牌对象
    public GameObject userdun;
    //宝石资源
    public GameObject baoshis;
    //金币播报资源
    private AudioClip coinSound;
    //碰到道具资源
    private AudioClip daojuSound;
    //碰到弹药播报资源
    private AudioClip Sound_dan;
    //碰到毒药受伤音效
    private AudioClip dusound;
    //碰触到障碍物受伤音效
    private AudioClip hurtSound;
    //计时节点
    private Transform time;
    //加的磁吸防盾时长
    public int citieTime;
    /// <summary>
    /// Set in Start to twice arr[1]; WaitDunPai then runs for 5 plus this many seconds, while
    /// citieTime does the same for WaitCitie from arr[2].
    /// </summary>
    public int hudunTime;
    //火焰缓冲池
    private ArrayList huojus;
    //碎片对象池
    private GameObject pool;
    //当前创建碎片的数量
    private int blowCount = 0;
    //碎片使用完成
    private bool blowOver = true;
    //碎片对象
    private GameObject suipian;
    /// <summary>
    /// Scratch values that Move overwrites on every call; they hold nothing between calls.
    /// </summary>
    private float wantedHeight;
    private float currentHeight;
    private float wantedWidth;
    private float currentWidth;
    private Vector3 v;
    /// <summary>
    /// Growth step for the shoushang popup: it rises by 0.01 per frame while growing and is reset
    /// to 0 once shrinking ends.
    /// </summary>
    private float rate;
    /// <summary>
    /// Clip name of the touched object, passed to WaitBlow as the sprite for the debris.
    /// </summary>
    private string colliderName;
    private int randNum;
    // Use this for initialization
    void Start () 
    {
        // The x scale of this object is the value that coin-tagged pickups shrink and jianci or
        // dian hits grow.
        time = GameObject.Find("time").transform;
        coinSound = Resources.Load("coinSound") as AudioClip;
        daojuSound = Resources.Load("daojuSound") as AudioClip;
        Sound_dan = Resources.Load("Sound_dan") as AudioClip;
        dusound = Resources.Load("duSound") as AudioClip;
        hurtSound = Resources.Load("shoushang") as AudioClip;
        // Reaching zuanshi sets timeScale to 0, and timeScale carries over scene loads, so it is
        // reset here or a reloaded level would stay frozen.
        Time.timeScale = 1;
        jinbis = new ArrayList();
        // Only the children present at Start are collected; objects added under "jinbis" later are
        // never attracted.
        GameObject jinbi = GameObject.Find("jinbis");
        foreach (Transform item in jinbi.transform) {
            jinbis.Add(item.gameObject);
        }
        // int.Parse throws if arr[1], arr[2] or arr[7] is not an integer, so the XML must hold
        // numbers at these indexes.
        arr = ToolXML.ReadFreeXml();
        citieTime = int.Parse(arr[2]) * 2;
        hudunTime = int.Parse(arr[1]) * 2;
        zuanshi = GameObject.Find("zuanshi");
        baoshis = Resources.Load("baoshi") as GameObject;
        xuanguan = int.Parse(arr[7]);
        guanka = arr[6];
        daguan = int.Parse(ToolXML.ReadXml("daguan"));
        // Gives a running number across groups of 25: with daguan 2 and arr[7] of 3, xuanguan
        // becomes 28. Any other daguan leaves the value unchanged.
        if (daguan == 2) {
            xuanguan = 25 + xuanguan;
        } else if (daguan == 3) {
            xuanguan = 50 + xuanguan;
        }
        // A shared reference to PrefabBrick's list; the arrow branch activates entries of it one
        // after another.
        huojus = GameObject.Find("beijing").GetComponent<PrefabBrick>().huojuArray;
        pool = GameObject.Find("ObjectPool");
	}
    //金币吸附效果方法
    void Move(Transform jinbiTransform) {
        // Each call closes 3·deltaTime of the remaining x and y gap and leaves z alone. At 60 fps
        // that is 5% a frame, so the object approaches but never lands exactly. Lerp clamps t at
        // 1, so a frame longer than a third of a second snaps it onto this object.
        wantedHeight = transform.position.y;
        currentHeight = jinbiTransform.position.y;
        wantedWidth = transform.position.x;
        currentWidth = jinbiTransform.position.x;
        //高度变化
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, (3 * Time.deltaTime));
        currentWidth = Mathf.Lerp(currentWidth, wantedWidth, (3 * Time.deltaTime));
        //将高度赋给位置的移动
        v = jinbiTransform.position;
        v.y = currentHeight;
        v.x = currentWidth;
        jinbiTransform.position = v;
    }
    void LateUpdate() {
        //调用每个金币
        if (citie) {
            // Destroyed entries compare as false and are skipped; only those within 300 units in
            // 3D are pulled.
            foreach (GameObject jinbi in jinbis) {
                //如果该金币存在，并且距离小于300
                if (jinbi && Vector3.Distance(transform.position, jinbi.transform.position) < 300) {
                    Move(jinbi.transform);
                }
            }
        }
        //碰到宝石之后
        if (upZuanshi) {
            zanting.SetActive(false);
            // LateUpdate keeps running while timeScale is 0, so this growth continues after the
            // freeze. From a scale of 1, it takes 100 frames at 0.03 each to reach 4.
            zuanshixing.transform.localScale += new Vector3(0.03f, 0.03f, 0);
            if (zuanshixing.transform.localScale.x >= 4) {
                //出现结算节点
                jiesuan.SetActive(true);
                // jiesuan is activated first because GameObject.Find only finds active objects.
                // "next" is hidden on every 25th number, for example 25, 50 or 75.
                if (xuanguan % 25 == 0) {
                    GameObject.Find("next").SetActive(false);
                }
                GameObject.Find("jieguo").GetComponent<tk2dSprite>().SetSprite("j_5");
                // Cleared before the Destroy so this block runs only once.
                upZuanshi = false;
                Destroy(zuanshi);
            }
        }
        //当为1时，放大到1.5倍的过程
        if (hurtState == 1) {
            // With rate at 0 and scale at 1, the total added after n frames is 0.01·n(n−1)/2. That
            // passes 0.5 on frame 11, reaching 1.55.
            shoushang.transform.localScale += Vector3.one * rate;
            rate += 0.01f;
            if (shoushang.transform.localScale.x > 1.5f) {
                hurtState = 2;
            }
        }
        //当为2时，缩小到1倍
        else if (hurtState == 2) {
            // Shrinks by the final rate each frame, then snaps to exactly 1 so the next rise
            // starts from a clean scale.
            shoushang.transform.localScale -= Vector3.one * rate;
            if (shoushang.transform.localScale.x < 1) {
                shoushang.transform.localScale = Vector3.one;
                hurtState = 3;
                rate = 0;
            }
        }else if (hurtState == 3) {
            // Drifts up 100 units per second until a later coroutine step sets hurtState back to
            // 0.
            shoushang.transform.Translate(Vector3.up * Time.deltaTime * 100);
        }

    }
    IEnumerator OnTriggerEnter(Collider collider) {
        // Unity runs a trigger handler that returns IEnumerator as a coroutine, so every contact
        // gets its own instance and the code after a yield resumes later.
        if (collider.tag == "coin") {
            //使自身暂时消失
            collider.gameObject.SetActive(false);
            tk2dUIAudioManager.Instance.Play(coinSound);
            if (collider.name == "jinbi") {
                collider.gameObject.GetComponent<tk2dSpriteAnimator>().Play("jinbiDong");
                // This wait is started by reference, not by name, so StopCoroutine("WaitAndPrint")
                // elsewhere does not cut it short.
                yield return StartCoroutine(WaitAndPrint(1.0f));
                jinbiCount++;
            } else {
                int addTime = time.GetComponent<timeUi>().addTime;
                if (time.localScale.x > 0) {
                    // Removes x/(60+addTime·5) of the current scale: with addTime 0 and x at 1, x
                    // becomes about 0.983.
                    time.localScale -= new Vector3(time.localScale.x / (60 + addTime * 5) ,0,0);
                }
                shoushang.SetActive(true);
                //销毁自身
                Destroy(collider.gameObject);
                // Destroy takes effect at the end of the frame, so the component can still be read
                // here.
                colliderName = collider.GetComponent<tk2dSpriteAnimator>().CurrentClip.name;
                // A running debris burst is stopped and its visible pieces hidden. Each hidden
                // piece is rescaled to 1 or 2, because the int Random.Range excludes its upper
                // bound.
                if (!blowOver) {
                    StopCoroutine("WaitBlow");
                    foreach (Transform item in pool.transform) {
                        if (item.gameObject.activeSelf) {
                            randNum = Random.Range(1, 3);
                            item.localScale = Vector3.one * randNum;
                            item.gameObject.SetActive(false);
                        }
                    }
                }
                // Started by name so a later contact can stop it with StopCoroutine("WaitBlow").
                StartCoroutine("WaitBlow", colliderName);
                shoushang.GetComponent<tk2dSprite>().SetSprite("addTime");
                hurtState = 1;
                shoushang.transform.position = transform.position + new Vector3(0, 50, -1);
                //两秒之后让受伤提示下降
                StopCoroutine("WaitAndPrint");
                yield return StartCoroutine("WaitAndPrint", 2.0f);
                hurtState = 0;
                shoushang.SetActive(false);
            }
        } else if (collider.tag == "citie") {
            // Only one magnet effect exists at a time. The old one is destroyed, and the touched
            // object itself becomes the new visible effect, parented to target.
            StopCoroutine("WaitCitie");
            if (ChiCiTie) {
                Destroy(ChiCiTie);
            }
            collider.enabled = false;
            tk2dUIAudioManager.Instance.Play(daojuSound);
            ChiCiTie = collider.gameObject;
            ChiCiTie.GetComponent<tk2dSpriteAnimator>().Play("ChiCiTie");
            ChiCiTie.transform.position = new Vector3(target.position.x, target.position.y, target.position.z);
            ChiCiTie.transform.parent = target;
            citie = true;
            // For example, arr[2] of 3 gives citieTime 6, so the effect lasts 11 seconds of scaled
            // time.
            StartCoroutine("WaitCitie",5f + citieTime);
        }
        else if (collider.tag == "dunpai") {
            // Restarting the named timer extends the shield to a full 5 + hudunTime seconds from
            // this pickup.
            StopCoroutine("WaitDunPai");
            collider.gameObject.SetActive(false);
            tk2dUIAudioManager.Instance.Play(daojuSound);
            userdun.SetActive(true);
            dunpai = true;
            StartCoroutine("WaitDunPai",5f + hudunTime);
        }
        else if (collider.tag == "zuanshi") {
            // The collider is disabled so this runs once.
            collider.enabled = false;
            tk2dUIAudioManager.Instance.Play(Resources.Load("zuanshiSound")as AudioClip);
            collider.gameObject.GetComponent<tk2dSpriteAnimator>().enabled = true;
            upZuanshi = true;
            zuanshixing = collider.gameObject;
            GameObject.Find("bag").SetActive(false);
            // Freezes scaled-time play while LateUpdate grows the object. Then, when xuanguan
            // equals guanka + 1, ToolXML.UpdateXml("guanka", 1) is called; int.Parse throws if
            // arr[6] is not a number.
            Time.timeScale = 0;
            //如果闯关闯到下一关
            if (xuanguan == int.Parse(guanka) + 1) {
                //填补更新节点，对当前关卡进行修改
                ToolXML.UpdateXml("guanka", 1);
            }
        }
        else if (collider.tag == "jianci") {
            //如果没有盾牌并且是向下运动时碰到刺的话要计时为5
            if (!dunpai && GameObject.Find("role").GetComponent<Control>().ySpeed <= 0) {
                // Only hurts with no shield and when role's ySpeed is zero or below. Adds
                // 5·x/(60+addTime·5): with x at 1 and addTime 0, x becomes about 1.083, five times
                // the share a non-"jinbi" coin removes.
                tk2dUIAudioManager.Instance.Play(hurtSound);
                int addTime = time.GetComponent<timeUi>().addTime;
                time.localScale += new Vector3(time.localScale.x * 5 / (60 + addTime * 5), 0, 0);
                hurtState = 1;
                shoushang.SetActive(true);
                shoushang.GetComponent<tk2dSprite>().SetSprite("shoushang");//设置精灵
                shoushang.transform.position = transform.position + new Vector3(0, 50, -1);
                //两秒之后让受伤提示下降
                StopCoroutine("WaitAndPrint");
                yield return StartCoroutine("WaitAndPrint", 2.0f);
                hurtState = 0;
                shoushang.SetActive(false);
            }
        }
        else if (collider.tag == "dian") {
            // Same effect as jianci, but applied whatever the vertical direction.
            if (!dunpai) {
                tk2dUIAudioManager.Instance.Play(hurtSound);
                int addTime = time.GetComponent<timeUi>().addTime;
                time.localScale += new Vector3(time.localScale.x * 5 / (60 + addTime * 5), 0, 0);
                hurtState = 1;
                shoushang.SetActive(true);
                shoushang.GetComponent<tk2dSprite>().SetSprite("shoushang");//设置精灵
                shoushang.transform.position = transform.position + new Vector3(0, 50, -1);
                //两秒之后让受伤提示下降
                StopCoroutine("WaitAndPrint");
                yield return StartCoroutine("WaitAndPrint", 2.0f);
                hurtState = 0;
                shoushang.SetActive(false);
            }
        }
        else if (collider.tag == "qiu") {
            collider.gameObject.SetActive(false);
            // qiu, san and du are handed to the Control on this same object, while jianci reads
            // "role" and arrow uses target.
            transform.GetComponent<Control>().method_qiu();
        }
        else if (collider.tag == "san") {
            collider.gameObject.SetActive(false);
            transform.GetComponent<Control>().method_san();
        }
        else if (collider.tag =="du") {
            tk2dUIAudioManager.Instance.Play(dusound);
            collider.gameObject.SetActive(false);
            transform.GetComponent<Control>().method_du();
        }
        else if (collider.tag == "dan") {
            tk2dUIAudioManager.Instance.Play(Sound_dan);
            dan++;
            // Adds 5 at once, unlike the one-second delay for "jinbi".
            jinbiCount += 5;
            collider.gameObject.SetActive(false);
            if (!blowOver) {
                StopCoroutine("WaitBlow");
                foreach (Transform item in pool.transform) {
                    if (item.gameObject.activeSelf) {
                        randNum = Random.Range(1, 3);
                        item.localScale = Vector3.one * randNum;
                        item.gameObject.SetActive(false);
                    }
                }
            }
            // An empty name makes WaitBlow pick random "caizhi-" sprites.
            StartCoroutine("WaitBlow", string.Empty);
            shoushang.SetActive(true);
            shoushang.GetComponent<tk2dSprite>().SetSprite("jiaqian");
            hurtState = 1;
            shoushang.transform.position = transform.position + new Vector3(0, 50, -1);
            //两秒之后让受伤提示下降
            StopCoroutine("WaitAndPrint");
            yield return StartCoroutine("WaitAndPrint", 2.0f);
            hurtState = 0;
            shoushang.SetActive(false);
        }
        else if (collider.tag == "key") {
            tk2dUIAudioManager.Instance.Play(Sound_dan);
            time.GetComponent<timeUi>().PayPass();
            collider.gameObject.SetActive(false);
        }
        else if (collider.tag == "arrow") {
            collider.gameObject.SetActive(false);
            
            if (collider.transform.parent.name == "tiaoban5") {
                // Find returns only active objects, so NewOver becomes 4 only while both dan0 and
                // baoshi0 are active.
                if (GameObject.Find("dan0") && GameObject.Find("baoshi0")) {
                    target.GetComponent<Control>().NewOver = 4;
                }
            }
            if (collider.transform.parent.name == "tiaoban7") {
                target.GetComponent<Control>().NewOver = 3;
            }
            //在触发式隐藏自身可以创建下一级火苗
            int index = huojus.IndexOf(collider.gameObject);
            // IndexOf returns −1 for an object not in huojus, which makes the first entry active.
            // After the last entry nothing is activated.
            if (index + 1 < huojus.Count) {
                GameObject huoju = huojus[index + 1] as GameObject;
                huoju.SetActive(true);
            }
        }
        else if (collider.name == "compass") {
            // Matched by name, and only when the tag matched none of the branches above.
            target.GetComponent<Control>().method_compass();
            collider.gameObject.SetActive(false);
        }
    }
    //协程创建碎片对象
    IEnumerator WaitBlow(string name) {
        // Uses pool children 1 to 14, one per frame; child 0 is never used, and GetChild throws
        // with fewer than 15 children.
        blowOver = false;
        blowCount = 0;
        while (blowCount < 14) {
            blowCount++;
            suipian = pool.transform.GetChild(blowCount).gameObject;
            suipian.SetActive(true);
            //该方法只是为了解决受伤时的碎片
            if (name != string.Empty) {
                suipian.GetComponent<tk2dSprite>().SetSprite(name);
            } else {
                // The int Random.Range gives 1 to 5, so the name reads like "caizhi-3".
                suipian.GetComponent<tk2dSprite>().SetSprite("caizhi-" + Mathf.Floor(Random.Range(1, 6)));
            }
            // this.collider is this object's own collider, so each piece starts where this object
            // is on that frame.
            suipian.transform.position = this.collider.transform.position;
            yield return 0;
        }
        // Resetting blowOver tells the next contact there is no burst to clean up.
        blowCount = 0;
        blowOver = true;
    }
    IEnumerator WaitCitie(float waitTime) {
        // Scaled time: while timeScale is 0 this wait does not advance.
        yield return new WaitForSeconds(waitTime);
        Destroy(ChiCiTie);
        citie = false;
    }
    IEnumerator WaitDunPai(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        userdun.SetActive(false);
        dunpai = false;
    }
    IEnumerator WaitAndPrint (float waitTime) {
        // Only waits, so callers use it as a timer that can be stopped by name.
        yield return new WaitForSeconds(waitTime);
    }
}
