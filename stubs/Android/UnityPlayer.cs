// Stand-in for the Java class com.unity3d.player.UnityPlayer: the current activity and UnitySendMessage.
using UnityEngine;

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayer");

		public static void UnitySendMessage(string objectName, string method, string text)
		{
			GameObject target = GameObject.Find(objectName);
			if (target == null)
			{
				Debug.LogWarning("[UnityPlayer] no object " + objectName + " for " + method);
				return;
			}
			target.SendMessage(method, text);
		}
	}
}
