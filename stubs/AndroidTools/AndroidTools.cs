// Stand-in for the game's Android plugin: billing (pay) and the statistics client (netUntils).
// Billing answers unpaid ("1") through Unity's message to objName.resultFunction, as the plugin does;
// only a test's own call to AnswerNextPayAs may make one purchase answer otherwise. No statistics server is reached.
using System;
using UnityEngine;

public class AndroidTools
{
	public static AndroidTools Instance { get; } = new AndroidTools();
	public static netUntils GetNetUntils { get; } = new netUntils();
	string nextAnswer;

	// For a test only: the next purchase answers this ("0" paid, "1" failed, "2" cancelled), later ones unpaid again.
	public void AnswerNextPayAs(string answer) => nextAnswer = answer;

	public void pay(string payCode, string objName, string resultFunction)
	{
		string answer = nextAnswer ?? "1";
		nextAnswer = null;
		Debug.Log("pay " + payCode + " -> " + answer);
		GameObject.Find(objName)?.SendMessage(resultFunction, answer);
	}
}

public class netUntils
{
	public DateTime getCurrTime() => DateTime.Now;
	public bool isConnect() => false;
	public void PayStart(int payPoint, int price) => Debug.Log("PayStart " + payPoint + " " + price);
	public void PayEnd(int payPoint, int price, int result) => Debug.Log("PayEnd " + payPoint + " " + price + " " + result);
	public void RecordPayInfo(int price) => Debug.Log("RecordPayInfo " + price);
	public void AppPause() => Debug.Log("AppPause");
	public void AppResume() => Debug.Log("AppResume");
}
