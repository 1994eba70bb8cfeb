using UnityEngine;
using Xunit;

public class SplashTests
{
	[Fact]
	public void splashLoadsTheMainMenuAfterTwoSeconds ()
	{
		Host.Reset ();
		Host.scenes ["Splash"] = () => new GameObject ("Splash").AddComponent<SplashScreen> ();
		Host.scenes ["MainMenu"] = () => { };
		Host.Load ("Splash");
		Host.Run (1.9f);
		Assert.Equal ("Splash", Host.scene);
		Host.Run (0.1f);
		Assert.Equal ("MainMenu", Host.scene);
	}
}
