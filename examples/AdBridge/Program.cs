// The calling game's part of the ad and pay bridge (AdPayCallback, AdVedioCallBack, Evledex4Unity): a reward video, the gem icon touched inside and outside, an unpaid charge.
using System;
using UnityEngine;

public static class Program
{
	static int gems;

	public static void Main(string[] args)
	{
		Evledex4Unity sdk = Evledex4Unity.Instance;
		AdVedioCallBack.Instance.SetCallback(() => gems += 5);
		sdk.ShowVideoAd("22");
		Console.WriteLine("gems " + gems);

		sdk.ShowVideoIcon("gem_icon", "24", 10, 10, 200, 100, false);
		Console.WriteLine("(touch inside the icon)");
		Tap(300, 900);
		Console.WriteLine("gems " + gems);
		Console.WriteLine("(touch outside the icon)");
		Tap(100, 500);
		Console.WriteLine("gems " + gems);

		sdk.Pay(3, "NoAds");
		Console.WriteLine("NoAds " + PlayerPrefs.GetInt("NoAds", 0));
	}

	static void Tap(float x, float y)
	{
		Host.Touch(x, y);
		Host.Frame();
		Host.Release();
		Host.Frame();
	}
}
