/*
 * Reads and updates the player's saved data in userinfo.xml under the app's persistent data path,
 * and shows gold and the five skill counts on their text meshes. ReadXml copies each known child
 * of the userinfo root into the label of the same name. UpdateXml adds an amount to one child and
 * saves the file. Other scripts call both methods, and ReadXml is used after each change so the
 * labels match the file.
 */
using UnityEngine;
using System.Xml;
using System.IO;
public class jiNeng : MonoBehaviour
{
    private string filepath;
    XmlNodeList nodeList;
    XmlDocument xmlDoc;
    string[] ReadArr;
    /// <summary>
    /// Five rows of six price strings, each ending in "0". The methods here never read it.
    /// </summary>
    private string[,] shopMoney = {
                                      {"30","50","75","105","150","0"},
                                      {"30","50","75","105","150","0"},
                                      {"42","70","105","147","210","0"},
                                      {"51","95","127","178","255","0"},
                                      {"60","100","150","210","300","0"}
                                  };//技能提示价格
    void Start()
    {
        // Fills the labels from the save file as soon as this component starts.
        ReadXml();
    }

    // Update is called once per frame
    void Update()
    {
    }
    void backIndex()
    {
        Application.LoadLevel("index");
    }
    //应用读取技能等级与技能名称
    public string[] ReadXml()
    {
        // The returned array is new on each call, and the method never fills it, so every entry
        // stays null.
        string[] str = new string[5];
        filepath = Application.persistentDataPath + "/userinfo.xml";
        // With no save file, nothing is loaded and no label changes.
        if (File.Exists(filepath))
        {
            xmlDoc = new XmlDocument();
            xmlDoc.Load(filepath);
            // Children are matched by element name, and any name not listed below is skipped. The
            // foreach casts each child to XmlElement, so a non-element child such as a comment
            // would throw.
            nodeList = xmlDoc.SelectSingleNode("userinfo").ChildNodes;
            foreach (XmlElement xe in nodeList)
            {
                if (xe.Name == "jinbi")
                {
                    string gold = xe.InnerText;
                    GameObject gameGold = GameObject.Find("userGold");
                    gameGold.GetComponent<tk2dTextMesh>().text = gold;
                    // maxChars is set to the text's length so the mesh can show every digit of the
                    // new value.
                    gameGold.GetComponent<tk2dTextMesh>().maxChars = gold.Length;
                    gameGold.GetComponent<tk2dTextMesh>().Commit();
                }
                else if (xe.Name == "guanka")
                {
                    string guanka = xe.InnerText;
                }
                else if (xe.Name == "xingyun")
                {
                    string xingyun = xe.InnerText;
                    GameObject.Find("xingyunText").GetComponent<tk2dTextMesh>().text = xingyun;
                    GameObject.Find("xingyunText").GetComponent<tk2dTextMesh>().maxChars = xingyun.Length;
                    GameObject.Find("xingyunText").GetComponent<tk2dTextMesh>().Commit();
                }
                else if (xe.Name == "shijian")
                {
                    string shijian = xe.InnerText;
                    GameObject.Find("shijianText").GetComponent<tk2dTextMesh>().text = shijian;
                    GameObject.Find("shijianText").GetComponent<tk2dTextMesh>().maxChars = shijian.Length;
                    GameObject.Find("shijianText").GetComponent<tk2dTextMesh>().Commit();
                }
                else if (xe.Name == "huoyan")
                {
                    string huoyan = xe.InnerText;
                    GameObject.Find("huoyanText").GetComponent<tk2dTextMesh>().text = huoyan ;
                    GameObject.Find("huoyanText").GetComponent<tk2dTextMesh>().maxChars = huoyan.Length;
                    GameObject.Find("huoyanText").GetComponent<tk2dTextMesh>().Commit();
                }
                else if (xe.Name == "daliwan")
                {
                    string daliwan = xe.InnerText;
                    GameObject.Find("daliwanText").GetComponent<tk2dTextMesh>().text = daliwan;
                    GameObject.Find("daliwanText").GetComponent<tk2dTextMesh>().maxChars = daliwan.Length;
                    GameObject.Find("daliwanText").GetComponent<tk2dTextMesh>().Commit();
                }
                else if (xe.Name == "qiu")
                {
                    string qiu = xe.InnerText;
                    GameObject.Find("qiuText").GetComponent<tk2dTextMesh>().text = qiu;
                    GameObject.Find("qiuText").GetComponent<tk2dTextMesh>().maxChars = qiu.Length;
                    GameObject.Find("qiuText").GetComponent<tk2dTextMesh>().Commit();

                }
            }
        }
        return str;
    }
    //技能购买与币的数量修改(用得到的增加技能+增加金币的系数数据,结果写在xml)
    public void UpdateXml(string name, int num) {
        // Unlike ReadXml, this method loads the file without checking that it exists, and it saves
        // the file even when no child matches name.
        filepath = Application.persistentDataPath + "/userinfo.xml";
        xmlDoc = new XmlDocument();
        xmlDoc.Load(filepath);
        nodeList = xmlDoc.SelectSingleNode("userinfo").ChildNodes;
        foreach (XmlElement xe in nodeList)
        {
            Debug.Log(xe.Name);
            if (xe.Name == name)
            {
                Debug.Log("UpdateXml OK!");
                if (name != "jinbi")
                {
                    // Skill counts only increase while below 5. At 4, adding 1 gives 5, and after
                    // that no addition applies. Adding 5 to 4 gives 9, because the check comes
                    // before the addition.
                    if (int.Parse(xe.InnerText) < 5)
                    {
                        xe.InnerText = (int.Parse(xe.InnerText) + num) + "";
                    }
                }
                else {
                    // Gold has no limit, so a negative num from a purchase lowers it by the price.
                    xe.InnerText = (int.Parse(xe.InnerText) + num) + "";
                }
            }
        }
        xmlDoc.Save(filepath);
    }
}
