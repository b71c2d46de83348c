/*
 * Drives the menu scene through command strings passed to Exec. It checks the visible results:
 * camera yaw after easing, hover and click sounds, the credits box, high-score tabs, the fade into
 * the game, and the mute key. Each test starts a fresh "menu" host. Any PlayerPrefs or volume the
 * scene reads are set before Host.Start.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Commands;

public class MenuTests
{
	static float Yaw(params string[] lines)
	{
		// The appended "run 100" lets the camera finish easing before its yaw is read, so callers
		// compare within 0.5 degrees.
		Exec(lines.Append("run 100").ToArray());
		return GameObject.Find("Main Camera").transform.eulerAngles.y;
	}

	[Fact]
	public void CameraEasesToThePanelOfEachButtonAndArrow()
	{
		Host.Start("menu");
		Assert.Equal(35, Yaw(), 0.5); // mainmenu
		// The right arrow on the main panel leaves the camera where it is.
		Assert.Equal(35, Yaw("press right"), 0.5);
		Assert.Equal(75, Yaw("click Button1"), 0.5); // tut1
		Assert.Equal(115, Yaw("press right"), 0.5);
		Assert.Equal(75, Yaw("press left"), 0.5);
		Assert.Equal(115, Yaw("click Button9"), 0.5);
		Assert.Equal(75, Yaw("click Button10"), 0.5);
		Assert.Equal(275, Yaw("click Button2"), 0.5); // highscores
		Assert.Equal(315, Yaw("click Button3"), 0.5); // credits
		Assert.Equal(35, Yaw("click Button4"), 0.5);
	}

	[Fact]
	public void HoverSoundPlaysOnceUntilThePointerLeavesAndClicksAlwaysSound()
	{
		Host.Start("menu");
		var hover = GameObject.Find("hover").audio;
		Exec("hover Button1");
		Assert.True(hover.isPlaying);
		// Clearing the flag by hand shows whether the second hover plays the sound again.
		hover.isPlaying = false;
		Exec("hover Button1");
		Assert.False(hover.isPlaying);
		Exec("leave Button1", "hover Button1");
		Assert.True(hover.isPlaying);

		// The scene has no Button5, so the test builds one with ButtonID 5 to check that any
		// button's click sounds.
		new GameObject("Button5").AddComponent<MenuButtons>().ButtonID = 5;
		Exec("click Button5");
		Assert.True(GameObject.Find("click").audio.isPlaying);
	}

	[Fact]
	public void CreditsShowOnlyWhileSIsHeld()
	{
		Host.Start("menu");
		Exec("hold s", "run 1");
		Assert.Contains(Engine.draws, d => d.kind == "Box" && d.content.Contains("Creative Commons"));
		Exec("release s", "run 1");
		Assert.DoesNotContain(Engine.draws, d => d.kind == "Box");
	}

	[Fact]
	public void HighScoreTabsShowTheirPeriodInEveryColumnAndFlag()
	{
		// Rows dated 2, 10 and 60 days back let the weekly tab show only ann, the monthly tab ann
		// and bob, and all-time all three, each ordered by score, highest first.
		string Row(int daysAgo, string name, int score, int combo) => $"{DateTime.Now.AddDays(-daysAgo):yyyy-MM-dd}\t{name}\tSlave \t{score}\t{combo}";
		PlayerPrefs.SetString("highscores", string.Join("\n", Row(2, "ann", 4, 2), Row(10, "bob", 20, 9), Row(60, "cid", 50, 12)));
		Host.Start("menu");
		string Text(string column) => GameObject.Find("HStext_" + column).GetComponent<GUIText>().text;
		string Flag() => GameObject.Find("finalRomanFlag").GetComponent<MeshRenderer>().materials[0].mainTexture.name;

		Exec("click Button7", "run 1");
		Assert.Equal("highscoresMontly", Flag());
		Assert.Equal("bob\nann\n", Text("Name"));
		Assert.Equal("20\n4\n", Text("Score"));
		Exec("click Button6", "run 1");
		Assert.Equal("highscoresWeekly", Flag());
		Assert.Equal("ann\n", Text("Name"));
		Exec("click Button8", "run 1");
		Assert.Equal("highscoreAlltime", Flag());
		Assert.Equal("12\n9\n2\n", Text("Combo"));
		Assert.Equal("Slave \nSlave \nSlave \n", Text("Title"));
		// After Button8, every column script holds mode 2.
		Assert.All(new[] { "Title", "Name", "Score", "Combo" }, c => Assert.Equal(2, GameObject.Find("HStext_" + c).GetComponent<HighscoresTxtScript>().highscoreMode));
	}

	[Fact]
	public void TFadesToBlackThenLoadsTheGame()
	{
		Host.Start("menu");
		Exec("press t", "run 24");
		// After 24 frames the fade is about half done and the game is not loaded yet.
		Assert.Equal(0.5, Engine.draws.Single(d => d.content == "fadeTexture").color.a, 0.05);
		Assert.Null(GameObject.Find("Player"));
		Exec("run 30");
		Assert.NotNull(GameObject.Find("Player"));
	}

	[Fact]
	public void RightArrowOnTheLastTutorialPanelStartsTheGame()
	{
		Host.Start("menu");
		// Four right presses reach the last tutorial panel, and only the fifth loads the game.
		Exec("click Button1", "press right", "press right", "press right", "press right", "run 20");
		Assert.Null(GameObject.Find("Player"));
		Exec("press right", "run 60");
		Assert.NotNull(GameObject.Find("Player"));
	}

	[Fact]
	public void MTogglesTheVolumeAlsoAfterTheGameLoads()
	{
		AudioListener.volume = 1;
		Host.Start("menu");
		Exec("press m");
		Assert.Equal(0, AudioListener.volume);
		Exec("press m");
		Assert.Equal(1, AudioListener.volume);
		// Muting must still work after "load game" switches scenes.
		Exec("load game", "press m");
		Assert.Equal(0, AudioListener.volume);
	}
}
