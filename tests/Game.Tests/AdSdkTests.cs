using System;
using System.Linq;
using System.Reflection;
using com.unity3d.player;
using pay.unity;
using UnityEngine;
using Xunit;

// Evledex4Unity.Instance is made once per process: each test starts without it, so its first use is in the test's fresh scene.
public class AdSdkTests : GameTest
{
	public AdSdkTests()
	{
		typeof(Evledex4Unity).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	int Count(string text)
	{
		return log.ToString().Split(text).Length - 1;
	}

	static void Tap(float x, float y)
	{
		Host.Touch(x, y);
		Host.Frame();
		Host.Release();
		Host.Frame();
	}

	void Caller()
	{
		Evledex4Unity.Instance.getReferenceName();
	}

	[Fact]
	public void FirstUseStartsBothSdksWithTheirCallbackObjects()
	{
		Assert.NotNull(Evledex4Unity.Instance);
		Assert.Same(AdVedioCallBack.Instance, GameObject.Find("AdVedioCallBack").GetComponent<AdVedioCallBack>());
		Assert.Same(AdPayCallback.Instance, GameObject.Find("PayCallback").GetComponent<AdPayCallback>());
		foreach (string line in new[] { "[UnityApiAbuse] init", "[UnityApiAbuse] setHandleName AdVedioCallBack", "[UnityPayAbuse] onCreate", "[UnityPayAbuse] setHandleName PayCallback" })
		{
			Assert.Equal(1, Count(line));
		}
	}

	[Fact]
	public void RewardedVideoRunsTheRewardOncePerWatchedAnswer()
	{
		Evledex4Unity sdk = Evledex4Unity.Instance;
		int rewards = 0;
		AdVedioCallBack.Instance.SetCallback(() => rewards++);
		sdk.ShowVideoAd("22");
		Assert.Equal(1, rewards);
		UnityPlayer.UnitySendMessage("AdVedioCallBack", "handleResult", "0");
		UnityPlayer.UnitySendMessage("AdVedioCallBack", "handleResult", "");
		Assert.Equal(1, rewards);
		sdk.ShowVideoAd("22");
		Assert.Equal(2, rewards);
	}

	[Fact]
	public void FullScreenAdsShowAtOnceOrByCoroutineAndNoneOnceNoAdsIsSet()
	{
		Evledex4Unity sdk = Evledex4Unity.Instance;
		for (int noAds = 0; noAds < 2; noAds++)
		{
			PlayerPrefs.SetInt("NoAds", noAds);
			sdk.ShowBanner("top");
			sdk.ShowFullScreenAd("11");
			AdVedioCallBack.Instance.ShowDelayFullScreen("12");
			AdVedioCallBack.Instance.CancelPauseAd();
			Host.Frame();
			sdk.CloseBanner();
		}
		Assert.Equal(1, Count("showFullAd 11"));
		Assert.Equal(1, Count("showFullAd 12"));
		Assert.Equal(1, Count("ShowBanner: top"));
		Assert.Equal(2, Count("CloseBanner"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void UnpaidChangesNothingAndPaidSetsNoAdsAndRunsTheCallbackOnce()
	{
		Evledex4Unity sdk = Evledex4Unity.Instance;
		int paid = 0;
		AdPayCallback.Instance.SetCallback(() => paid++);
		sdk.Pay(3);
		sdk.Pay(4, "gems");
		Assert.Equal(2, Count("AdPayCallback handleResult: 0,"));
		Assert.Equal(0, paid);
		Assert.False(PlayerPrefs.HasKey("NoAds"));
		for (int i = 0; i < 2; i++)
		{
			UnityPayAbuse.AnswerNextChargePaid();
			sdk.Pay(5, "noads");
		}
		Assert.Equal(1, paid);
		Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
	}

	[Fact]
	public void TouchInsideAShownGemIconWatchesVideo24AndRunsTheReward()
	{
		Evledex4Unity sdk = Evledex4Unity.Instance;
		int rewards = 0;
		AdVedioCallBack.Instance.SetCallback(() => rewards++);
		sdk.ShowVideoIcon("gem_icon", "24", 10, 10, 200, 100, false);
		Tap(300, 900);
		Tap(100, 900);
		Tap(300, 1000);
		Assert.Equal(1, Count("showVideo 24"));
		Assert.Equal(1, rewards);
		sdk.HiddenVideoIcon();
		Tap(300, 900);
		AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.gem);
		sdk.HiddenVideoIcon();
		Host.Frame();
		AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.goldCoin);
		Host.Frame();
		Assert.Equal(1, rewards);
		Assert.Equal(0, Count("showVideoIcon gem_icon(not open)"));
		Assert.Equal(1, Count("showVideoIcon goldCoin_icon500(not open) 21"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GemVideosStopAtTenUntilAnotherDayAndGoldIconsWaitTwoMinutes()
	{
		Evledex4Unity sdk = Evledex4Unity.Instance;
		AdVedioCallBack ads = AdVedioCallBack.Instance;
		ads.SetCallback(() => ads.GetGemVideoCount++);
		sdk.ShowVideoIcon("gem_icon", "24", 0, 0, 100, 100, false);
		for (int i = 0; i < 11; i++)
		{
			Tap(50, 1030);
		}
		Assert.Equal(10, Count("showVideo 24"));
		Assert.Equal(1, Count("Toast:Please Wait 24 Hours"));
		Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("DelayTime"));
		PlayerPrefs.SetInt("DelayTime", DateTime.Now.Day % 28 + 1);
		Tap(50, 1030);
		Assert.Equal(2, Count("Toast:Please Wait 24 Hours"));
		Tap(50, 1030);
		Assert.Equal(11, Count("showVideo 24"));

		sdk.ShowVideoIcon("goldCoin_icon700", "21", 0, 0, 100, 100, false);
		ads.StartShowDelay();
		Tap(50, 1030);
		Host.Run(118, 1f);
		Tap(50, 1030);
		Assert.Equal(2, Count("Toast:Please Wait Two minute"));
		Host.Run(2, 1f);
		Tap(50, 1030);
		Assert.Equal(1, Count("showVideo 23"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PopUpsAndCallsReachTheAdSdk()
	{
		Evledex4Unity sdk = Evledex4Unity.Instance;
		AdVedioCallBack ads = AdVedioCallBack.Instance;
		ads.ShowGetHeroIcon();
		ads.hero01 = 5;
		ads.hero02 = 3;
		ads.ShowGetHeroIcon();
		ads.hero02 = 10;
		ads.ShowGetHeroIcon();
		sdk.ShowLargeIcon("big", "25", 5, 6, 400, 300);
		sdk.HiddenLargeIcon();
		sdk.ExitGame();
		sdk.Toast("hi");
		sdk.ShareFB();
		sdk.MoreGame();
		sdk.SendGameLoadCallBack();
		sdk.SendGameMenuCallBack();
		Assert.Equal(new[] { "showLargeIcon hero01_pop0 26 (50%, 50%) 500x400", "showLargeIcon hero02_pop3 26 (50%, 50%) 500x400", "showLargeIcon big 25 (5%, 6%) 400x300", "hiddenLargeIcon", "showExitDialog Are you sure exit game?", "showAlertDialog hi", "shareFb", "sendGameLoadCallBack", "sendGameMenuCallBack" },
			log.ToString().Split('\n').Where(l => l.StartsWith("[UnityApiAbuse]")).Skip(2).Select(l => l.Substring(16)));
		Assert.Equal(1, Count("+++ MoreGame"));
	}

	[Fact]
	public void DailyBonusIsNewAgainOnlyAfter24Hours()
	{
		Evledex4Unity sdk = Evledex4Unity.Instance;
		Assert.True(sdk.IsBoundNewDay());
		sdk.SetBonusDay();
		Assert.False(sdk.IsBoundNewDay());
		long dayAgo = sdk.GetFakeServerTime() - 24 * 3600;
		PlayerPrefs.SetInt("LastBonusTimeTicks", (int)dayAgo + 5);
		Assert.False(sdk.IsBoundNewDay());
		PlayerPrefs.SetInt("LastBonusTimeTicks", (int)dayAgo - 5);
		Assert.True(sdk.IsBoundNewDay());
	}

	[Fact]
	public void WaveCoinsAre500UpToWave20ThenRiseBy200EveryTenWaves()
	{
		Assert.Equal(new[] { 500, 500, 700, 700, 900, 1100 }, new[] { 1, 20, 21, 29, 30, 40 }.Select(Evledex4Unity.Instance.GetNowWaveCoins));
	}

	[Fact]
	public void DebugHelpersLogComponentsChildrenAndTheCaller()
	{
		GameObject root = new GameObject("Root");
		root.AddComponent<AudioSource>();
		new GameObject("Child").transform.SetParent(root.transform);
		Evledex4Unity.Instance.LogComponentsName(root);
		Evledex4Unity.Instance.LogGOsChildsName(root);
		Caller();
		Evledex4Unity.Log(42);
		string text = log.ToString();
		Assert.Contains("+++ GameObject Root has components as follow: \nUnityEngine.RectTransform\nUnityEngine.AudioSource\n", text);
		Assert.Contains("+++ GameObject Root has childs as follow: \nRoot\nChild\n", text);
		Assert.Contains("+++ ClassName:AdSdkTests\nMethodName:DebugHelpersLogComponentsChildrenAndTheCaller\n", text);
		Assert.EndsWith("\n42\n", text);
	}
}
