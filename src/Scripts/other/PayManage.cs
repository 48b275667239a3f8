/*
 * Starts in-app payments. Each Pay_ method passes a product code, plus the name of the receiving
 * object and its result method, to AndroidTools.Instance.pay. It then reports a numeric pay point
 * and a price to AndroidTools.GetNetUntils.PayStart. The class holds no state besides the static
 * instance that GetInstance creates.
 */
using UnityEngine;


public class PayManage : MonoBehaviour {
	
	public static PayManage pay;
	
	/// <summary>
	/// Creates the shared instance on the first call; every later call returns that same object.
	/// </summary>
	public static PayManage GetInstance(){
		if(pay == null)
		{
			pay = new PayManage();
		}
		return pay;
	}
	
	/// <summary>
	/// index picks one of two packs and must be 0 or 1, because it indexes three two-element
	/// arrays. Any other value throws IndexOutOfRangeException at code[index], before pay is
	/// reached.
	/// </summary>
	public void Pay_Gold(int index,string objName,string resultFunction)
	{
		
		string[] code = new string[]{"PAYCODE_GOLD_1","PAYCODE_GOLD_2"};
		int[] prices = new int[]{200,500};
		AndroidTools.Instance.pay(code[index],objName,resultFunction);
		int[] payPoints = new int[]{1,2};
		// Integer division turns the price table into the reported amount: index 0 reports 200/100
		// = 2, and index 1 reports 5.
		AndroidTools.GetNetUntils.PayStart(payPoints[index], prices[index]/100);
	}
	
	
	public void Pay_Gift(string objName,string resultFunction)
	{
		AndroidTools.Instance.pay("PAYCODE_GIFT",objName,resultFunction);
		AndroidTools.GetNetUntils.PayStart(6, 5);
	}
	
	public void Pay_Power(int index,string objName,string resultFunction)
	{
		string[] code = new string[]{"PAYCODE_POWER_1","PAYCODE_POWER_2"};
		int[] prices = new int[]{200,500};
		AndroidTools.Instance.pay(code[index],objName,resultFunction);
		int[] payPoints = new int[]{3,4};
		AndroidTools.GetNetUntils.PayStart(payPoints[index], prices[index]/100);
	}
	public void Pay_QuickPass(string objName,string resultFunction)
	{
		AndroidTools.Instance.pay("PAYCODE_QUICKPASS",objName,resultFunction);
		AndroidTools.GetNetUntils.PayStart(10, 2);
	}
	public void Pay_Comeback(string objName,string resultFunction)
	{
		AndroidTools.Instance.pay("PAYCODE_COMEBACK",objName,resultFunction);
		AndroidTools.GetNetUntils.PayStart(11, 5);
	}
	
	
	/// <summary>
	/// Both choices report the same amount, 2; only the pay point, 8 or 9, differs.
	/// </summary>
	public void Pay_UnlockPass(int index,string objName,string resultFunction)
	{
		string[] code = new string[]{"PAYCODE_UNLOCKPASS_1","PAYCODE_UNLOCKPASS_2"};
		AndroidTools.Instance.pay(code[index],objName,resultFunction);
		int[] payPoints = new int[]{8,9};
		AndroidTools.GetNetUntils.PayStart(payPoints[index], 2);
	}
	public void Pay_UnlockPattern(string objName,string resultFunction)
	{
		AndroidTools.Instance.pay("PAYCODE_UNLOCKPATTERN",objName,resultFunction);
		AndroidTools.GetNetUntils.PayStart(7, 2);
	}
	public void Pay_Dice(string objName,string resultFunction)
	{
		AndroidTools.Instance.pay("PAYCODE_DICE",objName,resultFunction);
		AndroidTools.GetNetUntils.PayStart(5, 2);
	}
	
}
