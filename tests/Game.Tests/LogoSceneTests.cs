using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LogoSceneTests : GameTest
{
	[Fact]
	public void LogoFadesAndGrowsThenSplashSceneOpensAfterTheTextAnimation()
	{
		SceneManager.LoadScene("LogoScene");
		LogoSceneBehaviour logo = (LogoSceneBehaviour)Scenes.Active(typeof(LogoSceneBehaviour));
		Host.Frame();
		Assert.True(logo.logoImage.color.a < 0.1f);
		Host.Run(0.5f);
		Assert.True(logo.logoSoundSource.isPlaying);
		Assert.InRange(logo.logoImage.color.a, 0.1f, 0.9f);
		Host.Run(0.6f);
		Assert.Equal(Color.white, logo.logoImage.color);
		Assert.Equal(Vector3.one, logo.logoImage.transform.localScale);
		Host.Run(1f);
		Assert.Equal("LogoScene", SceneManager.GetActiveScene().name);
		Host.Run(0.3f);
		Assert.Equal("SplashScene", SceneManager.GetActiveScene().name);
		Assert.True(logo == null);
		Assert.False(logo.logoSoundSource == null);
	}
}
