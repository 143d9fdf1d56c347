using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests : TrackScene
{
	[Fact]
	public void TrackStreamsAheadOfTheRunnerThroughCavesIntoTheDesert()
	{
		ChunkPartLoader loader = Loader();
		Scene.Frame(0.02f);
		Play();
		bool cave = false, meteors = false;
		for (int i = 0; i < 55; i++)
		{
			Scene.Run(1, 0.2f);
			Assert.InRange(loader.dist - player.transform.position.z, 500, 3000);
			cave |= stats.cave && player.GetComponent<flickMoveTest>().sideMax == 60 && cam.cave;
			meteors |= loader.mets.Any(m => m.airborn && m.zPos > player.transform.position.z);
		}
		Assert.True(cave && meteors);
		Assert.Equal(1, loader.lastZone);
		Assert.False(pause.GetComponent<ActivatePauseTest>().desert);
		NoExceptions();
	}
}
