// Stand-in for the Android ad SDK com.sdkUnity.UnityApiAbuse (an ad service, not rebuilt): shows nothing, logs what it is asked.
using com.unity3d.player;
using UnityEngine;

namespace com.sdkUnity
{
	public static class UnityApiAbuse
	{
		static string handleName;
		static bool iconShown;
		static float iconLeft, iconBottom, iconWidth, iconHeight;

		public static void init(AndroidJavaObject activity)
		{
			Log("init");
		}

		public static void setHandleName(AndroidJavaObject activity, string name)
		{
			handleName = name;
			Log("setHandleName " + name);
		}

		public static void showFullAd(AndroidJavaObject activity, string type)
		{
			Log("showFullAd " + type);
		}

		public static void showVideo(AndroidJavaObject activity, string type)
		{
			Log("showVideo " + type);
			UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
		}

		public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
		{
			Log($"showVideoIcon {imgName} {position} ({x}%, {y}%) {w}x{h}");
			iconShown = true;
			iconLeft = Screen.width * x / 100f;
			iconBottom = Screen.height * (1f - y / 100f) - h;
			iconWidth = w;
			iconHeight = h;
		}

		public static bool checkVideoIconClick(float x, float y)
		{
			return iconShown && x >= iconLeft && x <= iconLeft + iconWidth && y >= iconBottom && y <= iconBottom + iconHeight;
		}

		public static void hiddenVideoIcon()
		{
			Log("hiddenVideoIcon");
			iconShown = false;
		}

		public static void showLargeIcon(string imgName, string position, int x, int y, int w, int h)
		{
			Log($"showLargeIcon {imgName} {position} ({x}%, {y}%) {w}x{h}");
		}

		public static void hiddenLargeIcon()
		{
			Log("hiddenLargeIcon");
		}

		public static void showExitDialog(AndroidJavaObject activity, string text)
		{
			Log("showExitDialog " + text);
		}

		public static void showAlertDialog(string msg)
		{
			Log("showAlertDialog " + msg);
		}

		public static void shareFb(AndroidJavaObject activity)
		{
			Log("shareFb");
		}

		public static void sendGameLoadCallBack()
		{
			Log("sendGameLoadCallBack");
		}

		public static void sendGameMenuCallBack()
		{
			Log("sendGameMenuCallBack");
		}

		static void Log(string text)
		{
			Debug.Log("[UnityApiAbuse] " + text);
		}
	}
}
