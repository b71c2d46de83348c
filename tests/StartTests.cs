using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's scene, time and input are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void PlayButtonStartsPlayWithWaveOne()
	{
		Host.Start("game");
		Host.Exec("click PlayButton", TextWriter.Null);
		Host.Exec("run 10", TextWriter.Null);

		Assert.Equal(1, GameObject.Find("Player").GetComponent<Game>().gamestate);
		Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.Equal(210, GameObject.Find("PlayButton").transform.position.y);
		Assert.Equal(208, GameObject.Find("HighScoresButton").transform.position.y);
		Assert.True(Screen.lockCursor);
	}
}
