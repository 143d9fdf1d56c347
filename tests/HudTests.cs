using UnityEngine;
using Xunit;

public class HudTests : TestScene
{
	[Fact]
	public void ClockShowsMinutesAndPaddedSecondsOfTheRun()
	{
		GameObject pause = Make("pause", typeof(ActivatePauseTest));
		var clock = new GameObject("clock", typeof(GUIText), typeof(HudTimeTest));
		clock.transform.parent = pause.transform;
		Scene.Frame(0.02f);
		// As TitleScreenController.Play starts a run.
		pause.SendMessage("EnterGame");
		pause.SendMessage("EndPause");
		Scene.Run(65, 0.05f);
		Assert.Equal("1:05", clock.guiText.text);
	}
}
