// Stand-in for the Android pay SDK pay.unity.UnityPayAbuse (billing, not rebuilt): every charge answers unpaid unless a test asks otherwise.
using com.unity3d.player;
using UnityEngine;

namespace pay.unity
{
	public static class UnityPayAbuse
	{
		static string handleName;
		static bool answerPaid;

		public static void onCreate(AndroidJavaObject activity)
		{
			Debug.Log("[UnityPayAbuse] onCreate");
		}

		public static void setHandleName(string name)
		{
			handleName = name;
			Debug.Log("[UnityPayAbuse] setHandleName " + name);
		}

		public static void doCharge(int payid)
		{
			doCharge(payid, "");
		}

		public static void doCharge(int payid, string payStr)
		{
			Debug.Log("[UnityPayAbuse] doCharge " + payid + " " + payStr);
			string status = answerPaid ? "1," : "0,";
			answerPaid = false;
			UnityPlayer.UnitySendMessage(handleName, "handleResult", status + payid + "," + payStr);
		}

		// Only a test calls this: the next charge answers paid.
		public static void AnswerNextChargePaid()
		{
			answerPaid = true;
		}
	}
}
