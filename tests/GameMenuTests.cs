/*
 * Tests of the menu and of death: they load the game level through Host, type commands with Exec,
 * and read button heights, component flags, HUD draws and saved high scores straight out of the
 * scene.
 */
using System;
using UnityEngine;
using Xunit;
using static Commands;

public class GameMenuTests
{
	static float Y(string name) => GameObject.Find(name).transform.position.y;
	static bool Shown(string name) => GameObject.Find(name).GetComponent<MeshRenderer>().enabled;

	[Fact]
	public void HighScoresShowsTheTableAndBackUndoesIt()
	{
		Host.Start("game");
		var table = GameObject.Find("HighscoresTxt").GetComponent<GUIText>();
		Exec("click HighScoresButton", "run 1");
		// Play and HighScores rise by 200 (10 to 210, 8 to 208) and Back falls by 200 (206 to 6);
		// clicking BackButton reverses both moves.
		Assert.Equal(new[] { 210f, 208f, 6f }, new[] { Y("PlayButton"), Y("HighScoresButton"), Y("BackButton") });
		Assert.Equal(2, GameObject.Find("Player").GetComponent<Game>().gamestate);
		Assert.Equal(new[] { false, false, true, true }, new[] { Shown("MenuHS"), Shown("MenuStart"), Shown("MenuBack"), table.enabled });

		Exec("click BackButton", "run 1");
		Assert.Equal(new[] { 10f, 8f, 206f }, new[] { Y("PlayButton"), Y("HighScoresButton"), Y("BackButton") });
		Assert.Equal(0, GameObject.Find("Player").GetComponent<Game>().gamestate);
		Assert.Equal(new[] { true, true, false, false }, new[] { Shown("MenuHS"), Shown("MenuStart"), Shown("MenuBack"), table.enabled });
	}

	[Fact]
	public void DeathKeepsTheHudEntersTheRunAndRestartsTheGame()
	{
		PlayerPrefs.SetString("highscores", "");
		Play();
		var player = GameObject.Find("Player");
		var controller = player.GetComponent<PlayerController>();
		controller.UpdateScore(1);
		controller.UpdateScore(1);
		controller.UpdateHealth(-100f);
		Assert.Equal(Game.GAMESTATE.DEAD, player.GetComponent<Game>().gamestate);

		Exec("run 1");
		// A frame after death the HUD text area is still drawn, and the saved high-score line
		// holds today's date, the user name, the title and two 2s, separated by tabs.
		Assert.Contains(Engine.draws, d => d.kind == "TextArea" && d.content == "2\nSlave \n0\n2");
		Assert.Equal($"{DateTime.Now:yyyy-MM-dd}\t{Environment.UserName}\tSlave \t2\t2", PlayerPrefs.GetString("highscores"));

		// By 160 frames on, the level has been loaded again, so Find returns a new Player object
		// whose score is back at 0.
		Exec("run 160");
		var next = GameObject.Find("Player");
		Assert.NotSame(player, next);
		Assert.Equal(Game.GAMESTATE.MENU, next.GetComponent<Game>().gamestate);
		Assert.Equal(0, next.GetComponent<PlayerController>().score);
	}
}
