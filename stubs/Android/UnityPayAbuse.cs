// Stand-in for the Android pay SDK pay.unity.UnityPayAbuse (billing, not rebuilt): every charge answers unpaid.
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
		}

		public static void doCharge(int payid)
		{
			doCharge(payid, "");
		}

		public static void doCharge(int payid, string payStr)
		{
			Debug.Log("[UnityPayAbuse] doCharge " + payid + " " + payStr);
			UnityPlayer.UnitySendMessage(handleName, "handleResult", (answerPaid ? "1," : "0,") + payid + "," + payStr);
		}

		public static void AnswerPaidForTests(bool paid)
		{
			answerPaid = paid;
		}
	}
}
