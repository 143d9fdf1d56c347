/*
 * Checks that saved and chosen equipment reach the runner. Saved choices pick the spawned skin and
 * which evo parts show, and gadget buttons set the runner's flags when a press or touch ends on
 * them.
 */
using System;
using UnityEngine;
using Xunit;

public class EquipmentTests : RunnerScene
{
	[Fact]
	public void SavedCharacterIsSpawnedWearingTheSavedSlots()
	{
		// Character 1 picks the second skin, which is replaced below by one named dino so it can
		// be recognised.
		PlayerPrefs.SetInt("character", 1);
		PlayerPrefs.SetInt("equipsEvo0", 0);
		PlayerPrefs.SetInt("equipsEvo1", 1);
		Later();
		var loader = player.GetComponent<LoadSkinTest>();
		loader.Skins = new[] { loader.Skins[0], Skin(typeof(animationTest)) };
		loader.Skins[1].name = "dino";
		Play();
		GameObject skin = GameObject.FindGameObjectWithTag("skin");
		Assert.Equal("dino(Clone)", skin.name);
		Assert.Equal(player.transform, skin.transform.parent);
		Assert.Equal(-55085, skin.transform.position.z);
		Assert.True(Shows("evo0") && Shows("evo1") && !Shows("evo2") && !Shows("evo3") && !Shows("evo4"));
	}

	/// <summary>
	/// A button with a 50-pixel square inset at (x, 100), hidden gadget and back children set into
	/// those fields, and its selected texture.
	/// </summary>
	static GameObject Button(Type type, float x, Texture selected)
	{
		var b = new GameObject("button", typeof(GUITexture), type);
		b.guiTexture.pixelInset = new Rect(x, 100, 50, 50);
		foreach (string f in new[] { "gadget", "back" })
		{
			var part = new GameObject(f, typeof(GUITexture));
			part.guiTexture.enabled = false;
			type.GetField(f).SetValue(b.GetComponent(type), part);
		}
		type.GetField("selected").SetValue(b.GetComponent(type), selected);
		return b;
	}

	[Fact]
	public void GadgetButtonsEquipTheRunnerOnRelease()
	{
		Make("level", typeof(storeLevel));
		Stats runner = Make("Player", typeof(Stats)).GetComponent<Stats>();
		var selected = new Texture();
		GameObject snorkel = Button(typeof(SnorkelEquip), 100, selected), wing = Button(typeof(WingEquip), 300, selected);
		// (125, 125) lies in the snorkel's 100..150 square. The press alone equips nothing; the
		// release does.
		Input.mousePosition = new Vector3(125, 125, 0);
		Input.SetMouseButton(1, true);
		Scene.Frame(0.02f);
		Assert.False(runner.snorkel);
		Input.SetMouseButton(1, false);
		Scene.Frame(0.02f);
		Assert.True(runner.snorkel && !runner.wings);
		SnorkelEquip s = snorkel.GetComponent<SnorkelEquip>();
		Assert.True(!snorkel.guiTexture.enabled && s.gadget.guiTexture.enabled);
		Assert.Same(selected, s.back.guiTexture.texture);
		// A touch ending at (325, 125) falls in the wing button's square and equips the wings.
		Input.SetTouches(new Touch(TouchPhase.Ended, new Vector2(325, 125)));
		Scene.Frame(0.02f);
		Assert.True(runner.wings && wing.GetComponent<WingEquip>().gadget.guiTexture.enabled);
	}
}
