/*
 * Checks the camera in a runner scene: where it waits on the title, how it trails, shakes and
 * quits, how a cave chunk lowers it, and the billboard, height and follow helpers.
 */
using UnityEngine;
using Xunit;

public class CameraTests : RunnerScene
{
	Vector3 View { get { return cam.transform.position; } }

	[Fact]
	public void CameraWaitsOnTheTitleThenFollowsShakesAndEscapeQuits()
	{
		Later();
		Assert.Equal(new Vector3(0, 220, -55135), View);
		Play();
		Scene.Run(3, 0.02f);
		// After three seconds the view trails the runner by 325 to 340 on z, at height 225.
		Assert.InRange(At.z - View.z, 325, 340);
		Assert.Equal(225, View.y, 0);
		// A speed hit shakes the view sideways, and within a second it is back at x 0.
		player.SendMessage("UpSpeed", 0.2f);
		Scene.Frame(0.02f);
		Assert.NotEqual(0, View.x);
		Scene.Run(1, 0.02f);
		Assert.Equal(0, View.x);
		Assert.False(Application.quitRequested);
		Input.SetKey(KeyCode.Escape, true);
		Scene.Frame(0.02f);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void CaveChunkLowersAndFlattensTheViewFor2350Units()
	{
		Later();
		Play();
		GameObject cave = new GameObject("cave", typeof(SphereCollider), typeof(CaveChunkCam));
		cave.collider.isTrigger = true;
		// A trigger 300 ahead lowers the view to 100..110 above the runner, tilted 5..10 degrees
		// down. The view later lifts back to 215..225.
		cave.transform.position = At + new Vector3(0, 0, 300);
		Scene.Run(3, 0.02f);
		Assert.InRange(View.y - At.y, 100, 110);
		Assert.InRange(cam.transform.eulerAngles.x, 5, 10);
		Scene.Run(5, 0.02f);
		Assert.True(cam.GetComponent<quit>().cave);
		Scene.Run(3, 0.02f);
		Assert.InRange(View.y - At.y, 215, 225);
	}

	[Fact]
	public void BillboardFacesTheCameraAndFollowersKeepToTheRunner()
	{
		Later();
		Play();
		GameObject sign = new GameObject("sign", typeof(Billboard), typeof(ZeroY), typeof(GUIText), typeof(playerz));
		sign.transform.position = new Vector3(50, 9, -54000);
		GameObject shadow = new GameObject("shadow", typeof(follow));
		shadow.GetComponent<follow>().target = player.transform;
		shadow.transform.position = At + new Vector3(0, -5, 20);
		Scene.Run(1, 0.02f);
		Assert.True(Vector3.Distance(sign.transform.forward, (View - sign.transform.position).normalized) < 0.01f);
		Assert.Equal(0.28f, sign.transform.position.y);
		Assert.Equal("" + At.z, sign.guiText.text);
		Assert.True(Vector3.Distance(At + new Vector3(0, -5, 20), shadow.transform.position) < 0.01f);
	}
}
