/*
 * Checks scenery scripts that move each frame under a pause object and stop on Pause, and chunk
 * messages that swap materials and textures on a chunk's parts. Child builds each part under its
 * parent.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : TestScene
{
	static T Child<T>(GameObject parent, params System.Type[] more) where T : Component
	{
		var go = new GameObject(typeof(T).Name, more);
		go.transform.parent = parent.transform;
		// The extra components come from the constructor, and T is added after parenting, so
		// messages broadcast from the parent reach it.
		return (T)go.AddComponent(typeof(T));
	}

	[Fact]
	public void SceneryScrollsAndTurnsWithFramesAndHoldsStillWhilePaused()
	{
		var pause = Make("pause");
		var uv = Child<AnimateUV>(pause, typeof(Renderer));
		uv.speed = uv.speedDown = 0.5;
		uv.renderer.sharedMaterial = new Material();
		var spin = Child<constantRotate>(pause);
		spin.speed = 90;
		var rot = (GlobalRotator)Make("rot", typeof(GlobalRotator)).GetComponent(typeof(GlobalRotator));
		var gem = new GameObject("gem").transform;
		rot.Add(gem);
		var looker = Child<rotate>(pause, typeof(Animation));
		Make("target").transform.position = new Vector3(100, 0, 0);
		Scene.Run(0.5f, 0.05f);
		Vector2 offset = uv.renderer.material.GetTextureOffset("_MainTex");
		Assert.Equal(new[] { 0.75f, -0.75f }, new[] { offset.x, offset.y });
		// A speed of 90 over 0.5 s gives 45 degrees. The looker faces the target at x 100, which
		// is a yaw of 90.
		Assert.Equal(45, spin.transform.eulerAngles.y, 1);
		Assert.Equal(50, gem.eulerAngles.y, 1);
		Assert.Equal(90, looker.transform.eulerAngles.y, 1);
		pause.BroadcastMessage("Pause");
		Scene.Run(0.5f, 0.05f);
		// Ten paused frames leave the offset and the spin unchanged.
		Assert.Equal(offset, uv.renderer.material.GetTextureOffset("_MainTex"));
		Assert.Equal(45, spin.transform.eulerAngles.y, 1);
		pause.BroadcastMessage("Resume");
		uv.SendMessage("Right");
		Scene.Frame(0.05f);
		Assert.Equal(-0.475f, uv.renderer.material.GetTextureOffset("_MainTex").x, 3);
		// One 0.05 s frame after Resume adds 90 × 0.05 = 4.5 degrees, bringing the spin to 49.5.
		Assert.Equal(49.5f, spin.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void ZoneMessagesSwitchMaterialsAndHitGroundSwapsItsTexture()
	{
		var chunk = new GameObject("chunk");
		var zone = Child<ZoneMaterial>(chunk, typeof(Renderer));
		zone.zoneMat = new[] { new Material(), new Material(), new Material() };
		var shadow = Child<removeShadow>(chunk, typeof(Renderer));
		shadow.zones = zone.zoneMat;
		var ground = Child<AnimateUV>(chunk, typeof(Renderer));
		var river = Child<AnimateUV>(chunk, typeof(Renderer));
		river.river = true;
		ground.renderer.sharedMaterial = river.renderer.sharedMaterial = new Material();
		ground.changeTexture = new Texture2D(1, 1);
		// As ChunkPartLoader and ReadTest colour a placed part, and hitObject breaks it.
		chunk.BroadcastMessage("SetZone", 2, SendMessageOptions.DontRequireReceiver);
		chunk.BroadcastMessage("ColourZone", 1, SendMessageOptions.DontRequireReceiver);
		chunk.BroadcastMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
		// SetZone 2 picks zoneMat[2] and ColourZone 1 gives the shadow zones[1]. Deactivate pauses
		// and retextures the ground part but not the river one, and Revive unpauses the ground.
		Assert.Same(zone.zoneMat[2], zone.renderer.sharedMaterial);
		Assert.Same(zone.zoneMat[1], shadow.renderer.sharedMaterial);
		Assert.True(ground.paused && !river.paused);
		Assert.Same(ground.changeTexture, ground.renderer.material.mainTexture);
		Assert.Null(river.renderer.material.mainTexture);
		chunk.BroadcastMessage("Revive", SendMessageOptions.DontRequireReceiver);
		Assert.False(ground.paused);
	}
}
