using UnityEngine;
using Xunit;

public class SoundTests : RunScene
{
	static musicTest Music(ActivatePauseTest apt)
	{
		var music = Child<musicTest>(apt.gameObject, "Music");
		music.stats = (StatsTest)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(StatsTest));
		return music;
	}

	[Fact]
	public void TitleMuteButtonsSilenceMusicAndEffectsAndTheNextStartKeepsThem()
	{
		ActivatePauseTest apt = Later();
		musicTest music = Music(apt);
		var muteMusic = Child<clickMuteMusic>(apt.gameObject, inset: 100);
		var muteEffects = Child<clickMuteEffects>(apt.gameObject, inset: 300);
		var river = Child<PlaySound>(apt.gameObject);
		Scene.Run(0.1f, 0.02f);
		Tap(muteMusic);
		Assert.True(music.audio.mute);
		Assert.Same(muteMusic.muted, muteMusic.guiTexture.texture);
		Assert.Same(apt.clip[0], apt.audio.lastOneShot);
		apt.audio.lastOneShot = null;
		Tap(muteEffects);
		Assert.True(apt.mute && river.mute);
		Assert.Null(apt.audio.lastOneShot);
		river.PlayThisSound();
		Assert.False(river.audio.isPlaying);
		// A run ends: the store saves the settings with the gems.
		apt.gameObject.SendMessage("OutOfGame");
		Scene.Clear();
		apt = Later();
		music = Music(apt);
		var gem = Child<gems>(apt.gameObject);
		Scene.Frame(0.02f);
		Assert.True(music.audio.mute);
		Assert.True(gem.muted);
		Assert.Empty(Debug.exceptions);
	}

	[Fact]
	public void PauseMuteButtonsActOnlyWhenPausedOrInSettingsAndTheStoreFollowsBothWays()
	{
		ActivatePauseTest apt = Later();
		musicTest music = Music(apt);
		var menu = (PauseMenu)apt.GetComponentInChildren(typeof(PauseMenu));
		menu.music = Child<clickMuteMusicPause>(apt.gameObject, inset: 100).guiTexture;
		menu.sound = Child<clickMuteEffectsPause>(apt.gameObject, inset: 300).guiTexture;
		Play(apt);
		Tap(menu.music);
		Assert.False(music.audio.mute);
		apt.StartPause();
		Tap(menu.music);
		Assert.True(music.audio.mute);
		Assert.Equal(0, apt.gemHolder.soundMusic);
		Tap(menu.music);
		Assert.False(music.audio.mute);
		Assert.Equal(1, apt.gemHolder.soundMusic);
		Tap(menu.sound);
		Assert.True(apt.mute);
		Assert.Equal(0, apt.gemHolder.soundEffects);
		apt.QuickQuit();
		Tap(menu.sound);
		Assert.True(apt.mute);
		menu.MainSettings();
		Assert.True(menu.sound.enabled);
		Tap(menu.sound);
		Assert.False(apt.mute);
		Assert.Equal(1, apt.gemHolder.soundEffects);
		Assert.Empty(Debug.exceptions);
	}

	[Fact]
	public void MusicAndAmbienceFollowTheZonesRestartTheirClipsAndDuckWhenPaused()
	{
		ActivatePauseTest apt = Later();
		musicTest music = Music(apt);
		var ambient = Child<Ambient>(apt.gameObject);
		Scene.Frame(0.02f);
		Assert.Same(music.musicMenu, music.audio.clip);
		Play(apt);
		Assert.Same(music.musicZone1, music.audio.clip);
		Scene.Run(46, 0.1f);
		Assert.Contains(ambient.audio.clip, ambient.track1);
		apt.Desert();
		Assert.Same(music.musicZone2, music.audio.clip);
		Scene.Run(31, 0.1f);
		Assert.True(music.audio.isPlaying);
		Assert.Same(music.musicZone2, music.audio.clip);
		Assert.Contains(ambient.audio.clip, ambient.track2);
		apt.StartPause();
		Assert.Equal(0.25f, music.audio.volume);
		Assert.Equal(0.25f, ambient.audio.volume);
		apt.EndPause();
		ambient.SendMessage("DisableAmbient");
		Assert.True(ambient.audio.mute);
		ambient.SendMessage("EnableAmbient");
		Assert.False(ambient.audio.mute);
		music.stats.cave = true;
		Scene.Frame(0.02f);
		Assert.Equal(0.5f, music.audio.volume);
		apt.QuickQuit();
		Assert.Same(music.musicMenu, music.audio.clip);
	}
}
