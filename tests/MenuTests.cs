using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashLoadsTheMainMenuAfterTwoSeconds()
	{
		Host.LoadScene("Splash");
		Run(1.9f);
		Assert.Equal("Splash", Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
